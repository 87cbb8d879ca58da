using System.Collections.Generic;
using Geometry;

namespace App.Geometry
{
    /// <summary>
    /// Members that Geometry.Sections calls under these names and forms; each one is the kernel
    /// operation of the same meaning.
    /// </summary>
    public static partial class GeometryExtensions2
    {
        public static Vector3D TransformPoint(this Vector3D point, Matrix4x4 transform) => TransformItem((Component)point, transform) as Vector3D;

        public static Vector3D TranslatePoint(this Vector3D point, Vector3 offset) => Translate(point, offset);
    }

    public static partial class GeometryExtensions3
    {
        public static Vector3D GetCenter(this Curve2 curve, double tolerance = 1e-06) => CentroidDynamic(curve, tolerance);

        public static bool IsValidPointSet(this List<Vector3D> points, double tolerance = 1e-06) => HasValidPoints(points, tolerance);

        public static bool ContainsAllVertices(this CompositeCurve composite, List<Vector3D> points, bool inside = true, double tolerance = 1e-06) => IsWithinRegion(composite, points, inside, tolerance);

        public static double LengthDynamic(this Vector3D point, Curve2 curve) => Length(point, curve);

        public static double Length(this Curve2 curve, Curve2 other, double tolerance = 1e-06)
        {
            var pair = GeometryExtensions.ClosestPointsOrdered(curve, other, tolerance);
            return Distance(pair.First, pair.Second);
        }
    }
}

namespace App.Geometry
{
    /// <summary>
    /// Translation of a contour that keeps its type, as SectionCalculator calls it.
    /// </summary>
    public static partial class GeometryExtensions2
    {
        public static CompositeCurve Translate(this CompositeCurve curve, Vector3 offset) => (CompositeCurve)Translate((Component)curve, offset);

        public static Polyline Translate(this Polyline polyline, Vector3 offset) => (Polyline)Translate((Component)polyline, offset);

        /// <summary>An arc moved as a curve of a section outline (Valuation's lipped sections).</summary>
        public static CircularArc Translate(this CircularArc arc, Vector3 offset) => (CircularArc)Translate((Component)arc, offset);
    }
}

namespace App.Geometry
{
    /// <summary>
    /// Kernel operations under the names and forms GeoClustering calls them by.
    /// </summary>
    public static partial class GeometryExtensions2
    {
        public static LineSegment ExtendSegment(this LineSegment segment, double atStart = 0d, double atEnd = 0d, bool byOffset = false, double tolerance = 1e-06) => Extend(segment, atStart, atEnd, byOffset, tolerance);

        public static Vector3D ScalePoint(this Vector3D point, Vector3D origin, Vector3 factors) => Scale(point, origin, factors);
    }

    public static partial class GeometryExtensions3
    {
        public static bool AreCoplanar(this List<Vector3D> points, double tolerance = 1e-06) => IsPlanar(points, tolerance);

        /// <summary>
        /// Whether the points of two regions, taken together, lie in one plane.
        /// </summary>
        public static bool xc9b339f3307a407b(this List<Vector3D> points, double tolerance = 1e-06) => IsPlanar(points, tolerance);

        public static bool ContainsArcVertices(this CompositeCurve composite, List<Vector3D> points, bool inside = true, double tolerance = 1e-06) => IsWithinRegion(composite, points, inside, tolerance);

        public static bool ContainsCurve(this CompositeCurve composite, Curve2 curve, bool inside = true, double tolerance = 1e-06) => IsWithinRegion(composite, curve, inside, tolerance);

        /// <summary>
        /// The diagonal of the box, from its minimum to its maximum corner.
        /// </summary>
        public static Vector3 Direction(this BoundingBox box) => box.Max - box.Min;
    }
}
