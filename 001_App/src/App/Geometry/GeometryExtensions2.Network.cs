using Geometry;

namespace App.Geometry
{
    public static partial class GeometryExtensions2
    {
        // BondAnalytics names Extend so (start-side and end-side lengths; negative trims).
        public static Curve2 TrimEnds(this CircularArc arc, double startExtension, double endExtension, bool offset, double tolerance) => Extend(arc, startExtension, endExtension, offset, tolerance);
        public static LineSegment TrimEnds(this LineSegment segment, double startExtension, double endExtension, bool offset, double tolerance) => Extend(segment, startExtension, endExtension, offset, tolerance);
    }
}
