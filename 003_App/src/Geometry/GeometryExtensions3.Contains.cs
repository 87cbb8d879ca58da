/*
 * Decides whether points, curves and shapes lie inside closed outlines, and tests groups of
 * points, lines and curves for collinearity and near-equality within a tolerance. The polyline
 * path runs from ContainsPoint or ContainsPoints, which wrap each point in its own one-point set,
 * into the list-of-sets ContainsPointSet. That method samples every polyline, fits one axis per
 * polyline and one bounding box over all samples, then hands each point to IsInsideByCrossings,
 * which casts a ray and counts distinct crossings. The axes list and the polylines list are read
 * by the same index, so they must stay in step. The collinearity helpers reduce their inputs to
 * one point list and end in the point-list AreCollinearEndpoints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contouring.Text;
using Geometry.Model;

namespace Geometry
{
    public static partial class GeometryExtensions3
    {
        /// <summary>
        /// Returns false for an open path. Otherwise it collects the curve's intersections with the
        /// path, adds one curve point between each pair of neighbouring intersection values, and
        /// passes all of them to Contains with the same boundary flag. Example: one intersection
        /// whose value is 0.4 gives sorted values {0, 0.4, 1}, so the curve is also sampled at 0.2
        /// and 0.7.
        /// </summary>
        public static bool ContainsGeometry(this Path2 path, Curve3 curve, bool includeBoundary = true, double tolerance = 1E-06)
        {
            if (!IsClosed2(path, tolerance))
                return false;
            List<Point2> points = IntersectSegments(path, curve, tolerance);
            // With the boundary excluded, any touching point already decides the answer, so no
            // sampling is done.
            if (!includeBoundary && points.Count > 0)
                return false;
            // The values 0 and 1 bracket the curve, so the stretches before the first and after
            // the last intersection also get a midpoint.
            List<double> parameters = new List<double>() { 0d, 1d };
            foreach (Point2 point in points)
                parameters.Add(PrimitiveArcLengthAt(curve, point, tolerance));
            // Sorting puts the values in order along the curve, so each midpoint falls between two
            // neighbours. With no intersections, only the single midpoint 0.5 is added.
            parameters.Sort();
            for (int index = 0; index < parameters.Count - 1; index++)
                points.Add(PointAtParameter(curve, (parameters[index] + parameters[index + 1]) * 0.5));
            return Contains(path, points, includeBoundary, tolerance);
        }

        /// <summary>
        /// Maps the shape by the figure's placement and takes the box around the mapped shape. It
        /// then tests that box against the figure's own bounding box, so the answer compares boxes,
        /// not exact outlines.
        /// </summary>
        public static bool ContainsProjected(this Figure figure, Shape shape, bool includeBoundary = true, double tolerance = 1E-06)
        {
            Transform2 transform = CurveFactory.CreateTransform(figure.Placement);
            BoundingBox box = ComputeBoundingBox(CurveExtensions2.ApplyTransform(shape, transform));
            return Contains(CurveFactory.GetBoundingBox(figure), box, includeBoundary, tolerance);
        }

        /// <summary>
        /// Wraps the point in a one-element list and returns the first result of ContainsPoints.
        /// </summary>
        public static bool ContainsPoint(this List<Polyline> polylines, Point2 point, bool includeBoundary = false, double tolerance = 1E-06) { List<Point2> points = new List<Point2>() { point }; return System.Linq.Enumerable.First(polylines.ContainsPoints(points, includeBoundary, tolerance)); }
        /// <summary>
        /// Each point becomes its own one-point set, so the result has one flag per point in input
        /// order. On the error paths of ContainsPointSet, the result is a single false instead.
        /// </summary>
        public static List<bool> ContainsPoints(this List<Polyline> polylines, List<Point2> points, bool includeBoundary = false, double tolerance = 1E-06) { List<List<Point2>> pointSets = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(points, point => new List<Point2>() { point })); return polylines.ContainsPointSet(pointSets, includeBoundary, false, tolerance); }
        /// <summary>
        /// Tests the points one by one, then combines the flags: with any set, one true is enough;
        /// otherwise all must be true. An empty points list gives true without any and false with
        /// it.
        /// </summary>
        public static bool ContainsPointSet(this List<Polyline> polylines, List<Point2> points, bool includeBoundary = false, bool any = false, double tolerance = 1E-06) { List<List<Point2>> pointSets = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(points, point => new List<Point2>() { point })); List<bool> results = polylines.ContainsPointSet(pointSets, includeBoundary, false, tolerance); if (any) return System.Linq.Enumerable.Any(results, result => result == true); else return System.Linq.Enumerable.All(results, result => result == true); }
        /// <summary>
        /// Produces one flag per point set. A set is true when all of its points, or with any at
        /// least one of them, pass the crossing test. Every polyline adds exactly one entry to
        /// axes, possibly null, so axes[i] belongs to polylines[i].
        /// </summary>
        public static List<bool> ContainsPointSet(this List<Polyline> polylines, List<List<Point2>> pointSets, bool includeBoundary = false, bool any = false, double tolerance = 1E-06)
        {
            // A null list and an empty sample set both yield a one-element list holding false,
            // whatever the number of point sets.
            if (polylines == null)
            {
                Diagnostics.Logger.LogError(StringTable.StringAt886());
                return new List<bool>() { false };
            }
            List<Point2> points = new List<Point2>();
            List<Line2> axes = new List<Line2>();
            foreach (Polyline polyline in polylines)
            {
                // Each polyline's own samples fit its axis. All samples together set the bounding
                // box that rejects far points and sizes the ray.
                List<Point2> samples = SamplePoints(polyline);
                Line2 axis = GeometryExtensions2.ToAxis(samples, tolerance);
                axes.Add(axis);
                points.AddRange(samples);
            }

            if (points == null || points.Count == 0)
            {
                Diagnostics.Logger.LogError(StringTable.StringAt887());
                return new List<bool>() { false };
            }

            BoundingBox bounds = BoundingBox(points);
            List<bool> results = new List<bool>();
            foreach (List<Point2> pointSet in pointSets)
            {
                bool result = false;
                // An empty point set gives false with any and true without it, following Any and
                // All.
                if (any)
                    result = pointSet.Any(point => polylines.IsInsideByCrossings(axes, bounds, point, includeBoundary));
                else
                    result = pointSet.All(point => polylines.IsInsideByCrossings(axes, bounds, point, includeBoundary));
                results.Add(result);
            }

            return results;
        }

        /// <summary>
        /// The dynamic target defers overload choice to run time, so the Contains overload is
        /// picked by the curve's actual type. If no overload fits, the runtime binder throws.
        /// </summary>
        public static bool DispatchContains(this Curve3 curve, List<Point2> points, bool includeBoundary = true, double tolerance = 1E-06) { dynamic target = curve; return Contains(target, points, includeBoundary, tolerance); }
        /// <summary>
        /// Both arguments are dynamic, so the overload is chosen by the runtime types of both
        /// curves.
        /// </summary>
        public static bool DispatchContainsPair(this Curve3 curve, Curve3 other, bool includeBoundary = true, double tolerance = 1E-06) { dynamic target = curve; dynamic argument = other; return Contains(target, argument, includeBoundary, tolerance); }
        /// <summary>
        /// Casts a ray from the point and counts where it crosses the polylines; an odd count means
        /// inside. A point lying on any polyline segment is settled before any ray is cast and
        /// returns onBoundary.
        /// </summary>
        private static bool IsInsideByCrossings(this List<Polyline> polylines, List<Line2> axes, BoundingBox bounds, Point2 point, bool onBoundary = false, double tolerance = 1E-06)
        {
            if (point == null)
            {
                Diagnostics.Logger.LogError(StringTable.StringAt888());
                return false;
            }

            // A point outside the box around all samples returns false at once.
            if (!Contains(bounds, point, true, tolerance))
                return false;
            // Boundary points never reach the crossing count; the answer here is the caller's
            // flag.
            if (polylines.CollectSegments(tolerance).Any(segment => Contains(segment, new List<Point2>() { point }, true, tolerance)))
                return onBoundary;
            // Adding 1 to the box diagonal makes the ray longer than any span in the box, so from
            // any point inside it the far end lies outside. Example: a 3 by 4 box has diagonal 5,
            // giving a ray of length 6.
            double rayLength = Magnitude(bounds.Max - bounds.Min) + 1d;
            Segment ray = null;
            bool found = false;
            int attempt = 1;
            // Tries direction numbers 1, 2, 3 and so on until CompareDirection returns 0 against
            // every non-null axis. The first direction that passes is used for a ray starting at
            // the point.
            do
            {
                var direction = CurveExtensions2.Normalize(CurveFactory.CreateDirection(attempt, null));
                found = axes.All(axis => axis == null || CompareDirection(axis.Direction, direction, tolerance) == 0);
                if (found)
                    ray = new Segment() { Start = point, End = point + (direction * rayLength) };
                if (!found)
                    attempt += 1;
            }
            while (!(found == true));

            List<Point2> crossings = new List<Point2>();
            for (int index = 0; index < axes.Count; index++)
            {
                if (axes[index] == null)
                    continue;
                // The ray is intersected with the polyline's fitted axis. A hit counts only if it
                // lies inside the box and on the polyline itself, tested with the boundary flag
                // off.
                Point2 crossing = IntersectSegment(ray, axes[index], false, tolerance);
                if (crossing == null)
                    continue;
                // The index is shared with axes, which keeps a null entry for a polyline with no
                // axis, so every pair stays aligned.
                Polyline polyline = polylines[index];
                if (!Contains(bounds, crossing, true, tolerance))
                    continue;
                if (!Contains(polyline, new List<Point2>() { crossing }, false, tolerance))
                    continue;
                crossings.Add(crossing);
            }

            // Merging crossings within tolerance stops one hit shared by two polylines from being
            // counted twice. Example: three distinct crossings give 3, which is odd, so the point
            // is inside; two give 2, so it is outside.
            return GeometryExtensions2.DistinctPoints(crossings, tolerance).Count % 2 != 0;
        }
        /// <summary>
        /// Flattens all polylines into segments and keeps a segment only if no kept segment already
        /// has both ends within tolerance of its ends, so shared edges are tested once. Squared
        /// distances are compared with the squared tolerance, which avoids square roots. Each new
        /// segment is checked against every kept one.
        /// </summary>
        private static List<Segment> CollectSegments(this List<Polyline> polylines, double tolerance) { double squaredTolerance = tolerance * tolerance; List<Segment> segments = new List<Segment>(); foreach (Segment segment in polylines.SelectMany(polyline => polyline.ToSegments())) { if (segments.All(existing => !segment.EndpointsWithin(existing, squaredTolerance))) segments.Add(segment); } return segments; }
        /// <summary>
        /// Each end of the segment must be near one end of other, in either orientation, so a
        /// reversed copy matches. A very short segment whose two ends are both near the same end of
        /// other also matches.
        /// </summary>
        private static bool EndpointsWithin(this Segment segment, Segment other, double squaredTolerance)
        {
            if (SquaredDistance(segment.Start, other.Start) <= squaredTolerance || SquaredDistance(segment.Start, other.End) <= squaredTolerance)
                if (SquaredDistance(segment.End, other.Start) <= squaredTolerance || SquaredDistance(segment.End, other.End) <= squaredTolerance)
                    return true;

            return false;
        }

        /// <summary>
        /// Always throws NotImplementedException, naming the curve's runtime type.
        /// </summary>
        private static bool ThrowUnsupportedContains(this Curve3 curve, List<Point2> points, bool includeBoundary = true, double tolerance = 1E-06)
        {
            throw new NotImplementedException(StringTable.StringAt889() + curve.GetType().Name + StringTable.GetString96());
        }

        /// <summary>
        /// Always throws NotImplementedException, naming the runtime types of both curves.
        /// </summary>
        private static bool ThrowUnsupportedPair(this Curve3 curve, Curve3 other, bool includeBoundary = true, double tolerance = 1E-06)
        {
            throw new NotImplementedException(StringTable.StringAt890() + curve.GetType().Name + StringTable.Text655() + other.GetType().Name + StringTable.GetString96());
        }

        /// <summary>
        /// Lists of fewer than four points count as collinear without any test, and so do lists for
        /// which ToAxis gives null. Otherwise every point must lie within tolerance of the fitted
        /// axis.
        /// </summary>
        public static bool AreCollinearEndpoints(this List<Point2> points, double tolerance = 1E-06) { if (points.Count < 4) return true; Line2 axis = GeometryExtensions2.ToAxis(points, tolerance); if (axis == null) return true; return points.All(point => Distance(point, axis) <= tolerance); }
        /// <summary>
        /// Checks that first's origin lies within distanceTolerance of the second line. It then
        /// requires CompareDirection to return a nonzero value for the two directions.
        /// </summary>
        public static bool AreCollinearGroups(this Line2 first, Line2 second, double distanceTolerance = 1E-06, double angleTolerance = 1E-06) { if (Distance(first.Origin, second) > distanceTolerance) return false; return CompareDirection(first.Direction, second.Direction, angleTolerance) != 0; }
        /// <summary>
        /// Compares every line with the first one only. An empty list or a one-line list returns
        /// true.
        /// </summary>
        public static bool AllGroupsCollinear(this List<Line2> lines, double distanceTolerance = 1E-06, double angleTolerance = 1E-06) { for (int index = 1; index < lines.Count; index++) if (AreCollinearGroups(lines[0], lines[index], distanceTolerance, angleTolerance) == false) return false; return true; }
        public static bool AreCollinearSegments(this Segment first, Segment second, double tolerance = 1E-06) => new List<Point2>() { first.Start, first.End, second.Start, second.End }.AreCollinearEndpoints(tolerance);
        /// <summary>
        /// Union drops repeated endpoints by Point2 equality, so shared ends count once. If fewer
        /// than four distinct points remain, the answer is true.
        /// </summary>
        public static bool AreCollinearEndpoints(this List<Segment> segments, double tolerance = 1E-06) => segments.Select(segment => segment.Start).Union(segments.Select(segment => segment.End)).ToList().AreCollinearEndpoints(tolerance);
        /// <summary>
        /// Joins both point lists, first's points followed by second's.
        /// </summary>
        public static bool AreCollinearChains(this Polyline first, Polyline second, double tolerance = 1E-06) { List<Point2> points = first.Points.ToList(); points.AddRange(second.Points); return points.AreCollinearEndpoints(tolerance); }
        /// <summary>
        /// Builds one point list from both paths. Each path gives its start point, then a point or
        /// two for each piece: the end of a segment, the point at fraction 0.5 and the endpoint of
        /// a circle, or the points at 0.3 and 0.6 of a ray. Any other piece type throws.
        /// </summary>
        public static bool AreCollinearContours(this Path2 first, Path2 second, double tolerance = 1E-06)
        {
            List<Point2> points = new List<Point2>() { GetStartPoint(first.Curves[0]) };
            foreach (Curve3 Star_Ring in Explode(first))
                if (Star_Ring is Segment)
                    points.Add((Star_Ring as Segment).End);
                else if (Star_Ring is Circle)
                {
                    // The point at fraction 0.5 lets a bend in the circle piece show up in the
                    // collinearity test, which the endpoints alone would not.
                    points.Add(PointAtFraction(Star_Ring as Circle, .5));
                    points.Add(ComputeEndpoint(Star_Ring as Circle));
                }

                else if (Star_Ring is Ray)
                {
                    // A Ray piece contributes two interior points and no endpoint.
                    points.Add(PointAtFraction(Star_Ring as Ray, .3));
                    points.Add(PointAtFraction(Star_Ring as Ray, .6));
                }
                else
                    throw new NotImplementedException(StringTable.Text832() + Star_Ring.GetType().Name + StringTable.StringAt891());
            points.Add(GetStartPoint(second.Curves[0]));
            foreach (Curve3 ppp in Decompose(second))
                if (ppp is Segment)
                    points.Add((ppp as Segment).End);
                else if (ppp is Circle)
                {
                    points.Add(PointAtFraction(ppp as Circle, .5));
                    points.Add(ComputeEndpoint(ppp as Circle));
                }
                else if (ppp is Ray)
                {
                    points.Add(PointAtFraction(ppp as Ray, .3));
                    points.Add(PointAtFraction(ppp as Ray, .6));
                }
                else
                    throw new NotImplementedException(StringTable.Text832() + ppp.GetType().Name + StringTable.StringAt891());
            return points.AreCollinearEndpoints(tolerance);
        }
        /// <summary>
        /// Applies the same sampling as AreCollinearContours to two single curves, whose pieces
        /// come from Decompose. The resulting point list goes to the point-list collinearity test.
        /// </summary>
        public static bool AreCollinearElements(this Curve3 first, Curve3 second, double tolerance = 1E-06)
        {
            List<Point2> points = new List<Point2>() { GetStartPoint(first) };
            foreach (Curve3 Star_Ring in Decompose(first))
                if (Star_Ring is Segment)
                    points.Add((Star_Ring as Segment).End);
                else if (Star_Ring is Circle)
                {
                    points.Add(PointAtFraction(Star_Ring as Circle, .5));
                    points.Add(ComputeEndpoint(Star_Ring as Circle));
                }

                else if (Star_Ring is Ray)
                {
                    points.Add(PointAtFraction(Star_Ring as Ray, .3));
                    points.Add(PointAtFraction(Star_Ring as Ray, .6));
                }
                else
                    throw new NotImplementedException(StringTable.StringAt892() + Star_Ring.GetType().Name + StringTable.StringAt891());
            points.Add(GetStartPoint(second));
            foreach (Curve3 ppp in Decompose(second))
                if (ppp is Segment)
                    points.Add((ppp as Segment).End);
                else if (ppp is Circle)
                {
                    points.Add(PointAtFraction(ppp as Circle, .5));
                    points.Add(ComputeEndpoint(ppp as Circle));
                }
                else if (ppp is Ray)
                {
                    points.Add(PointAtFraction(ppp as Ray, .3));
                    points.Add(PointAtFraction(ppp as Ray, .6));
                }
                else
                    throw new NotImplementedException(StringTable.StringAt892() + ppp.GetType().Name + StringTable.StringAt891());
            return points.AreCollinearEndpoints(tolerance);
        }
        /// <summary>
        /// Two lines match only if both their direction vectors and their origins are within
        /// tolerance. The same line given by another origin or by the opposite direction does not
        /// match.
        /// </summary>
        public static bool IsNearlyEqualGroup(this Line2 first, Line2 second, double tolerance = 1E-06) => first.Direction.IsNearlyEqualMeasure(second.Direction, tolerance) && first.Origin.IsNearlyEqualPoint(second.Origin, tolerance);
        /// <summary>
        /// Compares the squared distance with the squared tolerance. The test is strict: points
        /// exactly tolerance apart are not equal.
        /// </summary>
        public static bool IsNearlyEqualPoint(this Point2 first, Point2 second, double tolerance = 1E-06) => SquaredDistance(first, second) < tolerance * tolerance;
        public static bool IsNearlyEqualMeasure(this Vector first, Vector second, double tolerance = 1E-06) => Distance(first, second) < tolerance;
        /// <summary>
        /// The origin and the X and Y axis vectors must each agree within tolerance.
        /// </summary>
        public static bool IsNearlyEqualTriangle(this Bounds first, Bounds second, double tolerance = 1E-06) => first.Origin.IsNearlyEqualPoint(second.Origin, tolerance) && first.XAxis.IsNearlyEqualMeasure(second.XAxis, tolerance) && first.YAxis.IsNearlyEqualMeasure(second.YAxis, tolerance);
        /// <summary>
        /// The origin and all three axis vectors must each agree within tolerance.
        /// </summary>
        public static bool IsNearlyEqualQuad(this Defaults.Frame first, Defaults.Frame second, double tolerance = 1E-06) => first.Origin.IsNearlyEqualPoint(second.Origin, tolerance) && first.XAxis.IsNearlyEqualMeasure(second.XAxis, tolerance) && first.YAxis.IsNearlyEqualMeasure(second.YAxis, tolerance) && first.ZAxis.IsNearlyEqualMeasure(second.ZAxis, tolerance);
        /// <summary>
        /// The frame, the radius and both angles must each agree within tolerance. Angles are
        /// compared as plain numbers, so values a full turn apart do not match.
        /// </summary>
        public static bool IsNearlyEqualArc(this Circle first, Circle second, double tolerance = 1E-06) => first.Frame.IsNearlyEqualQuad(second.Frame, tolerance) && System.Math.Abs(first.Radius - second.Radius) < tolerance && System.Math.Abs(first.StartAngle - second.StartAngle) < tolerance && System.Math.Abs(first.EndAngle - second.EndAngle) < tolerance;
        /// <summary>
        /// Length, center and normal must each agree within tolerance.
        /// </summary>
        public static bool IsNearlyEqualCircle(this Ray first, Ray second, double tolerance = 1E-06) => System.Math.Abs(first.Length - second.Length) < tolerance && first.Center.IsNearlyEqualPoint(second.Center, tolerance) && first.Normal.IsNearlyEqualMeasure(second.Normal, tolerance);
        public static bool IsNearlyEqualEllipse(this Arc first, Arc second, double tolerance = 1E-06) => System.Math.Abs(first.StartAngle - second.StartAngle) < tolerance && System.Math.Abs(first.EndAngle - second.EndAngle) < tolerance && first.Origin.IsNearlyEqualPoint(second.Origin, tolerance) && first.XAxis.IsNearlyEqualMeasure(second.XAxis, tolerance) && first.YAxis.IsNearlyEqualMeasure(second.YAxis, tolerance);
        /// <summary>
        /// Start is compared with start and end with end, so a reversed segment is not nearly
        /// equal.
        /// </summary>
        public static bool IsNearlyEqualSegment(this Segment first, Segment second, double tolerance = 1E-06) => first.Start.IsNearlyEqualPoint(second.Start, tolerance) && first.End.IsNearlyEqualPoint(second.End, tolerance);
        /// <summary>
        /// The control point, weight and knot counts must all agree, and any mismatch returns
        /// false. Then each control point, weight and knot is compared with its partner at the same
        /// position.
        /// </summary>
        public static bool IsNearlyEqualRegion(this NurbsCurve first, NurbsCurve second, double tolerance = 1E-06) { if (first.ControlPoints.Count == second.ControlPoints.Count && first.Weights.Count == second.Weights.Count && first.Knots.Count == second.Knots.Count && System.Linq.Enumerable.Zip(first.ControlPoints, second.ControlPoints, (x, y) => x.IsNearlyEqualPoint(y, tolerance)).All(equal => equal == true) && System.Linq.Enumerable.Zip(first.Weights, second.Weights, (x, y) => System.Math.Abs(x - y) < tolerance).All(equal => equal == true)) return System.Linq.Enumerable.Zip(first.Knots, second.Knots, (x, y) => Math.Abs(x - y) < tolerance).All(equal => equal == true); return false; }
    }
}
