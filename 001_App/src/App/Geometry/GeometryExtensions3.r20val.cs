using Geometry;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        /// <summary>
        /// OffsetCurve of a pivot held as a plain curve (Valuation ToSchedule reads IPivotBinding.Pivot):
        /// a member's pivot is its line, so the line overload answers (another curve kind throws).
        /// </summary>
        public static Vector3 OffsetCurve(this Curve2 curve, double angle) => OffsetCurve((LineSegment)curve, angle);
    }
}
