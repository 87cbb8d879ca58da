/*
 * Record that extends ExtendedRecordBase with six numeric values. Its constructor forwards four
 * keys, count, weight, kind, scale, a SizeSpec and a Bounds unchanged to the base, then stores the
 * six values in readonly fields that never change afterwards. Comparison is inherited from
 * ExtendedRecordBase, since this class declares no CompareTo of its own.
 */
using System;
using Annotations4;
using Annotations5;
using App.Core;
using Geometry.Model;

namespace Analytics.Records
{
    public class EightValueRecord : ExtendedRecordBase, IAmount, IValued, Vector3B, IDescribed, IFieldLike, IComparableSample, IComparable<IComparableSample>, Annotations5.IDescribed, Annotations5.IGrouped, IWeighted
    {
        private readonly double firstValue;
        private readonly double secondValue;
        private readonly double thirdValue;
        private readonly double fourthValue;
        private readonly double fifthValue;
        private readonly double sixthValue;


        /// <summary>
        /// IndexLabelTag marks the first three values and LabelRecord the last three, the same
        /// split used by MarkedRecord and SixValueRecord.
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
        /// Here unit is a SizeSpec and bounds a separate Bounds, unlike the AbstractRecord
        /// subclasses, where the Bounds argument itself is named unit.
        /// </summary>
        public EightValueRecord(System.IComparable firstKey, System.IComparable secondKey, System.IComparable thirdKey, System.IComparable fourthKey, int count, double weight, AlignmentKind kind, double scale, SizeSpec unit, Bounds bounds, double firstValue, double secondValue, double thirdValue, double fourthValue, double fifthValue, double sixthValue)
            : base(firstKey, secondKey, thirdKey, fourthKey, count, weight, kind, scale, unit, bounds)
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
