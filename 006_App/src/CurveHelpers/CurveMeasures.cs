using System;
using System.Collections.Generic;
using System.Linq;
using GeometryModel;

namespace CurveHelpers
{
    /// <summary>
    /// Measures of the tagging engine's points, vectors and curves (engine units), with only the
    /// members its callers use. Intersections and closest points work in the plan
    /// (X, Y); a result takes the height of the first curve.
    /// </summary>
    public static partial class CurveMeasures
    {
        public static double Distance(Candidate a, Candidate b) => (a - b).GetLength();

        public static double Dot(DirectionInfo a, DirectionInfo b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

        public static DirectionInfo CrossProduct(DirectionInfo a, DirectionInfo b) =>
            new DirectionInfo(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);

        public static double GetLength(DirectionInfo vector) => vector.GetLength();

        /// <summary>The mean of the points.</summary>
        public static Candidate Average(List<Candidate> points) => new Candidate(
            points.Average(p => p.GetX()), points.Average(p => p.GetY()), points.Average(p => p.GetZ()));

        /// <summary>How far the point lies from the origin along the direction (negative behind it).</summary>
        public static double SignedDistance(Candidate origin, Candidate point, DirectionInfo direction) =>
            Dot(point - origin, CurveTransforms.Normalize(direction));

        /// <summary>
        /// Whether the point lies in the plan outline the points span (their convex hull, within the
        /// tolerance): a column's location inside the footprint its vertical edges make.
        /// </summary>
        public static bool ContainsPoint(Candidate point, List<Candidate> points, double tolerance)
        {
            List<Candidate> hull = PlanHull(points, tolerance);
            if (hull.Count == 0) return false;
            if (hull.Count == 1) return PlanDistance(point, hull[0]) <= tolerance;
            if (hull.Count == 2)
            {
                GeometryCurve segment = new GeometryCurve();
                segment.SetStart(hull[0]);
                segment.SetEnd(hull[1]);
                return PlanDistance(point, ClosestPoint(segment, point, false)) <= tolerance;
            }
            for (int i = 0; i < hull.Count; i++)
            {
                Candidate a = hull[i], b = hull[(i + 1) % hull.Count];
                DirectionInfo edge = b - a;
                double cross = edge.X * (point.GetY() - a.GetY()) - edge.Y * (point.GetX() - a.GetX());
                if (cross < -tolerance * Math.Sqrt(edge.X * edge.X + edge.Y * edge.Y)) return false;
            }
            return true;
        }

        private static double PlanDistance(Candidate a, Candidate b) => Math.Sqrt(Math.Pow(a.GetX() - b.GetX(), 2) + Math.Pow(a.GetY() - b.GetY(), 2));

        /// <summary>The counter-clockwise convex hull of the points in the plan (monotone chain).</summary>
        private static List<Candidate> PlanHull(List<Candidate> points, double tolerance)
        {
            List<Candidate> sorted = points.OrderBy(p => p.GetX()).ThenBy(p => p.GetY()).ToList();
            if (sorted.Count < 3) return RemoveDuplicates(sorted);
            double Turn(Candidate o, Candidate a, Candidate b) =>
                (a.GetX() - o.GetX()) * (b.GetY() - o.GetY()) - (a.GetY() - o.GetY()) * (b.GetX() - o.GetX());
            List<Candidate> hull = new List<Candidate>();
            foreach (var pass in new[] { sorted, Enumerable.Reverse(sorted).ToList() })
            {
                int start = hull.Count;
                foreach (Candidate p in pass)
                {
                    while (hull.Count >= start + 2 && Turn(hull[hull.Count - 2], hull[hull.Count - 1], p) <= tolerance * tolerance) hull.RemoveAt(hull.Count - 1);
                    hull.Add(p);
                }
                hull.RemoveAt(hull.Count - 1);
            }
            return RemoveDuplicates(hull);
        }

        /// <summary>The points in order, each one only once (points closer than 1e-6 are one).</summary>
        public static List<Candidate> RemoveDuplicates(List<Candidate> points)
        {
            List<Candidate> result = new List<Candidate>();
            foreach (Candidate point in points)
                if (!result.Any(other => Distance(point, other) < 1e-6)) result.Add(point);
            return result;
        }

        /// <summary>The point of the line nearest the point; within the segment unless extend is set.</summary>
        public static Candidate ClosestPoint(GeometryCurve line, Candidate point, bool extend)
        {
            DirectionInfo along = line.GetEnd() - line.GetStart();
            double lengthSquared = along.X * along.X + along.Y * along.Y;
            if (lengthSquared == 0) return line.GetStart();
            double t = ((point.GetX() - line.GetStart().GetX()) * along.X + (point.GetY() - line.GetStart().GetY()) * along.Y) / lengthSquared;
            if (!extend) t = Math.Max(0, Math.Min(1, t));
            return line.GetStart() + along * t;
        }

        /// <summary>The point of the arc nearest the point: on its circle where the arc covers that direction, else its nearer end.</summary>
        public static Candidate ClosestPoint(GeometryArc arc, Candidate point, double tolerance)
        {
            double angle = Math.Atan2(point.GetY() - arc.Center.GetY(), point.GetX() - arc.Center.GetX());
            if (arc.CoversAngle(angle, tolerance)) return arc.PointAt(angle);
            return Distance(point, arc.GetStart()) <= Distance(point, arc.GetEnd()) ? arc.GetStart() : arc.GetEnd();
        }

        /// <summary>Where two lines cross in the plan: none when parallel; within both segments unless extend is set.</summary>
        public static List<Candidate> IntersectLines(GeometryCurve first, GeometryCurve second, bool extend, double tolerance)
        {
            DirectionInfo a = first.GetEnd() - first.GetStart();
            DirectionInfo b = second.GetEnd() - second.GetStart();
            DirectionInfo offset = second.GetStart() - first.GetStart();
            double denominator = a.X * b.Y - a.Y * b.X;
            List<Candidate> result = new List<Candidate>();
            if (Math.Abs(denominator) < tolerance * tolerance) return result;
            double t = (offset.X * b.Y - offset.Y * b.X) / denominator;
            double u = (offset.X * a.Y - offset.Y * a.X) / denominator;
            double slackT = tolerance / a.GetLength();
            double slackU = tolerance / b.GetLength();
            if (extend || (t >= -slackT && t <= 1 + slackT && u >= -slackU && u <= 1 + slackU))
                result.Add(first.GetStart() + a * t);
            return result;
        }

        /// <summary>Where a line segment meets an arc in the plan.</summary>
        public static List<Candidate> Intersect(GeometryCurve line, GeometryArc arc, double tolerance)
        {
            DirectionInfo along = line.GetEnd() - line.GetStart();
            double fx = line.GetStart().GetX() - arc.Center.GetX(), fy = line.GetStart().GetY() - arc.Center.GetY();
            double a = along.X * along.X + along.Y * along.Y;
            double b = 2 * (fx * along.X + fy * along.Y);
            double c = fx * fx + fy * fy - arc.Radius * arc.Radius;
            double discriminant = b * b - 4 * a * c;
            List<Candidate> result = new List<Candidate>();
            if (a == 0 || discriminant < -tolerance) return result;
            double root = Math.Sqrt(Math.Max(0, discriminant));
            double slack = tolerance / Math.Sqrt(a);
            foreach (double t in root < tolerance ? new[] { -b / (2 * a) } : new[] { (-b - root) / (2 * a), (-b + root) / (2 * a) })
            {
                if (t < -slack || t > 1 + slack) continue;
                Candidate point = line.GetStart() + along * t;
                double angle = Math.Atan2(point.GetY() - arc.Center.GetY(), point.GetX() - arc.Center.GetX());
                if (arc.CoversAngle(angle, tolerance / Math.Max(arc.Radius, tolerance))) result.Add(point);
            }
            return result;
        }

        public static List<Candidate> Intersect(GeometryArc arc, GeometryCurve line, double tolerance) =>
            Intersect(line, arc, tolerance).Select(p => new Candidate(p.GetX(), p.GetY(), arc.Center.GetZ())).ToList();

        /// <summary>Where two arcs meet in the plan.</summary>
        public static List<Candidate> Intersect(GeometryArc first, GeometryArc second, double tolerance)
        {
            List<Candidate> result = new List<Candidate>();
            double dx = second.Center.GetX() - first.Center.GetX(), dy = second.Center.GetY() - first.Center.GetY();
            double d = Math.Sqrt(dx * dx + dy * dy);
            if (d < tolerance || d > first.Radius + second.Radius + tolerance || d < Math.Abs(first.Radius - second.Radius) - tolerance) return result;
            double a = (first.Radius * first.Radius - second.Radius * second.Radius + d * d) / (2 * d);
            double h = Math.Sqrt(Math.Max(0, first.Radius * first.Radius - a * a));
            double mx = first.Center.GetX() + a * dx / d, my = first.Center.GetY() + a * dy / d;
            var points = h < tolerance
                ? new[] { new Candidate(mx, my, first.Center.GetZ()) }
                : new[] { new Candidate(mx + h * dy / d, my - h * dx / d, first.Center.GetZ()), new Candidate(mx - h * dy / d, my + h * dx / d, first.Center.GetZ()) };
            foreach (Candidate point in points)
            {
                double angle1 = Math.Atan2(point.GetY() - first.Center.GetY(), point.GetX() - first.Center.GetX());
                double angle2 = Math.Atan2(point.GetY() - second.Center.GetY(), point.GetX() - second.Center.GetX());
                if (first.CoversAngle(angle1, tolerance / first.Radius) && second.CoversAngle(angle2, tolerance / second.Radius)) result.Add(point);
            }
            return result;
        }
    }
}

namespace CurveHelpers
{
    public static partial class CurveMeasures
    {
        /// <summary>The angle between two directions, in radians (0 to pi).</summary>
        public static double AngleBetween(DirectionInfo a, DirectionInfo b)
        {
            double lengths = a.GetLength() * b.GetLength();
            return lengths == 0 ? 0 : Math.Acos(Math.Max(-1, Math.Min(1, Dot(a, b) / lengths)));
        }

