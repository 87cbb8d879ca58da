/*
 * Record that adds six numeric values to AbstractRecord's keys, count, weight and Bounds, each
 * stored once in a readonly field. The constructor forwards the shared five to the base before
 * filling the values. Sorting uses only the base CompareTo, so the six values never influence
 * order.
 */
using System;
using Annotations4;
using Annotations5;
using App.Core;
using Geometry.Model;

namespace Analytics.Records
{
    public class RangeRecord : AbstractRecord, IWeighted, IComparableSample, IValued, IComparable<IComparableSample>, IAmount
    {
        private readonly double firstValue;
        private readonly double secondValue;
        private readonly double thirdValue;

        private readonly double fourthValue;
        private readonly double fifthValue;
        private readonly double sixthValue;


        /// <summary>
        /// IndexOffsetLabelEntry marks the first three values and OffsetTitleRecord the last three.
        /// </summary>
        [IndexOffsetLabelEntry]
        public virtual double FirstValue => firstValue;

        [IndexOffsetLabelEntry]
        public virtual double SecondValue => secondValue;

        [IndexOffsetLabelEntry]
        public virtual double ThirdValue => thirdValue;


        [OffsetTitleRecord]
        public virtual double FourthValue => fourthValue;

        [OffsetTitleRecord]
        public virtual double FifthValue => fifthValue;

        [OffsetTitleRecord]
        public virtual double SixthValue => sixthValue;


        /// <summary>
        /// Values are stored in parameter order without range or ordering checks.
        /// </summary>
        public RangeRecord(System.IComparable firstKey, System.IComparable secondKey, int count, double weight, Bounds unit, double firstValue, double secondValue, double thirdValue, double fourthValue, double fifthValue, double sixthValue)
            : base(firstKey, secondKey, count, weight, unit)
        {
            this.firstValue = firstValue;
            this.secondValue = secondValue;

            this.thirdValue = thirdValue;
            this.fourthValue = fourthValue;

            this.fifthValue = fifthValue;
            this.sixthValue = sixthValue;
        }
    }
}
