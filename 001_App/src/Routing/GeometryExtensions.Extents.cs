/*
 * Extension methods over the diagram model that answer geometric questions (perpendicular and
 * offset directions, bounds, extents, lengths) and coverage, reachability and expandability tests,
 * and that batch network pairs for parallel work. Most members read one shared root Table through
 * SharedState.Instance.Root.Root: its Border and Header vectors, its Left pose, and its Rows,
 * Rules, Notes, Columns and Cells lists. The reachability and expandability tests also look
 * networks up in a Network2-to-BagContainer dictionary, either SharedState.Instance.Owners or one
 * passed in. The pair methods build Network2 arrays and hand them to
 * ParallelRunner.Instance.ProcessChunks with the caller's callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Geometry;
using Diagram.Model;
using Analytics;
using App.Geometry;
using Diagnostics;
using Configuration2;
using Resources;

namespace Routing
{
    public static partial class GeometryExtensions
    {
        /// <summary>
        /// 获取垂直于边框的正反两个单位方向
        /// </summary>
        public static List<Vector3> GetOppositeDirections(this Diagram.Model.Curve2 ba)
        {
            List<Vector3> bb = new List<Vector3>();
            Table bc = SharedState.Instance.Root.Root;
            // The base direction is the normalized cross product of the curve's Weight and the
            // root table's Border. The loop then adds it once as is and once negated, so index 0
            // is the positive side and index 1 the negative side.
            Vector3 bd = GeometryExtensions2.Normalize(GeometryExtensions3.Cross(ba.Weight, bc.Border));
            foreach (int bg in new int[] { 1, -1 })
            {
                bb.Add(bg * bd);
            }
            return bb;
        }

        /// <summary>
        /// 生成两侧等距偏移的线段
        /// </summary>
        public static List<LineSegment> BuildOffsetPoints(this Diagram.Model.Curve2 ba, int bb, double bc, double bd)
        {
            List<LineSegment> be = new List<LineSegment>();
            Table bf = SharedState.Instance.Root.Root;
            foreach (int bi in new int[] { 1, -1 })
            {
                // The offset distance is the same on both passes: bd plus bb steps of bc, e.g. bd
                // = 5, bb = 2, bc = 1.5 gives 8. Only the offset direction, bi times Border, flips
                // between the two segments.
                double bj = bd + bb * bc;
                // Only the first period of the curvature is offset. First() throws
                // InvalidOperationException when ToPeriods yields nothing.
                LineSegment bl = GeometryExtensions2.OffsetSideways(GeometryExtensions3.ToPeriods(ba.Curvature).First(), bj, bi * bf.Border, false, 1e-06, 1e-06);
                bl.IsClosed = true;
                be.Add(bl);
            }
            return be;
        }

        /// <summary>
        /// 由三个区间构造包围盒
        /// </summary>
        public static BoundingBox ToTriangleBounds(this IntervalVector ba)
        {
            // Interval 0 supplies X, interval 1 Y and interval 2 Z. For example [0,2], [1,3],
            // [-1,4] gives Min (0,1,-1) and Max (2,3,4). Null input or any other interval count
            // gives null.
            if (ba == null || ba.Intervals.Count() != 3) return null;
            Interval bb = ba.Intervals[0];
            Interval bc = ba.Intervals[1];
            Interval bd = ba.Intervals[2];
            Vector3D be = new Vector3D
            {
                X = bb.Low,
                Y = bc.Low,
                Z = bd.Low
            };
            Vector3D bf = new Vector3D
            {
                X = bb.High,
                Y = bc.High,
                Z = bd.High
            };
            return new BoundingBox
            {
                Min = be,
                Max = bf
            };
        }

        /// <summary>
        /// 判断各节点首段方向是否存在不平行
        /// </summary>
        public static bool HasMixedOrientation(this List<ElementNode> ba)
        {
            // The first node's first child edge sets the reference direction, so an empty list or
            // a node without children throws. The loop rechecks that first node, which always
            // passes, and returns true at the first edge not parallel within 1e-06.
            Vector3 bb = GetLineDirection(ba[0].Children[0].Style.Edge);
            foreach (ElementNode bd in ba)
            {
                if (!IsParallel(GetLineDirection(bd.Children[0].Style.Edge), bb, 1e-06))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断两点沿边框方向的点积是否为负
        /// </summary>
        public static bool IsOnNegativeSide(this Vector3D ba, Vector3D bb, Table bc)
        {
            // The result is true only when DotWithDirection along the table's Border is strictly
            // negative. A zero result counts as not negative.
            return DotWithDirection(ba, bb, bc.Border) < 0;
        }

        /// <summary>
        /// 判断两个网络端点的方向（端点缺失时返回 null）
        /// </summary>
        public static bool? IsOnNegativeSide(this Network2 ba, Network2 bb)
        {
            // A missing terminal on either network gives null rather than false. Otherwise the
            // Vector3D overload is used against the shared root table.
            if (ba.Terminal == null || bb.Terminal == null) return null;
            Table bc = SharedState.Instance.Root.Root;
            return ba.Terminal.IsOnNegativeSide(bb.Terminal, bc);
        }

        /// <summary>
        /// 判断连接与网络端点的方向（端点缺失时返回 null）
        /// </summary>
        public static bool? IsOnNegativeSide(this Connection ba, Network2 bb)
        {
            // This works the same as the Network2 pair overload, but the first terminal comes from
            // a connection.
            if (ba.Terminal == null || bb.Terminal == null) return null;
            Table bc = SharedState.Instance.Root.Root;
            return ba.Terminal.IsOnNegativeSide(bb.Terminal, bc);
        }

        /// <summary>
        /// 计算节点及其子节点的线段总长度
        /// </summary>
        public static double TotalLength(this ElementNode ba)
        {
            // Edge and Connector lengths are added only when present, and each child's full
            // subtree total is added by recursion. For example edge 3, connector 2 and one child
            // totalling 4 gives 9.
            double bb = 0;
            LineSegment bc = ba.Style?.Edge;
            if (bc != null) bb += GeometryExtensions3.SegmentLength(bc);
            LineSegment bd = ba.Style?.Connector;
            if (bd != null) bb += GeometryExtensions3.SegmentLength(bd);
            foreach (ElementNode bh in ba.Children) bb += bh.TotalLength();
            return bb;
        }

        /// <summary>
        /// 计算最大范围值
        /// </summary>
        public static double MaxExtent(this Block2 ba)
        {
            // Both bounds of every item are pooled and NaN values are skipped. Items (1,NaN),
            // (NaN,7), (3,5) give 7. With no non-NaN values, Max on the empty list throws
            // InvalidOperationException.
            var bb = new List<double>();
            foreach (RangeSettings bd in ba.Items)
            {
                if (!double.IsNaN(bd.MinValue)) bb.Add(bd.MinValue);
                if (!double.IsNaN(bd.MaxValue)) bb.Add(bd.MaxValue);
            }
            return bb.Max();
        }

        /// <summary>
        /// 获取深度，未设置时取范围较小值的一半
        /// </summary>
        public static double ResolveSpacing(this RenderOptions ba, RangeSettings bb)
        {
            // An explicit Depth wins. Only NaN triggers the fallback to half the smaller bound,
            // e.g. bounds 4 and 10 give 2. If either bound is NaN, Math.Min yields NaN and so does
            // the result.
            double bc = ba.Depth;
            if (double.IsNaN(bc))
            {
                if (bb != null)
                {
                    bc = Math.Min(bb.MinValue, bb.MaxValue) / 2;
                }
                else
                {
                    bc = 0; // 安全默认
                }
            }
            return bc;
        }
        /// <summary>
        /// 计算最小范围值
        /// </summary>
        public static double MinExtent(this Block2 ba)
        {
            // This pools values the same way as MaxExtent, so items (1,NaN), (NaN,7), (3,5) give
            // 1. It throws when no non-NaN value exists.
            var bb = new List<double>();
            foreach (RangeSettings bd in ba.Items)
            {
                if (!double.IsNaN(bd.MinValue)) bb.Add(bd.MinValue);
                if (!double.IsNaN(bd.MaxValue)) bb.Add(bd.MaxValue);
            }
            return bb.Min();
        }

        /// <summary>
        /// 计算最小起始值
        /// </summary>
        public static double MinPositiveExtent(this Block2 ba)
        {
            // Only MinValue is considered, with NaN filtered and no sign check, so values -2 and 3
            // give -2. An empty filtered sequence throws.
            return ba.Items.Select(bd => bd.MinValue).Where(bd => !double.IsNaN(bd)).Min();
        }

        /// <summary>
        /// 生成计算集合（第一步）
        /// </summary>
        public static List<Network2> CollectNodes(this Document2 ba)
        {
            // Brushes are collected in segment and item order, nulls are skipped, and a brush
            // reachable twice is added twice.
            var bb = new List<Network2>();
            foreach (Segment2 bd in ba.Segments)
            {
                foreach (PathSegment bf in bd.Items2)
                {
                    if (bf.Brush != null) bb.Add(bf.Brush);
                }
            }
            return bb;
        }
        /// <summary>
        /// 动态计算批处理大小
        /// </summary>
        public static int ComputeBatchSize(long ba)
        {
            int bb = Environment.ProcessorCount;
            int bc = 2;
            int bd = 16;
            // The target number of chunks is the processor count times two, clamped to 1..16.
            int be = Math.Max(1, Math.Min(bb * bc, bd));
            // The work is split over that many chunks and the chunk size is clamped to
            // 2048..50000, so the int cast cannot overflow.
            int bf = (int)Math.Max(2048L, Math.Min(50000L, ba / be));
            // This rounds up to a multiple of the processor count. With 6 processors and 30,000
            // pairs: 12 chunks, 2500, rounded to 2502. With 8 processors and 1,000,000 pairs the
            // size caps at 50,000, which is already a multiple.
            bf = (bf + bb - 1) / bb * bb;
            return bf;
        }

        /// <summary>
        /// 判断点是否可达
        /// </summary>
        public static bool IsReachable(this Vector3D ba, Diagram.Model.Element2 bb, double bc = 1.0E-06)
        {
            ProximityCheck bd = new ProximityCheck();
            bd.Reference = ba;
            bd.Tolerance = bc;
            // Reference was just set from ba, so this is a null check on the point itself. A null
            // point is logged and treated as reachable.
            if (bd.Reference == null)
            {
                Logger.Warn(StringTable.NullPointMessage());
                return true;
            }
            Dictionary<Network2, BagContainer> be = SharedState.Instance.Owners;
            BagContainer bf;
            // An element whose Brush has no bag in Owners is unreachable.
            if (!be.TryGetValue(bb.Brush, out bf)) return false;
            if (bf is ThresholdedBag bg)
            {
                // For a thresholded bag, one item near the point's region is enough to make it
                // reachable.
                if (bg.Items.Any(bd.IsNearRegion)) return true;
            }
            // A locked segment list with no segments makes it reachable without further checks.
            if (bf is LockedSegmentList bh && !bh.Segments.Any()) return true;
            Pose bi = SharedState.Instance.Root.Root.Left;
            // The point is first projected onto the root table's Left plane. Cells also test their
            // brush's collected edge points, and every point must have one of the bag's Entries
            // near it.
            var bj = new List<Vector3D>() { GeometryExtensions2.ProjectPointOntoPlane(bd.Reference, bi) };
            if (bb is Cell) bj.AddRange(CollectEdges(bb.Brush));
            bd.Items = new List<Polyline>(bf.Entries);
            return bj.All(bd.HasItemNear);
        }

        /// <summary>
        /// 判断单元是否可达
        /// </summary>
        public static bool IsReachable(this Cell ba, double bb = 1.0E-06)
        {
            // The check short-circuits, so the brush network is tested only when the anchor point
            // fails.
            return ba.Anchor.IsReachable(ba, bb) || ba.Brush.IsReachable(ba, bb);
        }

        /// <summary>
        /// 判断线段是否被覆盖
        /// </summary>
        public static bool IsFullyCovered(this LineSegment ba)
        {
            PointCoincidence bb = new PointCoincidence();
            bb.Point = ba;
            Table bc = SharedState.Instance.Root.Root;
            // An enabled root table marks every segment covered without consulting Rows.
            if (bc.IsEnabled) return true;
            return bc.Rows.Any(bb.IsCoincidentPoint);
        }

        /// <summary>
        /// 判断点是否被覆盖
        /// </summary>
        public static bool IsFullyCovered(this Vector3D ba)
        {
            CoincidenceCheck bb = new CoincidenceCheck();
            Table bc = SharedState.Instance.Root.Root;
            if (bc.IsEnabled) return true;
            // The point is projected onto the Left plane before comparing, so coincidence is
            // judged in that plane.
            bb.Reference = GeometryExtensions2.ProjectPointOntoPlane(ba, bc.Left);
            if (!bc.Rows.Any(bb.IsCoincident)) return false;
            // A locked table adds a second requirement: some Cell must match the projected point,
            // tested through a one-element list.
            if (bc.IsLocked)
            {
                ListMembership bg = new ListMembership();
                bg.Items = new List<Vector3D>() { bb.Reference };
                if (!bc.Cells.Any(bg.IsInItems)) return false;
            }
            return true;
        }

        /// <summary>
        /// 判断网络是否可达
        /// </summary>
        public static bool IsReachable(this Network2 ba, Diagram.Model.Element2 bb, double bc = 1.0E-06)
        {
            ModelThresholdCheck bd = new ModelThresholdCheck();
            bd.Model = bb;
            bd.Threshold = bc;
            // Every collected edge point must lie within the model. A network with no edge points
            // passes, because All is true on an empty list.
            return CollectEdges(ba).All(bd.IsWithinModel);
        }

        /// <summary>
        /// 生成计算集合（第二步）
        /// </summary>
        public static void ForEachPairInParallel(this List<Network2> ba, List<Network2> bb, Action<List<Network2[]>> bc)
        {
            // Null or empty input returns without ever calling the callback.
            if (ba == null || bb == null || !ba.Any() || !bb.Any()) return;
            // 动态计算最佳批处理大小
            long bd = (long)ba.Count * (long)bb.Count;
            int be = ComputeBatchSize(bd);
            var bf = new List<Network2[]>();
            // Pairs stream from EnumeratePairs and are flushed whenever a batch fills. The same
            // list is cleared and refilled, so its contents change after each ProcessChunks call
            // returns.
            foreach (var bi in EnumeratePairs(ba, bb))
            {
                bf.Add(bi);
                if (bf.Count >= be)
                {
                    ParallelRunner.Instance.ProcessChunks(bf, bc);
                    bf.Clear();
                }
            }
            // The partial last batch is flushed here. For example, 5000 pairs with size 2052 make
            // two full flushes and 896 pairs left over.
            if (bf.Count > 0)
            {
                ParallelRunner.Instance.ProcessChunks(bf, bc);
            }
        }

        /// <summary>
        /// 根据角度获取方向列表
        /// </summary>
        public static Vector3[] GetAxisVectors(this double ba, Vector3 bb)
        {
            // The angle is compared exactly, so 0 and 90 are special and a value such as 89.999
            // takes the default branch.
            if (ba == 0) return new Vector3[] { bb };
            Table bc = SharedState.Instance.Root.Root;
            switch (ba)
            {
                case 90:
                    {
                        // At 90 both perpendiculars to bb and Border are returned, positive first.
                        Vector3 bf = GeometryExtensions2.Normalize(GeometryExtensions3.Cross(bb, bc.Border));
                        return new Vector3[] { bf, -bf };
                    }

                default:
                    // Any other angle yields one vector: bb projected onto the Header plane and
                    // normalized.
                    return new Vector3[] { GeometryExtensions2.Normalize(GeometryExtensions2.ProjectVectorOntoPlane(bb, bc.Header)) };
            }
        }

        /// <summary>
        /// 判断节点是否被完全覆盖
        /// </summary>
        public static bool IsFullyCovered(this ElementNode ba)
        {
            return ba.IsFullyCovered(SharedState.Instance.Root.Root);
        }

        /// <summary>
        /// 判断共享设置是否可扩展
        /// </summary>
        public static bool IsExpandable(this ISharedSettings ba, Dictionary<Network2, BagContainer> bb = null)
        {
            // A missing Primary, a visible Primary or a missing Secondary rules out expansion
            // before any face or bag check.
            if (ba.Primary == null || ba.Primary.IsVisible || ba.Secondary == null) return false;
            if (ba.HasMatchingFace()) return false;
            if (bb != null)
            {
                if (bb.TryGetValue(ba.Primary, out BagContainer bc))
                {
                    if (bc is ThresholdedBag bd)
                    {
                        // Without a dictionary this bag check is skipped entirely. A thresholded
                        // bag at or below 1e-06 blocks expansion.
                        if (bd.Threshold <= 1.0E-06) return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 判断节点在给定表中是否被完全覆盖
        /// </summary>
        public static bool IsFullyCovered(this ElementNode ba, Table bb)
        {
            DominanceContext bc = new DominanceContext();
            bc.Model = ba;
            // A node without an Owner is covered only when all its children are, and a node with
            // no children is covered. Children go through the one-argument overload, which reads
            // the shared root table rather than bb.
            if (bc.Model.Owner == null) return bc.Model.Children.All(IsFullyCovered);
            List<Polyline> bd = bb.Rules;
            bc.Anchor = bc.Model.Style.Root;
            Vector3 be = bb.Border;
            bc.Tolerance = 0.001;
            // && binds tighter than ||, so this branch runs when the table is visible or Border is
            // oblique, meaning parallel to none of the three unit axes.
            if (bb.IsVisible || !IsParallel(be, Vector3.UnitX, 1e-06) && !IsParallel(be, Vector3.UnitY, 1e-06) && !IsParallel(be, Vector3.UnitZ, 1e-06))
            {
                // In both branches an empty rule list makes All true, so the node is reported
                // uncovered. Edge and Connector, when present, each need a rule matching their
                // sampled polyline.
                if (bd.All(bc.IsNotEqualToAnchor)) return false;
                if (bc.Model.Style.Edge != null)
                {
                    ConnectionContext bj = new ConnectionContext();
                    bj.Holder = bc;
                    bj.Anchor = new Polyline
                    {
                        Corners = GeometryExtensions3.SamplePoints(bj.Holder.Model.Style.Edge)
                    };
                    if (bd.All(bj.IsNotAnchorMatch)) return false;
                }
                if (bc.Model.Style.Connector != null)
                {
                    ArcContext bn = new ArcContext();
                    bn.Holder = bc;
                    bn.Anchor = new Polyline
                    {
                        Corners = GeometryExtensions3.SamplePoints(bn.Holder.Model.Style.Connector)
                    };
                    if (bd.All(bn.IsNotAnchorMatchAlt)) return false;
                }
            }
            else
            {
                // The axis-aligned branch compares the anchor, start and end points directly
                // instead of sampled polylines.
                if (bd.All(bc.IsNotAnchor)) return false;
                if (bc.Model.Style.Edge != null)
                {
                    if (bd.All(bc.IsNotStartPoint)) return false;
                }
                if (bc.Model.Style.Connector != null)
                {
                    if (bd.All(bc.IsNotEndPoint)) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 判断主网络是否与某个注释区域匹配
        /// </summary>
        public static bool HasMatchingFace(this ISharedSettings ba)
        {
            List<Polyline> bb = SharedState.Instance.Root.Root.Notes;
            if (!bb.Any()) return false;
            // Columns is indexed alongside Notes, so it must hold at least as many boxes as Notes
            // has polylines.
            List<BoundingBox> bc = SharedState.Instance.Root.Root.Columns;
            for (int be = 0; be < bb.Count; be++)
            {
                if (GeometryExtensions3.Intersects(bc[be], ba.Primary.Source, 1e-06))
                {
                    AnchorEquality bg = new AnchorEquality();
                    bg.Anchor = bb[be];
                    // A note matches when its column box meets Primary.Source and all selected
                    // edges and all labels agree with it. Empty edge or label lists pass
                    // automatically.
                    if (ba.Primary.SelectedEdges.All(bg.IsSameAsAnchor)) if (ba.Primary.Labels4.All(bg.IsOnAnchorRegion)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断路径段是否可达
        /// </summary>
        public static bool IsReachable(this PathSegment ba, double bb = 1.0E-06)
        {
            CurveCollector bc = new CurveCollector();
            bc.Model = ba;
            bc.Threshold = bb;
            // Only the Default kind can be reachable. After that every marker point must be within
            // the threshold, and having no markers passes.
            if (bc.Model.Kind != PathSegmentKind.Default) return false;
            var bd = bc.Model.Markers.SelectMany(bf => bf.Points).ToList();
            return bd.All(bc.IsWithinThreshold);
        }


        /// <summary>
        /// 判断网络是否可扩展
        /// </summary>
        public static bool IsExpandable(this Network2 ba, Dictionary<Network2, BagContainer> bb)
        {
            ExpansionContext bc = new ExpansionContext();
            // The out argument writes straight into the context's field, which the later
            // predicates read. A missing dictionary or entry means expandable.
            if (bb == null || !bb.TryGetValue(ba, out bc.Context)) return true;
            if (bc.Context is ThresholdedBag bd)
            {
                if (bd.Threshold <= 1.0E-06) return false;
            }
            if (bc.Context.Entries.Any() && !ba.IsDirty)
            {
                List<Vector3D> bh = CollectEdges(ba);
                // For a network that isn't dirty, expansion is refused when every edge point
                // already has a nearby point in the bag.
                if (bh.All(bc.HasNearbyPoint)) return false;
            }
            if (!(bc.Context is ThresholdedBag))
            {
                if (bc.Context.Entries.Any() && SharedState.Instance.Root.Root.IsVisible)
                {
                    List<Vector3D> bm = CollectEdges(ba);
                    // For non-thresholded bags under a visible root table, edge points with a
                    // nearby edge are counted.
                    List<Vector3D> bn = bm.Where(bc.HasNearbyEdge).ToList();
                    double bo = bm.Count * (2.0 / 3.0);
                    // The comparison is strict. With 9 points the limit is 6, so 7 near points
                    // block expansion and exactly 6 do not.
                    if (bn.Count > bo) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 判断节点是否与某个注释区域匹配
        /// </summary>
        public static bool HasMatchingFace(this ElementNode ba)
        {
            IntersectionMatcher bb = new IntersectionMatcher();
            bb.Model = ba;
            // The configuration flag disables all matching. When enabled, the start, boundary,
            // edge-region and connector-region tests run in that order and the first hit returns
            // true.
            if (!SharedState.Instance.Config.EnableFaceMatching) return false;
            List<Polyline> bc = SharedState.Instance.Root.Root.Notes;
            if (bc.Any(bb.IsSameAsStart)) return true;
            if (bc.Any(bb.IsOnBoundary)) return true;
            bb.Region1 = bb.Model.Style.Edge;
            if (bb.Region1 != null)
            {
                if (bc.Any(bb.IsInFirstRegion)) return true;
            }
            bb.Region2 = bb.Model.Style.Connector;
            if (bb.Region2 != null)
            {
                if (bc.Any(bb.IsInSecondRegion)) return true;
            }
            return false;
        }

        /// <summary>
        /// 收集启用的连接与网络对并并行处理
        /// </summary>
        public static void ScheduleNodePairs(this List<Network2> ba, List<Connection> bb, double bc)
        {
            GroupScaler bd = new GroupScaler();
            bd.Tolerance = bc;
            var be = new List<Network2[]>();
            foreach (Connection bh in bb)
            {
                // Null connections and networks are logged and skipped. A connection without an
                // End is skipped silently.
                if (bh == null)
                {
                    Logger.Error(StringTable.NullConnectionMessage());
                    continue;
                }
                if (bh.End == null) continue;
                foreach (Network2 bm in ba)
                {
                    if (bm == null)
                    {
                        Logger.Error(StringTable.NullNetworkMessage());
                        continue;
                    }
                    // A pair is kept when either side is enabled, and is stored as [connection,
                    // network].
                    if (bh.IsEnabled || bm.IsEnabled)
                    {
                        be.Add(new Network2[] { bh, bm });
                    }
                }
            }
            if (!be.Any()) return;
            Action<List<Network2[]>> bf = bd.ScaleGroups;
            // All pairs go to ProcessChunks in one call, without the ComputeBatchSize chunking
            // used by ForEachPairInParallel.
            ParallelRunner.Instance.ProcessChunks(be, bf);
        }
    }
}
