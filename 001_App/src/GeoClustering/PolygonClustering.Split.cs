using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Geometry;
using Geometry.Sections;
using Records4;

namespace GeoClustering
{
    /// <summary>
    /// The leaf split that CurveExtensions.SplitSegments calls.
    /// </summary>
    public static partial class PolygonClustering
    {
        /// <summary>
        /// The leaf split at those of the points that lie on it within tol, each piece a copy of the
        /// leaf carrying its part of the curve.
        /// </summary>
        public static List<Contact> SplitByPoints(Contact leaf, List<Vector3D> points, double tol = 1e-06) =>
            GeometryExtensions2.SplitItem(ShapeExtensions.AsSegment(leaf), points, tol).Select(piece => leaf.WithGeometry(piece)).ToList();
    }
}
