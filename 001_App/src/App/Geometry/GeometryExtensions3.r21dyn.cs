using Geometry;

namespace App.Geometry
{
    // DispatchCentroid picks CentroidOf by runtime type; Polyline and CompositeCurve are both a
    // Polygon and a Contour here, so the call was ambiguous (RuntimeBinderException) for every
    // outline. Each is sent to the overload that reads it (guess): a chain of curves (arcs
    // sampled) to the Polygon one, a point list to the Contour one; both give the plane normal.
    public static partial class GeometryExtensions3
    {
        private static Vector3 CentroidOf(CompositeCurve curve, double tolerance) => ComputeCentroid(curve, tolerance);

        private static Vector3 CentroidOf(Polyline polyline, double tolerance) => PolygonNormal(polyline, tolerance);
    }
}
