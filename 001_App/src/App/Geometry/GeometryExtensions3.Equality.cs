/*
 * Provides tolerance-based geometric predicates as extension methods: a ray-cast point-in-region
 * test, coplanarity checks, near-equality checks for many geometry types, and point/line/plane
 * coincidence tests. Most results come from distances or absolute differences compared with a
 * tolerance that defaults to 0.000001. The coplanarity overloads reduce every input to a point
 * list and fit one plane through it. The equality overloads compare field by field, and
 * IsSameShape dispatches at run time to the overload that matches the actual type. Parity counting
 * in ContainsPoint relies on the near-duplicate merging done by CollapseClusters.
 */
using Diagnostics;
using Geometry;
using Mechanics;
using Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        /// <summary>
        /// 射线法判断点是否位于多段线围成的区域内
        /// </summary>
        static bool ContainsPoint(this List<Polyline> @this, List<Pose> apis, BoundingBox root, Vector3D curve, bool doShot = false, double dis = 0.000001)
        {
            // @this and apis are indexed in parallel: polyline w is paired with pose w when
            // intersections are filtered below.
            var api_root = curve;
            if (api_root == null) {
                Logger.Error("异常！机制疏漏，请联系软件作者");
                return false;
            }
            // A point outside the box cannot be inside, so this exits before any segment or ray
            // work is done.
            if (!root.ContainsVertex(api_root, true, dis)) return false;
            var compstco = @this.DistinctSegments(dis);
            // A point within dis of any edge is on the boundary, where parity counting is
            // unreliable, so the caller's doShot flag decides the result.
            if (compstco.Any(s => api_root.DistanceToEdge(s, true) <= dis)) return doShot;
            // The box diagonal plus one guarantees that a ray starting inside the box ends outside
            // it. For a box from (0,0,0) to (3,4,0) the diagonal is 5, giving a length of 6.
            var round_length = Magnitude(root.Max - root.Min) + 1;
            LineSegment ray = null;

            var isIn = false;
            // c seeds RandomVector and goes up by one per attempt, so the sequence of candidate
            // directions is repeatable. The loop only ends once a direction is accepted.
            var c = 1;
            while (true)
            {
                var dir = GeometryExtensions2.Normalize(GeometryFactory.RandomVector(c, null));
                isIn = apis.All(api =>
                {
                    // A candidate is accepted only when every pose's Direction compares as 0
                    // against it.
                    return api.Direction.CompareDirection(dir, dis) == 0;
                });
                if (isIn)
                {
                    ray = new LineSegment() { First = api_root, Second = api_root + dir * round_length, };
                    break;
                }

                if (!isIn) c++;
            }
            List<Vector3D> jds = new List<Vector3D>();
            for (int w = 0; w < apis.Count; w++)
            {
                // Each pose is intersected as a line. A hit counts only if it lies inside the box
                // and inside the region of the matching polyline.
                var it = ray.IntersectSegmentWithLine(apis[w], false, dis);
                if (it == null) continue;
                var rev = @this[w];
                if (root.ContainsVertex(it, true, dis) && rev.IsWithinRegion(new List<Vector3D> { it }, false, dis)) jds.Add(it);
            }
            
            // Near-coincident hits, such as a ray passing through a shared vertex, are merged
            // first. Three hits with two of them within dis collapse to two, which is even, so the
            // point is outside.
            isIn = GeometryExtensions.CollapseClusters(jds, dis).Count % 2 != 0;

            return isIn;
        }

        /// <summary>
        /// Collects every polyline's segments and drops any segment whose endpoints match an
        /// already kept one in either order, so reversed duplicates are removed too.
        /// </summary>
        static List<LineSegment> DistinctSegments(this List<Polyline> @this, double dis)
        {
            // The tolerance is squared because SharesEndpoints compares squared distances. A dis
            // of 0.001 becomes 0.000001.
            var enlarge = dis * dis;
            var rs = new List<LineSegment>();
            foreach (var segment in @this.SelectMany(d => d.ToPeriods()))
                if (rs.All(s => !s.SharesEndpoints(segment, enlarge))) rs.Add(segment);
            return rs;
        }
        static bool SharesEndpoints(this LineSegment @this, LineSegment segment, double dis)
        {
            return (@this.First.DistanceSquared(segment.First) <= dis || @this.First.DistanceSquared(segment.Second) <= dis)
                &&(@this.Second.DistanceSquared(segment.First) <= dis || @this.Second.DistanceSquared(segment.Second) <= dis);
        }

        static bool ContainsVertices(this Curve2 @this, List<Vector3D> other, bool res = true, double dis = 0.000001) { throw new NotImplementedException(StringTable.CachedString940() + @this.GetType().Name + StringTable.Text166()); }
        static bool ContainsCurve(this Curve2 @this, Curve2 other, bool doShot = true, double dis = 0.000001) { throw new NotImplementedException(StringTable.CachedString941() + @this.GetType().Name + StringTable.GetCachedText707() + other.GetType().Name + StringTable.Text166()); }

        public static bool IsCoplanar(this List<Vector3D> @this, double dis = 0.000001)
        {
            // Any three points lie on a plane, so lists with fewer than four points are always
            // reported coplanar.
            if (@this.Count < 4) return true;
            
            var plane = @this.FitPlane(dis);
            // When FitPlane returns no plane, the points are treated as coplanar.
            if (plane == null) return true;
            return @this.All(d => d.IsCoincident(plane, dis));
        }
        /// <summary>
        /// Requires other's plane to pass within dis of this location and the two directions to
        /// compare as non-zero.
        /// </summary>
        public static bool IsCoplanar(this Pose @this, Pose other, double dis = 0.000001, double corAngle = 0.000001)
            => @this.Location.DistanceToPlane(other) <= dis &&
            (@this.Direction.CompareDirection(other.Direction, corAngle) != 0);
        /// <summary>
        /// Each pose is checked against the first one only. Empty and single-element lists return
        /// true.
        /// </summary>
        public static bool IsCoplanar(this List<Pose> @this, double dis = 0.000001, double corAngle = 0.000001)
        {
            for (int i = 1; i < @this.Count; i++)
                if (!@this[0].IsCoplanar(@this[i], dis, corAngle)) return false;
            return true;
        }
        public static bool IsCoplanar(this LineSegment @this, LineSegment other, double dis = 0.000001)
            => new List<Vector3D>() { @this.First, @this.Second, other.First, other.Second }.IsCoplanar(dis);
        /// <summary>
        /// Union removes endpoints that are exactly equal before the plane fit. Near-equal points
        /// are all kept.
        /// </summary>
        public static bool IsCoplanar(this List<LineSegment> @this, double dis = 0.000001)
            => @this.Select(s=>s.First).Union(@this.Select(s => s.Second)).ToList().IsCoplanar(dis);
        public static bool IsCoplanar(this Polyline @this, Polyline other, double dis = 0.000001)
        {
            var lst = @this.Corners.ToList();
            lst.AddRange(other.Corners);
            return lst.IsCoplanar(dis);
        }
        /// <summary>
        /// Samples each curve as points: its start point, then the end of each line, the midpoint
        /// and end of each arc, and points at 0.3 and 0.6 on each circle. All samples go to a
        /// single plane fit. Any other piece type throws.
        /// </summary>
        public static bool IsCoplanar(this CompositeCurve @this, CompositeCurve other, double dis = 0.000001)
        {
            // Only the start of the first curve is added directly. After that each piece adds its
            // end point, so points shared between joined pieces are not repeated.
            var lst = new List<Vector3D> { @this.Curves[0].GetValue() };
            foreach (var api in @this.FlattenInstruments())
            {
                if (api is LineSegment) lst.Add((api as LineSegment).Second);
                else if (api is CircularArc)
                {
                    lst.Add((api as CircularArc).PointAt(0.5));
                    lst.Add((api as CircularArc).EndPoint());
                }
                else if (api is Circle)
                {
                    // A circle's start point alone does not fix its plane, so two more points at
                    // different parameters give three non-collinear samples.
                    lst.Add((api as Circle).PointAt(0.3));
                    lst.Add((api as Circle).PointAt(0.6));
                }
                else { throw new NotImplementedException(StringTable.CachedString883() + api.GetType().Name + StringTable.CachedString942()); }
            }
            lst.Add(other.Curves[0].GetValue());
            foreach (var api in other.ExpandInstrument())
            {
                if (api is LineSegment) lst.Add((api as LineSegment).Second);
                else if (api is CircularArc)
                {
                    lst.Add((api as CircularArc).PointAt(0.5));
                    lst.Add((api as CircularArc).EndPoint());
                }
                else if (api is Circle)
                {
                    lst.Add((api as Circle).PointAt(0.3));
                    lst.Add((api as Circle).PointAt(0.6));
                }
                else { throw new NotImplementedException(StringTable.CachedString883() + api.GetType().Name + StringTable.CachedString942()); }
            }
            return lst.IsCoplanar(dis);
        }
        /// <summary>
        /// Uses the same sampling as the CompositeCurve overload, starting from each curve's
        /// GetValue point.
        /// </summary>
        public static bool CurvesCoplanar(this Curve2 @this, Curve2 other, double dis = 0.000001)
        {
            var lst = new List<Vector3D> { @this.GetValue() };
            foreach (var api in @this.ExpandInstrument())
            {
                if (api is LineSegment) lst.Add((api as LineSegment).Second);
                else if (api is CircularArc)
                {
                    lst.Add((api as CircularArc).PointAt(0.5));
                    lst.Add((api as CircularArc).EndPoint());
                }
                else if (api is Circle)
                {
                    lst.Add((api as Circle).PointAt(0.3));
                    lst.Add((api as Circle).PointAt(0.6));
                }
                else { throw new NotImplementedException(StringTable.CachedString943() + api.GetType().Name + StringTable.CachedString942()); }
            }
            lst.Add(other.GetValue());
            foreach (var api in other.ExpandInstrument())
            {
                if (api is LineSegment) lst.Add((api as LineSegment).Second);
                else if (api is CircularArc)
                {
                    lst.Add((api as CircularArc).PointAt(0.5));
                    lst.Add((api as CircularArc).EndPoint());
                }
                else if (api is Circle)
                {
                    lst.Add((api as Circle).PointAt(0.3));
                    lst.Add((api as Circle).PointAt(0.6));
                }
                else { throw new NotImplementedException(StringTable.CachedString943() + api.GetType().Name + StringTable.CachedString942()); }
            }
            return lst.IsCoplanar(dis);
        }


        public static bool IsAlmostEqual(this Vector3D @this, Vector3D vt, double p = 0.000001)
        {
            // Compares the squared distance with p squared to avoid a square root. With p =
            // 0.000001 the threshold is 1e-12. The comparison is strict, so a distance of exactly
            // p is unequal.
            return (@this.DistanceSquared(vt) < p * p);
        }
        public static bool IsAlmostEqual(this Pose @this, Pose other, double p = 0.000001)
        {
            // Direction and Location are each compared with the same tolerance p, so an angular
            // difference is judged as a vector distance.
            return @this.Direction.IsAlmostEqual(other.Direction, p) && @this.Location.IsAlmostEqual(other.Location, p);
        }
        public static bool IsAlmostEqual(this Vector3 @this, Vector3 other, double p = 0.000001)
       => @this.Distance(other) < p;
        public static bool IsAlmostEqual(this AxisSet @this, AxisSet other, double p = 0.000001)
        {
            return @this.AxisX.IsAlmostEqual(other.AxisX, p) && @this.AxisY.IsAlmostEqual(other.AxisY, p) && @this.AxisZ.IsAlmostEqual(other.AxisZ, p);
        }
        public static bool IsAlmostEqual(this Frame2 @this, Frame2 other, double p = 0.000001)
        {
            return @this.Rotation.IsAlmostEqual(other.Rotation, p) && @this.AxisX.IsAlmostEqual(other.AxisX, p) && @this.AxisY.IsAlmostEqual(other.AxisY, p) && @this.AxisZ.IsAlmostEqual(other.AxisZ, p);
        }
        public static bool IsAlmostEqual(this CircularArc @this, CircularArc other, double p = 0.000001)
        {
            // Angles are compared as stored numbers, with no wrap-around, so arcs whose angles
            // differ by a full turn compare unequal.
            return @this.Frame.IsAlmostEqual(other.Frame, p) && Math.Abs(@this.Radius - other.Radius) < p && Math.Abs(@this.StartAngle - other.StartAngle) < p && Math.Abs(@this.EndAngle - other.EndAngle) < p;
        }
        public static bool IsAlmostEqual(this Circle @this, Circle other, double p = 0.000001)
        {
            return Math.Abs(@this.Angle - other.Angle) < p && @this.Origin.IsAlmostEqual(other.Origin, p) && @this.Axis.IsAlmostEqual(other.Axis, p);
        }
        public static bool IsAlmostEqual(this Ellipse2 @this, Ellipse2 other, double p = 0.000001)
        {
            return Math.Abs(@this.MajorRadius - other.MajorRadius) < p && Math.Abs(@this.MinorRadius - other.MinorRadius) < p && @this.Center.IsAlmostEqual(other.Center, p) && @this.MajorAxis.IsAlmostEqual(other.MajorAxis, p) && @this.MinorAxis.IsAlmostEqual(other.MinorAxis, p);
        }

        public static bool IsAlmostEqual(this LineSegment @this, LineSegment other, double p = 0.000001)
        {
            return @this.First.IsAlmostEqual(other.First, p) && @this.Second.IsAlmostEqual(other.Second, p);
        }

        public static bool IsAlmostEqual(this ParametricCurve @this, ParametricCurve other, double p = 0.000001)
        {
            // Counts are checked first so that Zip, which stops at the shorter list, cannot hide
            // extra points, parameters or weights.
            return @this.Points.Count == other.Points.Count && @this.Parameters.Count == other.Parameters.Count && @this.Weights.Count == other.Weights.Count &&
                @this.Points.Zip(other.Points, (a, b) => a.IsAlmostEqual(b, p)).All(c => c) &&
                @this.Parameters.Zip(other.Parameters, (a, b) => Math.Abs(a - b) < p).All(c => c) &&
                @this.Weights.Zip(other.Weights, (a, b) => Math.Abs(a - b) < p).All(c => c);
        }


        public static bool IsAlmostEqual(this CompositeCurve @this, CompositeCurve other, double p = 0.000001)  
        => @this.Curves.Count == other.Curves.Count &&
            @this.Curves.Zip(other.Curves, (a, b) => a.IsSameShape(b, p)).All(c => c);
       
        public static bool IsAlmostEqual(this Polyline @this, Polyline other, double p = 0.000001)
        => @this.Corners.Count == other.Corners.Count &&
            @this.Corners.Zip(other.Corners, (a, b) => a.IsAlmostEqual(b, p)).All(c => c);

        public static bool IsAlmostEqual(this ConstraintSample @this, ConstraintSample other, double p = 0.000001)
        {
            return @this.Enabled == other.Enabled && @this.Bias.IsAlmostEqual(other.Bias, p) && @this.Constraint.IsSameShape(other.Constraint, p);
        }
        public static bool IsAlmostEqual(this ConstraintList @this, ConstraintList other, double p = 0.000001)
        {
            return @this.Constraints.Count == other.Constraints.Count &&
                @this.Constraints.Zip(other.Constraints, (a, b) => a.IsSameShape(b, p)).All(c => c);
        }
        public static bool IsAlmostEqual(this ConstraintGroup @this, ConstraintGroup other, double p = 0.000001)
        {
            // Children must be null on both sides or on neither, and their counts must match.
            if ((@this.Children == null) != (other.Children == null) || @this.Children != null && @this.Children.Count != other.Children.Count) return false;
            // Matching ignores order: each child needs some shape-equal item in other. It is not a
            // one-to-one pairing, so several children may match the same item.
            if (@this.Children != null && !@this.Children.All(child => other.Children.Any(item => child.IsSameShape(item, p)))) return false;
            return @this.Parent.IsSameShape(other.Parent, p);
        }
        public static bool IsAlmostEqual(this ToggleSample @this, ToggleSample other, double p = 0.000001)
        {
            return @this.Active == other.Active && Math.Abs(@this.Priority - other.Priority) < p && @this.Target.IsSameShape(other.Target, p);
        }
        public static bool IsAlmostEqual(this NodeList @this, NodeList other, double p = 0.000001)
        {
            return @this.Nodes.Count == other.Nodes.Count &&
                @this.Nodes.Zip(other.Nodes, (a, b) => a.IsSameShape(b, p)).All(c => c);
        }
        public static bool IsAlmostEqual(this Matrix4x4 @this, Matrix4x4 other, double p = 0.000001)
        => @this.Elements.IsAlmostEqual(other.Elements, p);
        /// <summary>
        /// The arrays must have equal dimensions. A difference of exactly p still counts as equal
        /// here, because only values above p reject.
        /// </summary>
        public static bool IsAlmostEqual(this double[,] @this, double[,] other, double p = 0.000001)
        {
            var oprx = @this.GetLength(0);
            var opry = @this.GetLength(1);

            if (oprx != other.GetLength(0) || opry != other.GetLength(1)) return false;
            for (int i = 0; i < oprx; i++)
                for (int j = 0; j < opry; j++)
                    if (Math.Abs(@this[i, j] - other[i, j]) > p) return false;
            return true;
        }
        public static bool IsAlmostEqual(this BoundingBox @this, BoundingBox other, double p = 0.000001)
        {
            return @this.Min.IsAlmostEqual(other.Min, p) && @this.Max.IsAlmostEqual(other.Max, p);
        }
        /// <summary>
        /// All four indices are compared exactly.
        /// </summary>
        public static bool IsAlmostEqual(this IndexRange @this, IndexRange other, double p = 0.000001)
        { return @this.SourceIndex == other.SourceIndex && @this.TargetIndex == other.TargetIndex && @this.SourceOffset == other.SourceOffset && @this.TargetOffset == other.TargetOffset; }
        public static bool IsAlmostEqual(this PointIndexSet @this, PointIndexSet other, double p = 0.000001)
        {
            return @this.Positions.Count == other.Positions.Count && @this.Ranges.Count == other.Ranges.Count &&
                @this.Positions.Zip(other.Positions, (a, b) => a.IsAlmostEqual(b, p)).All(c => c) &&
                @this.Ranges.Zip(other.Ranges, (a, b) => a.IsAlmostEqual(b, p)).All(c => c);
        }
        public static bool IsAlmostEqual(this ShapeGroup @this, ShapeGroup other, double p = 0.000001)
        {
            return @this.Members.Count == other.Members.Count &&
                @this.Members.Zip(other.Members, (a, b) => a.IsSameShape(b, p)).All(c => c);
        }

        /// <summary>
        /// Exact type equality is required first, so a derived instance never equals a base
        /// instance.
        /// </summary>
        public static bool IsSameShape(this Component @this, Component other, double p = 0.000001)
        {
            if (@this.GetType() != other.GetType()) return false;
            // The dynamic casts make overload resolution happen at run time on the actual types.
            // Because both types are equal, the matching IsAlmostEqual overload is chosen. Types
            // without their own overload resolve to the Component overload below, which throws.
            return IsAlmostEqual((dynamic)@this, (dynamic)other, p);
        }
        static bool IsAlmostEqual(this Component @this, Component other, double p = 0.000001)
        { throw new NotImplementedException(StringTable.CachedString944() + @this.GetType().Name + StringTable.Text166()); }

        /// <summary>
        /// Returns true for an empty sequence and stops at the first point farther than esp from
        /// the plane.
        /// </summary>
        public static bool IsCoincident(this IEnumerable<Vector3D> lns, Pose plane, double esp = 0.000001)
        {
            foreach (var point in lns)
                if (point.DistanceToPlane(plane) > esp) return false;
            return true;
        }

        public static bool IsCoincident(this Vector3D @this, Pose plane, double esp = 0.000001)
        => @this.DistanceToPlane(plane) <= esp;
        /// <summary>
        /// Checks that the absolute dot product of the vector with the plane's Direction is within
        /// esp.
        /// </summary>
        public static bool IsCoincident(this Vector3 @this, Pose plane, double esp = 0.000001)
        => Math.Abs(@this.Dot(plane.Direction)) <= esp;
        /// <summary>
        /// The line's direction must compare as non-zero against the plane's direction, and its
        /// location must lie within esp of the plane.
        /// </summary>
        public static bool IsCoincident(this Pose line, Pose plane, double esp = 0.000001, double lifang = 0.000001)
            => line.Direction.CompareDirection(plane.Direction, lifang) != 0 && line.Location.DistanceToPlane(plane) <= esp;
        /// <summary>
        /// Converts the frame to a Pose and reuses the Pose overload with the same tolerances.
        /// </summary>
        public static bool IsCoincident(this Frame2 @this, Pose plane, double esp = 0.000001, double lifang = 0.000001)
        => ((Pose)@this).IsCoincident(plane, esp, lifang);
    }
}
