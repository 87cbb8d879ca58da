/*
 * Holds a mixed list of records seen only through INameSource, starting empty; the getter returns
 * the live list.
 */
using MongoDB.Bson;
using System.Collections.Generic;

namespace Models2
{
    public class ItemCollection : App.Contracts3.EntityBase
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<INameSource> items = new List<INameSource>();

        public virtual List<INameSource> Items
        {
            get => items;
            set => items = value;
        }
    }
}
