/*
 * Declares immutable record types that share a common ranked base. RankedRecord holds two
 * comparable keys, a rank, a score, a weight and a tier, and each derived record adds its own
 * read-only values: six doubles, or five doubles and a caption in LabelledRecord, or nine doubles
 * in DetailedRecord2. Every derived constructor passes the six base arguments to RankedRecord
 * first and then copies its own arguments into readonly fields, so all values are fixed once
 * construction ends. Ordering comes only from RankedRecord.CompareTo, which reads base fields
 * alone, so subclass values never affect sort order.
 */
using System;
using System.Windows;
using Autodesk.Revit.DB;
using System.Windows.Controls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using App.Parameters;
using App.Core;
using Annotations4;
using Annotations5;
using System.Runtime.CompilerServices;

namespace Analytics.Records
{
    public partial class WeightedRecord : RankedRecord, Vector3A, IDescribed, IFieldLike, IComparableSample, IValued, IComparable<IComparableSample>, IAmount, Annotations5.IDescribed, Annotations5.IGrouped, IWeighted
    {
        /// <summary>
        /// The three [IndexLabelTag] and three [LabelRecord] getters expose constructor-set fields
        /// and have no setter. Derived classes can override them because they are virtual, but the
        /// stored field itself never changes.
        /// </summary>
        [IndexLabelTag]
        public virtual double Amplitude 
        { 
            get => _amplitude; 
        }

        [IndexLabelTag]
        public virtual double Phase 
        { 
            get => _phase; 
        }

        [IndexLabelTag]
        public virtual double Offset 
        { 
            get => _offset; 
        }

        [LabelRecord]
        public virtual double Period 
        { 
            get => _period; 
        }

        [LabelRecord]
        public virtual double Threshold 
        { 
            get => _threshold; 
        }

        [LabelRecord]
        public virtual double Limit 
        { 
            get => _limit; 
        }

        /// <summary>
        /// Every argument after tier is a double, so passing amplitude and phase in swapped order
        /// still compiles. The base part is initialized before this body assigns the six fields.
        /// </summary>
        public WeightedRecord(IComparable primaryKey, 
            IComparable secondaryKey, int rank, double score, double weight, int tier, double amplitude, 
            double phase, double offset, double period, double threshold, 
            double limit) : base(primaryKey, secondaryKey, rank, score, weight, tier) 
        {
            _amplitude = amplitude;
            _phase = phase;
            _offset = offset;
            _period = period;
            _threshold = threshold;
            _limit = limit;
        }
    }

    public partial class ScoredRecord : RankedRecord, IStatistic, IDescribed, IFieldLike, IComparableSample, IValued, IComparable<IComparableSample>, IAmount, Annotations5.IDescribed, Annotations5.IGrouped, Vector3A, IWeighted
    {
        /// <summary>
        /// ScoredRecord follows the same pattern as WeightedRecord: Decay, Gain and Drift are
        /// tagged [IndexLabelTag], and Jitter, Skew and Bias are tagged [LabelRecord].
        /// </summary>
        [IndexLabelTag]
        public virtual double Decay 
        { 
            get => _decay; 
        }

        [IndexLabelTag]
        public virtual double Gain
        { 
            get => _gain;
        }

        [IndexLabelTag]
        public virtual double Drift 
        { 
            get => _drift;
        }
        
        [LabelRecord]
        public virtual double Jitter 
        {
            get => _jitter;
        }

        [LabelRecord]
        public virtual double Skew
        { 
            get => _skew;
        }

        [LabelRecord]
        public virtual double Bias 
        {
            get => _bias; 
        }

        /// <summary>
        /// Decay through bias are assigned in declaration order after the base constructor has
        /// stored the keys, rank, score, weight and tier.
        /// </summary>
        public ScoredRecord(IComparable primaryKey, 
            IComparable secondaryKey, int rank, double score, double weight, int tier, double decay, 
            double gain, double drift, double jitter, double skew, 
            double bias) : base(primaryKey, secondaryKey, rank, score, weight, tier) 
        {
            _decay = decay;
            _gain = gain;
            _drift = drift;
            _jitter = jitter;
            _skew = skew;
            _bias = bias;
        }
    }

    public partial class TimedRecord : RankedRecord, IWeighted, IComparableSample, IValued, IComparable<IComparableSample>, IAmount
    {
        /// <summary>
        /// TimedRecord lists fewer interfaces than WeightedRecord, but it still implements every
        /// interface declared on RankedRecord through inheritance.
        /// </summary>
        [RankIndexOffsetTag]
        public virtual double Width 
        { 
            get => _width;
        }

