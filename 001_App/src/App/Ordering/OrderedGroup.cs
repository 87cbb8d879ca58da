/*
 * Holds a read-only snapshot of ordered records under a group key and a sub key, and orders groups
 * by those two keys.
 */
namespace App.Ordering
{
    using System;
    using System.Diagnostics;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using App.Contracts2;
    using App.Contracts3;
    using Resources;

    public partial class OrderedGroup : MeasureCollectionBase<OrderedRecord>, IMeasureTagged, IOrderable, IRecord, IComparable<IOrderable>, IDescribed, IMeasureCollection<OrderedRecord>, IMeasureLabeled
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly IReadOnlyList<OrderedRecord> members;

        public virtual IComparable GroupKey => groupKey;
        public virtual IComparable SubKey => subKey;
        public virtual IReadOnlyList<OrderedRecord> Members2 => members;

        /// <summary>
        /// The constructor overwrites these defaults, since field initializers run before its body.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly IComparable groupKey = StringTable.Text010();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly IComparable subKey = StringTable.Text010();

        public OrderedGroup(IComparable group, IComparable sub, IEnumerable<OrderedRecord> records)
        {
            groupKey = group;
            subKey = sub;
            // ToList copies the records, so later changes to the source sequence do not reach
            // Members2; null records leave Members2 null.
            members = records == null ? null : new ReadOnlyCollection<OrderedRecord>(records.ToList());
        }

        /// <summary>
        /// Non-groups are ordered by type name, and groups by GroupKey, then SubKey. Example: equal
        /// group keys with sub keys 1 and 2 give a negative result.
        /// </summary>
        public int CompareTo(IOrderable other)
        {
            OrderedGroup group = other as OrderedGroup;
            if(group == null)
                return GetType().Name.CompareTo(other.GetType().Name);

            int result = GroupKey.CompareTo(group.GroupKey);
            if(result != 0)
                return result;

            return SubKey.CompareTo(group.SubKey);
        }
    }
}
