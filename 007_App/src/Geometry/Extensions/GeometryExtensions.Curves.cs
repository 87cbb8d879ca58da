using System;
using System.Collections.Generic;
using System.Linq;
using App.Resources;
using x0656fa0a0eba7c1b;
using ShapeModels;

namespace Geometry.Extensions
{
    // 007's geometry model, named inside the namespace so that 001's Geometry types (the
    // enclosing namespace) do not hide it.
    using ShapeModels;

    // The curve operations the geometry extensions rest on: pieces, boxes, end points, closest
    // points, intersections and spline evaluation.
    public static partial class GeometryExtensions
    {
        private const int ArcPieces = 64;

        public static double Dot(DirectionVector a, DirectionVector b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

        public static DirectionVector Cross(DirectionVector a, DirectionVector b) => new DirectionVector { X = a.Y * b.Z - a.Z * b.Y, Y = a.Z * b.X - a.X * b.Z, Z = a.X * b.Y - a.Y * b.X };

        /// <summary>The unsigned angle between two vectors, 0 to π; zero vectors give 0.</summary>
        public static double AngleBetween(DirectionVector a, DirectionVector b)
        {
            double la = a.Length, lb = b.Length;
            if (la == 0.0 || lb == 0.0) return 0.0;
            return Math.Acos(Math.Max(-1.0, Math.Min(1.0, Dot(a, b) / (la * lb))));
        }

        public static bool PointsMatch(Caption a, Caption b, double tolerance) => SquaredDistance(a, b) <= tolerance * tolerance;

        /// <summary>A value or point is undefined when it is null or holds NaN; the message is logged.</summary>
        public static bool IsUndefined(Caption point, string name, string message)
        {
            if (point != null && !double.IsNaN(point.X) && !double.IsNaN(point.Y) && !double.IsNaN(point.Z)) return false;
            Logger.Log(name + message);
            return true;
        }

        public static bool IsUndefined(Line2 line, string name, string message)
        {
            if (line != null && !IsUndefined(line.Origin, name, message) && line.Direction != null && line.Direction.Length > 0.0) return false;
            Logger.Log(name + message);
            return true;
        }

        /// <summary>The simple pieces of a curve: chains, sets and polylines are split, other curves stay whole.</summary>
        public static IEnumerable<CurveSegment> Decompose(CurveSegment curve)
        {
            switch (curve)
            {
                case null: return Enumerable.Empty<CurveSegment>();
                case Node node: return node.Segments.SelectMany(Decompose).Concat(PolylinePieces(node.Points));
                case CurveChain2 chain: return chain.Segments.SelectMany(Decompose);
                case ShapeSet shapes: return (shapes.Curves ?? Enumerable.Empty<CurveSegment>()).SelectMany(Decompose);
                case Polyline polyline: return PolylinePieces(polyline.Vertices);
                default: return new[] { curve };
            }
        }

        private static IEnumerable<CurveSegment> PolylinePieces(List<Caption> vertices)
        {
            for (int i = 1; i < vertices.Count; i++) yield return new Segment { Start = vertices[i - 1], End = vertices[i] };
        }

        /// <summary>A curve as straight pieces: arcs, sampled curves and splines are approximated.</summary>
        public static List<Segment> ToSegments(CurveSegment curve)
        {
            var result = new List<Segment>();
            foreach (CurveSegment piece in Decompose(curve))
            {
                List<Caption> points = SamplePoints(piece);
                if (piece is Segment segment) result.Add(segment);
                else for (int i = 1; i < points.Count; i++) result.Add(new Segment { Start = points[i - 1], End = points[i] });
            }
            return result;
        }

        /// <summary>The straight pieces of a boundary.</summary>
        public static List<Segment> GetSegments(Node node) => node == null ? null : ToSegments(node);

        /// <summary>The length of a curve, summed over its straight pieces.</summary>
        public static double GetLength(CurveSegment curve) => ToSegments(curve).Sum(s => Math.Sqrt(SquaredDistance(s.Start, s.End)));

        private static List<Caption> SamplePoints(CurveSegment piece)
        {
            switch (piece)
            {
                case Segment segment: return new List<Caption> { segment.Start, segment.End };
                case Circle circle:
                    return Enumerable.Range(0, ArcPieces + 1).Select(i => ArcPoint(circle, circle.StartAngle + (circle.EndAngle - circle.StartAngle) * i / ArcPieces)).ToList();
                case Curve2 sampled: return sampled.Points.ToList();
                case Spline spline: return Enumerable.Range(0, ArcPieces + 1).Select(i => EvaluatePoint(spline, (double)i / ArcPieces)).ToList();
                default: return new List<Caption>();
            }
        }

        private static Caption ArcPoint(Circle circle, double angle) => new Caption { X = circle.Center.X + circle.Radius * Math.Cos(angle), Y = circle.Center.Y + circle.Radius * Math.Sin(angle), Z = circle.Center.Z };

        public static Caption GetArcStart(Circle circle) => ArcPoint(circle, circle.StartAngle);

        public static Caption GetArcEnd(Circle circle) => ArcPoint(circle, circle.EndAngle);

        public static Caption GetStartPoint(CurveSegment curve) => ToSegments(curve).FirstOrDefault()?.Start;

        public static Caption GetEndPoint(CurveSegment curve) => ToSegments(curve).LastOrDefault()?.End;

        public static List<Caption> GetVertices(Polyline polyline) => polyline.Vertices.ToList();

        public static bool IsClosed(CurveSegment curve, double tolerance)
        {
            Caption start = GetStartPoint(curve), end = GetEndPoint(curve);
            return start != null && end != null && PointsMatch(start, end, tolerance);
        }

        /// <summary>The box of a curve's points.</summary>
        public static Anchor GetAnchor(this CurveSegment curve)
        {
            var points = ToSegments(curve).SelectMany(s => new[] { s.Start, s.End }).ToList();
            if (!points.Any()) return null;
            return new Anchor
            {
                Min = new Caption { X = points.Min(p => p.X), Y = points.Min(p => p.Y), Z = points.Min(p => p.Z) },
                Max = new Caption { X = points.Max(p => p.X), Y = points.Max(p => p.Y), Z = points.Max(p => p.Z) },
            };
        }

        /// <summary>The center of a box.</summary>
        public static Caption GetBoxCenter(Anchor box) => box == null ? null : (box.Min + box.Max) / 2.0;

        public static bool Overlaps(Anchor a, Anchor b, double tolerance)
        {
            if (a == null || b == null) return false;
            return a.Min.X <= b.Max.X + tolerance && b.Min.X <= a.Max.X + tolerance
                && a.Min.Y <= b.Max.Y + tolerance && b.Min.Y <= a.Max.Y + tolerance
                && a.Min.Z <= b.Max.Z + tolerance && b.Min.Z <= a.Max.Z + tolerance;
        }

        /// <summary>The closest points of two straight pieces.</summary>
        public static Pair<Caption, Caption> ClosestPoints(Segment a, Segment b)
        {
            DirectionVector d1 = a.End - a.Start, d2 = b.End - b.Start, r = a.Start - b.Start;
            double aa = Dot(d1, d1), ee = Dot(d2, d2), f = Dot(d2, r);
            double s, t;
            if (aa <= 1e-18 && ee <= 1e-18) return new Pair<Caption, Caption>(a.Start, b.Start);
            if (aa <= 1e-18) { s = 0.0; t = Clamp01(f / ee); }
            else
            {
                double c = Dot(d1, r);
                if (ee <= 1e-18) { t = 0.0; s = Clamp01(-c / aa); }
                else
                {
                    double bb = Dot(d1, d2), denom = aa * ee - bb * bb;
                    s = denom != 0.0 ? Clamp01((bb * f - c * ee) / denom) : 0.0;
                    t = (bb * s + f) / ee;
                    if (t < 0.0) { t = 0.0; s = Clamp01(-c / aa); }
                    else if (t > 1.0) { t = 1.0; s = Clamp01((bb - c) / aa); }
                }
            }
            return new Pair<Caption, Caption>(a.Start + d1 * s, b.Start + d2 * t);
        }

        private static double Clamp01(double v) => v < 0.0 ? 0.0 : v > 1.0 ? 1.0 : v;

        private static IEnumerable<Caption> Intersect(Segment first, Segment second, double tolerance)
        {
            var pair = ClosestPoints(first, second);
            if (SquaredDistance(pair.First, pair.Second) <= tolerance * tolerance) yield return pair.First;
        }

        private static IEnumerable<Caption> Intersect(CurveSegment first, CurveSegment second, double tolerance)
        {
            var points = new List<Caption>();
            foreach (Segment a in ToSegments(first))
                foreach (Segment b in ToSegments(second))
                    points.AddRange(Intersect(a, b, tolerance));
            return SolidOps.RemoveDuplicates(points, tolerance);
        }

        public static Caption ClosestPoint(Segment segment, Caption point, bool bounded)
        {
            DirectionVector d = segment.End - segment.Start;
            double len2 = Dot(d, d);
            if (len2 == 0.0) return segment.Start;
            double t = Dot(point - segment.Start, d) / len2;
            if (bounded) t = Clamp01(t);
            return segment.Start + d * t;
        }

        public static Caption ClosestPoint(Line2 line, Caption point, double tolerance)
        {
            DirectionVector d = CurveOps.Normalize(line.Direction);
            return line.Origin + d * Dot(point - line.Origin, d);
        }

        public static Caption ClosestPoint(Circle circle, Caption point, double tolerance) => ClosestOnPieces(circle, point);

        public static Caption ClosestPoint(Curve2 curve, Caption point, double tolerance) => ClosestOnPieces(curve, point);

        private static Caption ClosestOnPieces(CurveSegment curve, Caption point)
            => ToSegments(curve).Select(s => ClosestPoint(s, point, true)).OrderBy(p => SquaredDistance(p, point)).FirstOrDefault();

        /// <summary>The basis function of the given index and degree at t, on the knots with their end
        /// indexes clamped (the knots hold control points + degree - 1 values).</summary>
        public static double BasisFunction(List<double> knots, int index, int degree, double t)
        {
            if (degree == 0)
            {
                double low = knots[Math.Max(Math.Min(index, knots.Count - 1), 0)];
                double high = knots[Math.Max(Math.Min(index + 1, knots.Count - 1), 0)];
                if (low == high) return 0.0;
                bool atEnd = t == knots[knots.Count - 1] && high == t;
                return (low <= t && t < high) || atEnd ? 1.0 : 0.0;
            }
            double left = (t - knots[Math.Max(Math.Min(index, knots.Count - 1), 0)]) * InverseKnotSpan(knots, index, degree);
            double right = (knots[Math.Max(Math.Min(index + degree + 1, knots.Count - 1), 0)] - t) * InverseKnotSpan(knots, index + 1, degree);
            return left * BasisFunction(knots, index, degree - 1, t) + right * BasisFunction(knots, index + 1, degree - 1, t);
        }

        /// <summary>The basis value at a normalised parameter t (0 to 1).</summary>
        public static double BasisValue(List<double> knots, int index, int degree, double t) => EvaluateBasis(knots, index, degree, t, 0);

        /// <summary>The point of a rational spline at a normalised parameter t (0 to 1).</summary>
        public static Caption EvaluatePoint(Spline spline, double t)
        {
            int degree = GetDegree(spline);
            var sum = new Caption();
            double weight = 0.0;
            for (int i = 0; i < spline.ControlPoints.Count; i++)
            {
                double b = BasisValue(spline.Knots, i - 1, degree, t) * spline.Weights[i];
                sum += spline.ControlPoints[i] * b;
                weight += b;
            }
            return sum / weight;
        }

        public static int[] GetControlPointCounts(Surface surface)
            => new[] { surface.KnotsU.Count() - surface.DegreeU + 1, surface.KnotsV.Count() - surface.DegreeV + 1 };

        /// <summary>The point of a rational spline surface at normalised parameters u and v.</summary>
        public static Caption EvaluatePoint(Surface surface, double u, double v)
        {
            var mapper = new IndexMapper { Counts = GetControlPointCounts(surface) };
            List<double> knotsU = surface.KnotsU.ToList(), knotsV = surface.KnotsV.ToList();
            var sum = new Caption();
            double weight = 0.0;
            for (int i = 0; i < mapper.Counts[0]; i++)
            {
                for (int j = 0; j < mapper.Counts[1]; j++)
                {
                    double b = BasisValue(knotsU, i - 1, surface.DegreeU, u) * BasisValue(knotsV, j - 1, surface.DegreeV, v) * surface.Weights[mapper.Map(i, j)];
                    sum += surface.ControlPoints[mapper.Map(i, j)] * b;
                    weight += b;
                }
            }
            return sum / weight;
        }
    }
}
