/*
 * Holds six measures along with the keys, rank, score and shape data of OrderedRecord. All values
 * are fixed in the constructor. Only the members of OrderedRecord decide the sort order, so two
 * records that differ only in their measures compare as equal.
 */
using System;
using App.Contracts2;
using App.Contracts3;
using App.Settings2;
using Geometry;

namespace App.Ranges
{
    public partial class TimedRecord : OrderedRecord, IDescribed, IRecord, ILineShape, IDimensionedShape, IMeasureTagged, IOrderable, IComparable<IOrderable>, IMeasureLabeled, IMeasure, IMeasurable
    {
        /// <summary>
        /// The first three measures are tagged SettingProfile05 and the last three TitleEntry, so
        /// attribute-driven code splits them into two groups.
        /// </summary>
        [SettingProfile05]
        public virtual double FirstMeasure { get; }
        [SettingProfile05]
        public virtual double SecondMeasure { get; }
        [SettingProfile05]
        public virtual double ThirdMeasure { get; }
        [TitleEntry]
        public virtual double FourthMeasure { get; }
        [TitleEntry]
        public virtual double FifthMeasure { get; }
        [TitleEntry]
        public virtual double SixthMeasure { get; }
        /// <summary>
        /// The first ten arguments go to OrderedRecord, and the six measures are stored exactly as
        /// passed.
        /// </summary>
        public TimedRecord( IComparable primaryKey, IComparable secondaryKey, IComparable tertiaryKey, IComparable quaternaryKey, int rank, double score, ShapeSide bounds, double offset, ShapeKind unit, AxisSet category, double firstMeasure, double secondMeasure, double thirdMeasure, double fourthMeasure, double fifthMeasure, double sixthMeasure ) : base( primaryKey, secondaryKey, tertiaryKey, quaternaryKey, rank, score, bounds, offset, unit, category )
        {
            FirstMeasure = firstMeasure;
            SecondMeasure = secondMeasure;
            ThirdMeasure = thirdMeasure;
            FourthMeasure = fourthMeasure;
            FifthMeasure = fifthMeasure;
            SixthMeasure = sixthMeasure;
        }
    }
}
