/*
 * Holds six gain values and a free-text description on top of the keys, rank, score and shape data
 * of OrderedRecord. Everything is set once in the constructor and is read-only afterwards.
 * OrderedRecord.CompareTo sorts these records without looking at the gains or the description.
 */
using System;
using App.Contracts2;
using App.Contracts3;
using App.Settings2;
using Geometry;

namespace App.Ranges
{
    public class LabeledDetailedRecord : OrderedRecord, IMeasurable, IOrderable, IRecord, IComparable<IOrderable>, IDescribed
    {
        /// <summary>
        /// All six gains carry the same BoundEntry tag, so code that reads this attribute handles
        /// them as one group.
        /// </summary>
        [BoundEntry]
        public virtual double PrimaryGain { get; }
        [BoundEntry]
        public virtual double SecondaryGain { get; }
        [BoundEntry]
        public virtual double TertiaryGain { get; }
        [BoundEntry]
        public virtual double QuaternaryGain { get; }
        [BoundEntry]
        public virtual double QuinaryGain { get; }
        [BoundEntry]
        public virtual double SenaryGain { get; }
        /// <summary>
        /// This property has no attribute and is stored exactly as passed, so it can be null or
        /// empty.
        /// </summary>
        public virtual string Description { get; }
        public LabeledDetailedRecord( IComparable primaryKey, IComparable secondaryKey, IComparable tertiaryKey, IComparable quaternaryKey, int rank, double score, ShapeSide bounds, double offset, ShapeKind unit, AxisSet category, double primaryGain, double secondaryGain, double tertiaryGain, double quaternaryGain, double quinaryGain, double senaryGain, string description ) : base( primaryKey, secondaryKey, tertiaryKey, quaternaryKey, rank, score, bounds, offset, unit, category )
        {
            PrimaryGain = primaryGain;
            SecondaryGain = secondaryGain;
            TertiaryGain = tertiaryGain;
            QuaternaryGain = quaternaryGain;
            QuinaryGain = quinaryGain;
            SenaryGain = senaryGain;
            Description = description;
        }
    }
}
