/*
 * Holds a calibration record: the keys, rank, score and shape data of OrderedRecord plus six fixed
 * offsets. All values are set once in the constructor and are read-only afterwards. Sorting uses
 * only the members of the base class, so two records that differ only in their offsets compare as
 * equal.
 */
using System;
using App.Contracts2;
using App.Contracts3;
using App.Settings2;
using Geometry;

namespace App.Ranges
{
    public partial class CalibratedRecord : OrderedRecord, IDescribed, IRecord, ILineShape, IDimensionedShape, IMeasureTagged, IOrderable, IComparable<IOrderable>, IMeasureLabeled, IMeasure, IMeasurable
    {
        /// <summary>
        /// The first three offsets are tagged SettingProfile05 and the last three TitleEntry, so
        /// code that reads these attributes treats the two groups of three differently.
        /// </summary>
        [SettingProfile05]
        public virtual double FirstOffset { get; }
        [SettingProfile05]
        public virtual double SecondOffset { get; }
        [SettingProfile05]
        public virtual double ThirdOffset { get; }
        [TitleEntry]
        public virtual double FourthOffset { get; }
        [TitleEntry]
        public virtual double FifthOffset { get; }
        [TitleEntry]
        public virtual double SixthOffset { get; }
        /// <summary>
        /// The first ten arguments go straight to OrderedRecord, and the six offsets are stored
        /// exactly as passed.
        /// </summary>
        public CalibratedRecord( IComparable primaryKey, IComparable secondaryKey, IComparable tertiaryKey, IComparable quaternaryKey, int rank, double score, ShapeSide bounds, double offset, ShapeKind unit, AxisSet category, double firstOffset, double secondOffset, double thirdOffset, double fourthOffset, double fifthOffset, double sixthOffset ) : base( primaryKey, secondaryKey, tertiaryKey, quaternaryKey, rank, score, bounds, offset, unit, category )
        {
            FirstOffset = firstOffset;
            SecondOffset = secondOffset;
            ThirdOffset = thirdOffset;
            FourthOffset = fourthOffset;
            FifthOffset = fifthOffset;
            SixthOffset = sixthOffset;
        }
    }
}
