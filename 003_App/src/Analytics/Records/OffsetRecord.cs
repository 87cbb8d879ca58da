/*
 * Record that adds three values and three matching offsets to AbstractRecord's keys, count, weight
 * and Bounds. The constructor passes the shared five to the base and stores the other six once in
 * readonly fields. Ordering comes only from the base CompareTo.
 */
using System;
using Annotations4;
using Annotations5;
using App.Core;
using Geometry.Model;

namespace Analytics.Records
{
    public class OffsetRecord : AbstractRecord, IWeighted, IComparableSample, IValued, IComparable<IComparableSample>, IAmount
    {
        private readonly double lowerValue;
        private readonly double middleValue;
        private readonly double upperValue;
        private readonly double lowerOffset;
        private readonly double middleOffset;
        private readonly double upperOffset;


        /// <summary>
        /// The three values carry RuleOmega and the three offsets OffsetLabelRecord.
        /// </summary>
        [RuleOmega]
        public virtual double LowerValue => lowerValue;

        [RuleOmega]
        public virtual double MiddleValue => middleValue;

        [RuleOmega]
        public virtual double UpperValue => upperValue;


        [OffsetLabelRecord]
        public virtual double LowerOffset => lowerOffset;

        [OffsetLabelRecord]
        public virtual double MiddleOffset => middleOffset;

        [OffsetLabelRecord]
        public virtual double UpperOffset => upperOffset;


        /// <summary>
        /// Stores each argument as given; nothing ties an offset to its value or checks lower,
        /// middle and upper order.
        /// </summary>
        public OffsetRecord(System.IComparable firstKey, System.IComparable secondKey, int count, double weight, Bounds unit, double lowerValue, double middleValue, double upperValue, double lowerOffset, double middleOffset, double upperOffset)
            : base(firstKey, secondKey, count, weight, unit)
        {
            this.lowerValue = lowerValue;
            this.middleValue = middleValue;

            this.upperValue = upperValue;
            this.lowerOffset = lowerOffset;

            this.middleOffset = middleOffset;
            this.upperOffset = upperOffset;
        }
    }
}
