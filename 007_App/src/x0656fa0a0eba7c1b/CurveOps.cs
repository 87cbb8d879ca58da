using System;
using System.Collections.Generic;
using System.Linq;
using Geometry.Extensions;
using ShapeModels;

namespace x0656fa0a0eba7c1b
{
    /// <summary>Vector and curve operations of the geometry model.</summary>
    public static class CurveOps
    {
        /// <summary>The vector scaled to length one; a zero vector stays zero.</summary>
        public static DirectionVector Normalize(DirectionVector v)
        {
            double length = Math.Sqrt(v.X * v.X + v.Y * v.Y + v.Z * v.Z);
            return length == 0.0 ? new DirectionVector() : v / length;
        }
    }

    /// <summary>Point-set operations of the geometry model.</summary>
    public static class SolidOps
    {
        /// <summary>The points with those closer than the tolerance to an earlier one removed.</summary>
        public static List<Caption> RemoveDuplicates(List<Caption> points, double tolerance)
        {
            var result = new List<Caption>();
            foreach (var point in points)
            {
                if (!result.Any(kept => GeometryExtensions.SquaredDistance(kept, point) <= tolerance * tolerance)) result.Add(point);
            }
            return result;
        }

        /// <summary>The closest pair of points between two curves, each curve taken as its straight pieces.</summary>
        public static Pair<Caption, Caption> ClosestPoints(CurveSegment first, CurveSegment second, double tolerance)
        {
            Pair<Caption, Caption> best = null;
            double bestDistance = double.MaxValue;
            foreach (Segment a in GeometryExtensions.ToSegments(first))
            {
                foreach (Segment b in GeometryExtensions.ToSegments(second))
                {
                    var pair = GeometryExtensions.ClosestPoints(a, b);
                    double d = GeometryExtensions.SquaredDistance(pair.First, pair.Second);
                    if (d < bestDistance) { bestDistance = d; best = pair; }
                }
            }
            return best;
        }
    }
}
