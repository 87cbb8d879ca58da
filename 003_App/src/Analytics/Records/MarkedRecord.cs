/*
 * Record with six numeric values added to AbstractRecord's keys, count, weight and Bounds, all set
 * once by the constructor and read-only afterwards. Its fields and attributes match SixValueRecord
 * one for one, and sorting uses only the base CompareTo, so the values never affect order.
 */
using System;
using Annotations4;
using Annotations5;
using App.Core;
using Geometry.Model;

namespace Analytics.Records
{
    public class MarkedRecord : AbstractRecord, IShaped, Vector3A, IDescribed, IFieldLike, IComparableSample, IValued, IComparable<IComparableSample>, IAmount, Annotations5.IDescribed, Annotations5.IGrouped, IWeighted
    {
        private readonly double firstValue;
        private readonly double secondValue;
        private readonly double thirdValue;
        private readonly double fourthValue;
        private readonly double fifthValue;
        private readonly double sixthValue;


        /// <summary>
        /// IndexLabelTag marks the first three values and LabelRecord the last three.
        /// </summary>
        [IndexLabelTag]
        public virtual double FirstValue => firstValue;

        [IndexLabelTag]
        public virtual double SecondValue => secondValue;

        [IndexLabelTag]
        public virtual double ThirdValue => thirdValue;


        [LabelRecord]
        public virtual double FourthValue => fourthValue;

        [LabelRecord]
        public virtual double FifthValue => fifthValue;

        [LabelRecord]
        public virtual double SixthValue => sixthValue;


        /// <summary>
        /// Values are stored in parameter order with no checks, so NaN or infinite inputs pass
        /// through unchanged.
        /// </summary>
        public MarkedRecord(System.IComparable firstKey, System.IComparable secondKey, int count, double weight, Bounds unit, double firstValue, double secondValue, double thirdValue, double fourthValue, double fifthValue, double sixthValue)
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
