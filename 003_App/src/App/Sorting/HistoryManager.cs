/*
 * Defines sort keys and groups of sort keys that order themselves by a fixed sequence of
 * comparable fields. SortKeyGroup compares by its primary label, then its secondary label; SortKey
 * compares by primary, quaternary, tertiary, then secondary key. When the other value is a
 * different kind of sample, both fall back to comparing type names. NumericSortKey adds a list of
 * weights to the base key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Annotations4;
using Annotations5;
using App.Core;
using App.Sorting;
using Contouring.Text;

namespace App.Sorting
{
    /// <summary>
    /// A labelled, read-only collection of SortKeys that sorts by its two labels.
    /// </summary>
    public class SortKeyGroup : KeyList<SortKey>, IFieldLike, IComparableSample, IValued, IComparable<IComparableSample>, IAmount, IKeyList<SortKey>, IDescribed
    {
        private readonly IReadOnlyList<SortKey> children;
        public virtual IComparable PrimaryLabel => primaryLabel;
        public virtual IComparable SecondaryLabel => secondaryLabel;
        public virtual IReadOnlyList<SortKey> Children => children;
        /// <summary>
        /// These initialisers are always overwritten by the constructor.
        /// </summary>
        private readonly IComparable primaryLabel = StringTable.GetString1();
        private readonly IComparable secondaryLabel = StringTable.GetString1();
        public SortKeyGroup(IComparable primary, IComparable secondary, IEnumerable<SortKey> items)
        {
            primaryLabel = primary;
            // The items are copied into a read-only collection; a null sequence leaves Children
            // null.
            secondaryLabel = secondary; children = items == null ? null : new System.Collections.ObjectModel.ReadOnlyCollection<SortKey>(items.ToList());
        }

        /// <summary>
        /// If other is not a SortKeyGroup, the result is the ordinal comparison of the two type
        /// names; otherwise the secondary label only breaks primary ties, e.g. ("a","z") sorts
        /// before ("b","a").
        /// </summary>
        public int CompareTo(IComparableSample other)
        {
            var group = other as SortKeyGroup;
            if (group == null)
                return GetType().Name.CompareTo(other.GetType().Name);

            var primaryResult = PrimaryLabel.CompareTo(group.PrimaryLabel);
            if (primaryResult == 0)
                return SecondaryLabel.CompareTo(group.SecondaryLabel);

            return primaryResult;
        }
    }

    /// <summary>
    /// Base for sort keys carrying four comparable fields, set once in the constructor.
    /// </summary>
    public abstract class SortKey : IKeyed, IComparableSample, IValued, IComparable<IComparableSample>, IAmount, IFieldLike, IDescribed, IRanked
    {
        private readonly IComparable secondaryKey;
        private readonly IComparable tertiaryKey;
        public virtual IComparable PrimaryKey => primaryKey;
        public virtual IComparable SecondaryKey => secondaryKey;
        public virtual IComparable TertiaryKey => tertiaryKey;
        public virtual IComparable QuaternaryKey => quaternaryKey;
        private readonly IComparable primaryKey = StringTable.GetString1();
        private readonly IComparable quaternaryKey = StringTable.GetString1();
        protected SortKey(IComparable primary, IComparable secondary, IComparable tertiary, IComparable quaternary)
        {
            primaryKey = primary;
            secondaryKey = secondary;
            tertiaryKey = tertiary;
            quaternaryKey = quaternary;
        }

        /// <summary>
        /// Compares in the order primary, quaternary, tertiary, secondary; e.g. keys equal in
        /// primary but with quaternary 1 and 2 order by quaternary regardless of their tertiary
        /// values.
        /// </summary>
        public int CompareTo(IComparableSample other)
        {
            var key = other as SortKey;
            if (key == null)
                return GetType().Name.CompareTo(other.GetType().Name);

            var primaryResult = PrimaryKey.CompareTo(key.PrimaryKey);
            if (primaryResult == 0)
            {
                var quantity = QuaternaryKey.CompareTo(key.QuaternaryKey);
                if (quantity == 0)
                {
                    var result = TertiaryKey.CompareTo(key.TertiaryKey);
                    if (result == 0)
                        return SecondaryKey.CompareTo(key.SecondaryKey);
                    return result;
                }

                return quantity;
            }
            return primaryResult;
        }
    }
}

namespace App.Sorting.Numeric
{
    /// <summary>
    /// SortKey that also exposes a list of numeric weights; the weights do not take part in
    /// CompareTo.
    /// </summary>
    public class NumericSortKey : SortKey, IRanked, IComparableSample, IValued, IComparable<IComparableSample>, IAmount
    {
        private readonly IReadOnlyList<double> weights;

        [IndexLevelTag]
        public virtual IReadOnlyList<double> Weights => weights;

        /// <summary>
        /// Keeps the passed list itself as the weights, without copying it.
        /// </summary>
        public NumericSortKey(IComparable primary, IComparable secondary, IComparable tertiary, IComparable quaternary, List<double> values)
            : base(primary, secondary, tertiary, quaternary) => weights = values;
    }
}
