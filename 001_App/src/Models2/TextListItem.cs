/*
 * Stores a list of strings under a header. Header and the inherited Description serve as
 * INameSource names for this class and for ListEntry and ArgumentArrayItem, which derive from it.
 */
using MongoDB.Bson;

using System.Collections.Generic;

namespace Models2
{
    public class TextListItem : App.Contracts3.EntityBase, INameSource, BaseField, App.Contracts3.IRecord
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<string> entries = new List<string>();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string header;

        /// <summary>
        /// Returns the live list, so changes made by callers alter the record; the setter stores
        /// null if given it.
        /// </summary>
        public virtual List<string> Entries
        {
            get => entries;
            set => entries = value;
        }

        public virtual string Header
        {
            get => header;
            set => header = value;
        }

        // INameSource's members stand here under other names.
        string INameSource.PrimaryName { get => Description; set => Description = value; }
        string INameSource.SecondaryName { get => Header; set => Header = value; }
    }
}
