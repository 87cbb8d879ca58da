/*
 * Record that extends ExtendedRecordBase with three numeric values, each stored once in a readonly
 * field after the constructor forwards its first ten arguments to the base. Comparison is
 * inherited from ExtendedRecordBase.
 */
using System;
using Annotations4;
using Annotations5;
using App.Core;
using Geometry.Model;

namespace Analytics.Records
{
    public class TripleRecord : ExtendedRecordBase, IWeighted, IComparableSample, IValued, IComparable<IComparableSample>, IAmount
    {
        private readonly double firstValue;

        private readonly double secondValue;
        private readonly double thirdValue;


        /// <summary>
        /// Each value carries a different attribute: RuleSigma on the first, RankOffsetLabelTag on
        /// the second, RuleAlpha on the third.
        /// </summary>
        [RuleSigma]
        public virtual double FirstValue => firstValue;


        [RankOffsetLabelTag]
        public virtual double SecondValue => secondValue;

        [RuleAlpha]
        public virtual double ThirdValue => thirdValue;


        /// <summary>
        /// The three values are stored as given, with no validation.
        /// </summary>
        public TripleRecord(System.IComparable firstKey, System.IComparable secondKey, System.IComparable thirdKey, System.IComparable fourthKey, int count, double weight, AlignmentKind kind, double scale, SizeSpec unit, Bounds bounds, double firstValue, double secondValue, double thirdValue)
            : base(firstKey, secondKey, thirdKey, fourthKey, count, weight, kind, scale, unit, bounds)
        {
            this.firstValue = firstValue;

            this.secondValue = secondValue;
            this.thirdValue = thirdValue;
        }
    }
}
