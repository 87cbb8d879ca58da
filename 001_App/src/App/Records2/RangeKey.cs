/*
 * Builds an immutable key that covers a range from a start value to an end value, with a weight, a
 * key type, a scale and a read-only list of entries. Its CompareTo orders these keys among other
 * orderable objects, so a sorted collection of mixed IOrderable items groups the ranges together
 * and orders them by their bounds.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using App.Contracts2;
using App.Contracts3;
using App.Trees;

namespace App.Records2 {
    public partial class RangeKey : IMeasureCollection<TextSortableRecord>, IOrderable, IRecord, IComparable<IOrderable>, IDescribed {
        private readonly IComparable startKey;
        private readonly IComparable endKey;
        private readonly Type keyType;
        private readonly ViewKindB scale;
        private readonly IReadOnlyList<TextSortableRecord> entries;
        private readonly double weight;

        public virtual double Weight { get => weight; }
        public virtual IComparable StartKey { get => startKey; }
        public virtual IComparable EndKey { get => endKey; }
        public virtual ViewKindB Scale { get => scale; }
        public virtual Type KeyType { get => keyType; }
        public virtual IReadOnlyList<TextSortableRecord> Entries { get => entries; }
        /// <summary>
        /// Orders by EndKey first, then StartKey, then Scale; Weight and Entries never affect the
        /// result. For example, a range ending at 5 sorts before one ending at 7 whatever their
        /// starts are. Against an object of another type, it compares the two type names instead.
        /// </summary>
        public int CompareTo(IOrderable obj) {
            if ((obj as RangeKey) == null)
                return GetType().Name.CompareTo(obj.GetType().Name);
            var compVal = this.EndKey.CompareTo((obj as RangeKey).EndKey);
            if (compVal == 0) {
                var compVal1 = this.StartKey.CompareTo((obj as RangeKey).StartKey);
                if (compVal1 == 0) {
                    return this.Scale.CompareTo((obj as RangeKey).Scale);
                } else {
                    return compVal1;
                }
            } else {
                return compVal;
            }
        }

        public RangeKey(IComparable startKey, IComparable endKey, double weight, Type keyType, ViewKindB scale, IEnumerable<TextSortableRecord> entries) {
            this.startKey = startKey;
            this.endKey = endKey;
            this.weight = weight;
            this.keyType = keyType;
            this.scale = scale;
            // The entries are copied into a new list, so later changes to the caller's sequence do
            // not show here. A null argument becomes an empty list, so Entries is never null.
            this.entries = entries == null ? new ReadOnlyCollection<TextSortableRecord>(new List<TextSortableRecord>()) : new ReadOnlyCollection<TextSortableRecord>(entries.ToList());
        }
    }
}
