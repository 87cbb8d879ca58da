/*
 * Decides whether curves, paths, polylines and surfaces are closed, and whether boxes, circles,
 * rays, arcs, polylines and paths contain points or other curves, within a distance tolerance.
 * Closure tests compare squared endpoint gaps with the tolerance squared, and several entry points
 * choose an overload by runtime type through dynamic. Polyline and path containment first reject
 * points outside the bounding box and require a closed shape. They then cast a probe line from
 * each projected point and decide inside or outside by crossing parity. Curve containment becomes
 * point containment by sampling the curve between its intersection parameters with the container.
 */
using Geometry.Model;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Geometry
{
    public static partial class GeometryExtensions3
    {
        /// <summary>
        /// The cast to dynamic makes the IsCounterClockwise overload be chosen from the runtime
        /// type of V, not from Curve3.
        /// </summary>
        public static bool ContainsPoint(this Curve3 V, Vector J, double S = 1e-06) => IsCounterClockwise((dynamic)V, J, S);
        /// <summary>
        /// The missing angle is multiplied by the radius, so the arc-length gap is compared with R.
        /// With radius 10 and a span 1e-8 short of 2π, the gap is -1e-7, which is above -1e-06, so
        /// the circle counts as closed.
        /// </summary>
        public static bool IsClosed2(this Circle F, double R = 1e-06) => (ArcSpan(F) - 2 * Math.PI) * F.Radius > -R;
        public static bool IsClosed2(this Ray F, double R = 1e-06) => true;
        public static bool IsClosed2(this Segment F, double R = 1e-06) => false;
        public static bool IsClosed2(this Arc F, double R = 1e-06) => true;
        /// <summary>
        /// A NURBS curve counts as closed when its first and last control points lie within R of
        /// each other. Otherwise it counts as closed only when IsPeriodic says so.
        /// </summary>
        public static bool IsClosed(this NurbsCurve F, double R = 1e-06)
        {
            // Null input, or fewer than two control points, is never closed.
            if (F == null || F.ControlPoints == null || F.ControlPoints.Count < 2)
                return false;
            if (!(SquaredDistance(F.ControlPoints.First(), F.ControlPoints.Last()) <= R * R))
                return IsPeriodic(F);
            return true;
        }
        /// <summary>
        /// A path is closed when its last point returns to its first point and every consecutive
        /// pair of curves joins within R.
        /// </summary>
        public static bool IsClosed2(this Path2 F, double R = 1e-06)
        {
            // A single curve is judged by its own closure test, because comparing its start with
            // its end would not fit circles and other curves that close on themselves.
            if (F.Curves.Count == 1)
                return F.Curves[0].IsClosedCurve(R);
            List<Curve3> AB = F.Curves;
            var _rsq = R * R;
            // AB[0] is read directly, so the path needs at least one curve here.
            if (SquaredDistance(GetFirstPoint(AB[0]), GetLastPoint(AB.Last())) > _rsq)
                return false;
            // Each join compares the end of curve i-1 with the start of curve i, so curves must be
            // stored in path order.
            for (int i = 1; i < AB.Count; i++)
                if (SquaredDistance(GetLastPoint(AB[i - 1]), GetFirstPoint(AB[i])) > _rsq)
                    return false;
            return true;
        }
        /// <summary>
        /// The test is strict, so a gap of exactly R counts as open. A one-point polyline has zero
        /// gap and counts as closed for any positive R.
        /// </summary>
        public static bool IsClosed2(this Polyline F, double R = 1e-06)
        {
            List<Point2> AB = F.Points;
            if (AB.Count == 0)
                return false;
            return SquaredDistance(AB.First(), AB.Last()) < R * R;
        }
        public static bool IsClosed(this Ring F, double R = 1e-06) => true;
        public static bool IsClosed(this Chain F, double R = 1e-06) => true;
        /// <summary>
        /// The dynamic cast picks the IsClosed2 overload that matches the runtime type of V.
        /// </summary>
        public static bool IsClosedCurve(this Curve3 V, double R = 1e-06) => IsClosed2(
  (dynamic)V,
  R);
        /// <summary>
        /// A surface is closed if it is periodic, or if every index tested by IsClosedAlongFirst
        /// passes, or else if every index tested by IsClosedAlongSecond passes.
        /// </summary>
        public static bool IsClosed(this Surface2 E, double R = 1e-06)
        {
            var state = new ClosedCurveState();
            state.shape = E;
            if (IsPeriodic(state.shape))
                return true;
            state.toleranceSquared = R * R;
            // segmentCounts holds two counts. Index 1 sets how many indices are checked along the
            // first direction, and index 0 sets how many are checked along the second.
            state.segmentCounts = ControlPointCounts(state.shape);
            if (!Enumerable.Range(0, state.segmentCounts[1]).All(state.IsClosedAlongFirst))
                return Enumerable.Range(0, state.segmentCounts[0]).All(state.IsClosedAlongSecond);
            return true;
        }
        /// <summary>
        /// The points count as convex when each one lies on the oriented box from
        /// ComputeOrientedBox, within _Dist.
        /// </summary>
        public static bool IsConvex(this List<Point2> _Pts, double _Dist = 1e-06)
        {
            var state = new ConvexCheckState();
            // Fewer than three points cannot form a concave shape, so they are accepted.
            if (_Pts.Count < 3)
                return true;
            state.hull = GeometryExtensions2.ComputeOrientedBox(_Pts, _Dist);
            // When no box can be built, for example for degenerate input, the points are accepted.
            if (state.hull == null)
                return true;
            state.toleranceSquared = _Dist * _Dist;
            return _Pts.All(state.IsOnHull);
        }
        /// <summary>
        /// The two segments must first point along the same or opposite direction within R,
        /// measured as 1 minus the absolute dot product of their directions. Their four endpoints
        /// must then also pass the point-list IsConvex check.
        /// </summary>
        public static bool AreParallel(this Segment F, Segment _Curve1, double R = 1e-06)
        {
            if (1 - Math.Abs(Dot(SegmentDirection(F, 1e-06), SegmentDirection(_Curve1, 1e-06))) > R)
                return false;
            return IsConvex((new List<Point2>
            {
                F.Start,
                F.End,
                _Curve1.Start,
                _Curve1.End
            }), R);
        }
        /// <summary>
        /// Every segment direction must be parallel to the mean direction within R, and the set of
        /// all endpoints must then pass the point-list convexity check.
        /// </summary>
        public static bool IsConvex(this List<Segment> _Curves, double R = 1e-06)
        {
            var state = new ParallelState();
            state.tolerance = R;
            var _Axes = _Curves.Select(DelegateCache.Instance.ToDirection).ToList();
            state.sideCheck = Mean(_Axes);
            if (_Axes.Any(state.IsNotParallel))
                return false;
            // Union removes endpoints that repeat exactly, so a shared vertex between two segments
            // is checked once.
            return IsConvex
            (_Curves
                                .Select(C => C.Start)
                                .Union(_Curves.Select(C => C.End))
                        .ToList(),
              state.tolerance);
        }
        public static bool Contains(this BoundingBox box, BoundingBox inner, bool inclusive = true, double tolerance = 1e-06)
        {
            var outerMax = box.Max;
            var outerMin = box.Min;
            var innerMax = inner.Max;
            var innerMin = inner.Min;
            // With inclusive false the inner box must fit strictly inside the outer box shrunk by tolerance.
            // With inclusive true it may touch the outer box grown by tolerance.
            if (!inclusive)
            {
                return
            innerMin.X > outerMin.X + tolerance &&
            innerMax.X < outerMax.X - tolerance &&
            innerMin.Y > outerMin.Y + tolerance &&
            innerMax.Y < outerMax.Y - tolerance &&
            innerMin.Z > outerMin.Z + tolerance &&
            innerMax.Z < outerMax.Z - tolerance;
            }
            else
            {
                return
                    innerMin.X >= outerMin.X - tolerance &&
                    innerMax.X <= outerMax.X + tolerance &&
                    innerMin.Y >= outerMin.Y - tolerance &&
                    innerMax.Y <= outerMax.Y + tolerance &&
                    innerMin.Z >= outerMin.Z - tolerance &&
                    innerMax.Z <= outerMax.Z + tolerance;
            }
        }
        public static bool Contains(this BoundingBox box, Point2 point, bool inclusive = true, double tolerance = 1e-06)
        {
            var max = box.Max;
            var min = box.Min;
            if (!inclusive)
            {
                return
            point.X > min.X + tolerance &&
            point.X < max.X - tolerance &&
            point.Y > min.Y + tolerance &&
            point.Y < max.Y - tolerance &&
            point.Z > min.Z + tolerance &&
            point.Z < max.Z - tolerance;
            }
            else
            {
                return
                point.X >= min.X - tolerance &&
                point.X <= max.X + tolerance &&
                point.Y >= min.Y - tolerance &&
                point.Y <= max.Y + tolerance &&
                point.Z >= min.Z - tolerance &&
                point.Z <= max.Z + tolerance;
            }
        }
        /// <summary>
        /// An empty list is never contained, even though no point fails.
        /// </summary>
        public static bool Contains(this BoundingBox box, List<Point2> points, bool inclusive = true, double tolerance = 1e-06)
        {
            if (points.Count == 0)
                return false;
            foreach (var p in points)
                if (box.Contains(p, inclusive, tolerance) == false)
                    return false;
            return true;
        }
        /// <summary>
        /// The shape is converted to points, and the shape is contained only if every one of those
        /// points is.
        /// </summary>
        public static bool Contains(this BoundingBox box, Shape shape, bool inclusive = true, double tolerance = 1e-06) => box.Contains(ToPoints(shape), inclusive, tolerance);
        /// <summary>
        /// The circle is tested as a Ray centred on it, with Length equal to the radius and Normal
        /// along its axis. Points are then checked against that ray.
        /// </summary>
        public static bool Contains(this Circle F, List<Point2> points, bool inclusive = true, double tolerance = 1e-06)
        {
            if (F.IsClosed2(tolerance) == false)
                return false;
            var _Cylinder = new Ray()
            { Center = GetCenter(F, 1e-06), Length = F.Radius, Normal = GeometryExtensions2.ToAxis(F, 1e-06).Direction };
            return _Cylinder.Contains(points, inclusive, tolerance);
        }
        /// <summary>
        /// Each point must lie near the axis line through Center, and within Length of Center.
        /// </summary>
        public static bool Contains(this Ray ray, List<Point2> points, bool inclusive = true, double tolerance = 1e-06)
        {
            var _AxisZ = new Line2()
            { Origin = ray.Center, Direction = ray.Normal };
            foreach (var p in points)
            {
                // Each point must lie within tolerance of the axis line through Center. Its distance from
                // Center is then compared with Length, inclusively or strictly as inclusive says.
                if (Distance(p, _AxisZ) > tolerance)
                    return false;
                // With Length 5 and tolerance 0.1, inclusive accepts distances up to 5.1, while
                // strict needs distances below 4.9.
                if (inclusive == true && Distance(p, ray.Center) - ray.Length - tolerance > 0 ||
                    inclusive == false && Distance(p, ray.Center) - ray.Length + tolerance >= 0)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// The smaller of StartAngle and EndAngle is _R. Points are moved into the frame of Origin,
        /// XAxis and YAxis, where Z is the offset from the plane. The in-plane test uses StartAngle
        /// and EndAngle as a and b.
        /// </summary>
        public static bool Contains(this Arc arc, List<Point2> points, bool inclusive = true, double tolerance = 1e-06)
        {
            var _R = Math.Min(arc.StartAngle, arc.EndAngle);
            // When the smaller semi-axis is under tolerance the shape is degenerate. Strict containment
            // is then impossible.
            if (_R < tolerance && inclusive == false)
                return false;
            var _Box = CurveFactory.ToTransform(CurveFactory.CreateFrame(arc.Origin, arc.XAxis, arc.YAxis));
            var _rsq = tolerance * tolerance;
            // In the degenerate case each point must lie within tolerance of the plane and of the
            // point that EllipseIntersection returns for it.
            if (_R < tolerance)
            {
                foreach (var p in points)
                {
                    if (Math.Abs(CurveExtensions2.TransformPoint(p, _Box).Z) > tolerance)
                        return false;
                    if (SquaredDistance(EllipseIntersection(arc.StartAngle, arc.EndAngle, CurveExtensions2.TransformPoint(p, _Box), tolerance), CurveExtensions2.TransformPoint(p, _Box)) > _rsq)
                        return false;
                }
                return true;
            }
            var _Pts = new List<Point2>();
            // Both semi-axes are scaled out and in by tolerance relative to _R. With _R = 2 and tolerance = 0.1,
            // k = 1.05 and _k2 = 0.95.
            var k = (_R + tolerance) / _R;
            var _k2 = (_R - tolerance) / _R;
            var a = arc.StartAngle;
            var b = arc.EndAngle;
            var A2_k = a * k;
            var B2_k = b * k;
            var A2_k2 = a * _k2;
            var B2_k2 = b * _k2;
            foreach (var p in points)
            {
                var L = CurveExtensions2.TransformPoint(p, _Box);
                // Points farther than tolerance from the ellipse plane fail before any in-plane test.
                if (Math.Abs(L.Z) > tolerance)
                    return false;
                var x = L.X;
                var y = L.Y;
                var d = x / a;
                var e = y / b;
                // A value of d²+e² at or below 1 means the point is on or inside the ellipse with
                // a and b.
                if (d * d + e * e <= 1)
                {
                    // For strict containment, inside points that fall outside the shrunk ellipse
                    // are kept for the distance check. Inside points that are not near the
                    // boundary pass at once.
                    if (inclusive == false)
                    {
                        var f = x / A2_k2;
                        e = y / B2_k2;
                        if (f * f + e * e >= 1)
                            _Pts.Add(L);
                    }
                }
                else
                {
                    // For inclusive containment, outside points pass only if they lie inside the
                    // grown ellipse. With a = 2, b = 1 and tolerance 0.1, _R = 1 and k = 1.1. The
                    // point (2.05, 0) gives g = 0.932, so g² = 0.868 and the point becomes a
                    // candidate.
                    if (inclusive == false)
                        return false;
                    var g = x / A2_k;
                    e = y / B2_k;
                    if (g * g + e * e <= 1)
                        _Pts.Add(L);
                    else
                        return false;
                }
            }
            // The scaled ellipses only approximate a band of width tolerance. Each candidate is therefore
            // checked against its true distance to the ellipse.
            if (inclusive)
            {
                foreach (var p in _Pts)
                    if (SquaredDistance(EllipseIntersection(a, b, p, tolerance), p) > _rsq)
                        return false;
            }
            else
            {
                foreach (var p in _Pts)
                    if (SquaredDistance(EllipseIntersection(a, b, p, tolerance), p) < _rsq)
                        return false;
            }
            return true;
        }
        public static bool Contains(this Segment F, List<Point2> points, bool inclusive = true, double tolerance = 1e-06) => false;
        /// <summary>
        /// A polyline contains points only when it is closed. Every point must also be inside its
        /// bounding box, near its plane, and inside by crossing parity.
        /// </summary>
        public static bool Contains(this Polyline F, List<Point2> points, bool inclusive = true, double tolerance = 1e-06)
        {
            int i;
            var state = new SkCurveState();
            state.tolerance = tolerance;
            state.bounds = BoundingBox(F);
            if (points.Any(state.IsOutside))
                return false;
            if (F.IsClosed2(tolerance))
            {
                var _Plane = GeometryExtensions2.ToAxis(F, tolerance);
                var _rsq = tolerance * tolerance;
                // Without a plane, only inclusive containment is possible, and then only for
                // points within tolerance of the polyline itself.
                if (_Plane == null)
                {
                    if (inclusive == true)
                    {
                        foreach (var p in points)
                        {
                            if (SquaredDistance(ClosestPoint(F, p), p) > _rsq)
                                return false;
                        }
                        return true;
                    }
                    return false;
                }
                var edges = Explode(F);
                var edgeDirections = edges.Select(DelegateCache.Instance.ToSegmentDirection).ToList();
                for (int k = 0; k < points.Count; k++)
                {
                    var D = points[k];
                    // A point that lies off the plane by more than tolerance fails the whole call.
                    var p = CurveExtensions2.ProjectPointOntoLine(D, _Plane);
                    if (SquaredDistance(p, D) <= _rsq)
                    {
                        var split = new SplitState();
                        var X = _Plane.Origin;
                        // The probe starts aimed from p toward the plane origin.
                        split.offset = CurveExtensions2.Normalize(X - p);
                        // The direction is replaced when p sits at the plane origin, so the
                        // normalized vector is too short, or when it is parallel to an edge. Both
                        // cases would make crossings ambiguous.
                        while (Magnitude(split.offset) <= 0.5 || edgeDirections.Any(split.IsParallelTo))
                            split.offset = CurveFactory.PerpendicularDirection(_Plane, true, -1);
                        X = CurveExtensions2.Translate(p, split.offset);
                        var probe = new Segment()
                        { Start = p, End = X, Flipped = true };
                        var crossings = new List<Point2>();
                        var touches = new List<Point2>();
                        Func<double, double, double> weigh = DelegateCache.Instance.Weigh;
                        // At least two edges are needed, since edges[1] is read directly.
                        var r = edges[1];
                        // The weights scale the vertex snap radius. A hit at a shared vertex is
                        // then sorted by turning sign into crossings or touches, so the vertex is not counted
                        // as two crossings.
                        double _k2 = weigh(Dot(SegmentDirection(edges[0], 1e-06), split.offset), Dot(SegmentDirection(r, 1e-06), split.offset));
                        // The loop runs edges.Count times. r walks the edges, and f is the next edge,
                        // wrapping through the modulo.
                        for (i = 1; i < edges.Count + 1; i++)
                        {
                            // With four edges, r visits edges 1, 2, 3 and 0, while f visits 2, 3,
                            // 0 and 1. So f always shares r's end vertex.
                            var f = edges[(i + 1) % edges.Count];
                            double _kA = weigh(Dot(SegmentDirection(f, 1e-06), split.offset), Dot(SegmentDirection(r, 1e-06), split.offset));
                            var g = IntersectWith(r, probe, false, tolerance, 1e-06);
                            if (g != null)
                            {
                                double _sign = SignedArcAngle(split.offset, SegmentDirection(r, 1e-06), _Plane.Direction);
                                // A hit near r.Start counts as a crossing only when the turning
                                // sign is positive. A hit near r.End counts only when it is
                                // negative, so a vertex met through both edges yields one
                                // crossing.
                                if (SquaredDistance(r.Start, g) <= _rsq * _k2)
                                {
                                    if (_sign > 0.000001)
                                        crossings.Add(g);
                                    else
                                        touches.Add(g);
                                }
                                else if (SquaredDistance(r.End, g) <= _rsq * _kA)
                                {
                                    if (_sign < -0.000001)
                                        crossings.Add(g);
                                    else
                                        touches.Add(g);
                                }
                                else
                                    crossings.Add(g);
                            }
                            // The next edge starts at the vertex just weighed with _kA, and its
                            // start snap uses the reciprocal of that weight.
                            _k2 = 1 / _kA;
                            r = f;
                        }
                        // A probe line that meets no edge means the point is outside.
                        if (crossings.Count == 0)
                            return false;
                        // A point sitting on a crossing lies on the boundary. It is accepted only
                        // when inclusive is set.
                        if (SquaredDistance(ClosestPoint(p, crossings.Union(touches)), p) <= _rsq)
                        {
                            if (inclusive)
                            {
                                continue;
                            }
                            return false;
                        }
                        // p is sorted together with the crossings. If p lands at an even index, an
                        // even number of crossings precede it, and the point is treated as
                        // outside.
                        crossings.Add(p);
                        crossings = GeometryExtensions2.SortByVaryingCoordinate(crossings, tolerance);
                        for (i = 0; i < crossings.Count; i++)
                            if (i % 2 == 0)
                                if (crossings[i] == p)
                                    return false;
                    }
                    else
                        return false;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Works like the polyline version over any closed path, with curved pieces hit through
        /// Intersections. A path made of one Ray is passed straight to the Ray test.
        /// </summary>
        public static bool Contains(this Path2 F, List<Point2> points, bool inclusive = true, double tolerance = 1e-06)
        {
            var state = new SjCurveState();
            state.tolerance = tolerance;
            state.bounds = BoundingBox(F);
            if (points.Any(state.IsOutside))
                return false;
            if (F.IsClosed2(tolerance) == false)
                return false;
            if (F.Curves.Count == 1 && F.Curves[0] is Ray)
                return (F.Curves[0] as Ray).Contains(points, inclusive, tolerance);
            var _Plane = GeometryExtensions2.ToAxis(F, tolerance);
            var _rsq = tolerance * tolerance;
            if (_Plane == null)
            {
                if (inclusive == true)
                {
                    foreach (var p in points)
                        if (SquaredDistance(ClosestPoint(F, p), p) > _rsq)
                            return false;
                    return true;
                }
                return false;
            }
            // Only pieces that have a direction add to the parallel check for the probe.
            var pieces = Explode(F);
            var directions = pieces
              .Where(DelegateCache.Instance.HasDirection)
              .Select(DelegateCache.Instance.ToCurveDirection)
              .ToList();
            foreach (var p in points)
            {
                var segment = new SegmentState();
                var _P = CurveExtensions2.ProjectPointOntoLine(p, _Plane);
                // Every point must project onto the plane within tolerance, or the whole call
                // fails.
                if (SquaredDistance(_P, p) > _rsq)
                    return false;
                // A projected point within tolerance of the path is on the boundary.
                if (Distance(_P, F) < tolerance)
                {
                    if (inclusive)
                    {
                        continue;
                    }
                    return false;
                }
                var _Axis = _Plane.Origin;
                segment.offset = CurveExtensions2.Normalize(_Axis - _P);
                // The probe direction is rechosen until it is long enough and parallel to no piece
                // direction.
                while (Magnitude(segment.offset) <= 0.5 || directions.Any(segment.IsParallelTo))
                    segment.offset = CurveFactory.PerpendicularDirection(_Plane, true, -1);
                _Axis = CurveExtensions2.Translate(_P, segment.offset);
                var probe = new Segment()
                { Start = _P, End = _Axis, Flipped = true };
                var crossings = new List<Point2>();
                var touches = new List<Point2>();
                foreach (var L in pieces)
                {
                    // Each hit is sorted by where it lies on the piece, using the sign of the
                    // angle from the probe to the value from PointAtProjectionDynamic at the hit.
                    var _Ts = Intersections(L, probe, false, tolerance);
                    foreach (var t in _Ts)
                    {
                        double _sign = SignedArcAngle(segment.offset, PointAtProjectionDynamic(L, t, tolerance), _Plane.Direction);
                        // Unlike the polyline version, a start hit with sign exactly 0 counts as a
                        // crossing. An end hit with sign 0 also counts as a crossing.
                        if (SquaredDistance(GetFirstPoint(L), t) <= _rsq)
                        {
                            if (_sign >= -0.000001)
                                crossings.Add(t);
                            else
                                touches.Add(t);
                        }
                        else if (SquaredDistance(GetLastPoint(L), t) <= _rsq)
                        {
                            if (_sign <= 0.000001)
                                crossings.Add(t);
                            else
                                touches.Add(t);
                        }
                        else
                        {
                            // A mid-curve hit with near-zero angle is a tangent touch. It goes
                            // into touches, which is used only for the on-boundary check, not for
                            // parity.
                            if (Math.Abs(_sign) <= .000001)
                                touches.Add(t);
                            else
                                crossings.Add(t);
                        }
                    }
                }
                if (crossings.Count == 0)
                    return false;
                if (SquaredDistance(ClosestPoint(_P, crossings.Union(touches)), _P) <= _rsq)
                {
                    if (inclusive)
                    {
                        continue;
                    }
                    return false;
                }
                crossings.Add(_P);
                crossings = GeometryExtensions2.SortByVaryingCoordinate(crossings, tolerance);
                for (int i = 0; i < crossings.Count; i++)
                    if (i % 2 == 0)
                        if (crossings[i] == _P)
                            return false;
            }
            return true;
        }
        /// <summary>
        /// Tests the curve against a Ray built from the circle's centre, radius and axis, as in the
        /// point-list overload.
        /// </summary>
        public static bool Contains(this Circle F, Curve3 V, bool inclusive = true, double tolerance = 1e-06)
        {
            if (F.IsClosed2(tolerance) == false)
                return false;
            var _Cylinder = new Ray()
            { Center = GetCenter(F, 1e-06), Length = F.Radius, Normal = GeometryExtensions2.ToAxis(F, 1e-06).Direction };
            return _Cylinder.Contains(V, inclusive, tolerance);
        }
        public static bool Contains(this Ray ray, Curve3 V, bool inclusive = true, double tolerance = 1e-06)
        {
            // Segments and polylines are judged by their sample points alone.
            if (V is Segment || V is Polyline)
                return ray.Contains(SamplePoints(V), inclusive, tolerance);
            var points = IntersectSegments(ray, V, tolerance);
            // Any intersection with the ray means V touches the boundary, so strict containment
            // fails.
            if (inclusive == false && points.Count > 0)
                return false;
            // Parameters 0 and 1 bracket the intersection parameters. With one intersection at
            // 0.3, the sorted list is [0, 0.3, 1], giving test points at 0.15 and 0.65.
            var _ts = new List<double>
            {
                0,
                1
            };
            foreach (var p in points)
                _ts.Add(PrimitiveArcLengthAt(V, p, tolerance));
            _ts.Sort();
            for (int i = 0; i < _ts.Count - 1; i++)
                points.Add(PointAt(V, (_ts[i] + _ts[i + 1]) * 0.5));
            return ray.Contains(points, inclusive, tolerance);
        }
        public static bool Contains(this Segment F, Curve3 V, bool inclusive = true, double tolerance = 1e-06) => false;
        /// <summary>
        /// Same sampling as the Ray overload, but first requires the polyline to be closed and
        /// removes duplicate intersections. Duplicates would otherwise add zero-length spans whose
        /// midpoints repeat a point.
        /// </summary>
        public static bool Contains(this Polyline F, Curve3 V, bool inclusive = true, double tolerance = 1e-06)
        {
            if (F.IsClosed2(tolerance) == false)
                return false;
            var points = IntersectSegments(F, V, tolerance);
            if (inclusive == false && points.Count > 0)
                return false;
            var _ts = new List<double>
            {
                0,
                1
            };
            points = GeometryExtensions2.RemoveDuplicates(points, tolerance);
            foreach (var p in points)
                _ts.Add(PrimitiveArcLengthAt(V, p, tolerance));
            _ts.Sort();
            for (int i = 0; i < _ts.Count - 1; i++)
                points.Add(PointAt(V, (_ts[i] + _ts[i + 1]) * 0.5));
            return F.Contains(points, inclusive, tolerance);
        }
    }
}
