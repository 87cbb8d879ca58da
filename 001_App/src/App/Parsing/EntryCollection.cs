/*
 * An EntityBase holding a list of IStateful entries that starts empty, not null.
 */
using System.Collections.Generic;
using App.Contracts3;

namespace App.Parsing
{
    public class EntryCollection : EntityBase
    {
        public virtual List<IStateful> Entries { get; set; } = new List<IStateful>();

        public EntryCollection()
        {
        }
    }
}
