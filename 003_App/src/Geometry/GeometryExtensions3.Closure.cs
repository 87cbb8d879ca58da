using Geometry.Model;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Geometry
{
    public static partial class GeometryExtensions3
    {
        /// <summary>
        /// The call is dispatched through dynamic, so the IsCounterClockwise overload is chosen by
        /// the runtime type of V. A type with no matching overload fails at run time, not at
        /// compile time.
        /// </summary>
        public static bool ContainsPoint(this Curve3 V, Vector J, double S = 1e-06) => IsCounterClockwise((dynamic)V, J, S);
        /// <summary>
        /// A circle counts as closed when its swept angle is short of a full turn by no more than
        /// R, measured as arc length. For example, a span of 2π − 1e-7 with radius 5 gives −5e-7,
        /// which is above −1e-6, so the circle is closed.
        /// </summary>
        public static bool IsClosed2(this Circle F, double R = 1e-06) => (ArcSpan(F) - 2 * Math.PI) * F.Radius > -R;
        public static bool IsClosed2(this Ray F, double R = 1e-06) => true;
        public static bool IsClosed2(this Segment F, double R = 1e-06) => false;
        public static bool IsClosed2(this Arc F, double R = 1e-06) => true;
        /// <summary>
        /// A NURBS curve needs at least two control points. Otherwise it is reported as open.
        /// </summary>
        public static bool IsClosed(this NurbsCurve F, double R = 1e-06)
        {
            if (F == null || F.ControlPoints == null || F.ControlPoints.Count < 2)
                return false;
            // When the first and last control points coincide within R the curve is closed.
            // Otherwise periodicity decides.
            if (!(SquaredDistance(F.ControlPoints.First(), F.ControlPoints.Last()) <= R * R))
                return IsPeriodic(F);
            return true;
        }
        public static bool IsClosed2(this Path2 F, double R = 1e-06)
        {
            // A single curve is judged by its own type's rule. It is not treated as a chain with
            // joints.
            if (F.Curves.Count == 1)
                return F.Curves[0].IsClosedCurve(R);
            // The path must hold at least one curve, since AB[0] is read unguarded.
            List<Curve3> AB = F.Curves;
            var _rsq = R * R;
            // Gaps are compared squared against R², which avoids a square root. The closing gap,
            // from the end of the last curve to the start of the first, is checked before the
            // inner joints.
            if (SquaredDistance(GetFirstPoint(AB[0]), GetLastPoint(AB.Last())) > _rsq)
                return false;
            for (int i = 1; i < AB.Count; i++)
                if (SquaredDistance(GetLastPoint(AB[i - 1]), GetFirstPoint(AB[i])) > _rsq)
                    return false;
            return true;
        }
        public static bool IsClosed2(this Polyline F, double R = 1e-06)
        {
            List<Point2> AB = F.Points;
            // An empty polyline is reported as open. A single point is closed, because its first
            // and last points are the same.
            if (AB.Count == 0)
                return false;
            return SquaredDistance(AB.First(), AB.Last()) < R * R;
        }
        public static bool IsClosed(this Ring F, double R = 1e-06) => true;
        public static bool IsClosed(this Chain F, double R = 1e-06) => true;
        /// <summary>
        /// The IsClosed2 overload is picked from the runtime type of V.
        /// </summary>
        public static bool IsClosedCurve(this Curve3 V, double R = 1e-06) => IsClosed2(
  (dynamic)V,
  R);
        public static bool IsClosed(this Surface2 E, double R = 1e-06)
        {
            var state = new ClosedCurveState();
            state.shape = E;
            // A periodic surface is closed by definition, so its control net is not inspected.
            if (IsPeriodic(state.shape))
                return true;
            state.toleranceSquared = R * R;
            // Index 0 is used with IsClosedAlongSecond and index 1 with IsClosedAlongFirst. The
            // surface is closed if it closes along either direction.
            state.segmentCounts = ControlPointCounts(state.shape);
            if (!Enumerable.Range(0, state.segmentCounts[1]).All(state.IsClosedAlongFirst))
                return Enumerable.Range(0, state.segmentCounts[0]).All(state.IsClosedAlongSecond);
            return true;
        }
        public static bool IsConvex(this List<Point2> _Pts, double _Dist = 1e-06)
        {
            var state = new ConvexCheckState();
            // Fewer than three points cannot show a turn, so they count as convex. A null oriented
            // box is treated the same way.
            if (_Pts.Count < 3)
                return true;
            state.hull = GeometryExtensions2.ComputeOrientedBox(_Pts, _Dist);
            if (state.hull == null)
                return true;
            state.toleranceSquared = _Dist * _Dist;
            // Every point must lie on the computed hull, within the squared tolerance.
            return _Pts.All(state.IsOnHull);
        }
        public static bool AreParallel(this Segment F, Segment _Curve1, double R = 1e-06)
        {
            // The directions are compared through |dot|, so segments pointing opposite ways still
            // count as parallel. With R = 1e-6, 1 − cos θ ≤ 1e-6 allows about 0.08° of deviation.
            if (1 - Math.Abs(Dot(SegmentDirection(F, 1e-06), SegmentDirection(_Curve1, 1e-06))) > R)
                return false;
            // The four endpoints must also pass the point-list IsConvex test at tolerance R.
            return IsConvex((new List<Point2>
            {
                F.Start,
                F.End,
                _Curve1.Start,
                _Curve1.End
            }), R);
        }
        public static bool IsConvex(this List<Segment> _Curves, double R = 1e-06)
        {
            var state = new ParallelState();
            state.tolerance = R;
            var _Axes = _Curves.Select(DelegateCache.Instance.ToDirection).ToList();
            // The mean of all directions is the reference that each direction is tested against.
            state.sideCheck = Mean(_Axes);
            if (_Axes.Any(state.IsNotParallel))
                return false;
            // Union drops endpoints that compare equal, so a shared vertex is passed only once.
            return IsConvex
            (_Curves
                                .Select(C => C.Start)
                                .Union(_Curves.Select(C => C.End))
                        .ToList(),
              state.tolerance);
        }
        public static bool Contains(this BoundingBox av, BoundingBox aw, bool ax = true, double ay = 1e-06)
        {
            var bV = av.Max;
            var bW = av.Min;
            var bX = aw.Max;
            var bY = aw.Min;
            // With ax false the inner box must fit strictly inside the outer box shrunk by ay.
            // With ax true it may touch the outer box grown by ay.
            if (!ax)
            {
                return
            bY.X > bW.X + ay &&
            bX.X < bV.X - ay &&
            bY.Y > bW.Y + ay &&
            bX.Y < bV.Y - ay &&
            bY.Z > bW.Z + ay &&
            bX.Z < bV.Z - ay;
            }
            else
            {
                return
                    bY.X >= bW.X - ay &&
                    bX.X <= bV.X + ay &&
                    bY.Y >= bW.Y - ay &&
                    bX.Y <= bV.Y + ay &&
                    bY.Z >= bW.Z - ay &&
                    bX.Z <= bV.Z + ay;
            }
        }
        public static bool Contains(this BoundingBox av, Point2 aw, bool ax = true, double ay = 1e-06)
        {
            var bV = av.Max;
            var bW = av.Min;
            if (!ax)
            {
                return
            aw.X > bW.X + ay &&
            aw.X < bV.X - ay &&
            aw.Y > bW.Y + ay &&
            aw.Y < bV.Y - ay &&
            aw.Z > bW.Z + ay &&
            aw.Z < bV.Z - ay;
            }
            else
            {
                return
                aw.X >= bW.X - ay &&
                aw.X <= bV.X + ay &&
                aw.Y >= bW.Y - ay &&
                aw.Y <= bV.Y + ay &&
                aw.Z >= bW.Z - ay &&
                aw.Z <= bV.Z + ay;
            }
        }
        public static bool Contains(this BoundingBox av, List<Point2> aw, bool ax = true, double ay = 1e-06)
        {
            // An empty point list is never contained.
            if (aw.Count == 0)
                return false;
            foreach (var p in aw)
                if (av.Contains(p, ax, ay) == false)
                    return false;
            return true;
        }
        public static bool Contains(this BoundingBox av, Shape aw, bool ax = true, double ay = 1e-06) => av.Contains(ToPoints(aw), ax, ay);
        public static bool Contains(this Circle F, List<Point2> AA, bool ax = true, double ay = 1e-06)
        {
            if (F.IsClosed2(ay) == false)
                return false;
            // The circle is turned into a Ray whose Length is the radius and whose Normal is the
            // circle's axis. Containment is then decided by Ray.Contains.
            var _Cylinder = new Ray()
            { Center = GetCenter(F, 1e-06), Length = F.Radius, Normal = GeometryExtensions2.ToAxis(F, 1e-06).Direction };
            return _Cylinder.Contains(AA, ax, ay);
        }
        public static bool Contains(this Ray FB, List<Point2> AA, bool ax = true, double ay = 1e-06)
        {
            var _AxisZ = new Line2()
            { Origin = FB.Center, Direction = FB.Normal };
            foreach (var p in AA)
            {
                // Each point must lie within ay of the axis line through Center. Its distance from
                // Center is then compared with Length, inclusively or strictly depending on ax.
                if (Distance(p, _AxisZ) > ay)
                    return false;
                if (ax == true && Distance(p, FB.Center) - FB.Length - ay > 0 ||
                    ax == false && Distance(p, FB.Center) - FB.Length + ay >= 0)
                    return false;
            }
            return true;
        }
        public static bool Contains(this Arc FC, List<Point2> AA, bool ax = true, double ay = 1e-06)
        {
            // StartAngle and EndAngle act as the two semi-axes in the x/a, y/b test below. _R is
            // the smaller of them.
            var _R = Math.Min(FC.StartAngle, FC.EndAngle);
            // When the smaller semi-axis is under ay the shape is degenerate. Strict containment
            // is then impossible.
            if (_R < ay && ax == false)
                return false;
            var _Box = CurveFactory.ToTransform(CurveFactory.CreateFrame(FC.Origin, FC.XAxis, FC.YAxis));
            var _rsq = ay * ay;
            if (_R < ay)
            {
                foreach (var p in AA)
                {
                    if (Math.Abs(CurveExtensions2.TransformPoint(p, _Box).Z) > ay)
                        return false;
                    if (SquaredDistance(EllipseIntersection(FC.StartAngle, FC.EndAngle, CurveExtensions2.TransformPoint(p, _Box), ay), CurveExtensions2.TransformPoint(p, _Box)) > _rsq)
                        return false;
                }
                return true;
            }
            var _Pts = new List<Point2>();
            // Both semi-axes are scaled out and in by ay relative to _R. With _R = 2 and ay = 0.1,
            // k = 1.05 and _k2 = 0.95.
            var k = (_R + ay) / _R;
            var _k2 = (_R - ay) / _R;
            var a = FC.StartAngle;
            var b = FC.EndAngle;
            var A2_k = a * k;
            var B2_k = b * k;
            var A2_k2 = a * _k2;
            var B2_k2 = b * _k2;
            foreach (var p in AA)
            {
                var L = CurveExtensions2.TransformPoint(p, _Box);
                // Points farther than ay from the ellipse plane fail before any in-plane test.
                if (Math.Abs(L.Z) > ay)
                    return false;
                var x = L.X;
                var y = L.Y;
                var d = x / a;
                var e = y / b;
                // Inside the nominal ellipse, the strict test keeps only points outside the shrunk
                // ellipse as near-boundary candidates. Outside it, the inclusive test keeps points
                // inside the grown ellipse, and any other point fails.
                if (d * d + e * e <= 1)
                {
                    if (ax == false)
                    {
                        var f = x / A2_k2;
                        e = y / B2_k2;
                        if (f * f + e * e >= 1)
                            _Pts.Add(L);
                    }
                }
                else
                {
                    if (ax == false)
                        return false;
                    var g = x / A2_k;
                    e = y / B2_k;
                    if (g * g + e * e <= 1)
                        _Pts.Add(L);
                    else
                        return false;
                }
            }
            // The scaled ellipses only approximate a band of width ay. Each candidate is therefore
            // checked against its true distance to the ellipse.
            if (ax)
            {
                foreach (var p in _Pts)
                    if (SquaredDistance(EllipseIntersection(a, b, p, ay), p) > _rsq)
                        return false;
            }
            else
            {
                foreach (var p in _Pts)
                    if (SquaredDistance(EllipseIntersection(a, b, p, ay), p) < _rsq)
                        return false;
            }
            return true;
        }
        public static bool Contains(this Segment F, List<Point2> AA, bool ax = true, double ay = 1e-06) => false;
        public static bool Contains(this Polyline F, List<Point2> AA, bool ax = true, double ay = 1e-06)
        {
            int i;
            var state = new SkCurveState();
            state.tolerance = ay;
            state.bounds = BoundingBox(F);
            // Points outside the bounding box, grown by the tolerance, fail before any plane work.
            if (AA.Any(state.IsOutside))
                return false;
            if (F.IsClosed2(ay))
            {
                var _Plane = GeometryExtensions2.ToAxis(F, ay);
                var _rsq = ay * ay;
                // With no plane, only points lying on the polyline itself are accepted, and only
                // when the boundary counts.
                if (_Plane == null)
                {
                    if (ax == true)
                    {
                        foreach (var p in AA)
                        {
                            if (SquaredDistance(ClosestPoint(F, p), p) > _rsq)
                                return false;
                        }
                        return true;
                    }
                    return false;
                }
                var aC = Explode(F);
                var aD = aC.Select(DelegateCache.Instance.ToSegmentDirection).ToList();
                for (int k = 0; k < AA.Count; k++)
                {
                    var D = AA[k];
                    var p = CurveExtensions2.ProjectPointOntoLine(D, _Plane);
                    if (SquaredDistance(p, D) <= _rsq)
                    {
                        var split = new SplitState();
                        var X = _Plane.Origin;
                        split.offset = CurveExtensions2.Normalize(X - p);
                        // The test ray points toward the plane origin. It is replaced by a
                        // perpendicular while it is too short or parallel to an edge, so that it
                        // never runs along an edge.
                        while (Magnitude(split.offset) <= 0.5 || aD.Any(split.IsParallelTo))
                            split.offset = CurveFactory.PerpendicularDirection(_Plane, true, -1);
                        X = CurveExtensions2.Translate(p, split.offset);
                        var _PC = new Segment()
                        { Start = p, End = X, Flipped = true };
                        var aE = new List<Point2>();
                        var aF = new List<Point2>();
                        Func<double, double, double> bA = DelegateCache.Instance.Weigh;
                        // At least two edges are needed, since aC[1] is read directly.
                        var r = aC[1];
                        // The weights scale the vertex snap radius. A hit at a shared vertex is
                        // then sorted by turning sign into aE or aF, so the vertex is not counted
                        // as two crossings.
                        double _k2 = bA(Dot(SegmentDirection(aC[0], 1e-06), split.offset), Dot(SegmentDirection(r, 1e-06), split.offset));
                        // The loop runs aC.Count times. r walks the edges, and f is the next edge,
                        // wrapping through the modulo.
                        for (i = 1; i < aC.Count + 1; i++)
                        {
                            var f = aC[(i + 1) % aC.Count];
                            double _kA = bA(Dot(SegmentDirection(f, 1e-06), split.offset), Dot(SegmentDirection(r, 1e-06), split.offset));
                            var g = IntersectWith(r, _PC, false, ay, 1e-06);
                            if (g != null)
                            {
                                double _sign = SignedArcAngle(split.offset, SegmentDirection(r, 1e-06), _Plane.Direction);
                                if (SquaredDistance(r.Start, g) <= _rsq * _k2)
                                {
                                    if (_sign > 0.000001)
                                        aE.Add(g);
                                    else
                                        aF.Add(g);
                                }
                                else if (SquaredDistance(r.End, g) <= _rsq * _kA)
                                {
                                    if (_sign < -0.000001)
                                        aE.Add(g);
                                    else
                                        aF.Add(g);
                                }
                                else
                                    aE.Add(g);
                            }
                            // The next edge's start weight is the reciprocal of this edge's end
                            // weight.
                            _k2 = 1 / _kA;
                            r = f;
                        }
                        // A ray with no counted crossings means the point is outside.
                        if (aE.Count == 0)
                            return false;
                        // A point sitting on a crossing lies on the boundary. It is accepted only
                        // when ax includes the boundary.
                        if (SquaredDistance(ClosestPoint(p, aE.Union(aF)), p) <= _rsq)
                        {
                            if (ax)
                            {
                                continue;
                            }
                            return false;
                        }
                        // p is sorted in among the crossings. If p lands at an even index, an even
                        // number of crossings precede it, and the point is outside.
                        aE.Add(p);
                        aE = GeometryExtensions2.SortByVaryingCoordinate(aE, ay);
                        for (i = 0; i < aE.Count; i++)
                            if (i % 2 == 0)
                                if (aE[i] == p)
                                    return false;
                    }
                    else
                        return false;
                }
                return true;
            }
            return false;
        }
        public static bool Contains(this Path2 F, List<Point2> AA, bool ax = true, double ay = 1e-06)
        {
            var state = new SjCurveState();
            state.tolerance = ay;
            state.bounds = BoundingBox(F);
            if (AA.Any(state.IsOutside))
                return false;
            if (F.IsClosed2(ay) == false)
                return false;
            if (F.Curves.Count == 1 && F.Curves[0] is Ray)
                return (F.Curves[0] as Ray).Contains(AA, ax, ay);
            var _Plane = GeometryExtensions2.ToAxis(F, ay);
            var _rsq = ay * ay;
            if (_Plane == null)
            {
                if (ax == true)
                {
                    foreach (var p in AA)
                        if (SquaredDistance(ClosestPoint(F, p), p) > _rsq)
                            return false;
                    return true;
                }
                return false;
            }
            var AB = Explode(F);
            var aB = AB
              .Where(DelegateCache.Instance.HasDirection)
              .Select(DelegateCache.Instance.ToCurveDirection)
              .ToList();
            foreach (var p in AA)
            {
                var segment = new SegmentState();
                var _P = CurveExtensions2.ProjectPointOntoLine(p, _Plane);
                if (SquaredDistance(_P, p) > _rsq)
                    return false;
                // A projected point within ay of the path is on the boundary.
                if (Distance(_P, F) < ay)
                {
                    if (ax)
                    {
                        continue;
                    }
                    return false;
                }
                var _Axis = _Plane.Origin;
                segment.offset = CurveExtensions2.Normalize(_Axis - _P);
                while (Magnitude(segment.offset) <= 0.5 || aB.Any(segment.IsParallelTo))
                    segment.offset = CurveFactory.PerpendicularDirection(_Plane, true, -1);
                _Axis = CurveExtensions2.Translate(_P, segment.offset);
                var _PC = new Segment()
                { Start = _P, End = _Axis, Flipped = true };
                var _AM = new List<Point2>();
                var _AP = new List<Point2>();
                foreach (var L in AB)
                {
                    var _Ts = Intersections(L, _PC, false, ay);
                    foreach (var t in _Ts)
                    {
                        double _sign = SignedArcAngle(segment.offset, PointAtProjectionDynamic(L, t, ay), _Plane.Direction);
                        if (SquaredDistance(GetFirstPoint(L), t) <= _rsq)
                        {
                            if (_sign >= -0.000001)
                                _AM.Add(t);
                            else
                                _AP.Add(t);
                        }
                        else if (SquaredDistance(GetLastPoint(L), t) <= _rsq)
                        {
                            if (_sign <= 0.000001)
                                _AM.Add(t);
                            else
                                _AP.Add(t);
                        }
                        else
                        {
                            // A mid-curve hit with near-zero angle is a tangent touch. It goes
                            // into _AP, which is used only for the on-boundary check, not for
                            // parity.
                            if (Math.Abs(_sign) <= .000001)
                                _AP.Add(t);
                            else
                                _AM.Add(t);
                        }
                    }
                }
                if (_AM.Count == 0)
                    return false;
                if (SquaredDistance(ClosestPoint(_P, _AM.Union(_AP)), _P) <= _rsq)
                {
                    if (ax)
                    {
                        continue;
                    }
                    return false;
                }
                _AM.Add(_P);
                _AM = GeometryExtensions2.SortByVaryingCoordinate(_AM, ay);
                for (int i = 0; i < _AM.Count; i++)
                    if (i % 2 == 0)
                        if (_AM[i] == _P)
                            return false;
            }
            return true;
        }
        public static bool Contains(this Circle F, Curve3 V, bool ax = true, double ay = 1e-06)
        {
            if (F.IsClosed2(ay) == false)
                return false;
            var _Cylinder = new Ray()
            { Center = GetCenter(F, 1e-06), Length = F.Radius, Normal = GeometryExtensions2.ToAxis(F, 1e-06).Direction };
            return _Cylinder.Contains(V, ax, ay);
        }
        public static bool Contains(this Ray FB, Curve3 V, bool ax = true, double ay = 1e-06)
        {
            // Segments and polylines are judged only by sampled points.
            if (V is Segment || V is Polyline)
                return FB.Contains(SamplePoints(V), ax, ay);
            var AA = IntersectSegments(FB, V, ay);
            // For strict containment, any crossing with the boundary fails.
            if (ax == false && AA.Count > 0)
                return false;
            // The parameters 0 and 1 bracket the crossings. A midpoint is then sampled from each
            // piece between them. For example, one crossing at 0.3 gives samples at 0.15 and 0.65.
            var _ts = new List<double>
            {
                0,
                1
            };
            foreach (var p in AA)
                _ts.Add(PrimitiveArcLengthAt(V, p, ay));
            _ts.Sort();
            for (int i = 0; i < _ts.Count - 1; i++)
                AA.Add(PointAt(V, (_ts[i] + _ts[i + 1]) * 0.5));
            return FB.Contains(AA, ax, ay);
        }
        public static bool Contains(this Segment F, Curve3 V, bool ax = true, double ay = 1e-06) => false;
        public static bool Contains(this Polyline F, Curve3 V, bool ax = true, double ay = 1e-06)
        {
            if (F.IsClosed2(ay) == false)
                return false;
            var AA = IntersectSegments(F, V, ay);
            if (ax == false && AA.Count > 0)
                return false;
            var _ts = new List<double>
            {
                0,
                1
            };
            // Near-equal crossings are merged, so no zero-length piece yields a meaningless
            // midpoint.
            AA = GeometryExtensions2.RemoveDuplicates(AA, ay);
            foreach (var p in AA)
                _ts.Add(PrimitiveArcLengthAt(V, p, ay));
            _ts.Sort();
            for (int i = 0; i < _ts.Count - 1; i++)
                AA.Add(PointAt(V, (_ts[i] + _ts[i + 1]) * 0.5));
            return F.Contains(AA, ax, ay);
        }
    }
}
