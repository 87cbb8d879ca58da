/*
 * Wraps a list of Entry records behind a virtual Items property, starting as an empty list.
 */
namespace App.Entries
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using Core;
    using DynamicInputs;
    
    public class EntryList : RecordBase, HostAttributeSource, IProperties, IDescribable, IIdentified
    {
        public virtual List<Entry> Items
        {
            get
            {
                return this.items;
            }

            // Replaces the list reference outright and stores null as given; code still holding
            // the old list keeps that list.
            set
            {
                this.items = value;
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Entry> items;

        public EntryList()
        {
            this.items = new List<Entry>();
        }
    }
}
