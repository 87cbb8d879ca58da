/*
 * Geometric helpers for routing: brute-force vertex pair searches, tolerance-based segment and
 * polyline intersection tests, checks for rectangles and region membership, projection overlap,
 * cyclic comparison of integer point rings, and edits to a route's head ring. Polyline
 * intersection is built on the segment-to-segment Intersects, which falls back to IsPointOnSegment
 * when the two segments are parallel. SliceAlongCut chooses the route edit from the anchor:
 * without a secondary point the head is cut at the primary vertex through SplitAtVertex, and with
 * one JoinRingsAt merges a stop ring into the head. The network-aware polyline Intersects reads
 * the alignment and visibility flag from SharedState.Instance, so its result depends on that
 * shared state as well as on its arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Configuration2;
using Diagnostics;
using Diagram.Model;
using Geometry;
using Slicing;
using Model.Switches;
using UnitConversions;

namespace Routing
{
    public static partial class GeometryExtensions
    {
        #region 算法

        #region 2024年4月2日 my_test0_main
        /// <summary>
        /// Compares every ordered pair of corners, O(n²), and skips pairs whose two entries compare
        /// equal with ==. Fewer than two such entries yield an empty list. Only a strictly greater
        /// distance replaces the best pair, so the pair found first keeps its order. Example: for
        /// corners (0,0,0), (1,0,0), (3,4,0), the result is [(0,0,0), (3,4,0)] with distance 5.
        /// </summary>
        public static List<Geometry.Vector3D> FindFarthestVertexPair(this Geometry.Polyline polyline)
        {
            var farthestPair = new List<Geometry.Vector3D>();
            // Starting at MinValue guarantees that the first pair compared is recorded, because
            // any distance is larger.
            double maxDistance = double.MinValue;
            foreach (var first in polyline.Corners)
            {
                foreach (var second in polyline.Corners)
                {
                    if (second == first)
                        continue;
                    double distance = App.Geometry.GeometryExtensions3.Distance(first, second);
                    if (distance > maxDistance)
                    {
                        maxDistance = distance;
                        farthestPair = new List<Geometry.Vector3D> { first, second };
                    }
                }
            }
            return farthestPair;
        }
        #endregion


        #region BoundingBox
        /// <summary>
        /// Length of the box diagonal from Min to Max. Example: Min (0,0,0) and Max (3,4,0) give 5.
        /// </summary>
        public static double GetExtentLength(this BoundingBox box)
        {
            return box.Min.Distance(box.Max);
        }
        #endregion

        #region Polyline
        // 检查多段线的任一边是否与线段相交
        public static bool Intersects(this Geometry.Polyline polyline, Geometry.LineSegment segment, double tolerance = 1E-06)
        {
            // Any stops at the first edge that meets the segment, and the same tolerance is passed
            // to every edge test.
            return polyline.ToPeriods().Any(edge => edge.Intersects(segment, tolerance));
        }
        // 检查多段线或其关联的边组是否与线段相交
        public static bool Intersects(this Geometry.Polyline polyline, Geometry.LineSegment segment, Network2 network, double tolerance = 1E-06)
        {
            // The network is consulted only when none of the polyline's own edges hit. A null
            // network, or a polyline with no EdgeGroups entry, ends the test with false.
            bool intersects = polyline.ToPeriods().Any(edge => edge.Intersects(segment, tolerance));
            if (intersects)
                return true;
            else if (network != null)
            {
                if (network.EdgeGroups.TryGetValue(polyline, out var edges))
                {
                    if (edges.Any(edge => edge.Intersects(segment, tolerance)))
                        return true;
                }
            }
            return false;
        }
        #endregion

        #region LineSegment
        /// <summary>
        /// Near-parallel segments (1 − |cos θ| ≤ tolerance) count as intersecting only when an
        /// endpoint of one lies on the other. Otherwise both line parameters are solved with
        /// in-plane perpendiculars and must lie in [−tolerance, 1 + tolerance]. Example:
        /// (0,0,0)-(2,0,0) against (1,-1,0)-(1,1,0) gives 0.5 for both parameters, so the result is
        /// true.
        /// </summary>
        public static bool Intersects(this Geometry.LineSegment segment, Geometry.LineSegment other, double tolerance = 1E-06)
        {
            var direction = segment.Second - segment.First;
            var unitDirection = direction.Normalize();
            var otherDirection = (other.Second - other.First);
            var otherUnitDirection = otherDirection.Normalize();
            if ((1 - Math.Abs(unitDirection.Dot(otherUnitDirection))) <= tolerance)
            {
                // The endpoint tests use a fixed 1E-06 rather than the caller's tolerance.
                // Collinear overlapping segments pass, and parallel segments that are offset from
                // each other fail.
                return segment.First.IsPointOnSegment(other, 1E-06) || segment.Second.IsPointOnSegment(other, 1E-06) || other.First.IsPointOnSegment(segment, 1E-06) || other.Second.IsPointOnSegment(segment, 1E-06);
            }
            else
            {
                var start = segment.First;
                var otherStart = other.First;
                var normal = direction.Cross(otherDirection);
                // This vector is perpendicular to direction and lies in the plane of both
                // segments. Dotting with it removes the first line's own parameter, so only the
                // other segment's parameter is left.
                var sideNormal = direction.Cross(-normal);
                var otherSideNormal = otherDirection.Cross(normal);
                // Solves (otherStart + t·otherDirection − start)·sideNormal = 0 for t. In the
                // example above, (-1,1,0)·(0,8,0) / 16 = 0.5.
                double otherParameter = (start - otherStart).Dot(sideNormal) / (otherDirection.Dot(sideNormal));
                if (otherParameter < -tolerance || otherParameter > 1.0 + tolerance)
                {
                    return false;
                }
                else
                {
                    // This is the same solve in mirror form: otherSideNormal is perpendicular to
                    // otherDirection, so the parameter along this segment is isolated. In the
                    // example, (1,-1,0)·(8,0,0) / 16 = 0.5.
                    double parameter = (otherStart - start).Dot(otherSideNormal) / (direction.Dot(otherSideNormal));
                    if (parameter < -tolerance || parameter > 1.0 + tolerance)
                    {
                        return false;
                    }
                    return true;
                }
            }
        }
        #endregion

        #region Polyline pairs
        /// <summary>
        /// Every edge pair is tried, O(m·n), and the method returns at the first hit. Null edges
        /// from ToPeriods are skipped rather than throwing.
        /// </summary>
        public static bool Intersects(this Geometry.Polyline polyline, Geometry.Polyline other, double tolerance = 1E-06)
        {
            foreach (var edge in polyline.ToPeriods())
            {
                if (edge == null)
                    continue;
                foreach (var otherEdge in other.ToPeriods())
                {
                    if (otherEdge == null)
                        continue;
                    if (edge.Intersects(otherEdge, tolerance))
                        return true;
                }
            }
            return false;
        }
        #endregion

        #region Distance

        // 计算两点距离
        public static double Distance3D(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            double dx = x1 - x2;
            double dy = y1 - y2;
            double dz = z1 - z2;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        #endregion

        #region Queries


        #region Vector3D
        // 获取坐标
        public static double GetCoordinate(this Geometry.Vector3D point, SharedKindI kind)
        {
            // Maps the kind to an axis: Kind1 gives Z, Kind2 gives Y and Kind3 gives X. Any other
            // value, Kind0 included, throws ArgumentException.
            if (kind == SharedKindI.Kind1)
                return point.Z;
            else if (kind == SharedKindI.Kind2)
                return point.Y;
            else if (kind == SharedKindI.Kind3)
                return point.X;
            else
                throw new ArgumentException(Resources.StringTable.InvalidAxisText());
        }
        #endregion
        #region 校验

        /// <summary>
        /// 校验多边形是否为矩形，且两组边的方向分别与指定向量平行
        /// </summary>
        /// <param name="polyline"></param>
        /// <param name="lengthDirection">记录长度的向量</param>
        /// <param name="widthDirection">记录宽度的向量</param>
        /// <returns></returns>
        public static bool IsRectangle(this Polyline polyline, Vector3 lengthDirection, Vector3 widthDirection)
        {
            // Null inputs return false instead of throwing.
            if (polyline == null || lengthDirection == null || widthDirection == null)
            {
                return false;
            }

            // 1. 检查多边形是否闭合且有4条边

            if (!polyline.IsClosed2(1e-06))
            {
                return false;
            }

            var corners = polyline.Corners;
            // A closed quadrilateral stores five corners, the last repeating the first, so any
            // other count is rejected.
            if (corners.Count != 5)
            {
                return false;
            }

            // 2. 收集所有边的主方向（忽略方向正负）
            var comparer = new SegmentComparer(DoubleUnitExtensions.ConvertAngle5To14(1d));
            // Edges are grouped by unit edge vector, and the comparer treats directions within the
            // tolerance built from ConvertAngle5To14(1d) as equal.
            var groups = polyline.ToPeriods()
                              .GroupBy(segment => App.Geometry.GeometryExtensions3.UnitEdgeVector(segment, 1e-06), comparer)
                              .ToList();

            // 3. 必须严格是两个分组
            if (groups.Count != 2)
            {
                return false;
            }

            // 4. 每个分组必须恰好包含两条边
            if (groups.Any(group => group.Count() != 2))
            {
                // The group counts alone still admit a parallelogram. The perpendicularity check
                // below is what excludes it.
                return false;
            }

            // 5. 获取两组方向向量
            var firstDirection = groups.First().Key; // 第一组方向
            var secondDirection = groups.Last().Key;    // 第二组方向
                                       // 6. 检查两组方向是否垂直
            double angle = firstDirection.VectorAngle(secondDirection);
            // The angle is compared with π/2 to within 1e-06, a far tighter tolerance than the one
            // used for grouping.
            if (Math.Abs(angle - Math.PI / 2) > 1e-06)
            {
                return false;
            }

            // 7. 检查长度和宽度向量是否分别与对应组的方向匹配
            if ((firstDirection.IsParallel(lengthDirection) || firstDirection.IsParallel(widthDirection)) &&
                (secondDirection.IsParallel(lengthDirection) || secondDirection.IsParallel(widthDirection)))
            {
                // Each group may match either the length or the width vector, so which side is
                // longer is not checked. IsParallel uses the raw cross-product length, so its
                // threshold scales with the magnitudes of the vectors.
                return true;
            }

            return false;
        }
        #endregion


        #region Region
        /// <summary>
        /// 判断点是否位于区域外边界内，且不在任何内边界内
        /// </summary>
        /// <param name="point"></param>
        /// <param name="region"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        public static bool LiesWithinRegion(this Vector3D point, ConstraintGroup region, double tolerance = 1E-06)
        {
            // The point is wrapped in a list because InvokeIsWithinRegion takes a list. The outer
            // boundary uses a fixed 1E-06, while the inner boundaries use the caller's tolerance.
            var points = new List<Vector3D> { point };
            // 如果点不在外边界内，则返回false
            if (App.Geometry.GeometryExtensions3.InvokeIsWithinRegion(region.Parent, points, true, 1E-06) == false)
                return false;
            // 如果点位于任一内边界内，则返回false
            if (region.Children.Any(child => App.Geometry.GeometryExtensions3.InvokeIsWithinRegion(child, points, true, tolerance)))
            {
                return false;
            }
            // 否则，返回true
            return true;
        }
        public static bool LiesWithinAnyRegion(this Vector3D point, IEnumerable<ConstraintGroup> regions, double tolerance = 1E-06)
        {
            // Only each region's Parent boundary is tested. Unlike LiesWithinRegion, Children are
            // not consulted, so a point inside an inner boundary still counts.
            return regions.Any(region => App.Geometry.GeometryExtensions3.InvokeIsWithinRegion(region.Parent, new List<Vector3D> { point }, true, tolerance));
        }


        /// <summary>
        /// The squared length of d × p equals |d|² times the squared distance from the point to the
        /// line, so the distance threshold is effectively tolerance/|d|. The projection is then
        /// bounded to [−tolerance, |d|² + tolerance] in squared-length units.
        /// </summary>
        public static bool IsPointOnSegment(this Geometry.Vector3D point, Geometry.LineSegment segment, double tolerance = 1E-06)
        {
            double dx = segment.Second.X - segment.First.X;
            double dy = segment.Second.Y - segment.First.Y;
            double dz = segment.Second.Z - segment.First.Z;
            double px = point.X - segment.First.X;
            double py = point.Y - segment.First.Y;
            double pz = point.Z - segment.First.Z;
            double crossX = dy * pz - dz * py;
            double crossY = dz * px - dx * pz;
            double crossZ = dx * py - dy * px;
            double crossLengthSquared = crossX * crossX + crossY * crossY + crossZ * crossZ;
            if (crossLengthSquared > tolerance * tolerance)
            {
                return false;
            }
            else
            {
                double projection = dx * px + dy * py + dz * pz;
                if (projection < -tolerance)
                {
                    return false;
                }
                else
                {
                    double lengthSquared = dx * dx + dy * dy + dz * dz;
                    // Example: for the segment (0,0,0)-(2,0,0), the point (1,0,0) has projection 2
                    // ≤ 4 and is accepted. The point (3,0,0) has projection 6 > 4 and is rejected.
                    if (projection > lengthSquared + tolerance)
                    {
                        return false;
                    }
                    return true;
                }
            }
        }
        #endregion

        #region Vector3
        // 检查向量是否平行，平行的向量叉积的长度接近于0   
        // 叉积公式：|a││b|sin<a,b>
        // <a,b>为向量a与向量b之间的夹角，如果<a,b>为0或180度，那么sin（<a,b>）的结果就为0， 那么向量a与b相互平行。
        // 如果a,b平行，则a,b叉积的结果应为0，那么这个算式就等同于0。
        public static bool IsParallel(this Geometry.Vector3 first, Geometry.Vector3 second, double tolerance = 1E-06)
        {
            // The tolerance applies to |a||b|·sin θ, so it is not scale-free. Example: (1,0,0) and
            // (2,0,0) give a zero cross product and are parallel. A zero vector is parallel to
            // everything.
            double crossX = first.Y * second.Z - first.Z * second.Y;
            double crossY = first.Z * second.X - first.X * second.Z;
            double crossZ = first.X * second.Y - first.Y * second.X;
            double lengthSquared = crossX * crossX + crossY * crossY + crossZ * crossZ;
            return lengthSquared < tolerance * tolerance;
        }
        #endregion

        #region Curve
        // 判断两直线是否平行，或夹角小于给定角度
        public static bool IsNearlyEqual(this Geometry.Curve2 first, Geometry.Curve2 second, double maxAngle)
        {
            // 求两条线段直线的方向向量
            Geometry.Vector3 firstDirection = GetLineDirection(first);
            Geometry.Vector3 secondDirection = GetLineDirection(second);
            if (firstDirection.IsParallel(secondDirection))
                return true;
            else
            {
                // This runs only when the directions are not parallel. The comparison with
                // maxAngle is strict, and maxAngle must use the same unit that AcuteVectorAngle
                // returns.
                double angle = firstDirection.AcuteVectorAngle(secondDirection);//两向量角度
                return angle < maxAngle;
            }
        }
        #endregion

        #region Vector3D list
        // 给定一组点，返回其中距离最小的两点之间的距离
        public static double MinPairwiseDistance(this List<Geometry.Vector3D> points)
        {
            // Returns double.MaxValue when no two entries differ under ==, for example for an
            // empty or single-entry list. Entries that compare equal are skipped, so they do not
            // yield a zero distance.
            double minDistance = double.MaxValue;
            foreach (var first in points)
            {
                foreach (var second in points)
                {
                    if (first == second)
                        continue;
                    double distance = first.Distance(second);
                    minDistance = Math.Min(distance, minDistance);
                }
            }
            return minDistance;
        }
        #endregion
        #endregion

        #region Vertices

        public static Vector3D GetPenultimateVertex(this Polyline polyline)
        {
            // A closed polyline repeats its first corner at the end, so Count − 2 is its last
            // distinct vertex. Example: [A, B, C, A] gives C. An open polyline returns its final
            // corner.
            if (polyline.IsClosed2(1e-06))
                return polyline.Corners[polyline.Corners.Count - 2];
            else
                return polyline.Corners.Last();
        }
        #endregion




        #region Projection
        /// <summary>
        /// 计算各线段沿第一条线段方向投影区间的公共重叠长度
        /// </summary>
        /// <param name="segments"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        public static double ComputeProjectionOverlap(this List<LineSegment> segments, double tolerance = 1E-06)
        {
            // The common overlap runs from the largest interval start to the smallest interval
            // end. Example: segments spanning x 0–10 and 4–12 give starts 0 and 4 and ends 10 and
            // 12, so the overlap is 10 − 4 = 6. Disjoint intervals give 0.
            if (segments == null || segments.Count < 2)
                return 0;
            // 选择第一组线段、线段单位向量作为参考方向
            Vector3 axis = segments[0].UnitEdgeVector(1e-06);
            var intervals = new List<ValueTuple<double, double>>();
            foreach (var segment in segments)
            {
                intervals.Add(segment.ProjectOntoAxis(axis));
            }
            // 所有投影区间起点中的最大值
            double start = intervals.Max(interval => interval.Item1);
            // 所有投影区间终点中的最小值
            double end = intervals.Min(interval => interval.Item2);
            if (end <= start)
                return 0;
            else
                return end - start;
        }

        /// <summary>
        /// 计算线段在指定方向上的投影边界
        /// </summary>
        /// <param name="segment">目标线段</param>
        /// <param name="direction">指定方向向量</param>
        /// <returns>返回投影区间的起终点元组</returns>
        public static (double Min, double Max) ProjectOntoAxis(this LineSegment segment, Vector3 direction)
        {
            // 处理null的情况
            if (segment == null || direction == null)
            {
                return (0, 0);
            }
            // 标准化方向向量并计算极小值/极大值
            // 注：Vector3D.Zero是坐标原点
            Vector3 unitDirection = direction.Normalize();
            // Each endpoint's position vector is dotted with the unit direction. Taking the min
            // and max afterwards makes the interval independent of which way the segment runs.
            double startProjection = (segment.First - Vector3D.Zero) * unitDirection;
            double endProjection = (segment.Second - Vector3D.Zero) * unitDirection;
            return (Math.Min(startProjection, endProjection), Math.Max(startProjection, endProjection));
        }
        #endregion

        #endregion

        /// <summary>
        /// The first stop whose corners contain stopPoint is used, and the method returns null when
        /// there is none. The route is changed in place and returned.
        /// </summary>
        public static Route JoinRingsAt(this Route route, Geometry.Vector3D stopPoint, Geometry.Vector3D headPoint)
        {
            var stop = route.Stops.Where(candidate => candidate.Corners.Contains(stopPoint)).FirstOrDefault();
            if (stop == null)
                return null;
            // Deep copies keep the rotation and simplification from changing the stop's or head's
            // own corner lists.
            var stopCorners = Cloner.DeepClone<List<Geometry.Vector3D>>(stop.Corners);
            int stopIndex = stopCorners.FindIndex(corner => corner == stopPoint);
            // When the point is not already first, the list is rotated by its index, the new first
            // corner is appended again to close the ring, and the result is simplified.
            if (stopIndex != 0)
            {
                stopCorners = ObjectExtensions.RotateList(stopCorners, stopIndex);
                stopCorners.Add(stopCorners.First());
                stopCorners = PathExtensions.SimplifyPolyline(stopCorners, 1E-06);
            }
            var headCorners = Cloner.DeepClone<List<Geometry.Vector3D>>(route.Head.Corners);
            int headIndex = headCorners.IndexOf(headPoint);
            if (headIndex != 0)
            {
                headCorners = ObjectExtensions.RotateList(headCorners, headIndex);
                headCorners.Add(headCorners.First());
                headCorners = PathExtensions.SimplifyPolyline(headCorners, 1E-06);
            }
            // The head ring, running from headPoint back to headPoint, is followed by the stop
            // ring from stopPoint back to stopPoint. CloseLoop then returns the path to headPoint,
            // which joins the two rings through a bridge.
            headCorners.AddRange(stopCorners);
            var joined = new Geometry.Polyline { Corners = headCorners };
            route.Head = joined.CloseLoop(1E-06);
            // The merged stop is removed so that its ring is not counted twice.
            route.Stops.RemoveAt(route.Stops.IndexOf(stop));
            return route;
        }

        // 检查两多段线是否相交
        public static bool Intersects(this Geometry.Polyline polyline, Geometry.Polyline other, Network2 network)
        {
            double tolerance = 1E-06;
            var table = SharedState.Instance.Root.Root;
            var alignment = table.Alignment;
            // A non-Kind0 alignment uses the polygon overlap test and then the polyline's
            // EdgeGroups entry, if there is one, as a fallback.
            if (alignment != SharedKindI.Kind0)
            {
                bool overlaps = IntersectsPolygon(polyline, other, alignment);
                if (overlaps)
                    return true;
                else if (network != null)
                {
                    if (network.EdgeGroups.TryGetValue(polyline, out var edges))
                    {
                        if (edges.Any(edge => edge.Intersects(other, tolerance)))
                            return true;
                    }
                }
                return false;
            }
            else
            {
                // With Kind0 alignment, each edge of other is tested against the network's
                // SelectedEdges instead.
                foreach (var segment in other.ToPeriods())
                {
                    // When the table is visible the plain segment test is used. Otherwise the
                    // network-aware overload is used, which also checks each edge's EdgeGroups
                    // entry.
                    if (table.IsVisible)
                    {
                        if (network.SelectedEdges.Any(edge => edge.Intersects(segment, tolerance)))
                            return true;
                    }
                    else if (network.SelectedEdges.Any(edge => edge.Intersects(segment, network, tolerance)))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tries every start offset, in both forward and reversed order. Example: first [A,B,C] and
        /// second [C,B,A] fail at offsets 0 and 1. At offset 2 the reversed walk reads second[2],
        /// second[1], second[0] = A, B, C and matches. Cost is O(n²). The callers guarantee equal
        /// counts.
        /// </summary>
        public static bool IsCyclicRotation(IReadOnlyList<IntPoint> first, IReadOnlyList<IntPoint> second)
        {
            int count = first.Count;

            // 循环位移匹配
            for (int shift = 0; shift < count; shift++)
            {
                // 检查正向顺序
                bool forwardMatch = true;
                for (int i = 0; i < count; i++)
                {
                    if (first[i] != second[(i + shift) % count])
                    {
                        forwardMatch = false;
                        break;
                    }
                }
                if (forwardMatch) return true;

                // 检查反向顺序
                bool backwardMatch = true;
                for (int i = 0; i < count; i++)
                {
                    // Reading (count + shift − i) % count walks second backwards from shift, and
                    // adding count keeps the index non-negative.
                    if (first[i] != second[(count + shift - i) % count])
                    {
                        backwardMatch = false;
                        break;
                    }
                }
                if (backwardMatch) return true;
            }
            return false;
        }

        /// <summary>
        /// 判定两个多边形的环状点列是否等价（允许起点不同和顺/逆序）
        /// </summary>
        /// <param name="first">第一个顶点列表（逆时针/顺时针，长度≥3）</param>
        /// <param name="second">第二个顶点列表</param>
        public static bool IsCyclicEqual(this List<IntPoint> first, List<IntPoint> second)
        {
            if (first == null || second == null) return false;
            var firstPoints = new List<IntPoint>(first);
            var secondPoints = new List<IntPoint>(second);
            // Rings must be the same length and have at least three points before the rotation
            // search runs.
            if (firstPoints.Count != secondPoints.Count || firstPoints.Count < 3) return false;
            if (firstPoints.Count != secondPoints.Count)
                return false;
            return IsCyclicRotation(firstPoints, secondPoints);
        }

        public static bool IsCyclicEqual(this Cycle first, Cycle second)
        {
            // Both Cycle values are copied into IntPoint lists, checked the same way, and passed
            // to the list overload.
            if (first == null || second == null) return false;
            var firstPoints = new List<IntPoint>(first);
            var secondPoints = new List<IntPoint>(second);
            if (firstPoints.Count != secondPoints.Count || firstPoints.Count < 3) return false;
            return firstPoints.IsCyclicEqual(secondPoints);
        }

        public static double MaxOffsetDistance(this List<LineSegment> segments, LineSegment reference, Vector3 direction, bool extend = false)
        {
            double maxDistance = double.NaN;
            // The reference segment is changed in place, with IsClosed set to true, before any
            // intersection is computed.
            reference.IsClosed = true;
            var bounds = ToClosedPolyline(segments);
            // The ray length is five times the Min–Max extent of the segments, so any hit inside
            // that area is reached. direction is not normalised, so the reach also scales with its
            // length.
            double rayLength = bounds.Min.Distance(bounds.Max) * 5;// 保险起见，将区域扩大5倍
            foreach (var segment in segments)
            {
                Geometry.Vector3D start = segment.First;
                Geometry.LineSegment ray = new Geometry.LineSegment
                {
                    First = start,
                    Second = start + direction * rayLength
                };
                // 新射线与旧射线相交后产生的新点
                Geometry.Vector3D intersection = ray.IntersectionPoint(reference, extend, 1e-06, 1e-06);
                if (intersection == null)
                    continue;

                double distance = intersection.Distance(start);
                // 如果与其他射线没有交点，则剔除
                // 否则记录相交处到上一个点的最大距离
                if (double.IsNaN(maxDistance) || distance > maxDistance)
                    maxDistance = distance;
            }
            return maxDistance;
        }

        public static List<Route> SliceAlongCut(this Route route, Anchor anchor)
        {
            var primary = anchor.Primary;
            var secondary = anchor.Secondary;
            var result = new List<Route>();
            // With no secondary point the head is cut at the primary vertex. Otherwise the stop
            // ring containing primary is merged into the head at secondary, and a null from
            // JoinRingsAt is added as it is.
            if (secondary == null)
            {
                result.AddRange(route.SplitAtVertex(primary));
            }
            else
            {
                result.Add(route.JoinRingsAt(primary, secondary));
            }
            return result;
        }

        public static List<double> ComputeStepSizes(this Diagram.Model.Curve2 curve, Viewport2 viewport)
        {
            Geometry.Polyline path = curve.Curvature;
            if (path == null)
                return null;
            Block2 block = curve.Block;
            // Side bounds come from the block's first item, ordered along the path direction.
            App.Contracts3.PairHolder<double, double> bounds = OrderSideBounds(block.Items.First(), GetPathDirection(path));
            double firstBound = bounds.First;
            double secondBound = bounds.Second;
            double unitLength = viewport.Source.Settings.UnitLength;
            // Candidate step lengths are a fifth of the first bound and the tension divided by the
            // unit length. A fifth of the second bound is added only when an element of kind Kind0
            // or Kind1 is enabled.
            var candidates = new List<double> { firstBound / 5, (curve.Tension / unitLength) };
            if (FindByKind(block, SharedKindP.Kind0)?.Context.IsEnabled == true || FindByKind(block, SharedKindP.Kind1)?.Context.IsEnabled == true)
            {
                candidates.Add(secondBound / 5);
            }
            double maxStep = candidates.Max<double>();
            double minFraction = 1 / viewport.Source.Settings.MaxSteps;
            // 1 / (length / maxStep) equals maxStep / length. Example: length 100, maxStep 10 and
            // MaxSteps 20 give min(0.05, 0.1) = 0.05.
            double fraction = Math.Min(minFraction, 1 / (path.PathLength() / maxStep));
            // SymmetricSequence is called with 0.5, 0, 1 and the computed fraction.
            return SymmetricSequence(0.5, 0, 1, fraction);
        }

        public static List<Route> SplitAtVertex(this Route route, Geometry.Vector3D vertex)
        {
            var head = route.Head;
            var axis = ComputePrincipalAxis(route.Head);

            var corners = head.Corners;
            // The vertex is matched by distance within 1e-06, and its neighbours wrap around at
            // either end of the corner list.
            var index = corners.FindIndex(corner => App.Geometry.GeometryExtensions3.Distance(corner, vertex) <= 1e-06);
            var previous = index == 0 ? corners.Last() : corners[index - 1];
            var next = index == corners.Count - 1 ? corners.First() : corners[index + 1];
            var toPrevious = vertex - previous;
            var toNext = vertex - next;
            double previousAngle = toPrevious.AcuteVectorAngle(axis);
            double nextAngle = toNext.AcuteVectorAngle(axis);
            // The neighbour whose edge makes the larger acute angle with the principal axis is
            // chosen, and ties go to next. Example: with axis (1,0,0), previous (-5,0,0) at 0° and
            // next (0,3,0) at 90°, next is chosen.
            var target = previousAngle > nextAngle ? previous : next;
            var cut = new Geometry.LineSegment { First = vertex, Second = target };
            // The cut is extended by 1000 at both ends so that it crosses the whole head ring.
            cut = cut.Extend(1000, 1000, false, 1e-06);
            var result = new List<Route>();
            // A self-intersecting head, or a clip that returns null, leaves the route unsplit and
            // returned by itself.
            var pieces = head.IsSelfIntersecting(1e-06) ? null : head.ClipWithBoundaries(new List<Geometry.LineSegment> { cut }, 1e-06);
            if (pieces == null)
            {
                result.Add(route);
            }
            else
            {
                foreach (var piece in pieces)
                {
                    // Pieces with two corners or fewer cannot close into a ring and are dropped.
                    // Each remaining piece keeps the Sequence and receives every stop that lies
                    // inside it.
                    if (piece.Corners.Count <= 2)
                        continue;
                    result.Add(new Route
                    {
                        Sequence = route.Sequence,
                        Head = piece.CloseLoop(1e-06),
                        Stops = route.Stops.Where(stop => stop.IsInside(piece, 1e-06)).ToList()
                    });
                }
            }
            return result;
        }
        // 判断两直线是否平行，或夹角小于给定角度
        public static bool IsNearlyEqual(this ISharedSettings settings, Network2 network, double maxAngle)
        {
            // Returns false unless settings is a Curve2 and network is a Connection.
            if ((settings is Diagram.Model.Curve2 curve) == false)
                return false;
            if ((network is Connection connection) == false)
                return false;
            // 求两条线段直线的方向向量
            Geometry.Vector3 curveDirection = GetPathDirection(curve.Curvature);
            Geometry.Vector3 connectionDirection = GetPathDirection(connection.End);
            // The curve's Curvature direction is compared with the connection's End direction:
            // parallel directions pass, and otherwise the acute angle must be below maxAngle.
            if (curveDirection.IsParallel(connectionDirection))
                return true;
            else
            {
                double angle = curveDirection.AcuteVectorAngle(connectionDirection);//两向量角度
                return angle < maxAngle;
            }
        }
    }
}
