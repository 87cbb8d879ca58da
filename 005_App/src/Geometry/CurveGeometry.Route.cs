// Members of 005's CurveGeometry.GeometryExtensions (its files stay out as a repeat of part 001's
// kernel) that the route planner's search calls (RoutePlanner.cs: step back along a placement's
// leader, keep it off its element's outline and its bounds, measure boxes along the grid axes).
// Outlines are closed chains of points in the plane (X, Y).
using System;
using System.Collections.Generic;
using System.Linq;
using Geometry;

namespace CurveGeometry
{
    /// <summary>An edge of an outline, by its end point (End).</summary>
    public class BarrierEdge
    {
        public Point2 End { get; set; }
    }

    public static partial class GeometryExtensions
    {
        /// <summary>The length of a vector.</summary>
        public static double VectorLength(Vector3 vector) => Math.Sqrt(vector * vector);

        /// <summary>The vector of length 1 along a vector; a vector shorter than the tolerance gives the zero vector.</summary>
        public static Vector3 UnitVector(Vector3 vector, double tolerance)
        {
            double length = VectorLength(vector);
            return length < tolerance ? new Vector3() : vector / length;
        }

        /// <summary>The dot product of two vectors.</summary>
        public static double DotProduct(Vector3 first, Vector3 second) => first * second;

        /// <summary>The size of a box (lowest and highest corners) along an axis.</summary>
        public static double SizeAlong(Point2 min, Point2 max, Vector3 axis) => Math.Abs((max - min) * axis);

        /// <summary>The edges of a closed outline, the last one back to the first point.</summary>
        public static List<BarrierEdge> OutlineEdges(Barrier outline)
        {
            var points = outline?.Points ?? new List<Point2>();
            return points.Select((point, i) => new BarrierEdge { End = points[(i + 1) % points.Count] }).ToList();
        }

        /// <summary>The distance from a point to a closed outline (its nearest edge).</summary>
        public static double DistanceToOutline(Point2 point, Barrier outline)
        {
            var points = outline?.Points ?? new List<Point2>();
            if (points.Count == 0) return double.PositiveInfinity;
            if (points.Count == 1) return VectorLength(point - points[0]);
            return Edges(points).Min(edge => DistanceToSegment(point, edge.Item1, edge.Item2));
        }

        /// <summary>Whether a box touches a closed outline (within the tolerance).</summary>
        public static bool BoxTouchesOutline(Barrier outline, BoundingVolume box, double tolerance)
        {
            var corners = new Barrier { Points = new List<Point2> { box.Min, new Point2 { X = box.Max.X, Y = box.Min.Y }, box.Max, new Point2 { X = box.Min.X, Y = box.Max.Y } } };
            return OutlinesOverlap(outline, corners, tolerance);
        }

        /// <summary>Two closed outlines touch when an edge of one comes within the tolerance of the other or one holds the other.</summary>
        internal static bool OutlinesOverlap(Barrier first, Barrier second, double tolerance)
        {
            var a = first?.Points ?? new List<Point2>();
            var b = second?.Points ?? new List<Point2>();
            if (a.Count == 0 || b.Count == 0) return false;
            if (a.Any(point => Inside(point, b)) || b.Any(point => Inside(point, a))) return true;
            foreach (var edge in Edges(a))
            {
                if (Edges(b).Any(other => SegmentsCross(edge.Item1, edge.Item2, other.Item1, other.Item2)
                    || DistanceToSegment(edge.Item1, other.Item1, other.Item2) <= tolerance || DistanceToSegment(other.Item1, edge.Item1, edge.Item2) <= tolerance)) return true;
            }
            return false;
        }

        private static IEnumerable<Tuple<Point2, Point2>> Edges(List<Point2> points) => points.Select((point, i) => Tuple.Create(point, points[(i + 1) % points.Count]));

        private static double Cross(Point2 o, Point2 a, Point2 b) => (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);

        private static bool SegmentsCross(Point2 p1, Point2 p2, Point2 q1, Point2 q2)
        {
            double d1 = Cross(q1, q2, p1), d2 = Cross(q1, q2, p2), d3 = Cross(p1, p2, q1), d4 = Cross(p1, p2, q2);
            return ((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0));
        }

        private static bool Inside(Point2 point, List<Point2> polygon)
        {
            if (polygon.Count < 3) return false;
            bool inside = false;
            for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
            {
                if ((polygon[i].Y > point.Y) != (polygon[j].Y > point.Y) && point.X < (polygon[j].X - polygon[i].X) * (point.Y - polygon[i].Y) / (polygon[j].Y - polygon[i].Y) + polygon[i].X) inside = !inside;
            }
            return inside;
        }

        private static double DistanceToSegment(Point2 point, Point2 start, Point2 end)
        {
            var along = end - start;
            double lengthSquared = along * along;
            double t = lengthSquared == 0 ? 0 : Math.Max(0, Math.Min(1, ((point - start) * along) / lengthSquared));
            return VectorLength(point - (start + along * t));
        }
    }
}

namespace Angles
{
    public static class AngleMath
    {
        /// <summary>The angle (radians) whose cosine is given, the cosine held to [-1, 1].</summary>
        public static double ClampedAcos(double cosine) => Math.Acos(Math.Max(-1.0, Math.Min(1.0, cosine)));
    }
}
