/*
 * Four immutable record types built on RecordBase, each pairing the shared first key, second key,
 * rank and weight with its own set of values. Each constructor hands those four shared arguments
 * to RecordBase and then copies the rest into readonly fields read back through virtual getters.
 * Sorting uses RecordBase.CompareTo alone, so none of the values declared here change how records
 * order against each other.
 */
#pragma warning disable

using System;
using Newtonsoft.Json;
using Annotations4;
using Annotations5;

namespace Analytics.Records
{
    /// <summary>
    /// Threshold, Ceiling and Floor carry RankIndexOffsetTag while Peak, Trough and Midpoint carry
    /// RankIndexOffsetBadge.
    /// </summary>
    public class FlaggedRecord : RecordBase, Vector3C, IDescribed, IFieldLike, IComparableSample
    {
        private readonly double _threshold;
        private readonly double _ceiling;
        private readonly double _floor;
        private readonly double _peak;
        private readonly double _trough;
        private readonly double _midpoint;

        [RankIndexOffsetTag]
        public virtual double Threshold { get { return _threshold; } }

        [RankIndexOffsetTag]
        public virtual double Ceiling { get { return _ceiling; } }

        [RankIndexOffsetTag]
        public virtual double Floor { get { return _floor; } }

        [RankIndexOffsetBadge]
        public virtual double Peak { get { return _peak; } }

        [RankIndexOffsetBadge]
        public virtual double Trough { get { return _trough; } }

        [RankIndexOffsetBadge]
        public virtual double Midpoint { get { return _midpoint; } }

        /// <summary>
        /// No relation between the values is enforced: a floor above the ceiling, or a midpoint
        /// outside them, is stored as given. All six trailing parameters are doubles, so a
        /// positional call that swaps two of them still compiles.
        /// </summary>
        public FlaggedRecord(IComparable firstKey, IComparable secondKey, int rank, double weight, double threshold, double ceiling, double floor, double peak, double trough, double midpoint)
            : base(firstKey, secondKey, rank, weight)
        {
            _threshold = threshold;
            _ceiling = ceiling;
            _floor = floor;
            _peak = peak;
            _trough = trough;
            _midpoint = midpoint;
        }
    }

    /// <summary>
    /// Ten values of its own; Spread alone carries no attribute, and the last six all carry
    /// RuleLambda.
    /// </summary>
    public class RangedRecord : RecordBase, IWeighted, IComparableSample
    {
        private readonly double _lower;
        private readonly double _upper;
        private readonly double _center;
        private readonly double _spread;
        private readonly double _step;
        private readonly double _sample;
        private readonly double _window;
        private readonly double _gate;
        private readonly double _marker;
        private readonly double _gauge;

        [OffsetLabelTag]
        public virtual double Lower { get { return _lower; } }

        [RankLabelTag]
        public virtual double Upper { get { return _upper; } }

        [RankOffsetLabelTag]
        public virtual double Center { get { return _center; } }

        public virtual double Spread { get { return _spread; } }

        [RuleLambda]
        public virtual double Step { get { return _step; } }

        [RuleLambda]
        public virtual double Sample { get { return _sample; } }

        [RuleLambda]
        public virtual double Window { get { return _window; } }

        [RuleLambda]
        public virtual double Gate { get { return _gate; } }

        [RuleLambda]
        public virtual double Marker { get { return _marker; } }

        [RuleLambda]
        public virtual double Gauge { get { return _gauge; } }

        /// <summary>
        /// Lower, upper and center are kept as passed with no check that lower ≤ center ≤ upper.
        /// Two records equal in keys, rank and weight compare as 0 whatever these ten hold.
        /// </summary>
        public RangedRecord(IComparable firstKey, IComparable secondKey, int rank, double weight, double lower, double upper, double center, double spread, double step,
            double sample, double window, double gate, double marker, double gauge)
            : base(firstKey, secondKey, rank, weight)
        {
            _lower = lower;
            _upper = upper;
            _center = center;
            _spread = spread;
            _step = step;
            _sample = sample;
            _window = window;
            _gate = gate;
            _marker = marker;
            _gauge = gauge;
        }
    }

    /// <summary>
    /// Seven values; Onset carries OffsetLabelTag and the other six carry RankLabelTag.
    /// </summary>
    public class ThresholdRecord : RecordBase, IWeighted, IComparableSample
    {
        private readonly double _onset;
        private readonly double _attack;
        private readonly double _decay;
        private readonly double _sustain;
        private readonly double _release;
        private readonly double _hold;
        private readonly double _recovery;

        [OffsetLabelTag]
        public virtual double Onset { get { return _onset; } }

        [RankLabelTag]
        public virtual double Attack { get { return _attack; } }

        [RankLabelTag]
        public virtual double Decay { get { return _decay; } }

        [RankLabelTag]
        public virtual double Sustain { get { return _sustain; } }

        [RankLabelTag]
        public virtual double Release { get { return _release; } }

        [RankLabelTag]
        public virtual double Hold { get { return _hold; } }

        [RankLabelTag]
        public virtual double Recovery { get { return _recovery; } }

        /// <summary>
        /// With seven same-typed trailing doubles, a positional call that swaps two of them still
        /// compiles and stores them under the wrong properties.
        /// </summary>
        public ThresholdRecord(IComparable firstKey, IComparable secondKey, int rank, double weight, double onset, double attack, double decay, double sustain, double release, double hold, double recovery)
            : base(firstKey, secondKey, rank, weight)
        {
            _onset = onset;
            _attack = attack;
            _decay = decay;
            _sustain = sustain;
            _release = release;
            _hold = hold;
            _recovery = recovery;
        }
    }

    /// <summary>
    /// Unlike its siblings, it holds a string and a geometry vector alongside a single
    /// RuleLambda-tagged Score.
    /// </summary>
    public class NamedItemRecord : RecordBase, IWeighted, IComparableSample
    {
        private readonly string _tag;
        private readonly Geometry.Model.Vector _source;
        private readonly double _score;

        public virtual string Tag { get { return _tag; } }

        public virtual Geometry.Model.Vector Source { get { return _source; } }

        [RuleLambda]
        public virtual double Score { get { return _score; } }

        /// <summary>
        /// The tag and source are stored with no null check, so Tag and Source return whatever was
        /// passed, null included.
        /// </summary>
        public NamedItemRecord(IComparable firstKey, IComparable secondKey, int rank, double weight, string tag, Geometry.Model.Vector source, double score)
            : base(firstKey, secondKey, rank, weight)
        {
            _tag = tag;
            _source = source;
            _score = score;
        }
    }
}