        [RankIndexOffsetTag]
        public virtual double Height 
        {
            get => _height;
        }

        [RankIndexOffsetTag]
        public virtual double Depth 
        { 
            get => _depth;
        }

        [RankIndexOffsetBadge]
        public virtual double Radius 
        { 
            get => _radius; 
        }

        [RankIndexOffsetBadge]
        public virtual double Length
        { 
            get => _length; 
        }

        [RankIndexOffsetBadge]
        public virtual double Margin 
        { 
            get => _margin;
        }

        /// <summary>
        /// As with the other records, the six trailing doubles are not checked, so negative or NaN
        /// values are stored as given.
        /// </summary>
        public TimedRecord(IComparable primaryKey, 
            IComparable secondaryKey, int rank, double score, double weight, int tier, double width, 
            double height, double depth, double radius, double length,
            double margin) : base(primaryKey, secondaryKey, rank, score, weight, tier)
        {
            _width = width;
            _height = height;
            _depth = depth;
            _radius = radius;
            _length = length;
            _margin = margin;
        }
    }

    public partial class BandedRecord : RankedRecord, IStatistic, IDescribed, IFieldLike, IComparableSample, IValued, IComparable<IComparableSample>, IAmount, Annotations5.IDescribed, Annotations5.IGrouped, Vector3A, IWeighted
    {
        /// <summary>
        /// Mass, Charge and Velocity are tagged [IndexLabelTag], and Momentum, Energy and Heat are
        /// tagged [LabelRecord]. None is computed from another; each is exactly the value passed to
        /// the constructor.
        /// </summary>
        [IndexLabelTag]
        public virtual double Mass 
        { 
            get => _mass;
        }

        [IndexLabelTag]
        public virtual double Charge
        { 
            get => _charge; 
        }

        [IndexLabelTag]
        public virtual double Velocity 
        { 
            get => _velocity;
        }

        [LabelRecord]
        public virtual double Momentum 
        {
            get => _momentum;
        }

        [LabelRecord]
        public virtual double Energy 
        {
            get => _energy;
        }

        [LabelRecord]
        public virtual double Heat 
        { 
            get => _heat;
        }

        public BandedRecord(IComparable primaryKey, 
            IComparable secondaryKey, int rank, double score, double weight, int tier, double mass, 
            double charge, double velocity, double momentum, double energy, 
            double heat) : base(primaryKey, secondaryKey, rank, score, weight, tier) 
        {
            _mass = mass;
            _charge = charge;
            _velocity = velocity;
            _momentum = momentum;
            _energy = energy;
            _heat = heat;
        }
    }

    public partial class LabelledRecord : RankedRecord, IWeighted, IComparableSample, IValued, IComparable<IComparableSample>, IAmount
    {
        /// <summary>
        /// Minimum, Maximum, Median and Spread carry [IndexLabelRecord], while Mode carries
        /// [IndexLabelEntry]. Nothing checks that minimum is at most maximum or that median lies
        /// between them.
        /// </summary>
        [IndexLabelRecord]
        public virtual double Minimum 
        {
            get => _minimum;
        }

        [IndexLabelRecord]
        public virtual double Maximum
        { 
            get => _maximum;
        }

        [IndexLabelRecord]
        public virtual double Median
        { 
            get => _median;
        }

        [IndexLabelEntry]
        public virtual double Mode
        { 
            get => _mode;
        }

        [IndexLabelRecord]
        public virtual double Spread 
        { 
            get => _spread; 
        }

        /// <summary>
        /// Caption is the only string value among the derived records and has no attribute; a null
        /// caption is stored as null.
        /// </summary>
        public virtual string Caption 
        { 
            get => _caption; 
        }

        public LabelledRecord(IComparable primaryKey, 
            IComparable secondaryKey, int rank, double score, double weight, int tier, double minimum, 
            double maximum, double median, double mode, double spread, string caption) : 
            base(primaryKey, secondaryKey, rank, score, weight, tier)
        {
            _minimum = minimum;
            _maximum = maximum;
            _median = median;
            _mode = mode;
            _spread = spread;
            _caption = caption;
        }
    }

    public abstract partial class RankedRecord : IDescribed, IFieldLike, IComparableSample, IValued, IComparable<IComparableSample>, IAmount, Annotations5.IDescribed, Annotations5.IGrouped, IRankable
    {
        /// <summary>
        /// The base keys and metrics are read-only and set once in the constructor. CompareTo calls
        /// CompareTo on this record's PrimaryKey and SecondaryKey, so a null key on the record
        /// being asked throws NullReferenceException.
        /// </summary>
        public virtual IComparable PrimaryKey 
        {
            get => _primaryKey; 
        }

