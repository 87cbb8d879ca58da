using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Geometry;
using Slicing;

namespace Routing
{
    /// <summary>
    /// Members of GeometryExtensions that its callers use: the grid point of a
    /// flattened point, the size check of the outer-loop filter (DistinctPathsByAxis), and the
    /// lambda cache and closure CollectEdges runs through.
    /// </summary>
    public static partial class GeometryExtensions
    {
        private sealed partial class DelegateCache
        {
            internal static readonly DelegateCache Instance2 = new DelegateCache();

            /// <summary>The two end points of a label segment.</summary>
            internal IEnumerable<Vector3D> ExpandBa(LineSegment segment) => new[] { segment.First, segment.Second };

            /// <summary>Median keeps the values that are numbers (not NaN, not infinite).</summary>
            internal bool IsFinite(double value) => !double.IsNaN(value) && !double.IsInfinity(value);
        }

        /// <summary>The points CollectEdges gathers; AddSegments adds the sample points of a grouped edge.</summary>
        private sealed class EdgeCollector
        {
            public List<Vector3D> Results;

            public void AddSegments(Polyline edge) => Results.AddRange(GeometryExtensions3.SamplePoints(edge));
        }

        /// <summary>The grid point of a point flattened by ProjectToPlane, at the grid's default scale.</summary>
        public static IntPoint ToIntPoint(this Vector3D point) => ToScaledPoint(point, 1000000.0);

        /// <summary>A grid point scaled back (the inverse of ToScaledPoint): plane coordinates, Z = 0.</summary>
        public static Vector3D ToVector3D(this IntPoint point, double scale) => new Vector3D { X = point.X / scale, Y = point.Y / scale, Z = 0 };

        /// <summary>
        /// True when a loop reaches beyond what the integer grid (scale 1e6) can hold, so it cannot
        /// be compared as a polygon.
        /// </summary>
        public static bool IsOversized(this Polyline loop)
        {
            double limit = long.MaxValue / 4d / 1000000.0;
            return loop.Corners.Any(point => Math.Abs(point.X) > limit || Math.Abs(point.Y) > limit || Math.Abs(point.Z) > limit);
        }
    }
}
