using System.Collections.Generic;
using Geometry;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        // Crossing points of two curves: BondAnalytics names IntersectionPoints/CurveIntersections so.
        public static List<Vector3D> IntersectCurves(this Curve2 curve, Curve2 other, double tolerance = 1e-6) => IntersectPaths(curve, other, tolerance);
    }
}
