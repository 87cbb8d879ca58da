/*
 * A mutable settings bag of plain get/set properties with no validation and no links between them.
 * Every double starts as NaN to mark it unset, Period starts at zero, and Source starts at its
 * type's default.
 */
using Annotations4;
using App.Core;

namespace App.Portfolio
{
    public class OscillatorSettings : IValued
    {
        private Holding _firstControlPoint;

        public virtual Holding Source
        {
            get => _firstControlPoint;
            set => _firstControlPoint = value;
        }

        /// <summary>
        /// NaN compares unequal to everything, itself included, so an unset value must be tested
        /// with double.IsNaN rather than ==.
        /// </summary>
        double _firstSlope = double.NaN;

        [RuleAlt]
        public virtual double UpperBand
        {
            get => _firstSlope;
            set => _firstSlope = value;
        }

        /// <summary>
        /// Each band is independent, so setting UpperBand below LowerBand is not rejected.
        /// </summary>
        double _firstMultiplier = double.NaN;

        [RankLabelTag]
        public virtual double LowerBand
        {
            get => _firstMultiplier;
            set => _firstMultiplier = value;
        }

        double _secondSlope = double.NaN;

        [IndexLabelRecord]
        public virtual double MiddleBand
        {
            get => _secondSlope;
            set => _secondSlope = value;
        }

        double _secondMultiplier = double.NaN;

        [IndexLabelTag]
        public virtual double Threshold
        {
            get => _secondMultiplier;
            set => _secondMultiplier = value;
        }

        int _curveDegree;

        /// <summary>
        /// Unlike the doubles, this int has no unset marker. An unassigned Period reads as 0, and
        /// any value, including a negative one, is stored as given.
        /// </summary>
        public virtual int Period
        {
            get => _curveDegree;
            set => _curveDegree = value;
        }

        double _startParameter = double.NaN;

        [WidthLabelEntry]
        public virtual double Multiplier
        {
            get => _startParameter;
            set => _startParameter = value;
        }

        double _endParameter = double.NaN;

        [RankIndexOffsetLabelRecord]
        public virtual double SignalLevel
        {
            get => _endParameter;
            set => _endParameter = value;
        }

        /// <summary>
        /// Nothing orders MinValue against MaxValue, so a MinValue greater than MaxValue is stored
        /// unchanged.
        /// </summary>
        double _startStraightDistance = double.NaN;

        [RankIndexOffsetSpan]
        public virtual double MinValue
        {
            get => _startStraightDistance;
            set => _startStraightDistance = value;
        }

        double _endStraightDistance = double.NaN;
        [RuleAltGamma]
        public virtual double MaxValue
        {
            get => _endStraightDistance;
            set => _endStraightDistance = value;
        }
    }
}
