/*
 * Extension methods that integrate piecewise-constant bands over an offset range, turn constraint
 * elements into curve lists, judge the turning sense of closed curves against a reference axis,
 * test whether shapes are closed or collinear, and test box containment. The band integrals treat
 * each CurveSettings as an interval of width Tolerance centred on Offset with height Scale, clip
 * it to the requested range and apply the midpoint rule. BandDifference combines two
 * IntegrateBandsWithSolver runs. The orientation tests first require IsClosedLoop to hold, then
 * turn curves into point lists and sum signed turning angles. IsClosedLoop and IsAngleInside
 * choose a per-type overload by the runtime curve type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Diagnostics;
using Geometry;
using Records4;
using Resources;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        /// <summary>
        /// Compute a weighted sum of all numbers strenthened pwoer ^ax * ^ay * weight with restriction of the range
        /// </summary>
        public static double IntegrateBandsOffsetPower(this List<CurveSettings> av, double aw, double ax, double ay, double az = double.MinValue, double bb = double.MaxValue, double bc = 0.0)
        {
            double bd = 0.0;
            // The two bounds may arrive in either order, so be and bf hold the upper and lower
            // ends. With the defaults, every band with finite offsets falls inside and is used
            // whole.
            double be = Math.Max(az, bb);
            double bf = Math.Min(az, bb);

            for(int bg = 0; bg < av.Count; bg++)
            {
                var bh = av[bg];
                // The comparisons are strict, so a band that only touches the range at one edge is
                // skipped.
                if (bh.Offset + bh.Tolerance / 2 > bf && bh.Offset - bh.Tolerance / 2 < be)
                {
                    // The band is clipped to the range and evaluated at the midpoint of the
                    // clipped part. Example: Offset 5 and Tolerance 4 give [3,7]. With range [0,6]
                    // this becomes [3,6], midpoint 4.5 and width 3. With aw 1, ax 1, ay 1, bc 0
                    // and Scale 2 the term is 1*4.5*2*3 = 27.
                    double bi = Math.Max(bf, bh.Offset - bh.Tolerance / 2);
                    double bj = Math.Min(be, bh.Offset + bh.Tolerance / 2);
                    double bl = (bj + bi) / 2.0;
                    double bm = bj - bi;
                    // Math.Pow returns NaN for a negative base with a non-integer exponent. A
                    // midpoint below bc with a fractional ax therefore makes the whole sum NaN.
                    bd += aw * Math.Pow(bl - bc, ax) * Math.Pow(bh.Scale, ay) * bm;
                }
            }
            return bd;
        }

        /// <summary>
        /// compute the weighted power sum of the bands relative to a reference offset
        /// </summary>
        public static double IntegrateBandsPowerLaw(this List<CurveSettings> av, double aw, double ax, double ay, double az = 0.0)
        {
            //means 'a * (x - b) ^ n * y ^p dx'
            double bb = 0.0;
            // Unlike the ranged version, each band is used whole: Offset stands in for the
            // midpoint and the full Tolerance is the width. Example: Offset 3, Tolerance 2 and
            // Scale 4, with aw 0.5, ax 2, ay 1 and az 1, add 0.5*4*4*2 = 16.
            for(int bc = 0; bc < av.Count; bc++)
            {
                var bd = av[bc];
                double be = bd.Tolerance;
                bb += aw * Math.Pow(bd.Offset - az, ax) * Math.Pow(bd.Scale, ay) * be;
            }
            return bb;
        }

        /// <summary>
        /// Integrates aw*Scale over the clipped bands between ax and ay (either order) and returns
        /// that area. az receives the first moment divided by the area, which is the offset
        /// centroid. Example: bands with Offset 1 and 4, each with Tolerance 2 and Scale 1, aw 1
        /// and range [0,10] give area 4 and moment 2*1 + 2*4 = 10, so az = 2.5.
        /// </summary>
        public static double IntegrateBandsWithCentroid(this List<CurveSettings> av, double aw, double ax, double ay, ref double az)
        {
            double bb = 0.0;
            double bc = Math.Max(ax, ay);
            double bd = Math.Min(ax, ay);
            double be = 0.0;
            for(int bf = 0; bf < av.Count; bf++)
            {
                var bg = av[bf];
                if (bg.Offset + bg.Tolerance / 2 > bd && bg.Offset - bg.Tolerance / 2 < bc)
                {
                    double bi = Math.Max(bd, bg.Offset - bg.Tolerance / 2);
                    double bj = Math.Min(bc, bg.Offset + bg.Tolerance / 2);
                    double bl = (bj + bi) / 2.0;
                    double bm = aw;
                    double bn = bj - bi;
                    bb += bm * bg.Scale * bn;
                    be += bm * bg.Scale * bn * bl;
                }
            }
            // The zero check sets the centroid to 0 instead of dividing when the list is empty or
            // no band meets the range.
            az = bb!=0?(be / bb):0.0;
            return bb;
        }

        #region integration
        /// <summary>
        /// 积分 x*c(x)
        /// </summary>
        public static double IntegrateBandsWithSolver(this List<CurveSettings> av, Vector3 aw, Curve2 ax, double ay, double az, ref double bb)
        {
            double bc = 0;
            double bd = Math.Max(ay, az);
            double be = Math.Min(ay, az);
            double bf = 0;
            var bg = Vector3D.Zero;
            var bh = new Pose() { Location = bg, Direction = aw };
            for(int bi = 0; bi < av.Count; bi++)
            {
                CurveSettings bj = av[bi];
                if (bj.Offset + bj.Tolerance / 2 > be && bj.Offset - bj.Tolerance / 2 < bd)
                {
                    double bm = Math.Max(be, bj.Offset - bj.Tolerance / 2);
                    double bn = Math.Min(bd, bj.Offset + bj.Tolerance / 2);
                    double bo = (bn + bm) / 2.0;
                    double bq = bn - bm;
                    // A single Pose is reused. For each band its Location moves to aw scaled by
                    // the band midpoint, so the cutting plane sits that many units from the origin
                    // only when aw has unit length.
                    bh.Location = bg + bh.Direction * bo;
                    // The curve is sliced with a fixed 0.001 tolerance. Two hits give the height
                    // as the absolute difference of their Y values, and one hit uses its Y
                    // directly. No hit, or more than two, leaves the height at 0, so the band adds
                    // nothing.
                    var br = SliceWithPlane(ax, bh, 0.001);
                    double bs = 0.0;
                    if (br.Count == 2)
                        bs = Math.Abs(br[0].Y - br[1].Y);
                    else if (br.Count == 1)
                        bs = br[0].Y;
                    // Height times Scale times clipped width is the band's share of the integral.
                    // Multiplying that by the midpoint builds the first moment, from which bb is
                    // later derived.
                    bc += bs * bj.Scale * bq;
                    bf += bs * bj.Scale * bq * bo;
                }
            }
            bb = bc != 0.0 ? (bf / bc) : 0.0;
            return bc;
        }

        /// <summary>
        /// 积分 (a[x]-b[x])*c(x)
        /// </summary>
        public static double BandDifference(this List<CurveSettings> av, List<CurveSettings> aw, Vector3 ax, Curve2 ay, double az, double bb, ref double bc)
        {
            double bd = 0.0;
            double be = 0.0;
            // Both lists use the same direction, curve and range, so their results share one
            // coordinate along ax.
            var bf = av.IntegrateBandsWithSolver(ax, ay, az, bb, ref bd);
            var bg = aw.IntegrateBandsWithSolver(ax, ay, az, bb, ref be);
            // bc is the centroid of the difference: the first moments are subtracted, then divided
            // by the difference of the areas. Example: areas 10 and 4 with centroids 3 and 1 give
            // (30 - 4) / 6 ≈ 4.33, and the method returns 6.
            bc = (bf * bd - bg * be) / (bf - bg);
            return bf - bg;
        }

        #endregion integration

        public static List<Curve2> GetCurveSegments(this ConstraintSample v)
        {
            Curve2 h = v.Constraint;
            Vector3 d = v.Bias;
            List<Curve2> d_ret = new List<Curve2>();

            // When Enabled is false, only the connecting lines below are added, so a disabled
            // closed shape returns an empty list.
            if(v.Enabled)
            {
                d_ret.Add(h);
                // The curve and its copy moved by Bias form the two sides that the connectors
                // join.
                d_ret.Add(GeometryExtensions2.TranslatePrimitive(v.Constraint, v.Bias));
            }
            // An open shape adds one connecting line at each end, from the end point to that
            // point moved by Bias; a closed shape adds none.
            if(!h.IsClosedLoop())
            {
                var i = h.GetValue();
                d_ret.Add(new LineSegment(){ First = i, Second = i + d });
            }
            if (!h.IsClosedLoop())
            {
                var i = h.EndPoint();
                d_ret.Add(new LineSegment() { First = i, Second = i + d });
            }

            return d_ret;
        }

        /// <summary>
        /// circle to plane circles
        /// </summary>
        public static List<Curve2> GetRectSegments(this ToggleSample v)
        {
            Curve2 h = v.Target;
            // When Active, one circle sits at h.GetValue() with its axis from ToAmount, and
            // another sits at EndPoint with its axis from TangentDynamic; both take Priority as
            // Angle. When not Active, the list is empty.
            return v.Active ?
                new List<Curve2>(){
                new Circle(){ Origin = h.GetValue(), Axis = h.ToAmount(), Angle = v.Priority },
                new Circle(){ Origin = h.EndPoint(), Axis = h.TangentDynamic(), Angle = v.Priority }
                }
                :
                (new List<Curve2>());
        }
        /// <summary>
        /// hull to subsurface,do nothing
        /// </summary>
        public static List<Curve2> GetGroupSegments(this ConstraintGroup v)
        {
            // Returns the group's own Children list rather than a copy, so a caller that modifies
            // the result changes the group.
            return v.Children;
        }

        /// <summary>
        /// element to nodelist
        /// </summary>
        public static List<Curve2> GetAllSegments(this NodeList v)
        {
            // Nested NodeList nodes recurse through ToSegmentList. A null result from an
            // unsupported node becomes an empty list, so SelectMany still flattens.
            return v.Nodes.SelectMany(x => x.ToSegmentList() ?? new List<Curve2>()).ToList();
        }
        /// <summary>
        /// reslove a node to list of nodes
        /// </summary>
        public static List<Curve2> ToSegmentList(this Element2 v)
        {
            object element = v;
            if (element is ConstraintSample constraintSample) return constraintSample.GetCurveSegments();
            if (element is ToggleSample toggleSample) return toggleSample.GetRectSegments();
            if (element is ConstraintGroup constraintGroup) return constraintGroup.GetGroupSegments();
            if (element is NodeList nodeList) return nodeList.GetAllSegments();
            // Unknown element types are logged and give null; GetAllSegments skips them.
            return LogUnsupportedSegment(element);
        }

        private static List<Curve2> LogUnsupportedSegment(this object v)
        {
            // Only the runtime type name goes between the two table strings; the null return is
            // what callers test for.
            Logger.Debug(StringTable.CachedString931() + v.GetType().Name + StringTable.Text166());
            return null;
        }

        public static List<IPersistable> FlattenGroups(this ConstraintGroup lm)
        {
            // Children that are not ConstraintGroup instances become null entries, so the result
            // keeps one entry per child.
            if (lm == null || lm.Children == null) return new List<IPersistable>();
            return lm.Children.Select(hh => hh as ConstraintGroup).ToList<IPersistable>();
        }

        #region point in curves

        /// <summary>
        /// Sums signed turning angles about aw between consecutive edges of the sampled points and
        /// returns true only for a positive total. Null inputs are logged and give false, and an
        /// open loop throws.
        /// </summary>
        public static bool IsCounterClockwise(this Contour av, Vector3 aw, double ax = 1e-06)
        {
            if (av == null)
            {
                Logger.Debug(StringTable.CachedString932());
                return false;
            }
            else if (aw is null)
            {
                Logger.Debug(StringTable.CachedString933());
                return false;
            }
            if (!av.IsClosedLoop(ax)) throw new Exception(StringTable.CachedString934());

            var points = av.SamplePoints(ax, 1e-06);
            //设置上一个线段方向和当前线段方向
            var localVector = GeometryExtensions2.Normalize(points[0] - points.Last());//last to first
            Vector3 globalVector;
            //设置一个变量来保存回转和数
            double windingNumber = 0.0;
            for (int i = 1; i < points.Count; i++)//each part
            {
                globalVector = GeometryExtensions2.Normalize(points[i] - points[i - 1]);
                var angle = SignedVectorAngle(localVector, globalVector, aw);
                localVector = globalVector;
                // A turn within 1e-06 of π is a reversal with no meaningful sign. It is not added,
                // and the reference is negated so that the next turn is measured from the
                // direction before the reversal.
                if (Math.PI - Math.Abs(angle) <= 1e-06)
                {
                    localVector *= -1;
                }
                else windingNumber += angle;
            }
            return windingNumber > 0;
        }

        /// <summary>
        /// Turns a closed composite shape into a point list and reuses the polyline test. Line
        /// segments add their end point. Arcs and circles add points at parameters 0.25, 0.5 and
        /// 0.75 plus a final point (EndPoint for arcs, AnnuityValue for circles), so each curved
        /// piece becomes four chords. Any other segment type throws NotImplementedException.
        /// </summary>
        public static bool IsCounterClockwiseOpen(this Polygon av, Vector3 aw, double ax = 1e-06)
        {
            if (av == null)
            {
                Logger.Debug(StringTable.CachedString932());
                return false;
            }
            else if (aw is null)
            {
                Logger.Debug(StringTable.CachedString933());
                return false;
            }
            if (!av.IsClosedLoop(ax)) throw new Exception(StringTable.CachedString935());


            // The list starts at the shape's GetValue() point, and each segment appends only its
            // later points, so shared joints appear once.
            var points = new List<Vector3D>() {
                av.GetValue()
            };
            foreach (Curve2 segLoc in av.ExpandInstrument())
            {
                if (segLoc is LineSegment)
                    points.Add(segLoc.EndPoint());
                else if (segLoc is CircularArc)
                {
                    points.Add((segLoc as CircularArc).PointAt(0.25));
                    points.Add((segLoc as CircularArc).PointAt(0.5));
                    points.Add((segLoc as CircularArc).PointAt(0.75));
                    points.Add((segLoc as CircularArc).EndPoint());
                }
                else if (segLoc is Circle)
                {
                    points.Add((segLoc as Circle).PointAt(0.25));
                    points.Add((segLoc as Circle).PointAt(0.5));
                    points.Add((segLoc as Circle).PointAt(0.75));
                    points.Add((segLoc as Circle).AnnuityValue());
                }
                else throw new NotImplementedException(StringTable.CachedString883() + segLoc.GetType().Name + StringTable.CachedString936());
            }
            return (new Polyline() { Corners = points }).IsCounterClockwise(aw, ax);
        }

        public static bool ContainsPoint(this Polyline av, Vector3D aw, double ax = 1e-06)
        {
            // Fits a plane to the polyline, projects aw onto it and uses the unit direction from
            // aw to its projection as the reference axis. ax affects only the fit; the orientation
            // test runs with its default tolerance.
            var mc = GeometryExtensions.FitPlaneDynamic(av, ax);
            var h2 = GeometryExtensions2.ProjectPointOntoPlane(aw, mc);
            var vector = h2 - aw;
            var vector_sa = GeometryExtensions2.Normalize(vector);
            return av.IsCounterClockwise(vector_sa);
        }

        public static bool ContainsPointClosed(this CompositeCurve av, Vector3D aw, double ax = 1e-06)
        {
            // Built the same way as ContainsPoint, but the composite curve goes through
            // IsCounterClockwiseOpen.
            var mc = GeometryExtensions.FitPlaneDynamic(av, ax);
            var h2 = GeometryExtensions2.ProjectPointOntoPlane(aw, mc);
            var vector = h2 - aw;
            var vector_sa = GeometryExtensions2.Normalize(vector);
            return av.IsCounterClockwiseOpen(vector_sa);
        }

        public static bool ContainsAngleArc(this CircularArc av, Vector3 aw, double ax = 1e-06)
        {
            // True when exactly one condition holds: aw points against the frame's Z axis, or the
            // sweep exceeds π. Example: a quarter arc (sweep π/2) with aw along AxisZ gives false
            // == false, so the result is false.
            var sb = av.Frame.AxisZ;
            return !((sb.Dot(aw) < 0.0) ==
                    (av.ArcSweep() > Math.PI));
        }

        public static bool ContainsAngleLine(this Circle av, Vector3 aw, double ax = 1e-06)
        {
            // True only when aw has a positive dot product with the vector that GetCircleCenter
            // returns.
            var m = aw.Dot(av.GetCircleCenter(1e-06));
            var result = m > 0.0;
            return result;
        }
        public static bool IsAngleInside(this Curve2 av, Vector3 aw, double ax = 1e-06)
        {
            object shape = av;
            // The first matching type wins, and any other curve type throws ArgumentException.
            if (shape is Circle circle) return circle.ContainsAngleLine(aw, ax);
            if (shape is CircularArc arc) return arc.ContainsAngleArc(aw, ax);
            if (shape is Polygon polygon) return polygon.IsCounterClockwiseOpen(aw, ax);
            if (shape is Contour contour) return contour.IsCounterClockwise(aw, ax);
            throw new ArgumentException("Unsupported curve type.", nameof(av));
        }

        #endregion point in curves


        #region geo clarification
        public static bool IsClosed2(this CircularArc av, double aw = 1e-06)
        {
            // The shortfall of the sweep from a full turn is scaled to an arc length, so the
            // tolerance acts as a distance. Example: radius 10 and sweep 2π − 1e-8 give −1e-7,
            // which is above −1e-6, so the arc counts as closed.
            return (av.ArcSweep() - 2 * Math.PI) * av.Radius > -aw;
        }

        public static bool IsClosed2(this Circle av, double aw = 1e-06)
        {
            return true;
        }

        public static bool IsClosed2(this LineSegment lb, double aw = 1e-06)
        {
            return false;
        }

        public static bool IsClosed2(this Ellipse2 av, double aw = 1e-06)
        {
            return true;
        }

        public static bool IsClosed(this ParametricCurve av, double aw = 1e-06)
        {
            // A missing point list, or one with fewer than two points, is open. Otherwise the ends
            // must lie within aw of each other (compared squared), or IsOpenChain() must hold.
            if (av == null || av.Points == null || av.Points.Count < 2) return false;
            return av.Points.First().DistanceSquared(av.Points.Last()) <= aw * aw || av.IsOpenChain();
        }

        public static bool IsClosed2(this CompositeCurve av, double aw = 1e-06)
        {
            // A single member decides by its own closure test. With several members, the last end
            // must meet the first start, and each end must meet the next start, within aw.
            if(av.Curves.Count==1)return av.Curves[0].IsClosedLoop(aw);
            var lb = av.Curves;
            var me = aw * aw;
            if (lb[0].GetValue().DistanceSquared(lb.Last().EndPoint()) > me) return false;
            for (int i = 1; i < lb.Count; i++)
            {
                if (lb[i - 1].EndPoint().DistanceSquared(lb[i].GetValue()) > me) return false;
            }
            return true;
        }

        public static bool IsClosed2(this Polyline av, double aw = 1e-06)
        {
            var lb = av.Corners;
            // An empty corner list is open. Otherwise only the first and last corners are
            // compared, using strict < where the other types use <=, so a gap of exactly aw counts
            // as open.
            return lb.Count == 0 ? false :
                lb.First().DistanceSquared(lb.Last()) < aw * aw
                ;
        }

        public static bool IsClosed(this PointSequence av, double aw = 1e-06)
        {
            return true;
        }

        public static bool IsClosed(this Polycurve av, double aw = 1e-06)
        {
            return true;
        }

        /// <summary>
        /// Checks the runtime type in the order listed and returns at the first match, so a type
        /// that fits two branches uses the earlier one. Types not listed throw ArgumentException.
        /// </summary>
        public static bool IsClosedLoop(this Curve2 av, double aw = 1e-06)
        {
            object shape = av;
            if (shape is SampleSet sampleSet) return sampleSet.IsShapeClosed(aw);
            if (shape is Ellipse2 ellipse) return ellipse.IsClosed2(aw);
            if (shape is Circle circle) return circle.IsClosed2(aw);
            if (shape is CircularArc arc) return arc.IsClosed2(aw);
            if (shape is LineSegment segment) return segment.IsClosed2(aw);
            if (shape is ParametricCurve parametricCurve) return parametricCurve.IsClosed(aw);
            if (shape is PointSequence pointSequence) return pointSequence.IsClosed(aw);
            if (shape is Polycurve polycurve) return polycurve.IsClosed(aw);
            if (shape is CompositeCurve compositeCurve) return compositeCurve.IsClosed2(aw);
            if (shape is Polyline polyline) return polyline.IsClosed2(aw);
            throw new ArgumentException("Unsupported curve type.", nameof(av));
        }

        public static bool IsShapeClosed(this SampleSet av, double aw = 1e-06)
        {
            if (av.IsOpenChain()) return true;
            var me = aw * aw;
            // The grid is t[0] by t[1]. The set is closed when, for every value of one index, the
            // first and last points along the other index coincide within aw, checked in both
            // directions. An IsOpenChain() result of true returns closed at once.
            var t = av.GetGridCounts();
            return Enumerable.Range(0, t[1]).All(i => av.GridPoint(0, i).DistanceSquared(av.GridPoint(t[0] - 1, i)) <= me) ||
                   Enumerable.Range(0, t[0]).All(i => av.GridPoint(i, 0).DistanceSquared(av.GridPoint(i, t[1] - 1)) <= me);
        }
        public static bool IsSmooth(this List<Vector3D> lb, double aw = 1e-06)
        {
            // Fewer than three points always lie on one line, and so does a point set for which no
            // line can be fitted (all points in one place). FitPlane asks this before fitting, so
            // the test is against the fitted line.
            if (lb.Count < 3) return true;//2个点以下默认这条线是平的，不考虑
            var ppn = GeometryExtensions.FitLine(lb, aw);
            if (ppn == null) return true;
            var me = aw * aw;
            // Every point must lie strictly within aw of its closest point on the fitted line,
            // with distances compared squared.
            return lb.All(xf => xf.DistanceSquared(ClosestPoint(ppn, xf, true)) < me);
        }
        public static bool IsSameArc(this LineSegment av, LineSegment aw, double ax = 1e-06)
        {
            // The directions may be parallel or opposite: 1 − |dot| must be at most ax. Example:
            // |dot| 0.9999995 gives 5e-7, which is within the default 1e-6. All four end points
            // must then lie on one line, which excludes parallel segments that are offset from
            // each other.
            if (1.0 - Math.Abs(av.UnitEdgeVector(1e-06).Dot(aw.UnitEdgeVector(1e-06))) > ax) return false;
            var points = new List<Vector3D>() {
                av.First,
                av.Second,
                aw.First,
                aw.Second
            };
            return points.IsSmooth(ax);
        }

        public static bool IsSmooth(this List<LineSegment> av, double aw = 1e-06)
        {
            //通过n个直线判定他共面
            //首先,他们的方向是被'aw'接近的
            var locs = av.Select(i => i.UnitEdgeVector(1e-06)).ToList();
            // Each unit direction must be within aw of the mean direction, as measured by AngleTo.
            // Union then merges repeated end points before the final line test.
            var zero = VectorMean(locs);
            if (locs.Any(hh => hh.AngleTo(zero) > aw)) return false;
            //然后这些点全部位于共面上
            return av.Select(j => j.First).Union(av.Select(j => j.Second)).ToList().IsSmooth(aw);
        }
        #endregion

        #region 包含判断
        public static bool ContainsBox(this BoundingBox av, BoundingBox aw, bool ax = true, double ay = 1e-06)
        {
            var bc = av.Max;
            var bd = av.Min;
            var be = aw.Max;
            var eval_cur = aw.Min;
            // With ax true, the inner box may extend up to ay beyond the outer box on each axis;
            // with ax false it must sit more than ay inside. Example: outer Min.X 0 and inner
            // Min.X −5e-7 pass the first test (≥ −1e-6) and fail the second.
            if (ax)
            {
                return eval_cur.X >= bd.X - ay && be.X <= bc.X + ay
                    && eval_cur.Y >= bd.Y - ay && be.Y <= bc.Y + ay
                    && eval_cur.Z >= bd.Z - ay && be.Z <= bc.Z + ay;
            }
            else
            {
                return eval_cur.X > bd.X + ay && be.X < bc.X - ay
                    && eval_cur.Y > bd.Y + ay && be.Y < bc.Y - ay
                    && eval_cur.Z > bd.Z + ay && be.Z < bc.Z - ay;
            }
        }
        public static bool ContainsVertex(this BoundingBox av, Vector3D aw, bool ax = true, double ay = 1e-06)
        {
            var bc = av.Max;
            var bd = av.Min;
            var eval_cur = aw;
            // Applies the same inclusive or strict rule as ContainsBox to a single point.
            if (ax)
            {
                return eval_cur.X >= bd.X - ay && eval_cur.X <= bc.X + ay
                    && eval_cur.Y >= bd.Y - ay && eval_cur.Y <= bc.Y + ay
                    && eval_cur.Z >= bd.Z - ay && eval_cur.Z <= bc.Z + ay;
            }
            else
            {
                return eval_cur.X > bd.X + ay && eval_cur.X < bc.X - ay
                    && eval_cur.Y > bd.Y + ay && eval_cur.Y < bc.Y - ay
                    && eval_cur.Z > bd.Z + ay && eval_cur.Z < bc.Z - ay;
            }
        }
        public static bool ContainsAllVertices(this BoundingBox av, List<Vector3D> aw, bool ax = true, double ay = 1e-06)
        {
            // An empty list returns false rather than true. Otherwise the first point found
            // outside ends the check.
            if (aw.Count == 0)
            {
                return false;
            }
            foreach (var eval_cur in aw)
            {
                if (!av.ContainsVertex(eval_cur, ax, ay)) return false;
            }
            return true;
        }
        public static bool ContainsRegion(this BoundingBox av, Component aw, bool ax = true, double ay = 1e-06)
        {
            // The component is reduced to its DynamicBounds box, so the test compares box against
            // box.
            return av.ContainsBox(DynamicBounds(aw), ax, ay);
        }
        public static bool ContainsArcVertices(this CircularArc av, List<Vector3D> aw, bool ax = true, double ay = 1e-06)
        {
            // Only arcs whose sweep completes a full turn are tested. The arc is replaced by a
            // Circle centred at CenterOfArc, with the radius stored in its Angle property and its
            // axis taken from the fitted plane's Direction.
            if (!av.IsClosed2(ay)) return false;
            var o = new Circle()
            {
                Origin = av.CenterOfArc(1e-06),
                Angle = av.Radius,
                Axis = GeometryExtensions.FitPlaneDynamic(av, 1e-06).Direction
            };
            return o.IsWithinRegion(aw, ax, ay);
        }
        #endregion 包含判断

    }
}
