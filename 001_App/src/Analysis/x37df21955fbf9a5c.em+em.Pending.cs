using System;
using System.Collections.Generic;
using System.Linq;
using Geometry;
using Valuation;
using App.Geometry;
using App.Models4;
using App.Configuration;
using App.Graph2;
using App.Contracts3;
using Measurement.Aggregation;
using Diagnostics;
using Geometry.Sections;
using Records4;
using Elements2;
using App.Charts;
using Models;
using App.Model.Records;
using Model;
using Sample = Models.Sample;
using ShapeExtensions = Geometry.Sections.ShapeExtensions;

namespace Analysis
{
    public static partial class GeometryExtensions
    {
        public static bool HasEqualGeometry(this Order aa, Order ab)
        {
            if (aa == null || ab == null)
            {
                Logger.Error("判断相等错误：输入为空");
                return false;
            }

            // Outlines compare within 1e-06. Null inputs are logged and treated as unequal.
            return GetOutline(aa).IsSameAs(GetOutline(ab), 1e-06);
        }

        public static bool HasPositiveExtent(this Node aa)
        {
            if (aa == null)
            {
                Logger.Error("判断多边形闭合性错误，输入为空");
                return false;
            }

            // The checks run in order: no curve gives false, any arc gives true, no spline gives
            // false. Otherwise only the first spline's Rho decides the result.
            if (aa.Links.Where(ac => ac is ICurve).FirstOrDefault() == null)//检测多边形内是否含Line
                return false;

            if (aa.Links.Where(ac => ac is ArcRecord).FirstOrDefault() != null)//检测多边形内是否含Arc
                return true;//含有则无需判断线的封闭性

            if (aa.Links.Where(ac => ac is ExtendedRecord).FirstOrDefault() == null)//检测多边形内是否含Spline
                return false;

            return (aa.Links.Where(ac => ac is ExtendedRecord).First() as ExtendedRecord).Rho > 0;//检测样条曲线的封闭性
        }

        public static bool IsOutsideGroups(this Polyline aa, List<Order> ab, double ac = 1e-06)
        {
            List<Vector3D> ad = new List<Vector3D>();

            // The seed point falls back in steps: first a feasible point, then the centroid, then
            // the centroid of the merged corners.
            Vector3D ae = aa.FindFeasiblePoint(false, ac);
            if (ae == null) ae = ((Contour)aa).PolyhedronCentroid(1e-06);
            if (ae == null) ae = App.Geometry.GeometryExtensions.CollapseClusters(aa.Corners, 1e-06).PointCentroid();
            if (ae == null) return false;//应该没有首个点都无法获取的可能
            ad.Add(ae);

            // Open outlines are rejected before any plane is fitted.
            if (!aa.IsClosed2(1e-06)) return false;//判断是否多边形格式有效

            List<Vector3D> af = ((Contour)aa).GetVertices(ac, 1e-06);
            if (af.Count < 3) return false;//三角形最少得三个顶点

            // Only the first three vertices are used, so for a non-planar outline the fitted plane
            // depends on vertex order.
            Pose ah = GeometryFactory.CreatePlaneFromPoints(af[0], af[1], af[2]);//三个点重新进行拟合平面

            // The normal is flipped so that it agrees with the outline's counter-clockwise
            // winding. The later 0.01 lift then always goes to the same side.
            if (!((Contour)aa).IsCounterClockwise(ah.Normal, ac))//使用新平面检测目前判断基础点是否在平面上，如果不是，则取反平面数据
                ah.Normal = -ah.Normal;

            if (!aa.ContainsAllVertices(ad, false, ac))//查看点是否在面上
            {
                Vector3D ap = aa.ClosestPoint(ae);//求点到面的垂点
                Vector3 aq = new Vector3();//记录方向
                // If the seed point is off the outline, it is moved toward its closest point on
                // the outline. If it is already on the boundary, the move is perpendicular to the
                // nearest edge within the plane.
                if (ap.Distance(ae) > 1e-09) aq = ap - ae;
                else
                {
                    LineSegment ar = aa.FindMatchingPoint(ap);
                    aq = GeometryExtensions2.Normalize(ar.First - ar.Second).Cross(ah.Normal);
                }


                // A 0.001 step places the point just off the boundary in the chosen direction.
                ae = GeometryExtensions2.Offset(ap, GeometryExtensions2.Normalize(aq) * 0.001);//初始化点往垂直面的法线方向偏移一点点

            }

            // The point is lifted 0.01 along the normal before testing. A hit in any group means
            // the region is inside or on that group's area.
            if (IntersectsAnyPlane(ab, GeometryExtensions2.Offset(ae, ah.Normal * 0.01), false, 1e-06)) return false;//区域内部或本身网格不可用则点不在区域内或区域上

            return true;
        }
    

