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
    
}
}
