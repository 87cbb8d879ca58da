/*
 * Two immutable record types extend ExtendedRecordBase with their own double readings:
 * DetailedRecord adds six and ExtendedRecord adds eight. Each constructor passes its first ten
 * arguments unchanged to the base constructor, which stores the keys, priority, magnitude and
 * descriptive values. It then copies its remaining arguments into readonly fields that virtual
 * getters return. Ordering comes entirely from the inherited CompareTo, so these extra values
 * never affect how records sort.
 */
#pragma warning disable

using System;
using Newtonsoft.Json;
using Annotations4;
using Annotations5;

namespace Analytics.Records
{
    /// <summary>
    /// Two DetailedRecords that agree on every base key, priority and magnitude compare as 0 even
    /// when Lead, Jitter or any other value declared here differs.
    /// </summary>
    public class DetailedRecord : ExtendedRecordBase, Vector3B, IDescribed, IFieldLike
    {
        private readonly double _lead;
        private readonly double _lag;
        private readonly double _drift;
        private readonly double _jitter;
        private readonly double _skew;
        private readonly double _bias;

        [IndexLabelTag]
        public virtual double Lead { get { return _lead; } }

        [IndexLabelTag]
        public virtual double Lag { get { return _lag; } }

        [IndexLabelTag]
        public virtual double Drift { get { return _drift; } }

        [LabelRecord]
        public virtual double Jitter { get { return _jitter; } }

        [LabelRecord]
        public virtual double Skew { get { return _skew; } }

        [LabelRecord]
        public virtual double Bias { get { return _bias; } }

        /// <summary>
        /// Values are stored exactly as passed, with no range or NaN checks; because all six
        /// trailing parameters are doubles, swapping two of them in a positional call still
        /// compiles and silently files them under the wrong properties.
        /// </summary>
        public DetailedRecord(IComparable primaryKey, IComparable secondaryKey, IComparable tertiaryKey, IComparable quaternaryKey, int priority, double magnitude, AlignmentKind category, double tolerance, SizeSpec mode,
            Geometry.Model.Bounds kind, double lead, double lag, double drift, double jitter, double skew, double bias)
            : base(primaryKey, secondaryKey, tertiaryKey, quaternaryKey, priority, magnitude, category, tolerance, mode, kind)
        {
            _lead = lead;
            _lag = lag;
            _drift = drift;
            _jitter = jitter;
            _skew = skew;
            _bias = bias;
        }
    }

    /// <summary>
    /// The first four and last two values carry RankOffsetLabelTag while Slope and Apex carry
    /// RuleAlpha; none of the eight take part in CompareTo.
    /// </summary>
    public class ExtendedRecord : ExtendedRecordBase, IWeighted, IComparableSample
    {
        private readonly double _crest;
        private readonly double _valley;
        private readonly double _plateau;
        private readonly double _ridge;
        private readonly double _slope;
        private readonly double _apex;
        private readonly double _flank;
        private readonly double _rim;

        [RankOffsetLabelTag]
        public virtual double Crest { get { return _crest; } }

        [RankOffsetLabelTag]
        public virtual double Valley { get { return _valley; } }

        [RankOffsetLabelTag]
        public virtual double Plateau { get { return _plateau; } }

        [RankOffsetLabelTag]
        public virtual double Ridge { get { return _ridge; } }

        [RuleAlpha]
        public virtual double Slope { get { return _slope; } }

        [RuleAlpha]
        public virtual double Apex { get { return _apex; } }

        [RankOffsetLabelTag]
        public virtual double Flank { get { return _flank; } }

        [RankOffsetLabelTag]
        public virtual double Rim { get { return _rim; } }

        /// <summary>
        /// As with DetailedRecord, the base constructor runs before these assignments, and the
        /// eight doubles are kept exactly as given, with no check on how they relate to one
        /// another.
        /// </summary>
        public ExtendedRecord(IComparable primaryKey, IComparable secondaryKey, IComparable tertiaryKey, IComparable quaternaryKey, int priority, double magnitude, AlignmentKind category, double tolerance, SizeSpec mode,
            Geometry.Model.Bounds kind, double crest, double valley, double plateau, double ridge, double slope, double apex, double flank, double rim)
            : base(primaryKey, secondaryKey, tertiaryKey, quaternaryKey, priority, magnitude, category, tolerance, mode, kind)
        {
            _crest = crest;
            _valley = valley;
            _plateau = plateau;
            _ridge = ridge;
            _slope = slope;
            _apex = apex;
            _flank = flank;
            _rim = rim;
        }
    }
}
