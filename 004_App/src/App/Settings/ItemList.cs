/*
 * Holds a mutable list of IItem objects behind one virtual property; each new instance starts with
 * its own empty list, which the setter can replace.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq.Expressions;

namespace App.Settings
{
    public class ItemList : ModelBases.ModelBase
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<IItem> _items = new System.Collections.Generic.List<IItem>();

        public virtual System.Collections.Generic.List<IItem> Items
        {
            get => _items;
            set => _items = value;
        }
    }
}