        public virtual IComparable SecondaryKey 
        { 
            get => _secondaryKey; 
        }

        public virtual int Rank 
        { 
            get => _rank; 
        }

        public virtual double Score 
        { 
            get => _score; 
        }

        public virtual double Weight 
        { 
            get => _weight; 
        }

        /// <summary>
        /// Tier is stored and exposed, but CompareTo never reads it, so records that differ only in
        /// tier compare as equal.
        /// </summary>
        public virtual int Tier 
        { 
            get => _tier; 
        }

        public RankedRecord(IComparable primaryKey, 
            IComparable secondaryKey, int rank, double score, double weight, int tier) { _primaryKey = primaryKey; _secondaryKey = secondaryKey; _rank = rank; _score = score; _weight = weight; _tier = tier; }

        /// <summary>
        /// Orders records lexicographically by PrimaryKey, then SecondaryKey, Rank, Score and
        /// finally Weight, and returns the first non-zero result. For example, two records with
        /// equal keys and ranks 2 and 5 return a negative value at the Rank step without looking at
        /// score. Subclass fields are ignored, so a WeightedRecord and a BandedRecord with the same
        /// base values compare as 0.
        /// </summary>
        public int CompareTo(IComparableSample obj)
        {
            // An argument that is not a RankedRecord is ordered by comparing the simple type names
            // as strings, so such samples sort by type name rather than by value. A null argument
            // fails the type test and then throws at obj.GetType().
            if ( ! ( obj is RankedRecord unit ) ) return GetType().Name.CompareTo(obj.GetType().Name);
            int i = PrimaryKey.CompareTo(unit.PrimaryKey);
            if (i == 0) {
                int i2 = SecondaryKey.CompareTo(unit.SecondaryKey);
                if (i2 == 0) {
                    int i3 = Rank.CompareTo(unit.Rank);
                    if (i3 == 0) {
                        // double.CompareTo treats NaN as smaller than any number and as equal to
                        // another NaN, so NaN scores sort first instead of breaking the order.
                        int i4 = Score.CompareTo(unit.Score);
                        if (i4 != 0) { return i4; }
                        // Weight is the last tie-breaker; equal weights make the records compare
                        // as 0.
                        return Weight.CompareTo(unit.Weight);
                    }
                    return i3;
                }
                return i2;
            }
            return i;
        }
    }

    public partial class DetailedRecord2 : RankedRecord, IWeighted, IComparableSample, IValued, IComparable<IComparableSample>, IAmount
    {
        /// <summary>
        /// All nine values carry [RuleRho]. Ceiling and Floor, and likewise Top and Bottom, are
        /// stored independently, with no check that one bounds the other.
        /// </summary>
        [RuleRho]
        public virtual double Anchor 
        {
            get => _anchor;
        }

        [RuleRho]
        public virtual double Pivot
        { 
            get => _pivot; 
        }

        [RuleRho]
        public virtual double Ceiling 
        {
            get => _ceiling;
        }

        [RuleRho]
        public virtual double Floor 
        {
            get => _floor; 
        }

        [RuleRho]
        public virtual double Lead 
        { 
            get => _lead; 
        }

        [RuleRho]
        public virtual double Trail 
        {
            get => _trail; 
        }

        [RuleRho]
        public virtual double Top 
        { 
            get => _top;
        }

        [RuleRho]
        public virtual double Bottom 
        { 
            get => _bottom;
        }

        [RuleRho]
        public virtual double Stride 
        { 
            get => _stride;
        }

        /// <summary>
        /// This is the widest constructor here: six base arguments followed by nine doubles. The
        /// arguments must therefore come exactly in the order anchor, pivot, ceiling, floor, lead,
        /// trail, top, bottom, stride, because swapped values still compile.
        /// </summary>
        public DetailedRecord2(IComparable primaryKey, 
            IComparable secondaryKey, int rank, double score, double weight, int tier, double anchor, 
            double pivot, double ceiling, double floor, double lead, double trail, 
            double top, double bottom , double stride) : 
            base(primaryKey, secondaryKey, rank, score, weight, tier)
        {
            _anchor = anchor;
            _pivot = pivot;
            _ceiling = ceiling;
            _floor = floor;
            _lead = lead;
            _trail = trail;
            _top = top;
            _bottom = bottom;
            _stride = stride;
        }
    }
}
