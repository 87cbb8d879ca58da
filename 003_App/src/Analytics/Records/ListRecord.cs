/*
 * Record that groups ExtendedRecordBase items under two keys, a count, a weight, an AlignmentKind,
 * a scale and a SizeSpec. The constructor copies the incoming sequence into a read-only list, so
 * later changes to the source collection are not seen through Items. Its own CompareTo orders
 * ListRecords by first key, second key and weight, and falls back to comparing type names against
 * other samples.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Annotations5;
using App.Core;

namespace Analytics.Records
{
    /// <summary>
    /// The constructor calls KeyList's parameterless constructor implicitly and keeps the items
    /// only in its own field.
    /// </summary>
    public class ListRecord : KeyList<ExtendedRecordBase>, IFieldLike, IComparableSample, IValued, IComparable<IComparableSample>, IAmount, IKeyList<ExtendedRecordBase>, IDescribed, Annotations5.IDescribed, Annotations5.IGrouped
    {
        private readonly System.IComparable firstKey;
        private readonly System.IComparable secondKey;

        private readonly int count;
        private readonly double weight;

        private readonly AlignmentKind kind;
        private readonly double scale;

        private readonly SizeSpec unit;

        private readonly IReadOnlyList<ExtendedRecordBase> items;


        public virtual System.IComparable FirstKey => firstKey;

        public virtual System.IComparable SecondKey => secondKey;


        public virtual int Count => count;

        public virtual double Weight => weight;


        public virtual AlignmentKind Kind => kind;

        public virtual double Scale => scale;


        public virtual SizeSpec Unit => unit;


        public virtual IReadOnlyList<ExtendedRecordBase> Items => items;


        public ListRecord(System.IComparable firstKey, System.IComparable secondKey, int count, double weight, AlignmentKind kind, double scale, SizeSpec unit, IEnumerable<ExtendedRecordBase> items)
        {
            this.firstKey = firstKey;
            this.secondKey = secondKey;

            this.count = count;
            this.weight = weight;

            this.kind = kind;
            this.scale = scale;

            this.unit = unit;

            // ToList enumerates the sequence once and throws ArgumentNullException when items is
            // null; wrapping the copy in ReadOnlyCollection stops callers adding or removing
            // entries through Items.
            this.items = new ReadOnlyCollection<ExtendedRecordBase>(
                    items.ToList()
                );
        }

        /// <summary>
        /// Unlike AbstractRecord.CompareTo, Count is skipped: two lists with equal keys and weight
        /// 1.5 compare as 0 even when their counts are 2 and 7.
        /// </summary>
        public int CompareTo(IComparableSample that)
        {
            var t = that as ListRecord;
            if (t is null)
                return GetType().Name.CompareTo(that.GetType().Name);

            var aComparisonInTime = this.FirstKey.CompareTo(t.FirstKey);
            if (aComparisonInTime == 0)
            {
                var aComparisonInOrder = this.SecondKey.CompareTo(t.SecondKey);
                return aComparisonInOrder == 0 ? this.Weight.CompareTo(t.Weight) : aComparisonInOrder;
            }
            else
                return aComparisonInTime;
        }
    }
}
