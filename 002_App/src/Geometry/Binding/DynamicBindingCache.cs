using System;
using System.Collections.Generic;
using System.Linq;
using Design.Checks;
using Geometry.Shapes;

namespace Geometry.Binding
{
    /// <summary>
    /// The calls the design checks make on a shape or an input whose runtime type picks the
    /// computation.
    /// </summary>
    public static class DynamicBindingCache
    {
        public static double Distance(Point2D a, Point2D b) => CurveBuilder.Length(a - b);

        /// <summary>
        /// The point of the arc at t, where t runs from 0 at the arc's start to 2π at its end; a
        /// full circle is read from its own start.
        /// </summary>
        public static Point2D PointAt(Detail detail, double t)
        {
            Circle arc = detail as Circle ?? (detail is Ray ray ? (Circle)ray : null);
            if (arc == null)
            {
                Logger.LogError(nameof(PointAt) + ": " + detail?.GetType().Name);
                return null;
            }
            double angle = arc.StartAngle + (arc.EndAngle - arc.StartAngle) * t / (2 * Math.PI);
            return arc.Frame.Position + (arc.Frame.AxisX * Math.Cos(angle) + arc.Frame.AxisY * Math.Sin(angle)) * arc.Parameter;
        }

        /// <summary>The point of the circle that faces the given point.</summary>
        public static Point2D TangentPoint(Ray circle, Point2D toward, double tolerance)
        {
            Vector3 v = toward - circle.Origin;
            double length = CurveBuilder.Length(v);
            if (length < tolerance) return null;
            return circle.Origin + v * (circle.Scale / length);
        }

        /// <summary>A path of one shape stands for that shape.</summary>
        public static Detail Unwrap(Detail detail) =>
            detail is CompositePath path && path.Items.Count == 1 ? Unwrap(path.Items[0]) : detail;

        /// <summary>The length of the shape along its course.</summary>
        public static double GetDimension(Detail detail)
        {
            switch (detail)
            {
                case Segment segment:
                    return Distance(segment.First, segment.Second);
                case Circle arc:
                    return arc.Parameter * Math.Abs(arc.EndAngle - arc.StartAngle);
                case Ray circle:
                    return 2 * Math.PI * circle.Scale;
                case PairGroup group:
                    return group.Points.Zip(group.Points.Skip(1), Distance).Sum();
                case CompositePath path:
                    return path.Items.Sum(GetDimension);
                default:
                    Logger.LogError(nameof(GetDimension) + ": " + detail?.GetType().Name);
                    return 0.0;
            }
        }

        /// <summary>The outlines of the specifications; one that gives no outline is left out.</summary>
        public static IEnumerable<Detail> ToDetails(IEnumerable<BaseTrackSpec> details) =>
            (details ?? Enumerable.Empty<BaseTrackSpec>()).Select(DesignExtensions.BuildProfile).Where(d => d != null);
    }

    /// <summary>Lines shared by two circles, and the plane of a boundary.</summary>
    public static class OffsetSolver
    {
        /// <summary>A point the solver found.</summary>
        public class Solution
        {
            public Point2D Point { get; set; }
        }

        /// <summary>
        /// The point of the first circle on the line joining the two centres, facing the second
        /// circle.
        /// </summary>
        public static Solution Solve(Ray first, Ray second, double tolerance) =>
            new Solution { Point = DynamicBindingCache.TangentPoint(first, second.Origin, tolerance) };

        /// <summary>
        /// The plane through the centroid of the boundary, its normal from Newell's sums over the
        /// closed polygon. A boundary with no area gives the horizontal plane through the centroid.
        /// </summary>
        public static Transform FitPlane(List<Point2D> boundary, double tolerance)
        {
            Vector3 normal = new Vector3();
            Vector3 sum = new Vector3();
            for (int i = 0; i < boundary.Count; i++)
            {
                Point2D a = boundary[i];
                Point2D b = boundary[(i + 1) % boundary.Count];
                normal += new Vector3 { X = (a.Y - b.Y) * (a.Z + b.Z), Y = (a.Z - b.Z) * (a.X + b.X), Z = (a.X - b.X) * (a.Y + b.Y) };
                sum += a - new Point2D();
            }
            double length = CurveBuilder.Length(normal);
            return new Transform
            {
                Origin = new Point2D() + sum / Math.Max(boundary.Count, 1),
                Normal = length < tolerance ? Vector3.UnitZ : normal / length
            };
        }
    }

    /// <summary>List helpers of the design checks.</summary>
    public static class ListOps
    {
        /// <summary>A shallow copy: the copy's properties can be set without touching the item.</summary>
        public static T Clone<T>(T item) where T : class =>
            (T)typeof(object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(item, null);

        public static List<T> FilterByType<T>(List<T> items, Type type) => items.Where(item => type.IsInstanceOfType(item)).ToList();

        /// <summary>True, after logging, when the list is null or empty.</summary>
        public static bool IsNullOrEmpty<T>(List<T> items, string context, string text)
        {
            if (items != null && items.Count > 0) return false;
            Logger.LogError(context + text);
            return true;
        }
    }
}
