/*
 * Extension methods for curve editing on the geometry model. They can restart a closed NURBS curve
 * at a chosen parameter, clamp unclamped knot vectors, close polylines and paths, turn curves into
 * polylines, drop duplicate segments, and lengthen or shorten curve ends by a length. TrimCurve
 * and the private RemoveLoops share a homogeneous row form of {X·w, Y·w, Z·w, w} and rely on
 * InsertKnot. TessellateDynamic and ExtendDynamic cast a Curve3 to dynamic so its runtime type
 * picks the typed overload. When no typed overload matches, a private Curve3 fallback logs an
 * error and returns null. Polyline and path extension split the shape into pieces, remove whole
 * end pieces a negative amount swallows, and extend the pieces that remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Geometry.Model;
using Defaults;
using App.Core;
using Contouring.Text;
using Diagnostics2;

namespace Geometry
{
    public static partial class CurveExtensions2 // extensions
    {
        public static NurbsCurve TrimCurve(this NurbsCurve curve, double parameter, bool normalized = true, double tolerance = 1e-06)
        {
            if (curve == null)
                return null;

            // The value from GetSpanCount serves as the degree everywhere below. It sets the knot
            // domain, the span offset and the number of extra knots appended at the end.
            int degree = GeometryExtensions3.GetSpanCount(curve);
            if (normalized)
                parameter = CurveExtensions.LerpEndpoints(parameter, curve.Knots, degree);

            double[] domain = GeometryExtensions3.GetKnotDomain(curve.Knots, degree);
            // A parameter at or beyond either end of the domain leaves nothing to move, so the
            // input curve itself is returned.
            if (parameter <= domain[0] || parameter >= domain[1])
                return curve;

            bool periodic = GeometryExtensions3.IsPeriodic(curve);

            // Only closed curves are handled. A non-periodic curve whose first and last control
            // points lie farther apart than tolerance is logged and returned unchanged. The
            // distance is compared in squared form to avoid a square root.
            if (!periodic && GeometryExtensions3.SquaredDistance(curve.ControlPoints.First(), curve.ControlPoints.Last()) > tolerance * tolerance)
            {
                Logger.LogWarning(StringTable.Text753());
                return curve;
            }

            // Each row is {X, Y, Z, w}. X, Y and Z are multiplied by the weight here and divided by
            // it again when the points are rebuilt below.
            List<double[]> rows = curve.ControlPoints.Zip(curve.Weights, (point, weight) => new double[] { point.X * weight, point.Y * weight, point.Z * weight, weight }).ToList();
            List<double> knots = curve.Knots;
            // A periodic curve is first clamped by RemoveLoops so that knot insertion and the
            // index arithmetic below work on an ordinary knot list.
            if (periodic)
            {
                Pair<List<double[]>, List<double>> unrolled = RemoveLoops(rows, knots, degree);
                rows = unrolled.First;
                knots = unrolled.Second;
            }

            // The parameter is inserted through InsertKnot, so control rows exist that start
            // exactly at the new start point.
            Pair<List<double>, List<double[]>> inserted = InsertKnot(degree, knots, rows, parameter, degree);
            List<double> newKnots = inserted.First;
            List<double[]> newRows = inserted.Second;
            List<Point2> points = new List<Point2>();
            List<double> weights = new List<double>();
            List<double> resultKnots = new List<double>();
            // Offset is the index of the first row after the inserted knot, taken as FindSpan
            // minus degree plus one. The output rows begin at this index.
            int offset = GeometryExtensions3.FindSpan(newKnots, degree, parameter) - degree + 1;
            // This knot distance is added to every knot that wraps past the end, so the knot list
            // keeps increasing after rotation.
            double period = knots[knots.Count - degree] - knots[degree - 1];
            // This walks Count-1 rows from the offset and wraps with modulus Count-1, because the
            // last row repeats the first on a closed curve. Example: with 6 rows and offset 3, the
            // indexes are 3, 4, 5, 1, 2, and only 1 and 2 get the period shift.
            for (int i = 0; i < newRows.Count - 1; i++)
            {
                double shift = 0;
                int index = i + offset;
                if (index > newRows.Count - 1)
                {
                    index %= newRows.Count - 1;
                    shift = period;
                }
                double[] row = newRows[index];
                double weight = row[3];
                // Dividing by the stored weight undoes the premultiplication done when the rows
                // were built.
                points.Add(new Point2() { X = row[0] / weight, Y = row[1] / weight, Z = row[2] / weight });
                weights.Add(weight);
                resultKnots.Add(newKnots[index] + shift);
            }
            // The first point and weight are appended again so the rotated curve stays closed.
            // Degree extra knots follow, each one period after the matching leading knot.
            points.Add(points[0]);
            weights.Add(weights[0]);
            for (int i = 0; i < degree; i++)
                resultKnots.Add(resultKnots[i] + period);

            return new NurbsCurve() { ControlPoints = points, Knots = resultKnots, Weights = weights };
        }

        /// <summary>
        /// Runs SimplifyPolyline with tolerance used for both distance arguments, then
        /// SimplifyOpenPolyline with angleTolerance for both of its arguments.
        /// </summary>
        public static Polyline OffsetPolyline(this Polyline polyline, double tolerance = 1e-06, double angleTolerance = 1e-06)
        {
            return SimplifyOpenPolyline(SimplifyPolyline(polyline, tolerance, tolerance, angleTolerance), angleTolerance, angleTolerance);
        }

        public static Polyline ClosePolyline(this Polyline polyline, double tolerance = 1e-06)
        {
            // Null, empty and already closed polylines are returned as they are. Otherwise the
            // points are copied so the input is not changed.
            if (polyline == null || polyline.Points.Count == 0 || GeometryExtensions3.IsClosed2(polyline, tolerance))
                return polyline;

            List<Point2> points = polyline.Points.ToList();
            points.Add(points[0]);
            return CurveFactory.CreatePolyline(points);
        }

        /// <summary>
        /// Adds a straight Segment wherever a curve's end misses the next curve's start by more
        /// than tolerance. The last curve is checked against the first, so the result is closed. An
        /// already closed path is returned unchanged.
        /// </summary>
        public static Path2 CloseGaps(this Path2 path, double tolerance = 1e-06)
        {
            if (path == null || path.Curves.Count == 0 || GeometryExtensions3.IsClosed2(path, tolerance))
                return path;

            List<Curve3> curves = new List<Curve3>();
            double squaredTolerance = tolerance * tolerance;
            for (int i = 0; i < path.Curves.Count; i++)
            {
                curves.Add(path.Curves[i]);
                Point2 end = GeometryExtensions3.GetLastPoint(path.Curves[i]);
                // The modulus wraps the last curve round to the first one.
                Point2 nextStart = GeometryExtensions3.GetFirstPoint(path.Curves[(i + 1) % path.Curves.Count]);

                if (GeometryExtensions3.SquaredDistance(end, nextStart) > squaredTolerance)
                    curves.Add(new Segment() { Start = end, End = nextStart });
            }

            return new Path2() { Curves = curves };
        }

        public static Polyline Tessellate(this Circle circle, double tolerance, int maxSegments = 100)
        {
            return new Polyline() { Points = circle.TessellatePoints(tolerance, maxSegments) };
        }

        public static Polyline Tessellate(this Ray ray, double tolerance, int maxSegments = 100)
        {
            return new Polyline() { Points = ray.TessellatePoints(tolerance, maxSegments) };
        }

        public static Polyline Tessellate(this Segment segment, double tolerance, int maxSegments = 100)
        {
            return new Polyline() { Points = segment.TessellatePoints(tolerance, maxSegments) };
        }

        public static Polyline Tessellate(this Polyline polyline, double tolerance, int maxSegments = 100)
        {
            return new Polyline() { Points = polyline.Points.ToList() };
        }

        /// <summary>
        /// Starts with the path's start point. Each segment then adds its points minus the first,
        /// since that point equals the previous segment's end. Without the skip, every joint would
        /// appear twice.
        /// </summary>
        public static Polyline Tessellate(this Path2 path, double tolerance, int maxSegments = 100)
        {
            List<Point2> points = new List<Point2>() { GeometryExtensions3.PointAtStart(path) };
            foreach (Curve3 curve in GeometryExtensions3.GetSegments(path))
                points.AddRange(curve.TessellatePointsDynamic(tolerance, maxSegments).Skip(1));

            return new Polyline() { Points = points };
        }

        /// <summary>
        /// The dynamic cast defers overload choice to run time. A Circle, Ray, Segment, Polyline or
        /// Path2 reaches its own overload, and any other type falls to the private Curve3 overload.
        /// </summary>
        public static Polyline TessellateDynamic(this Curve3 curve, double tolerance, int maxSegments = 100)
        {
            return Tessellate((dynamic)curve, tolerance, maxSegments);
        }

        /// <summary>
        /// Fallback for dynamic dispatch: it logs the unsupported type name and returns null, so
        /// callers must check for null.
        /// </summary>
        private static Polyline Tessellate(this Curve3 curve, double tolerance, int maxSegments = 100)
        {
            Logger.LogError(StringTable.Text754() + curve.GetType().Name + StringTable.GetString96());
            return null;
        }

        /// <summary>
        /// Produces count+1 points: the start, then PointAt at t = 1/count, 2/count and so on up to
        /// about 1. t grows by repeated addition, so the last value may differ from 1 by rounding.
        /// </summary>
        private static List<Point2> TessellatePoints(this Circle circle, double tolerance, int maxSegments = 100)
        {
            int count = circle.ComputeSegmentCount(tolerance, maxSegments);
            double step = 1.0 / count;
            double t = step;
            List<Point2> points = new List<Point2>() { GeometryExtensions3.PointAtStart(circle) };
            for (int i = 0; i < count; i++)
            {
                points.Add(GeometryExtensions3.PointAt(circle, t));
                t += step;
            }

            return points;
        }

        /// <summary>
        /// The step is half the arc span divided by maxSegments, raised to at least tolerance and
        /// capped at π/4. Tolerance is used directly as that step. Example: span 2π, tolerance 0.5,
        /// maxSegments 100 gives step 0.5 and count ceil(π/0.5) = 7. With tolerance 1e-6 the step
        /// is π/100 and the count is 100.
        /// </summary>
        private static int ComputeSegmentCount(this Circle circle, double tolerance, int maxSegments = 100)
        {
            double span = GeometryExtensions3.ArcSpan(circle);
            double step = Math.Min(Math.PI / 4.0, Math.Max(span * 0.5 / maxSegments, tolerance));
            return Convert.ToInt32(Math.Ceiling(span * 0.5 / step));
        }

        private static List<Point2> TessellatePoints(this Ray ray, double tolerance, int maxSegments = 100)
        {
            int count = ray.ComputeSegmentCount(tolerance, maxSegments);
            double step = 1.0 / count;
            double t = step;
            List<Point2> points = new List<Point2>() { GeometryExtensions3.PointAtStart(ray) };
            for (int i = 0; i < count; i++)
            {
                points.Add(GeometryExtensions3.PointAt(ray, t));
                t += step;
            }

            return points;
        }

        /// <summary>
        /// Same rule as for a circle, but with a fixed half-span of π. With the defaults the count
        /// is ceil(π/(π/100)) = 100, and the π/4 cap keeps it at 4 or more.
        /// </summary>
        private static int ComputeSegmentCount(this Ray ray, double tolerance, int maxSegments = 100)
        {
            double step = Math.Min(Math.PI / 4.0, Math.Max(Math.PI / maxSegments, tolerance));
            return Convert.ToInt32(Math.Ceiling((Math.PI) / step));
        }

        private static List<Point2> TessellatePoints(this Segment segment, double tolerance, int maxSegments = 100)
        {
            // A straight segment needs only its two endpoints, so tolerance and maxSegments have
            // no effect here.
            return new List<Point2>() { segment.Start, segment.End };
        }

        private static List<Point2> TessellatePoints(this Polyline polyline, double tolerance, int maxSegments = 100)
        {
            return polyline.Points.ToList();
        }

        private static List<Point2> TessellatePointsDynamic(this Curve3 curve, double tolerance, int maxSegments = 100)
        {
            return TessellatePoints((dynamic)curve, tolerance, maxSegments);
        }

        /// <summary>
        /// Changes the given list in place and returns that same list. Two segments count as
        /// duplicates when their endpoints match within tolerance in the same order or reversed.
        /// The later one is removed, so the earlier survives. Example: [A, B, A reversed] becomes
        /// [A, B].
        /// </summary>
        public static List<Segment> RemoveDuplicateSegments(this List<Segment> segments, double tolerance = 1e-06)
        {
            double squaredTolerance = tolerance * tolerance;
            for (int i = segments.Count() - 2; i >= 0; i--)
            {
                // j counts down from the end and only indexes above i are removed. Earlier
                // indexes, and indexes still to be visited, therefore never shift.
                for (int j = segments.Count() - 1; j > i; j--)
                {
                    Segment first = segments[i];
                    Segment second = segments[j];
                    if ((GeometryExtensions3.SquaredDistance(first.Start, second.Start) <= squaredTolerance &&
                        GeometryExtensions3.SquaredDistance(first.End, second.End) <= squaredTolerance) ||
                        (GeometryExtensions3.SquaredDistance(first.Start, second.End) <= squaredTolerance &&
                        GeometryExtensions3.SquaredDistance(first.End, second.Start) <= squaredTolerance))
                        segments.RemoveAt(j);
                }
            }

            return segments;
        }

        public static NurbsCurve RemoveLoops(this NurbsCurve curve)
        {
            // The bool from ToWeightedRows is passed straight to Dehomogenize, so points are
            // rebuilt the same way they were weighted.
            Pair<List<double[]>, bool> weighted = CurveExtensions.ToWeightedRows(curve.ControlPoints, curve.Weights);
            List<double[]> rows = weighted.First;
            List<double> knots = curve.Knots;
            int degree = GeometryExtensions3.GetSpanCount(curve);
            Pair<List<double[]>, List<double>> unrolled = RemoveLoops(rows, knots, degree);
            Pair<List<Point2>, List<double>> points = CurveExtensions.Dehomogenize(unrolled.First, weighted.Second);

            return new NurbsCurve() { ControlPoints = points.First, Knots = unrolled.Second, Weights = points.Second };
        }

        private static Pair<List<double[]>, List<double>> RemoveLoops(List<double[]> rows, List<double> knots, int degree)
        {
            double[] domain = GeometryExtensions3.GetKnotDomain(knots, degree);
            // When both domain ends already have a knot multiplicity of at least degree, the curve
            // is clamped and the same lists are returned without copying.
            if (GeometryExtensions3.KnotMultiplicity(knots, domain[0]) >= degree && GeometryExtensions3.KnotMultiplicity(knots, domain[1]) >= degree)
                return new Pair<List<double[]>, List<double>>() { First = rows, Second = knots };

            int startSpan = degree - 1;
            // Knots are inserted at the knot that opens the domain (index degree-1) and then at
            // the knot after the end span of the grown list. Both ends thus reach full
            // multiplicity.
            Pair<List<double>, List<double[]>> first = InsertKnot(degree, knots, rows, knots[startSpan], degree, startSpan, 0);
            int endSpan = first.First.Count - degree - 1;
            Pair<List<double>, List<double[]>> second = InsertKnot(degree, first.First, first.Second, first.First[endSpan + 1], degree, endSpan, 0);

            List<double[]> resultRows = new List<double[]>();
            List<double> resultKnots = new List<double>();
            // The first and last degree entries of the knots and rows lie outside the clamped ends
            // and are dropped.
            for (int i = degree; i < second.First.Count - degree; i++)
                resultKnots.Add(second.First[i]);
            for (int i = degree; i < second.Second.Count - degree; i++)
                resultRows.Add(second.Second[i]);

            return new Pair<List<double[]>, List<double>>() { First = resultRows, Second = resultKnots };
        }

        public static Segment Extend(this Segment segment, double extendStart = 0, double extendEnd = 0, bool relative = false, double tolerance = 1e-06)
        {
            // Refuses an extension that leaves a length below tolerance. Negative amounts shorten
            // the segment, so this catches cutting away the whole segment.
            if (extendStart + extendEnd + GeometryExtensions3.GetLength(segment) < tolerance)
            {
                Logger.LogError(StringTable.Text755());
                return null;
            }
            Vector direction = GeometryExtensions3.SegmentDirection(segment, tolerance);
            // Start moves backward and End moves forward along the direction, each by its own
            // amount.
            return new Segment() { Start = segment.Start - direction * extendStart, End = segment.End + direction * extendEnd };
        }

        public static Curve3 Extend(this Circle circle, double extendStart = 0, double extendEnd = 0, bool relative = false, double tolerance = 1e-06)
        {
            if (relative)
                return ExtendRelative(circle, extendStart, extendEnd, tolerance);

            // This changes the caller's circle: it rotates the frame by StartAngle and shifts
            // EndAngle so the arc runs from 0. The sweep stays the same.
            if (circle.StartAngle != 0)
            {
                circle.Frame = RotateHh(circle.Frame, circle.Frame.Origin, circle.Frame.Normal, circle.StartAngle);
                circle.EndAngle -= circle.StartAngle;
                circle.StartAngle = 0;
            }

            // Arc length becomes angle by dividing by the radius. Example: radius 2 and
            // extendStart 1 give 0.5 rad.
            double startAngle = extendStart / circle.Radius;
            double endAngle = extendEnd / circle.Radius;
            if (startAngle + endAngle + circle.EndAngle < tolerance)
            {
                Logger.LogError(StringTable.Text756());
                return null;
            }
            // A resulting sweep above a full turn by more than tolerance is rejected, as is one
            // below tolerance.
            if (startAngle + endAngle + circle.EndAngle - 2 * Math.PI > tolerance)
            {
                Logger.LogError(StringTable.Text757());
                return null;
            }

            Frame frame = circle.Frame;
            // Rotating the frame back by startAngle moves the arc's start backward. The new sweep
            // is the old one plus both added angles.
            Frame rotated = RotateHh(frame, frame.Origin, frame.Normal, -startAngle);
            return new Circle() { Frame = rotated, Radius = circle.Radius, StartAngle = 0, EndAngle = circle.EndAngle + startAngle + endAngle };
        }

        public static Ray Extend(this Ray ray, double extendStart = 0, double extendEnd = 0, bool relative = false, double tolerance = 1e-06)
        {
            // Rays, arcs and closed shapes are logged and returned unchanged instead of being
            // extended.
            Logger.LogInfo(StringTable.Text758());
            return ray;
        }

        public static Arc Extend(this Arc arc, double extendStart = 0, double extendEnd = 0, bool relative = false, double tolerance = 1e-06)
        {
            Logger.LogInfo(StringTable.Text758());
            return arc;
        }

        public static Polyline Extend(this Polyline polyline, double extendStart = 0, double extendEnd = 0, bool relative = false, double tolerance = 1e-06)
        {
            if (GeometryExtensions3.IsClosed2(polyline, tolerance))
            {
                Logger.LogInfo(StringTable.Text758());
                return polyline;
            }
            if (extendStart + extendEnd + GeometryExtensions3.GetLength(polyline) < tolerance)
            {
                Logger.LogError(StringTable.Text756());
                return null;
            }

            List<Segment> segments = GeometryExtensions3.GetSegments(polyline);
            // A negative start amount longer than the first segment removes whole segments first.
            // removed tracks the negative length dropped so far, and the leftover extendStart −
            // removed is applied to the new first segment. Example: lengths [2, 3, 4] with
            // extendStart −4 drop the first segment, then shorten the 3-long segment by 2.
            if (extendStart < 0 && -extendStart > GeometryExtensions3.GetCurveLength(segments[0]))
            {
                double removed = -GeometryExtensions3.GetCurveLength(segments[0]);
                while (removed > extendStart && segments.Count > 1)
                {
                    segments.RemoveAt(0);
                    removed -= GeometryExtensions3.GetCurveLength(segments[0]);
                }
                removed += GeometryExtensions3.GetCurveLength(segments[0]);
                // If only one segment remains, both ends are applied to it and the polyline is
                // returned at once. Applying extendEnd a second time would repeat the end change.
                if (segments.Count > 1)
                    segments[0] = segments[0].Extend(extendStart - removed, 0, false, tolerance);
                else
                {
                    segments[0] = segments[0].Extend(extendStart - removed, extendEnd, relative, tolerance);
                    return CurveFactory.CreatePolyline(segments);
                }
            }
            else segments[0] = segments[0].Extend(extendStart, 0, relative, tolerance);

            // Mirror of the start case, working from the last segment and removing segments from
            // the end.
            if (extendEnd < 0 && -extendEnd > GeometryExtensions3.GetCurveLength(segments[segments.Count - 1]))
            {
                double removed = -GeometryExtensions3.GetCurveLength(segments[segments.Count - 1]);
                while (removed > extendEnd && segments.Count > 1)
                {
                    segments.RemoveAt(segments.Count - 1);
                    removed -= GeometryExtensions3.GetCurveLength(segments[segments.Count - 1]);
                }
                removed += GeometryExtensions3.GetCurveLength(segments[segments.Count - 1]);
                segments[segments.Count - 1] = segments[segments.Count - 1].Extend(0, extendEnd - removed, relative, tolerance);
            }
            else segments[segments.Count - 1] = segments[segments.Count - 1].Extend(0, extendEnd, relative, tolerance);

            return CurveFactory.CreatePolyline(segments);
        }

        public static Path2 Extend(this Path2 path, double extendStart = 0, double extendEnd = 0, bool relative = false, double tolerance = 1e-06)
        {
            // Relative amounts go to ExtendRelative. The absolute case below matches the polyline
            // logic, but it extends each curve through ExtendDynamic.
            if (relative)
                return ExtendRelative(path, extendStart, extendEnd, tolerance);

            if (GeometryExtensions3.IsClosed2(path, tolerance))
            {
                Logger.LogInfo(StringTable.Text758());
                return path;
            }
            if (extendStart + extendEnd + GeometryExtensions3.GetLength(path) < tolerance)
            {
                Logger.LogError(StringTable.Text756());
                return null;
            }

            List<Curve3> curves = GeometryExtensions3.GetSegments(path);
            if (extendStart < 0 && -extendStart > GeometryExtensions3.GetCurveLength(curves[0]))
            {
                double removed = -GeometryExtensions3.GetCurveLength(curves[0]);
                // Each pass drops the first curve and subtracts the new first curve's length. The
                // loop stops when the total dropped reaches extendStart or one curve is left.
                for (; removed > extendStart && curves.Count > 1; removed -= GeometryExtensions3.GetCurveLength(curves[0]))
                    curves.RemoveAt(0);
                removed += GeometryExtensions3.GetCurveLength(curves[0]);
                if (curves.Count > 1)
                    curves[0] = curves[0].ExtendDynamic(extendStart - removed, 0, relative, tolerance);
                else
                {
                    curves[0] = curves[0].ExtendDynamic(extendStart - removed, extendEnd, relative, tolerance);
                    return new Path2() { Curves = curves };
                }
            }
            else
                curves[0] = curves[0].ExtendDynamic(extendStart, 0, relative, tolerance);

            if (extendEnd < 0 && -extendEnd > GeometryExtensions3.GetCurveLength(curves[curves.Count - 1]))
            {
                double removed = -GeometryExtensions3.GetCurveLength(curves[curves.Count - 1]);
                // The same loop runs at the end, removing the last curve each pass.
                for (; removed > extendEnd && curves.Count > 1; removed -= GeometryExtensions3.GetCurveLength(curves[curves.Count - 1]))
                    curves.RemoveAt(curves.Count - 1);
                removed += GeometryExtensions3.GetCurveLength(curves[curves.Count - 1]);
                curves[curves.Count - 1] = curves[curves.Count - 1].ExtendDynamic(0, extendEnd - removed, relative, tolerance);
            }
            else
                curves[curves.Count - 1] = curves[curves.Count - 1].ExtendDynamic(0, extendEnd, relative, tolerance);

            return new Path2() { Curves = curves };
        }

        /// <summary>
        /// The dynamic cast selects the Extend overload for the runtime type. Unsupported types
        /// reach the Curve3 fallback, which returns null.
        /// </summary>
        public static Curve3 ExtendDynamic(this Curve3 curve, double extendStart = 0, double extendEnd = 0, bool relative = false, double tolerance = 1e-06)
        {
            return Extend((dynamic)curve, extendStart, extendEnd, relative, tolerance);
        }

        /// <summary>
        /// Fallback for dynamic dispatch: it logs the unsupported type name and returns null
        /// instead of throwing.
        /// </summary>
        private static Curve3 Extend(this Curve3 curve, double extendStart = 0, double extendEnd = 0, bool relative = false, double tolerance = 1e-06)
        {
            Logger.LogError(StringTable.Text759() + curve.GetType().Name + StringTable.GetString96());
            return null;
        }
    }
}
