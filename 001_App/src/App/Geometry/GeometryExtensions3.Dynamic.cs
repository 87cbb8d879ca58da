using System.Collections.Generic;
using Geometry;

namespace App.Geometry
{
    /// <summary>
    /// Members of GeometryExtensions3 that the Analysis outline checks call under other names: which
    /// points lie in the outlines (IntersectsPlanes = IsWithinRegion) and an outline's corners
    /// (GetProfiles = ToVertexList, as FindSplitPoints/ExtractVertices).
    /// </summary>
    public static partial class GeometryExtensions3
    {
        public static List<bool> IntersectsPlanes(List<Polyline> polylines, List<Vector3D> points, bool inclusive = false, double tolerance = 1e-06) => IsWithinRegion(polylines, points, inclusive, tolerance);

        public static List<Vector3D> GetProfiles(Contour contour, double closeTolerance, double pointTolerance) => ToVertexList(contour, closeTolerance, pointTolerance);
    }
}
