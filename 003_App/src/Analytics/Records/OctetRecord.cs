/*
 * Record that extends ExtendedRecordBase with eight numeric values. The constructor forwards four
 * keys, count, weight, kind, scale, a SizeSpec and a Bounds to the base, then stores the eight
 * values in readonly fields that never change afterwards. Comparison comes from
 * ExtendedRecordBase, since no CompareTo is declared here.
 */
using System;
using Annotations4;
using Annotations5;
using App.Core;
using Geometry.Model;

namespace Analytics.Records
{
    public class OctetRecord : ExtendedRecordBase, IWeighted, IComparableSample, IValued, IComparable<IComparableSample>, IAmount
    {
        private readonly double firstValue;
        private readonly double secondValue;

        private readonly double thirdValue;
        private readonly double fourthValue;

        private readonly double fifthValue;
        private readonly double sixthValue;

        private readonly double seventhValue;
        private readonly double eighthValue;


        /// <summary>
        /// Every one of the eight values carries RuleSigma, so no value is set apart from the
        /// others by its attribute.
        /// </summary>
        [RuleSigma]
        public virtual double FirstValue => firstValue;

        [RuleSigma]
        public virtual double SecondValue => secondValue;


        [RuleSigma]
        public virtual double ThirdValue => thirdValue;

        [RuleSigma]
        public virtual double FourthValue => fourthValue;


        [RuleSigma]
        public virtual double FifthValue => fifthValue;

        [RuleSigma]
        public virtual double SixthValue => sixthValue;


        [RuleSigma]
        public virtual double SeventhValue => seventhValue;

        [RuleSigma]
        public virtual double EighthValue => eighthValue;


        /// <summary>
        /// The first ten arguments go straight to the base; arguments eleven through eighteen fill
        /// the first through eighth values in order, with no validation.
        /// </summary>
        public OctetRecord(System.IComparable firstKey, System.IComparable secondKey, System.IComparable thirdKey, System.IComparable fourthKey, int count, double weight, AlignmentKind kind, double scale, SizeSpec unit, Bounds bounds, double firstValue, double secondValue, double thirdValue, double fourthValue, double fifthValue, double sixthValue, double seventhValue, double eighthValue)
            : base(firstKey, secondKey, thirdKey, fourthKey, count, weight, kind, scale, unit, bounds)
        {
            this.firstValue = firstValue;
            this.secondValue = secondValue;

            this.thirdValue = thirdValue;
            this.fourthValue = fourthValue;

            this.fifthValue = fifthValue;
            this.sixthValue = sixthValue;

            this.seventhValue = seventhValue;
            this.eighthValue = eighthValue;
        }
    }
}
