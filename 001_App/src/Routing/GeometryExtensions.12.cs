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
            // The result is perpendicular to both the curve weight and the table border. Parallel
            // inputs give a zero cross product, which cannot be normalised meaningfully.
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
                // The offset distance is the base distance plus index times spacing. For example,
                // bd = 0.5, bb = 2, bc = 0.3 gives 1.1. The distance is the same on both sides;
                // only the sign of the border direction flips.
                double bj = bd + bb * bc;
                // Only the first period of the curvature is offset.
                LineSegment bl = GeometryExtensions2.xb1a1e8e3cf7c522e(GeometryExtensions3.ToPeriods(ba.Curvature).First(), bj, bi * bf.Border, false, 1e-06, 1e-06);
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
            // This assumes a non-empty list whose first node has at least one child. Each node is
            // compared with the first one, including the first itself.
            Vector3 bb = GetLineDirection(ba[0].Children[0].Style.StartSegment);
            foreach (ElementNode bd in ba)
            {
                if (!IsParallel(GetLineDirection(bd.Children[0].Style.StartSegment), bb, 1e-06))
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
            return DotWithDirection(ba, bb, bc.Border) < 0;
        }

        /// <summary>
        /// 判断两个网络端点的方向（端点缺失时返回 null）
        /// </summary>
        public static bool? IsOnNegativeSide(this Network2 ba, Network2 bb)
        {
            // Null means undecidable. Callers must handle it separately from false.
            if (ba.Terminal == null || bb.Terminal == null) return null;
            Table bc = SharedState.Instance.Root.Root;
            return ba.Terminal.IsOnNegativeSide(bb.Terminal, bc);
        }

        /// <summary>
        /// 判断连接与网络端点的方向（端点缺失时返回 null）
        /// </summary>
        public static bool? IsOnNegativeSide(this Connection ba, Network2 bb)
        {
            if (ba.Terminal == null || bb.Terminal == null) return null;
            Table bc = SharedState.Instance.Root.Root;
            return ba.Terminal.IsOnNegativeSide(bb.Terminal, bc);
        }

        /// <summary>
        /// 计算节点及其子节点的线段总长度
        /// </summary>
        public static double TotalLength(this ElementNode ba)
        {
            double bb = 0;
            // A null style adds nothing. Child totals are added recursively.
            LineSegment bc = ba.Style?.StartSegment;
            if (bc != null) bb += GeometryExtensions3.SegmentLength(bc);
            LineSegment bd = ba.Style?.EndSegment;
            if (bd != null) bb += GeometryExtensions3.SegmentLength(bd);
            foreach (ElementNode bh in ba.Children) bb += bh.TotalLength();
            return bb;
        }

        /// <summary>
        /// 计算最大范围值
        /// </summary>
        public static double MaxExtent(this Block2 ba)
        {
            var bb = new List<double>();
            foreach (RangeSettings bd in ba.Items)
            {
                if (!double.IsNaN(bd.MinValue)) bb.Add(bd.MinValue);
                if (!double.IsNaN(bd.MaxValue)) bb.Add(bd.MaxValue);
            }
            // This throws when no finite values exist, including when there are no items.
            // MinExtent and MinPositiveExtent behave the same way.
            return bb.Max();
        }

        /// <summary>
        /// 获取深度，未设置时取范围较小值的一半
        /// </summary>
        public static double ResolveSpacing(this RenderOptions ba, RangeSettings bb)
        {
            double bc = ba.Depth;
            if (double.IsNaN(bc))
            {
                if (bb != null)
                {
                    // If only one bound is NaN, Math.Min returns NaN, so the result can still be
                    // NaN.
                    bc = Math.Min(bb.MinValue, bb.MaxValue) / 2;
                }
                else
                {
                    // Without range settings, an unset depth resolves to 0.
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
            return ba.Items.Select(bd => bd.MinValue).Where(bd => !double.IsNaN(bd)).Min();
        }

        /// <summary>
        /// 生成计算集合（第一步）
        /// </summary>
        public static List<Network2> CollectNodes(this Document2 ba)
        {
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
            int be = Math.Max(1, Math.Min(bb * bc, bd));
            // Pair count divided by a worker factor, clamped to 2048..50000. With 8 processors the
            // factor is min(16, 16) = 16, so 1,000,000 pairs gives 62500, which is clamped to
            // 50000. The factor is never below 1, so the division is safe.
            int bf = (int)Math.Max(2048L, Math.Min(50000L, ba / be));
            // Rounds up to a multiple of the processor count. With 8 processors, 2050 becomes 2056
            // and 2048 stays 2048. The result can therefore exceed the 50000 cap by up to
            // processor count minus one.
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
            // A null point is logged and reported as reachable, not as a failure.
            if (bd.Reference == null)
            {
                Logger.Warn(StringTable.NullPointMessage());
                return true;
            }
            Dictionary<Network2, BagContainer> be = SharedState.Instance.Owners;
            BagContainer bf;
            // A brush with no owner entry is unreachable.
            if (!be.TryGetValue(bb.Brush, out bf)) return false;
            if (bf is ThresholdedBag bg)
            {
                if (bg.Items.Any(bd.IsNearRegion)) return true;
            }
            // An owner with an empty locked list imposes no limit, so the point counts as
            // reachable.
            if (bf is LockedSegmentList bh && !bh.Segments.Any()) return true;
            Pose bi = SharedState.Instance.Root.Root.Left;
            // The projected point is always checked. Cells also require every edge point of their
            // brush to be near an entry.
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
            // A cell is reachable if either its anchor point or its brush network passes.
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
            // An enabled table short-circuits to covered before any projection is done.
            if (bc.IsEnabled) return true;
            bb.Reference = GeometryExtensions2.ProjectPointOntoPlane(ba, bc.Left);
            // The point is projected onto the table's left pose first, so the comparison ignores
            // the offset along that plane's normal.
            if (!bc.Rows.Any(bb.IsCoincident)) return false;
            // When the table is locked, the projected point must also match a cell, not just a
            // row.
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
            return CollectEdges(ba).All(bd.IsWithinModel);
        }
    }
}
