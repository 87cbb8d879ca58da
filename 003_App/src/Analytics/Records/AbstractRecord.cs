/*
 * Base for immutable records keyed by two comparable values plus a count, a weight and a Bounds
 * value. Subclasses pass these five through this constructor and add their own readonly numbers.
 * CompareTo orders any two records derived from this class by first key, then second key, then
 * count, then weight, and falls back to comparing type names for any other IComparableSample.
 */
using System;
using Annotations5;
using App.Core;
using Geometry.Model;

namespace Analytics.Records
{
    public abstract class AbstractRecord : IDescribed, IFieldLike, IComparableSample, IValued, IComparable<IComparableSample>, IAmount, Annotations5.IDescribed, Annotations5.IGrouped, IRecordMarker
    {
        private readonly System.IComparable firstKey;
        private readonly System.IComparable secondKey;

        private readonly int count;
        private readonly double weight;

        private readonly Bounds unit = Bounds.Default;


        public virtual System.IComparable FirstKey => firstKey;

        public virtual System.IComparable SecondKey => secondKey;


        public virtual int Count => count;

        public virtual double Weight => weight;


        public virtual Bounds Unit => unit;


        public AbstractRecord(System.IComparable firstKey, System.IComparable secondKey, int count, double weight, Bounds unit)
        {
            this.firstKey = firstKey;
            this.secondKey = secondKey;

            this.count = count;
            this.weight = weight;

            this.unit = unit;
        }

        /// <summary>
        /// A BandRecord and a DenseRecord are both AbstractRecords, so they are compared by keys
        /// and not by type; only a sample outside this hierarchy takes the type-name branch.
        /// </summary>
        public int CompareTo(IComparableSample that)
        {
            var t = that as AbstractRecord;
            if (t is null)
                return GetType().Name.CompareTo(that.GetType().Name);

            // Reads the virtual properties rather than the fields, so a subclass that overrides
            // FirstKey, SecondKey, Count or Weight also changes the sort order.
            var aComparisonInTime = this.FirstKey.CompareTo(t.FirstKey);
            if (aComparisonInTime == 0)
            {
                var aComparisonInOrder = this.SecondKey.CompareTo(t.SecondKey);
                if (aComparisonInOrder == 0)
                {
                    var aComparisonInIndex = this.Count.CompareTo(t.Count);
                    // Double.CompareTo treats NaN as smaller than every number and equal to
                    // another NaN, so records with NaN weight sort first among otherwise equal
                    // records.
                    return aComparisonInIndex == 0 ? this.Weight.CompareTo(t.Weight) : aComparisonInIndex;
                }
                else
                    return aComparisonInOrder;
            }
            else
                return aComparisonInTime;
        }
    }
}
