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

        public static PairHolder<List<Order>, List<Order>> SplitByDuplicateCrossing(this List<Order> aa)
        {
            List<List<Order>> ab = GroupByLabel(aa);//分离出单独的网格多边形

            List<Order> ac = new List<Order>();//邻边集合
            List<Order> ad = new List<Order>();//不相邻集合

            foreach (Order af in aa)
            {
                Contour ag = (Contour)ToPolyline(af);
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
}
}