        /// <summary>How far the point lies from the origin along the direction (not normalised).</summary>
        public static double MeasureAlong(Candidate origin, Candidate point, DirectionInfo direction) => Dot(point - origin, direction);

        /// <summary>The box around all the boxes; none for none.</summary>
        public static BoundsInfo CombineBounds(this List<BoundsInfo> boxes)
        {
            if (boxes == null || boxes.Count == 0) return null;
            return new BoundsInfo(
                new Candidate(boxes.Min(b => b.GetMin().GetX()), boxes.Min(b => b.GetMin().GetY()), boxes.Min(b => b.GetMin().GetZ())),
                new Candidate(boxes.Max(b => b.GetMax().GetX()), boxes.Max(b => b.GetMax().GetY()), boxes.Max(b => b.GetMax().GetZ())));
        }

        /// <summary>Whether the point lies in the plan of the box (its corners in either order), within the tolerance.</summary>
        public static bool LineEqual(Candidate point, BoundsInfo box, double tolerance)
        {
            Candidate a = box.GetMin(), b = box.GetMax();
            return point.GetX() >= Math.Min(a.GetX(), b.GetX()) - tolerance && point.GetX() <= Math.Max(a.GetX(), b.GetX()) + tolerance
                && point.GetY() >= Math.Min(a.GetY(), b.GetY()) - tolerance && point.GetY() <= Math.Max(a.GetY(), b.GetY()) + tolerance;
        }
    }
}
