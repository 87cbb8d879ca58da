using System;
using System.Collections.Generic;
using System.Linq;
using Geometry.Frames;
using Geometry.Shapes;

namespace Geometry.Binding
{
    /// <summary>Arcs of the profiles, given by their centre, start point and end point.</summary>
    public static class ArcBuilder
    {
        /// <summary>
        /// The arc around center from start to end, sweeping the angle between the two radii (less
        /// than a half turn). Start and end must lie at the same distance from the centre within
        /// the tolerance; otherwise, or at a half turn, the plane is undefined and null is
        /// returned after logging.
        /// </summary>
        public static Circle CreateArc(Point2D center, Point2D start, Point2D end, double tolerance)
        {
            Vector3 h = start - center;
            Vector3 i = end - center;
            double radius = CurveBuilder.Length(h);
            if (Math.Abs(radius - CurveBuilder.Length(i)) > tolerance)
            {
                Logger.LogError(nameof(CreateArc) + ": " + nameof(radius));
                return null;
            }
            Vector3 normal = CurveBuilder.Cross(h, i);
            double angle = Math.Atan2(CurveBuilder.Length(normal), h * i);
            if (Math.Abs(angle - Math.PI) < tolerance || CurveBuilder.Length(normal) < tolerance * tolerance)
            {
                Logger.LogError(nameof(CreateArc) + ": " + nameof(angle));
                return null;
            }
            Vector3 axisX = h / radius;
            Vector3 axisZ = normal / CurveBuilder.Length(normal);
            return new Circle
            {
                Frame = new Frame(center, axisX, CurveBuilder.Cross(axisZ, axisX), axisZ),
                Parameter = radius,
                StartAngle = 0,
                EndAngle = angle
            };
        }
    }

    /// <summary>Moves, turns, reflects and cuts the points and shapes of the profiles.</summary>
    public static class CurveBuilder
    {
        internal static double Length(Vector3 v) => Math.Sqrt(v * v);

        internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3
        {
            X = a.Y * b.Z - a.Z * b.Y,
            Y = a.Z * b.X - a.X * b.Z,
            Z = a.X * b.Y - a.Y * b.X
        };

        /// <summary>Turns v by angle about the unit axis n (right-hand rule).</summary>
        internal static Vector3 Turn(Vector3 v, Vector3 n, double angle) =>
            v * Math.Cos(angle) + Cross(n, v) * Math.Sin(angle) + n * (n * v) * (1 - Math.Cos(angle));

        public static Point2D Offset(Point2D point, Vector3 offset) => point + offset;

        /// <summary>Turns the point about the axis through origin by angle (right-hand rule).</summary>
        public static Point2D Rotate(Point2D point, Point2D origin, Vector3 axis, double angle) =>
            origin + Turn(point - origin, axis / Length(axis), angle);

        public static Segment Rotate(Segment segment, Point2D origin, Vector3 axis, double angle) => new Segment
        {
            First = Rotate(segment.First, origin, axis, angle),
            Second = Rotate(segment.Second, origin, axis, angle),
            IsClosed = segment.IsClosed
        };

        public static Point2D Translate(Point2D point, Vector3 offset) => point + offset;

        /// <summary>A moved copy of the shape.</summary>
        public static Detail Translate(Detail detail, Vector3 offset)
        {
            switch (detail)
            {
                case Segment segment:
                    return new Segment { First = segment.First + offset, Second = segment.Second + offset, IsClosed = segment.IsClosed };
                case Circle circle:
                    return new Circle
                    {
                        Frame = new Frame(circle.Frame.Position + offset, circle.Frame.AxisX, circle.Frame.AxisY, circle.Frame.AxisZ),
                        Parameter = circle.Parameter,
                        StartAngle = circle.StartAngle,
                        EndAngle = circle.EndAngle
                    };
                case Ray ray:
                    return new Ray { Origin = ray.Origin + offset, Direction = ray.Direction, Scale = ray.Scale };
                case Rectangle rectangle:
                    return new Rectangle { Origin = rectangle.Origin + offset, AxisU = rectangle.AxisU, AxisV = rectangle.AxisV, LowerBound = rectangle.LowerBound, UpperBound = rectangle.UpperBound };
                case PairGroup group:
                    return new PairGroup { Points = group.Points.Select(p => p + offset).ToList(), Kind = group.Kind };
                case PairShape shape:
                    return new PairShape { Points = shape.Points.Select(p => p + offset).ToList() };
                case CompositePath path:
                    return new CompositePath { Items = path.Items.Select(d => Translate(d, offset)).ToList() };
                default:
                    return detail;
            }
        }

        /// <summary>The point reflected in the plane.</summary>
        public static Point2D ApplyTransform(Point2D point, Transform plane)
        {
            Vector3 n = plane.Normal / Length(plane.Normal);
            return point - n * (2 * ((point - plane.Origin) * n));
        }

        /// <summary>The foot of the point on the plane.</summary>
        public static Point2D ProjectToPlane(Point2D point, Transform plane)
        {
            Vector3 n = plane.Normal / Length(plane.Normal);
            return point - n * ((point - plane.Origin) * n);
        }

        /// <summary>
        /// Cuts the full circle at the points: the pieces run counter-clockwise about the circle's
        /// direction, from each cut to the next, starting from the cut nearest the circle's own
        /// start. One point gives one full turn starting there. Points closer than the tolerance
        /// along the circle count once.
        /// </summary>
        public static List<Detail> Split(Ray circle, List<Point2D> points, double tolerance)
        {
            Circle whole = (Circle)circle;
            Frame frame = whole.Frame;
            double radius = whole.Parameter;
            List<double> angles = new List<double>();
            foreach (Point2D point in points)
            {
                Vector3 v = point - frame.Position;
                double angle = Math.Atan2(v * frame.AxisY, v * frame.AxisX);
                if (angle < 0) angle += 2 * Math.PI;
                if (!angles.Any(a => Math.Abs(a - angle) * radius <= tolerance)) angles.Add(angle);
            }
            angles.Sort();
            List<Detail> pieces = new List<Detail>();
            for (int i = 0; i < angles.Count; i++)
            {
                double end = i + 1 < angles.Count ? angles[i + 1] : angles[0] + 2 * Math.PI;
                pieces.Add(new Circle { Frame = frame, Parameter = radius, StartAngle = angles[i], EndAngle = end });
            }
            return pieces;
        }

        /// <summary>
        /// An arc re-based so that it starts at angle 0 of its frame; other shapes are returned as
        /// they are.
        /// </summary>
        public static Detail Normalize(Detail detail)
        {
            if (!(detail is Circle arc)) return detail;
            Frame f = arc.Frame;
            double a = arc.StartAngle;
            Vector3 axisX = f.AxisX * Math.Cos(a) + f.AxisY * Math.Sin(a);
            Vector3 axisY = f.AxisY * Math.Cos(a) - f.AxisX * Math.Sin(a);
            return new Circle
            {
                Frame = new Frame(f.Position, axisX, axisY, f.AxisZ),
                Parameter = arc.Parameter,
                StartAngle = 0,
                EndAngle = arc.EndAngle - arc.StartAngle
            };
        }
    }
}
