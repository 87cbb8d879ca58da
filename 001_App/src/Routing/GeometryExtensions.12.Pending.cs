// Members of GeometryExtensions.12.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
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
        /// 根据角度获取方向列表
        /// </summary>
        public static Vector3[] GetAxisVectors(this double ba, Vector3 bb)
        {
            // An angle of zero returns the input direction unchanged. An angle of 90 returns the
            // two perpendiculars. Any other angle returns the direction projected onto the header
            // plane, so it exact-matches only these two values.
            if (ba == 0) return new Vector3[] { bb };
            Table bc = SharedState.Instance.Root.Root;
            switch (ba)
            {
                case 90:
                    {
                        Vector3 bf = GeometryExtensions2.Normalize(GeometryExtensions3.Cross(bb, bc.Border));
                        return new Vector3[] { bf, -bf };
                    }

                default:
                    return new Vector3[] { GeometryExtensions2.Normalize(GeometryExtensions2.ProjectVectorOntoPlane(bb, bc.Header)) };
            }
        }

        /// <summary>
        /// 判断主网络是否与某个注释区域匹配
        /// </summary>
        public static bool HasMatchingFace(this ISharedSettings ba)
        {
            List<Polyline> bb = SharedState.Instance.Root.Root.Notes;
            if (!bb.Any()) return false;
            List<BoundingBox> bc = SharedState.Instance.Root.Root.Columns;
            for (int be = 0; be < bb.Count; be++)
            {
                // This indexes Columns by the position in Notes, so Columns must have at least as
                // many items as Notes.
                if (GeometryExtensions3.Intersects(bc[be], ba.Primary.Source, 1e-06))
                {
                    AnchorEquality bg = new AnchorEquality();
                    bg.Anchor = bb[be];
                    // Both the selected edges and the labels must all lie on the same note for a
                    // match.
                    if (ba.Primary.SelectedEdges.All(bg.IsSameAsAnchor)) if (ba.Primary.Labels4.All(bg.IsOnAnchorRegion)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断节点是否与某个注释区域匹配
        /// </summary>
        public static bool HasMatchingFace(this ElementNode ba)
        {
            IntersectionMatcher bb = new IntersectionMatcher();
            bb.Model = ba;
            // When face matching is disabled in config, the method always returns false, before
            // any note is examined.
            if (!SharedState.Instance.Config.EnableFaceMatching) return false;
            List<Polyline> bc = SharedState.Instance.Root.Root.Notes;
            if (bc.Any(bb.IsSameAsStart)) return true;
            if (bc.Any(bb.IsOnBoundary)) return true;
            bb.Region1 = bb.Model.Style.StartSegment;
            if (bb.Region1 != null)
            {
                if (bc.Any(bb.IsInFirstRegion)) return true;
            }
            bb.Region2 = bb.Model.Style.EndSegment;
            if (bb.Region2 != null)
            {
                if (bc.Any(bb.IsInSecondRegion)) return true;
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
            // Only default-kind segments can be reachable. A default segment with no marker points
            // passes vacuously.
            if (bc.Model.Kind != PathSegmentKind.Default) return false;
            var bd = bc.Model.Markers.SelectMany(bf => bf.Points).ToList();
            return bd.All(bc.IsWithinThreshold);
        }

        /// <summary>
        /// 判断节点在给定表中是否被完全覆盖
        /// </summary>
        public static bool IsFullyCovered(this ElementNode ba, Table bb)
        {
            DominanceContext bc = new DominanceContext();
            bc.Model = ba;
            // A node without an owner is judged only by its children. An owner-less node with no
            // children is therefore covered.
            if (bc.Model.Owner == null) return bc.Model.Children.All(IsFullyCovered);
            List<Polyline> bd = bb.Rules;
            bc.Anchor = bc.Model.Style.Outline;
            Vector3 be = bb.Border;
            // The coverage tolerance is 0.001, coarser than the 1e-06 used elsewhere in this file.
            bc.Tolerance = 0.001;
            // The point-wise checks are used only when the table is not visible and its border
            // lies on a coordinate axis. A visible table or an oblique border falls back to the
            // sampled-polyline matches.
            if (bb.IsVisible || !IsParallel(be, Vector3.UnitX, 1e-06) && !IsParallel(be, Vector3.UnitY, 1e-06) && !IsParallel(be, Vector3.UnitZ, 1e-06))
            {
                // Each test fails only when no rule matches. One matching rule per part is enough.
                if (bd.All(bc.IsNotEqualToAnchor)) return false;
                if (bc.Model.Style.StartSegment != null)
                {
                    ConnectionContext bj = new ConnectionContext();
                    bj.Holder = bc;
                    bj.Anchor = new Polyline
                    {
                        Corners = GeometryExtensions3.SamplePoints(bj.Holder.Model.Style.StartSegment)
                    };
                    if (bd.All(bj.IsNotAnchorMatch)) return false;
                }
                if (bc.Model.Style.EndSegment != null)
                {
                    ArcContext bn = new ArcContext();
                    bn.Holder = bc;
                    bn.Anchor = new Polyline
                    {
                        Corners = GeometryExtensions3.SamplePoints(bn.Holder.Model.Style.EndSegment)
                    };
                    if (bd.All(bn.IsNotAnchorMatchAlt)) return false;
                }
            }
            else
            {
                if (bd.All(bc.IsNotAnchor)) return false;
                if (bc.Model.Style.StartSegment != null)
                {
                    if (bd.All(bc.IsNotStartPoint)) return false;
                }
                if (bc.Model.Style.EndSegment != null)
                {
                    if (bd.All(bc.IsNotEndPoint)) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 判断网络是否可扩展
        /// </summary>
        public static bool IsExpandable(this Network2 ba, Dictionary<Network2, BagContainer> bb)
        {
            ExpansionContext bc = new ExpansionContext();
            // A null map or an unknown network means there is no constraint, so it counts as
            // expandable.
            if (bb == null || !bb.TryGetValue(ba, out bc.Context)) return true;
            if (bc.Context is ThresholdedBag bd)
            {
                // A thresholded bag whose threshold is effectively zero or negative blocks
                // expansion regardless of its entries.
                if (bd.Threshold <= 1.0E-06) return false;
            }
            // Only a network that is not dirty and has all its edge points near existing entries
            // is treated as already covered.
            if (bc.Context.Entries.Any() && !ba.IsDirty)
            {
                List<Vector3D> bh = CollectEdges(ba);
                if (bh.All(bc.HasNearbyPoint)) return false;
            }
            // This two-thirds rule applies only to non-thresholded bags, and only while the root
            // table is visible.
            if (!(bc.Context is ThresholdedBag))
            {
                if (bc.Context.Entries.Any() && SharedState.Instance.Root.Root.IsVisible)
                {
                    List<Vector3D> bm = CollectEdges(ba);
                    List<Vector3D> bn = bm.Where(bc.HasNearbyEdge).ToList();
                    // The threshold is two thirds of the edge point count. With 9 points, 6.0 is
                    // the bar, so 7 or more near edges block expansion and exactly 6 does not.
                    // With zero points, 0 > 0 is false, so expansion stays allowed.
                    double bo = bm.Count * (2.0 / 3.0);
                    if (bn.Count > bo) return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 生成计算集合（第二步）
        /// </summary>
        public static void ForEachPairInParallel(this List<Network2> ba, List<Network2> bb, Action<List<Network2[]>> bc)
        {
            // If either side is null or empty, nothing is enumerated and the callback is never
            // invoked.
            if (ba == null || bb == null || !ba.Any() || !bb.Any()) return;
            // 动态计算最佳批处理大小
            long bd = (long)ba.Count * (long)bb.Count;
            int be = ComputeBatchSize(bd);
            var bf = new List<Network2[]>();
            foreach (var bi in EnumeratePairs(ba, bb))
            {
                bf.Add(bi);
                if (bf.Count >= be)
                {
                    // Each full batch is handed off as soon as it reaches the batch size. This
                    // keeps the pending list bounded instead of materialising every pair.
                    ParallelRunner.Instance.ProcessChunks(bf, bc);
                    // The same list instance is reused after the call. This is only sound if
                    // ProcessChunks has finished with the list before it returns.
                    bf.Clear();
                }
            }
            // Flushes the final partial batch. Without it, up to batch size minus one trailing
            // pairs would never be processed.
            if (bf.Count > 0)
            {
                ParallelRunner.Instance.ProcessChunks(bf, bc);
            }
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
                if (bh == null)
                {
                    Logger.Error(StringTable.NullConnectionMessage());
                    continue;
                }
                // Connections without an end are skipped silently. Null entries are logged and
                // skipped.
                if (bh.End == null) continue;
                foreach (Network2 bm in ba)
                {
                    if (bm == null)
                    {
                        Logger.Error(StringTable.NullNetworkMessage());
                        continue;
                    }
                    // A pair is included when either member is enabled.
                    if (bh.IsEnabled || bm.IsEnabled)
                    {
                        // The connection is stored in a Network2 array.
                        be.Add(new Network2[] { bh, bm });
                    }
                }
            }
            if (!be.Any()) return;
            Action<List<Network2[]>> bf = bd.ScaleGroups;
            ParallelRunner.Instance.ProcessChunks(be, bf);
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
            // A missing primary or secondary, or a visible primary, is never expandable. The face
            // match is checked before any threshold.
            if (ba.Primary == null || ba.Primary.IsVisible || ba.Secondary == null) return false;
            if (ba.HasMatchingFace()) return false;
            if (bb != null)
            {
                if (bb.TryGetValue(ba.Primary, out BagContainer bc))
                {
                    if (bc is ThresholdedBag bd)
                    {
                        if (bd.Threshold <= 1.0E-06) return false;
                    }
                }
            }
            return true;
        }
}
}
