/*
 * SegmentList holds an editable list of Anchor records. Each instance starts with its own empty
 * list, which the setter may replace.
 */
using System.Collections.Generic;

namespace Core.Models
{
    public class SegmentList : App.Contracts3.EntityBase, Records4.IEditable, App.Contracts3.IRecord
    {
        public virtual List<Anchor> Items { get => Items__BackingField; set => Items__BackingField = value; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Anchor> Items__BackingField = new List<Anchor>();
    }
}
