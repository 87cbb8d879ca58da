/*
 * Record that extends ExtendedRecordBase with six numeric values and a text label. The constructor
 * forwards four keys, count, weight, kind, scale, a SizeSpec and a Bounds unchanged to the base,
 * then stores the values and label in readonly fields that never change afterwards. Comparison is
 * inherited from ExtendedRecordBase, so neither the values nor the label take part in ordering.
 */
using System;
using Annotations4;
using Annotations5;
using App.Core;
using Geometry.Model;

namespace Analytics.Records
{
    public class TextualRecord : ExtendedRecordBase, IAmount, IValued, IWeighted, IComparableSample, IComparable<IComparableSample>
    {
        private readonly double firstValue;
        private readonly double secondValue;
        private readonly double thirdValue;
        private readonly double fourthValue;
        private readonly double fifthValue;
        private readonly double sixthValue;
        /// <summary>
        /// Stored without a null or empty check, so Label returns exactly what the caller passed.
        /// </summary>
        private readonly string label;


        /// <summary>
        /// All six values carry IndexLabelEntry; the label property has no attribute.
        /// </summary>
        [IndexLabelEntry]
        public virtual double FirstValue => firstValue;

        [IndexLabelEntry]
        public virtual double SecondValue => secondValue;

        [IndexLabelEntry]
        public virtual double ThirdValue => thirdValue;

        [IndexLabelEntry]
        public virtual double FourthValue => fourthValue;

        [IndexLabelEntry]
        public virtual double FifthValue => fifthValue;

        [IndexLabelEntry]
        public virtual double SixthValue => sixthValue;

        public virtual string Label => label;

        /// <summary>
        /// Seventeen parameters: ten forwarded to the base, then six values in order, then the
        /// label.
        /// </summary>
        public TextualRecord(System.IComparable firstKey, System.IComparable secondKey, System.IComparable thirdKey, System.IComparable fourthKey, int count, double weight, AlignmentKind kind, double scale, SizeSpec unit, Bounds bounds, double firstValue, double secondValue, double thirdValue, double fourthValue, double fifthValue, double sixthValue, string label)
            : base(firstKey, secondKey, thirdKey, fourthKey, count, weight, kind, scale, unit, bounds)
        {
            this.firstValue = firstValue;
            this.secondValue = secondValue;
            this.thirdValue = thirdValue;
            this.fourthValue = fourthValue;
            this.fifthValue = fifthValue;
            this.sixthValue = sixthValue;
            this.label = label;
        }
    }
}