        public static PairHolder<List<Order>, List<Order>> SplitByDuplicateCrossing(this List<Order> aa)
        {
            List<List<Order>> ab = GroupByLabel(aa);//分离出单独的网格多边形

            List<Order> ac = new List<Order>();//邻边集合
            List<Order> ad = new List<Order>();//不相邻集合

            foreach (Order af in aa)
            {
                Contour ag = (Contour)GetOutline(af);
                Vector3 ah = ag.PolygonNormal(1e-06);
                Vector3D ai = ag.PolyhedronCentroid(1e-06);
                // The probe points sit 0.01 either side of the centroid along the polygon normal.
                // For a centroid at (0,0,3) and normal (0,0,1), they are (0,0,3.01) and
                // (0,0,2.99). One probe lands on each side of the face.
                Vector3D aj = ai + 0.01 * ah;//往法线方向去点

                Vector3D ak = ai - 0.01 * ah;//往法线方向去点

                // The count is shared by both probes and by every group. It is not reset per
                // group, so one hit above and one hit below in different groups also counts as
                // two.
                int al = 0;//邻边计数
                foreach (List<Order> an in ab)
                {
                    // A hit in any group adds one. A second hit is enough to classify the region,
                    // so the scan stops there.
                    if (IntersectsAnyPlane(an, aj, false, 1e-06))//在一个网格中检测到，则邻边计数加一
                    {
                        al++;
                        if (al > 1)//在一个网格中发现检测位于边上，则认为这个几何位于整个区域的边上
                        {
                            break;//停止后续检测
                        }
                    }
                    
                    if (IntersectsAnyPlane(an, ak, false, 1e-06))//在一个网格中检测到，则邻边计数加一
                    {
                        al++;
                        if (al > 1)//在一个网格中发现检测位于边上，则认为这个几何位于整个区域的边上
                        {
                            break;//停止后续检测
                        }
                    }
                }

                // Two or more probe hits mean there are regions on both sides, so the region lies
                // on a shared edge. Zero or one hit means it does not.
                if (al > 1) ac.Add(af); else ad.Add(af);//记录

            }

            // First holds the regions that are not on a shared edge and Second holds the edge
            // regions. Callers must read them in that order.
            return new PairHolder<List<Order>, List<Order>>() { First = ad, Second = ac };//返回非边、边界网格集
        }

        public static bool HasPositiveExtent(this Sample aa)
        {
            if (aa == null || aa.Details == null) 
                return false;

            return aa.Details.HasPositiveExtent();
        }

        public static ValuedSetting FindMatchingLevel(this List<Order> aa, ValuedSetting ab)
        {
            Polyline ac = FindPeakSolution(aa, 1e-06);//获取整个区域多边形
            if (ac == null)
                return null;

            List<Vector3D> ad = ac.AsPointList();
            bool ae = true;
            // Every vertex height must lie strictly within 1e-06 of the level. One vertex outside
            // that band rejects the level.
            foreach (Vector3D aj in ad)
                ae &= aj.Z > ab.Amount - 1e-06 && aj.Z < ab.Amount + 1e-06;

            if (!ae)//判断多段线上所有点的高程跟当前标高一致
            {
                return null;
            }

            return ab;
        }

        public static NodeSet ToGeometry(this Order aa)
        {
            if (aa == null)
            {
                Logger.Error("将网格转化为几何体失败：网格数据异常");
                return null;
            }

            if (aa.Contact == null || aa.Contact.ConvertKQToDouble() < 1e-06)
            {
                Logger.Error("将网格转化为几何体失败：边界线为空或终止线缺失");
                return null;
            }


            NodeSet ab = aa.Contact.ToCurveFromKQ();//提取边界
            if (aa.Shipments != null && aa.Shipments.Count != 0)//若存在开洞则循环进行挖空
            {
                List<NodeSet> ah = new List<NodeSet>() { ab };
                // Slot 0 is the base boundary's weight. Each opening then adds its own weight and
                // subtracts it from slot 0. For example, a base weight of 100 with openings of 20
                // and 30 gives the weights [50, 20, 30].
                List<double> ai = new List<double>() { ComputeWeight(aa) };//此处用来用来记录被洞使用掉的底
                foreach (Shipment ak in aa.Shipments)
                {
                    ah.Add(ak.ToGeometry());//增加开洞

                    double al = ComputeLength(ak);
                    ai.Add(al);//增加开洞对应高度
                    ai[0] -= al;//在基础单元中去除开洞占去的高度
                }
                // The geometry list and the weight list are built in step, so index i of one pairs
                // with index i of the other.
                return PortfolioAggregator.WeightedAverage(ah, ai, null);
            }
            else
            {
                return ab;//未检测到洞
            }
        }

        public static bool IsOutsideGroups(this Order aa, List<Order> ab, double ac = 1e-06)
        {
            if (aa == null)
            {
                Logger.Error("验证点是否在整体区域内失败：输入对象EM网格为空");
                return false;
            }

            return GetOutline(aa).IsOutsideGroups(ab, ac);
        }

        public static ValuedSetting FindMatchingLevel(this List<Order> aa, List<ValuedSetting> ab)
        {
            // Levels are tried in list order and the first level that fits is returned.
            foreach (ValuedSetting ad in ab)
            {
                ValuedSetting ae = aa.FindMatchingLevel(ad);
                if (ae != null) return ae;
            }

            return null;
        }
}
}
