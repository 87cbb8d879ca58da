// Member of GeometryExtensions3 for ElementExtensions.BoundingBoxes (GetTrussOutline tests the joined points
// of a truss's curves).
using System.Collections.Generic;
using Geometry;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        /// <summary>Whether a run of points closes: as the polyline through them (its last point on its first).</summary>
        public static bool IsClosedLoop(this List<Vector3D> points, double tolerance = 1e-06) => IsClosed2(new Polyline { Corners = points }, tolerance);
    }
}
