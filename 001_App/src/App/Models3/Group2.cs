/*
 * Keeps one list of RecordLink items, the entry type named by its IEntryNode interface. The list
 * starts empty, and the setter may replace it with any list, including null.
 */
using System.Collections.Generic;

namespace App.Models3
{
    public partial class Group2 : App.Contracts3.EntityBase, Records4.IPersistable, Records4.IDescribable, App.Contracts3.IRecord, global::Model.Nodes.IEntryNode<RecordLink>, App.Contracts3.IEntity, Storage.IStorable
    {
        public virtual List<RecordLink> Items { get => _items; set => _items = value; }
        #region Implementations for field: Items

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<RecordLink> _items = new List<RecordLink>();

        #endregion
    }
}
