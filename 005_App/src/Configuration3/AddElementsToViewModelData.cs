/*
 * Describes configuration entries and a list to hold them: ConfigOptions carries text fields and
 * an optional Parent link and implements IItem, so it can be stored in ItemList.Items alongside
 * any other IItem.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using App.Data;
using Geometry;
using Core;

namespace Configuration3
{
    public class ConfigOptions : RecordBase, IItem, IDescribable
    {
        public virtual string Title { get; set; }
        public virtual string Subtitle { get; set; }
        public virtual string Description { get; set; }
        public virtual string Notes { get; set; }

        /// <summary>
        /// Parent starts null, like every auto-property here, and can point at another
        /// ConfigOptions to form a chain of entries.
        /// </summary>
        public virtual ConfigOptions Parent { get; set; }
        public virtual string Category { get; set; }
        public virtual string Prefix { get; set; }
        public virtual string Suffix { get; set; }
        public virtual string Tag { get; set; }
        public virtual string Comment { get; set; }
    }

    public class ItemList : RecordBase
    {
        public virtual List<IItem> Items 
        {
            get => items;
            set => items = value;
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<IItem> items
            = new List<IItem>();
    }
}
