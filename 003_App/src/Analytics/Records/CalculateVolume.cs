/*
 * Holds the backing fields for the record classes' partial declarations. Every field is readonly,
 * so each is written only by its class's constructor and read back by the getters in the companion
 * part. RankedRecord's fields hold the shared keys and metrics; each derived class adds six fields
 * of its own, or nine in DetailedRecord2.
 */
using System;
using Autodesk.Revit.DB;
using App.Parameters;
using App.Core;
using Annotations5;
using System.Runtime.CompilerServices;

namespace Analytics.Records
{
    public partial class WeightedRecord : RankedRecord, Vector3A, IDescribed, IFieldLike, IComparableSample, IValued, IComparable<IComparableSample>, IAmount, Annotations5.IDescribed, Annotations5.IGrouped, IWeighted
    {
        /// <summary>
        /// These fields are assigned once by the WeightedRecord constructor; nothing else in these
        /// files writes them.
        /// </summary>
        readonly double _amplitude;
        readonly double _phase;
        readonly double _offset;
        readonly double _period;
        readonly double _threshold;
        readonly double _limit;
    }

    public partial class ScoredRecord : RankedRecord, IStatistic, IDescribed, IFieldLike, IComparableSample, IValued, IComparable<IComparableSample>, IAmount, Annotations5.IDescribed, Annotations5.IGrouped, Vector3A, IWeighted
    {
        readonly double _decay;
        readonly double _gain;
        readonly double _drift;
        readonly double _jitter;
        readonly double _skew;
        readonly double _bias;
    }

    public partial class TimedRecord : RankedRecord, IWeighted, IComparableSample, IValued, IComparable<IComparableSample>, IAmount
    {
        readonly double _width;
        readonly double _height;
        readonly double _depth;
        readonly double _radius;
        readonly double _length;
        readonly double _margin;
    }

    public partial class BandedRecord : RankedRecord, IStatistic, IDescribed, IFieldLike, IComparableSample, IValued, IComparable<IComparableSample>, IAmount, Annotations5.IDescribed, Annotations5.IGrouped, Vector3A, IWeighted
    {
        readonly double _mass;
        readonly double _charge;
        readonly double _velocity;
        readonly double _momentum;
        readonly double _energy;
        readonly double _heat;
    }

    public partial class LabelledRecord : RankedRecord, IWeighted, IComparableSample, IValued, IComparable<IComparableSample>, IAmount
    {
        readonly double _minimum;
        readonly double _maximum;
        readonly double _median;
        readonly double _mode;
        readonly double _spread;
        /// <summary>
        /// _caption is the one reference-typed field among the derived records, so it is the only
        /// one there that can hold null.
        /// </summary>
        readonly string _caption;
    }

    public abstract partial class RankedRecord : IDescribed, IFieldLike, IComparableSample, IValued, IComparable<IComparableSample>, IAmount, Annotations5.IDescribed, Annotations5.IGrouped, IRankable
    {
        /// <summary>
        /// The keys are typed as the non-generic IComparable, so CompareTo's key comparisons depend
        /// on each key's own CompareTo accepting the other key's runtime type.
        /// </summary>
        readonly IComparable _primaryKey;
        readonly IComparable _secondaryKey;
        readonly int _rank;
        readonly double _score;
        readonly double _weight;
        /// <summary>
        /// _tier is stored here but takes no part in RankedRecord's ordering.
        /// </summary>
        readonly int _tier;
    }

    public partial class DetailedRecord2 : RankedRecord, IWeighted, IComparableSample, IValued, IComparable<IComparableSample>, IAmount
    {
        readonly double _anchor;
        readonly double _pivot;
        readonly double _ceiling;
        readonly double _floor;
        readonly double _lead;
        readonly double _trail;
        readonly double _top;
        readonly double _bottom;
        readonly double _stride;
    }
}
