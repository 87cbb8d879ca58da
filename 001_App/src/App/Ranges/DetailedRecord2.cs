/*
 * Holds four start and end pairs (X, Y, Z, W) along with the keys, rank, score and shape data of
 * OrderedRecord. All values are read-only once the constructor has run. Ordering comes only from
 * OrderedRecord.CompareTo, so these pairs play no part in sorting.
 */
using System;
using App.Contracts2;
using App.Contracts3;
using App.Settings2;
using Geometry;

namespace App.Ranges
{
    public class DetailedRecord2 : OrderedRecord, IMeasurable, IOrderable, IRecord, IComparable<IOrderable>, IDescribed
    {
        [SettingProfile02]
        public virtual double XStart { get; }
        [SettingProfile02]
        public virtual double XEnd { get; }
        [SettingProfile02]
        public virtual double YStart { get; }
        [SettingProfile02]
        public virtual double YEnd { get; }
        /// <summary>
        /// Only the Z pair is tagged SettingProfile15, while the X, Y and W pairs share
        /// SettingProfile02.
        /// </summary>
        [SettingProfile15]
        public virtual double ZStart { get; }
        [SettingProfile15]
        public virtual double ZEnd { get; }
        [SettingProfile02]
        public virtual double WStart { get; }
        [SettingProfile02]
        public virtual double WEnd { get; }
        /// <summary>
        /// Each start and end is stored as given, with no check between the two values of a pair,
        /// so a start can be larger than its end.
        /// </summary>
        public
        DetailedRecord2( IComparable primaryKey, IComparable secondaryKey, IComparable tertiaryKey, IComparable quaternaryKey, int rank, double score, ShapeSide bounds, double offset, ShapeKind unit, AxisSet category, double xStart, double xEnd, double yStart, double yEnd, double zStart, double zEnd, double wStart, double wEnd ) : base( primaryKey, secondaryKey, tertiaryKey, quaternaryKey, rank, score, bounds, offset, unit, category )
        {
            XStart = xStart;
            XEnd = xEnd;
            YStart = yStart;
            YEnd = yEnd;
            ZStart = zStart;
            ZEnd = zEnd;
            WStart = wStart;
            WEnd = wEnd;
        }
    }
}
