/*
 * Record that adds three values and three matching bands to AbstractRecord's keys, count, weight
 * and Bounds. The constructor forwards the first five arguments to the base and stores the
 * remaining six in readonly fields, so nothing changes after construction. Sorting comes only from
 * the base CompareTo, so none of the six numbers affects order.
 */
using System;
using Annotations4;
using Annotations5;
using App.Core;
using Geometry.Model;

namespace Analytics.Records
{
    public class BandRecord : AbstractRecord, Vector3C, IDescribed, IFieldLike, IComparableSample, IValued, IComparable<IComparableSample>, IAmount, Annotations5.IDescribed, Annotations5.IGrouped, IWeighted
    {
        private readonly double lowerValue;
        private readonly double middleValue;
        private readonly double upperValue;
        private readonly double lowerBand;
        private readonly double middleBand;
        private readonly double upperBand;


        /// <summary>
        /// The three values carry RankIndexOffsetTag and the three bands RankIndexOffsetBadge,
        /// splitting the six numbers into two attributed groups.
        /// </summary>
        [RankIndexOffsetTag]
        public virtual double LowerValue => lowerValue;

        [RankIndexOffsetTag]
        public virtual double MiddleValue => middleValue;

        [RankIndexOffsetTag]
        public virtual double UpperValue => upperValue;


        [RankIndexOffsetBadge]
        public virtual double LowerBand => lowerBand;

        [RankIndexOffsetBadge]
        public virtual double MiddleBand => middleBand;

        [RankIndexOffsetBadge]
        public virtual double UpperBand => upperBand;


        /// <summary>
        /// Arguments are stored exactly as given; nothing checks that lower, middle and upper are
        /// in ascending order or that bands are non-negative.
        /// </summary>
        public BandRecord(System.IComparable firstKey, System.IComparable secondKey, int count, double weight, Bounds unit, double lowerValue, double middleValue, double upperValue, double lowerBand, double middleBand, double upperBand)
            : base(firstKey, secondKey, count, weight, unit)
        {
            this.lowerValue = lowerValue;
            this.middleValue = middleValue;

            this.upperValue = upperValue;
            this.lowerBand = lowerBand;

            this.middleBand = middleBand;
            this.upperBand = upperBand;
        }
    }
}
