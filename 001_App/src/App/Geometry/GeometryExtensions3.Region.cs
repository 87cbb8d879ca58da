/*
 * Decides whether points or curves lie inside a planar closed boundary (a circle, ellipse, closed
 * polyline or closed composite curve) within a tolerance. The point-list overloads do the
 * geometry: a distance test for the circle, a scaled ellipse equation with inner and outer bands
 * refined by projection, and ray casting with parity counting in the fitted plane for polylines
 * and composite curves. The curve overloads turn a curve into sample points: its crossings with
 * the boundary plus the midpoints between consecutive crossing parameters. They then pass those
 * points to the point-list overload. The List<Polyline> overloads wrap each point in its own group
 * and defer to a BoundaryFilter, and the Invoke methods choose an overload at runtime through
 * dynamic dispatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Diagnostics;
using Geometry;
using Mechanics;
using Resources;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        /// <summary>
        /// Checks that the points lie in the circle's plane and inside (or outside) its radius.
        /// </summary>
        public static bool IsWithinRegion(this Circle circle, List<Vector3D> points, bool inside = true, double tolerance = 1e-06)
        {
            // The plane through the origin with the circle's axis as normal lets DistanceToPlane
            // measure each point's offset out of the circle's plane.
            Pose plane = new Pose() { Location = circle.Origin, Normal = circle.Axis };

            foreach (Vector3D point in points)
            {
                if (DistanceToPlane(point, plane) > tolerance) return false;
                // Angle is used as the radius here. In inside mode a point fails only when it is
                // farther than Angle plus tolerance. For example, with Angle 5 a point at
                // 5.0000005 still passes.
                if (inside && Distance(point, circle.Origin) - circle.Angle - tolerance > 0) return false;
                // When inside is false the test becomes strict: a point passes only if its
                // distance is below Angle minus tolerance, so points on the rim fail. For example,
                // with Angle 5 a point at 4.9999995 gives 4.9999995 - 5 + 1e-6 = 5e-7 >= 0 and
                // fails.
                if (!inside && Distance(point, circle.Origin) - circle.Angle + tolerance >= 0) return false;
            }
            return true;
        }

        /// <summary>
        /// Checks that the points lie in the ellipse's plane and inside (or outside) the ellipse.
        /// </summary>
        public static bool IsWithinRegion(this Ellipse2 ellipse, List<Vector3D> points, bool inside = true, double tolerance = 1e-06)
        {
            // The smaller semi-axis decides whether the ellipse counts as degenerate, meaning
            // thinner than the tolerance.
            double radius = Math.Min(ellipse.MajorRadius, ellipse.MinorRadius);
            // A degenerate ellipse has no interior, so the strict (inside false) test cannot be
            // met by any point.
            if (radius < tolerance && !inside)
            {
                return false;
            }

            // In this local frame the ellipse is centred at the origin with its axes along X and
            // Y, so Z is the offset from the ellipse's plane.
            Frame2 frame = GeometryFactory.PlaneFromPoints(ellipse.Center, ellipse.MajorAxis, ellipse.MinorAxis);
            Matrix4x4 toLocal = GeometryFactory.InverseFrameMatrix(frame);
            double toleranceSq = tolerance * tolerance;

            // For a degenerate ellipse every point must lie within tolerance of the ellipse curve
            // itself.
            if (radius < tolerance)
            {
                foreach (Vector3D point in points)
                {
                    Vector3D local = GeometryExtensions2.TransformBy(point, toLocal);
                    if (Math.Abs(local.Z) > tolerance) return false;
                    Vector3D projected = ProjectOntoEllipse(ellipse.MajorRadius, ellipse.MinorRadius, GeometryExtensions2.TransformBy(point, toLocal), tolerance);
                    if (DistanceSquared(projected, local) > toleranceSq) return false;
                }
                return true;
            }
            List<Vector3D> intersect = new List<Vector3D>();
            // Both radii are scaled by the same factor so that the band width along the smaller
            // axis equals the tolerance. For example, radius 2 and tolerance 0.1 give ratio1 1.05,
            // so a 4 by 2 ellipse becomes a 4.2 by 2.1 outer ellipse and a 3.8 by 1.9 inner one.
            double ratio1 = (radius + tolerance) / radius;
            double ratio2 = (radius - tolerance) / radius;
            double majorRadius = ellipse.MajorRadius, minorRadius = ellipse.MinorRadius;
            double outerMajor = majorRadius * ratio1, outerMinor = minorRadius * ratio1;
            double innerMajor = majorRadius * ratio2, innerMinor = minorRadius * ratio2;
            foreach (Vector3D point in points)
            {
                Vector3D local = GeometryExtensions2.TransformBy(point, toLocal);
                if (Math.Abs(local.Z) > tolerance) return false;
                double x = local.X, y = local.Y;
                double kx = x / majorRadius, ky = y / minorRadius;
                double value = kx * kx + ky * ky;
                // A value of at most 1 from the implicit equation means the point is on or inside
                // the ellipse.
                if (value <= 1)
                {
                    if (!inside)
                    {
                        // In strict mode, points between the inner ellipse and the ellipse are
                        // near the boundary. They are saved for an exact distance check against
                        // the ellipse.
                        kx = x / innerMajor;
                        ky = y / innerMinor;
                        value = kx * kx + ky * ky;
                        if (value >= 1) intersect.Add(local);
                    }
                }
                else
                {
                    // Strict mode rejects any point outside the ellipse. Inside mode keeps points
                    // in the outer band as candidates and rejects anything beyond that band.
                    if (!inside) return false;
                    kx = x / outerMajor;
                    ky = y / outerMinor;
                    value = kx * kx + ky * ky;
                    if (value <= 1) intersect.Add(local);
                    else return false;
                }
            }
            // Points in the outer band pass only if their projection onto the ellipse is within
            // tolerance of them. Band points in strict mode instead fail if they are that close to
            // the ellipse.
            if (inside)
            {
                foreach (Vector3D point in intersect)
                {
                    if (DistanceSquared(ProjectOntoEllipse(majorRadius, minorRadius, point, tolerance), point) > toleranceSq)
                        return false;
                }
            }
            else
            {
                foreach (Vector3D point in intersect)
                {
                    if (DistanceSquared(ProjectOntoEllipse(majorRadius, minorRadius, point, tolerance), point) < toleranceSq)
                        return false;
                }
            }
            return true;
        }

        public static bool IsWithinRegion(this LineSegment segment, List<Vector3D> points, bool inside = true, double tolerance = 1e-06)
        {
            return false;
        }

        /// <summary>
        /// Checks the points against a closed polyline by casting a ray in its plane and counting the crossings.
        /// </summary>
        public static bool IsWithinRegion(this Polyline polyline, List<Vector3D> points, bool inside = true, double tolerance = 1e-06)
        {
            // The bounding-box test, widened by the tolerance, rejects far-away points before any
            // plane or ray work is done.
            RangeCheck rangeCheck = new RangeCheck();
            rangeCheck.Tolerance = tolerance;
            rangeCheck.Bounds = BoundsOfShapeGroupWrapper(polyline);
            if (points.Any(rangeCheck.IsOutsideBounds))
                return false;
            else if (IsClosed2(polyline, tolerance))
            {
                Pose plane = GeometryExtensions.FitPlane(polyline, tolerance);
                double thresholdSq = tolerance * tolerance;

                // When no plane can be fitted, inside mode only requires each point to lie within
                // tolerance of the polyline, and strict mode always fails.
                if (plane == null)
                {
                    if (inside)
                    {
                        foreach (Vector3D point in points)
                        {
                            if (DistanceSquared(ClosestPoint(polyline, point), point) > thresholdSq) return false;
                        }
                        return true;
                    }
                    return false;
                }
                // The per-segment directions let the ray direction be chosen so that it never runs
                // parallel to an edge.
                List<LineSegment> segments = ToPeriods(polyline);
                List<Vector3> directions = segments.Select(DelegateCache.Instance.SegmentDirectionOfB).ToList();
                foreach (Vector3D point in points)
                {
                    Vector3D projected = GeometryExtensions2.ProjectPointOntoPlane(point, plane);
                    if (DistanceSquared(projected, point) > thresholdSq) return false;

                    AlignmentCheck alignment = new AlignmentCheck();
                    // The first candidate direction points towards the plane's location. If the
                    // projected point coincides with that location, the normalized vector is too
                    // short and the loop below replaces it.
                    alignment.Reference = GeometryExtensions2.Normalize(plane.Location - projected);
                    // The loop redraws a random unit direction in the plane until the direction
                    // has unit length and is not aligned with any segment.
                    while (SquaredMagnitude(alignment.Reference) <= 0.5 || directions.Any(alignment.IsAlignedToReference))
                    {
                        alignment.Reference = GeometryFactory.RandomNormal(plane, true, -1);
                    }
                    Vector3D end = GeometryExtensions2.TranslateBy(projected, alignment.Reference);
                    LineSegment ray = new LineSegment() { First = projected, Second = end };
                    ray.IsClosed = true;
                    List<Vector3D> intersections = new List<Vector3D>();
                    List<Vector3D> fully = new List<Vector3D>();
                    // The ratio computed from the reference-direction dot products of adjacent
                    // edges scales the squared tolerance used to decide whether a hit is at a
                    // shared vertex.
                    Func<double, double, double> ratio = DelegateCache.Instance.OneMinusSquaresRatio;
                    // The walk starts at segments[1], with segments[0] as the previous edge, and
                    // runs Count times with wrap-around, so each segment is current exactly once.
                    // With 4 segments the current edge is 1, 2, 3, 0 in turn. At least two
                    // segments are needed.
                    LineSegment current = segments[1];
                    double startRatio = ratio(Dot(UnitEdgeVector(segments[0], 1e-06), alignment.Reference), Dot(UnitEdgeVector(current, 1e-06), alignment.Reference));
                    for (int t = 1; t < segments.Count + 1; t++)
                    {
                        LineSegment next = segments[(t + 1) % segments.Count];
                        double endRatio = ratio(Dot(UnitEdgeVector(next, 1e-06), alignment.Reference), Dot(UnitEdgeVector(current, 1e-06), alignment.Reference));
                        Vector3D crossing = IntersectionPoint(current, ray, false, tolerance, 1e-06);
                        if (crossing != null)
                        {
                            double angle = SignedVectorAngle(alignment.Reference, UnitEdgeVector(current, 1e-06), plane.Normal);
                            // A hit at the start vertex counts as a crossing only for a positive
                            // signed angle, and a hit at the end vertex only for a negative one.
                            // Other vertex hits go to fully, so a ray through a vertex shared by
                            // two edges is not counted twice.
                            if (DistanceSquared(current.First, crossing) <= thresholdSq * startRatio)
                            {
                                if (angle > 1e-06) intersections.Add(crossing);
                                else fully.Add(crossing);
                            }
                            else if (DistanceSquared(current.Second, crossing) <= thresholdSq * endRatio)
                            {
                                if (angle < -1e-06) intersections.Add(crossing);
                                else fully.Add(crossing);
                            }
                            else intersections.Add(crossing);
                        }
                        // The next edge's start ratio is the reciprocal of this pair's end ratio,
                        // which carries the vertex scaling over to the shared vertex.
                        startRatio = 1d / endRatio;
                        current = next;
                    }
                    // With no counted crossing the point is treated as outside the polyline, which
                    // fails in both modes.
                    if (intersections.Count == 0) return false;
                    // A crossing within tolerance of the point means the point lies on the
                    // boundary. That is accepted in inside mode and rejected in strict mode.
                    if (DistanceSquared(ClosestPoint(projected, intersections.Union(fully)), projected) <= thresholdSq)
                    {
                        if (inside) continue;
                        else return false;
                    }
                    // The crossings all lie on the ray's line, so sorting them together with the
                    // point shows the parity. For example, crossings at 1 and 3 with the point at
                    // 2 sort to [1, 2, 3], putting the point at odd index 1, so it passes. A point
                    // at 4 sits at index 2 and fails.
                    intersections.Add(projected);
                    intersections = GeometryExtensions.SortByDominantAxis(intersections, tolerance);
                    for (int t = 0; t < intersections.Count; t++)
                    {
                        if (t % 2 == 0 && intersections[t] == projected) return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks the points against a closed composite curve by casting a ray in its plane and counting the crossings.
        /// </summary>
        public static bool IsWithinRegion(this CompositeCurve composite, List<Vector3D> points, bool inside = true, double tolerance = 1e-06)
        {
            // The widened bounds check and the closedness check both fail fast. A composite made
            // of a single circle is handed to the exact circle test.
            RangeCheckB rangeCheck = new RangeCheckB();
            rangeCheck.Tolerance = tolerance;
            rangeCheck.Bounds = BoundsOfShapeGroup(composite);
            if (points.Any(rangeCheck.IsOutsideBoundsB)) return false;
            if (!IsClosed2(composite, tolerance)) return false;
            if (composite.Curves.Count == 1 && composite.Curves[0] is Circle)
                return IsWithinRegion(composite.Curves[0] as Circle, points, inside, tolerance);

            Pose plane = GeometryExtensions.FitPlane(composite, tolerance);
            double thresholdSq = tolerance * tolerance;

            // With no fitted plane, inside mode only requires each point to lie within tolerance
            // of the composite curve, and strict mode always fails.
            if (plane == null)
            {
                if (inside)
                {
                    foreach (Vector3D point in points)
                    {
                        if (DistanceSquared(ClosestPoint(composite, point), point) > thresholdSq) return false;
                    }
                    return true;
                }
                return false;
            }
            List<Curve2> curves = FlattenInstruments(composite);
            // Only line-segment members contribute directions that the ray must avoid; curved
            // members are not checked for alignment.
            List<Vector3> directions = curves.Where(DelegateCache.Instance.IsLineSegment).Select(DelegateCache.Instance.DirectionOfSegmentCurve).ToList();
            foreach (Vector3D point in points)
            {
                AlignmentCheckB alignment = new AlignmentCheckB();
                Vector3D projected = GeometryExtensions2.ProjectPointOntoPlane(point, plane);
                if (DistanceSquared(projected, point) > thresholdSq) return false;
                // The point's distance to the composite curve decides whether it sits on the
                // boundary. If so, it is accepted in inside mode and rejected in strict mode.
                double distance = Length(projected, composite);
                if (distance < tolerance)
                {
                    if (inside) continue;
                    return false;
                }
                alignment.Reference = GeometryExtensions2.Normalize(plane.Location - projected);
                // The loop redraws a random unit direction in the plane until the direction has
                // unit length and is not aligned with any line-segment member.
                while (SquaredMagnitude(alignment.Reference) <= 0.5 || directions.Any(alignment.IsAlignedToReferenceB))
                {
                    alignment.Reference = GeometryFactory.RandomNormal(plane, true, -1);
                }
                Vector3D end = GeometryExtensions2.TranslateBy(projected, alignment.Reference);
                LineSegment ray = new LineSegment() { First = projected, Second = end };
                ray.IsClosed = true;
                List<Vector3D> intersections = new List<Vector3D>();
                List<Vector3D> fully = new List<Vector3D>();
                foreach (Curve2 curve in curves)
                {
                    List<Vector3D> hits = IntersectFace(curve, ray, false, tolerance);
                    foreach (Vector3D hit in hits)
                    {
                        // The signed angle is taken between the ray and the curve's direction at
                        // the hit, measured about the plane normal.
                        double angle = SignedVectorAngle(alignment.Reference, FindEdgeCrossing(curve, hit, tolerance), plane.Normal);
                        // A hit at a curve's start point counts when the angle is at least -1e-6,
                        // and a hit at its end point when the angle is at most 1e-6. A tangent
                        // touch in a curve's interior goes to fully, so it does not flip the
                        // parity.
                        if (DistanceSquared(GetValue(curve), hit) <= thresholdSq)
                        {
                            if (angle >= -1e-06) intersections.Add(hit);
                            else fully.Add(hit);
                        }
                        else if (DistanceSquared(EndPoint(curve), hit) <= thresholdSq)
                        {
                            if (angle <= 1e-06) intersections.Add(hit);
                            else fully.Add(hit);
                        }
                        else if (Math.Abs(angle) <= 1e-06) fully.Add(hit);
                        else intersections.Add(hit);
                    }
                }
                // The parity and boundary tests from here on are the same as in the polyline
                // overload.
                if (intersections.Count == 0) return false;
                if (DistanceSquared(ClosestPoint(projected, intersections.Union(fully)), projected) <= thresholdSq)
                {
                    if (inside) continue;
                    return false;
                }
                intersections.Add(projected);
                intersections = GeometryExtensions.SortByDominantAxis(intersections, tolerance);
                for (int t = 0; t < intersections.Count; t++)
                {
                    if (t % 2 == 0 && intersections[t] == projected) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks the curve against the full circle of the arc.
        /// </summary>
        public static bool IsWithinRegion(this CircularArc arc, Curve2 pattern, bool inside = true, double tolerance = 1e-06)
        {
            // The closed arc is replaced by its full circle, with Angle set to the arc radius and
            // the axis taken from the fitted plane's normal.
            if (!IsClosed2(arc, tolerance)) return false;
            Circle circle = new Circle() { Origin = CenterOfArc(arc, 1e-06), Angle = arc.Radius, Axis = GeometryExtensions.FitPlane(arc, 1e-06).Normal };
            return IsWithinRegion(circle, pattern, inside, tolerance);
        }

        /// <summary>
        /// Checks the curve against the circle using its crossings and the midpoints between them.
        /// </summary>
        public static bool IsWithinRegion(this Circle circle, Curve2 pattern, bool inside = true, double tolerance = 1e-06)
        {
            // For line segments and polylines only the vertices are tested against the circle.
            if (pattern is LineSegment || pattern is Polyline)
                return IsWithinRegion(circle, AsPointList(pattern), inside, tolerance);

            // In strict mode any crossing with the boundary fails. In inside mode the crossings
            // stay in the list and are tested as well, which they pass because they lie on the
            // circle within tolerance.
            List<Vector3D> points = IntersectPaths(circle, pattern, tolerance);
            if (!inside && points.Count > 0) return false;
            // The end parameters 0 and 1, plus the parameter of each crossing, are sorted, and one
            // midpoint is sampled per gap. For example, a single crossing at 0.3 gives parameters
            // 0, 0.3, 1 and sample midpoints at 0.15 and 0.65.
            List<double> parameters = new List<double>() { 0d, 1d };
            foreach (Vector3D point in points)
            {
                parameters.Add(DispatchProjection(pattern, point, tolerance));
            }
            parameters.Sort();
            for (int i = 0; i < parameters.Count - 1; i++)
            {
                points.Add(PointAt(pattern, (parameters[i] + parameters[i + 1]) * 0.5));
            }
            return IsWithinRegion(circle, points, inside, tolerance);
        }

        public static bool IsWithinRegion(this LineSegment segment, Curve2 pattern, bool inside = true, double tolerance = 1e-06)
        {
            return false;
        }

        /// <summary>
        /// Checks the curve against the polyline using its crossings and the midpoints between them.
        /// </summary>
        public static bool IsWithinRegion(this Polyline polyline, Curve2 pattern, bool inside = true, double tolerance = 1e-06)
        {
            if (!IsClosed2(polyline, tolerance)) return false;
            List<Vector3D> points = IntersectPaths(polyline, pattern, tolerance);
            if (!inside && points.Count > 0) return false;
            List<double> parameters = new List<double>() { 0d, 1d };
            // Near-duplicate crossings are merged before they are mapped to parameters, so
            // clustered hits do not create tiny extra gaps.
            points = GeometryExtensions.CollapseClusters(points, tolerance);
            foreach (Vector3D point in points)
            {
                parameters.Add(DispatchProjection(pattern, point, tolerance));
            }
            parameters.Sort();
            for (int i = 0; i < parameters.Count - 1; i++)
            {
                points.Add(PointAt(pattern, (parameters[i] + parameters[i + 1]) * 0.5));
            }
            return IsWithinRegion(polyline, points, inside, tolerance);
        }

        /// <summary>
        /// Checks the curve against the composite curve using its crossings and the midpoints between them.
        /// </summary>
        public static bool IsWithinRegion(this CompositeCurve composite, Curve2 pattern, bool inside = true, double tolerance = 1e-06)
        {
            if (!IsClosed2(composite, tolerance)) return false;
            List<Vector3D> points = IntersectPaths(composite, pattern, tolerance);
            if (!inside && points.Count > 0) return false;
            List<double> parameters = new List<double>() { 0d, 1d };
            foreach (Vector3D point in points)
            {
                parameters.Add(DispatchProjection(pattern, point, tolerance));
            }
            parameters.Sort();
            for (int i = 0; i < parameters.Count - 1; i++)
            {
                points.Add(PointAt(pattern, (parameters[i] + parameters[i + 1]) * 0.5));
            }
            return IsWithinRegion(composite, points, inside, tolerance);
        }

        /// <summary>
        /// Checks the component's bounds, taken in the record's frame, against the record's box.
        /// </summary>
        public static bool IsWithinRegion(this FrameRecord record, Component component, bool inside = true, double tolerance = 1e-06)
        {
            // The component is moved into the record's frame so that its bounds can be compared
            // with the axis-aligned box built from the record's size.
            Matrix4x4 toLocal = GeometryFactory.InverseFrameMatrix(record.Frame);
            Component transformed = GeometryExtensions2.TransformItem(component, toLocal);
            BoundingBox componentBounds = DynamicBounds(transformed);
            BoundingBox box = GeometryFactory.BoxFromSize(record);
            return ContainsBox(box, componentBounds, inside, tolerance);
        }

        public static bool IsWithinRegion(this List<Polyline> polylines, Vector3D point, bool inside = false, double tolerance = 1e-06)
        {
            List<Vector3D> points = new List<Vector3D>() { point };
            // The single point becomes a one-element list, and the first result is returned.
            return IsWithinRegion(polylines, points, inside, tolerance).First();
        }

        public static List<bool> IsWithinRegion(this List<Polyline> polylines, List<Vector3D> points, bool inside = false, double tolerance = 1e-06)
        {
            // Each point forms its own group. The any flag is passed as false, which makes no
            // difference for single-point groups.
            List<List<Vector3D>> groups = points.Select(point => new List<Vector3D>() { point }).ToList();
            return IsWithinRegion(polylines, groups, inside, false, tolerance);
        }

        public static bool IsWithinRegion(this List<Polyline> polylines, List<Vector3D> points, bool inside = false, bool any = false, double tolerance = 1e-06)
        {
            List<List<Vector3D>> groups = points.Select(point => new List<Vector3D>() { point }).ToList();
            // Here the any flag combines the per-point results: true needs at least one point
            // inside, and false needs all of them.
            List<bool> results = IsWithinRegion(polylines, groups, inside, false, tolerance);
            if (any) return results.Any(result => result);
            else return results.All(result => result);
        }

        /// <summary>
        /// Checks each group of points against the polylines; a group passes when any (or all) of its points do.
        /// </summary>
        public static List<bool> IsWithinRegion(this List<Polyline> polylines, List<List<Vector3D>> groups, bool inside = false, bool any = false, double tolerance = 1e-06)
        {
            // The filter carries the polylines, the mode flag, their fitted planes and the overall
            // bounds. These are the shared state used by the per-point predicates below.
            BoundaryFilter filter = new BoundaryFilter();
            filter.Paths = polylines;
            filter.Flag = inside;
            // A null polyline list is logged and yields a single false, whatever the number of
            // groups.
            if (filter.Paths == null)
            {
                Logger.Log(StringTable.CachedString937());
                return new List<bool>() { false };
            }
            List<Vector3D> allPoints = new List<Vector3D>();
            filter.Segments = new List<Pose>();
            foreach (Polyline polyline in filter.Paths)
            {
                List<Vector3D> vertices = AsPointList(polyline);
                Pose plane = GeometryExtensions.FitPlane(vertices, tolerance);
                // Polylines whose vertices do not fit a plane contribute no plane, but their
                // vertices still count toward the bounds.
                if (plane != null) filter.Segments.Add(plane);
                allPoints.AddRange(vertices);
            }
            // With no vertices at all there are no bounds to test against, so the result is a
            // single false after logging.
            if (allPoints.Count == 0)
            {
                Logger.Log(StringTable.CachedString938());
                return new List<bool>() { false };
            }
            filter.Bounds = BoundsOfBoxes(allPoints);
            List<bool> results = new List<bool>();
            foreach (List<Vector3D> group in groups)
            {
                bool result = false;
                // The any mode uses IsInsideBoundary and the all mode uses IsInsideBoundaryB, so a
                // group passes on its first inside point or fails on its first outside point.
                if (any) result = group.Any(filter.IsInsideBoundary);
                else result = group.All(filter.IsInsideBoundaryB);
                results.Add(result);
            }
            return results;
        }

        public static bool InvokeIsWithinRegion(this Curve2 curve, List<Vector3D> points, bool inside = true, double tolerance = 1e-06)
        {
            // The overload is chosen from the runtime type of curve. A type with no matching
            // point-list overload causes a runtime binder exception.
            return IsWithinRegion((dynamic)curve, points, inside, tolerance);
        }

        public static bool InvokeIsWithinRegion(this Curve2 curve, Curve2 pattern, bool inside = true, double tolerance = 1e-06)
        {
            // Both arguments are dynamic, so the pair of runtime types picks the overload: circle
            // with line segment or polyline goes to the vertex test, and other pairs go to the
            // crossings-and-midpoints overloads.
            return IsWithinRegion((dynamic)curve, (dynamic)pattern, inside, tolerance);
        }
    }
}
