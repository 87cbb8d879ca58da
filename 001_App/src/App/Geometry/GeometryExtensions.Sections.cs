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
    }

    public static partial class GeometryExtensions3
    {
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
    }

    public static partial class GeometryExtensions3
    {
        /// <summary>
        /// The diagonal of the box, from its minimum to its maximum corner.
        /// </summary>
        public static Vector3 Direction(this BoundingBox box) => box.Max - box.Min;
    }
}
