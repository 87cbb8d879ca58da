using System;
using Geometry;

namespace App.Geometry
{
    /// <summary>
    /// The orientation of a member about its line (for the record transforms of
    /// Geometry4.ModelExtensions, the pipe transforms, DynamicBindingHelpers.ToAngle).
    /// </summary>
    public static partial class GeometryExtensions3
    {
        /// <summary>
        /// The unit vector across the line at the given angle (radians) about it, counted from the
        /// line's upward normal (global Z without its part along the line; global X for a vertical
        /// line). Geometry.Sections.ProfileExtensions.AngleBetween gives the angle back.
        /// </summary>
        public static Vector3 OffsetCurve(this LineSegment line, double angle)
        {
            Vector3 axis = GeometryExtensions2.Normalize(line.Second - line.First);
            Vector3 normal = RollReference(axis);
            Vector3 side = Cross(axis, normal);
            return normal * Math.Cos(angle) + side * Math.Sin(angle);
        }

        internal static Vector3 RollReference(Vector3 axis)
        {
            Vector3 up = Math.Abs(Dot(axis, Vector3.UnitZ)) > 1 - 1e-9 ? Vector3.UnitX : Vector3.UnitZ;
            return GeometryExtensions2.Normalize(up - axis * Dot(axis, up));
        }
    }
}
