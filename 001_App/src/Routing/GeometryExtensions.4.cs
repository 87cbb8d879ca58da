using Diagram.Model;
using Geometry;
using Slicing;
using Model.Switches;
using App.Attachments;
using Configuration2;
using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Diagnostics;
using System.Collections.Concurrent;
using ShapeGroup = Diagram.Model.ShapeGroup;

namespace Routing
{
	public static partial class GeometryExtensions
	{


        public static IntPoint ToScaledPoint(this Vector3D ba , double scale)
        {
            // Coordinates are rounded to the nearest integer after scaling, e.g. X = 1.2345674
            // with scale 1e6 becomes 1234567; points closer than 1/scale collapse onto the same
            // grid point.
            return new IntPoint((long)Math.Round(ba.X * scale), (long)Math.Round(ba.Y * scale));
        }



        /// <summary>
        /// 按多边形边界把曲线分段，保留位于多边形内的线段
        /// </summary>
        /// <param name="bb"></param>
        /// <param name="bc"></param>
        /// <param name="bd"></param>
        /// <param name="be"></param>
        /// <param name="bf"></param>
        /// <returns></returns>
        public static List<LineSegment> GetDividingSegments(this Polyline ba, Geometry.Curve2 bb, Network2 bc  , double bd = 1e-6, bool be = true , double bf = 1e-6)
		{
			// 计算分段点位置
			var points = ba.IntersectPaths(bb, bf);
			// Both curve ends are added as split points so the first and last pieces reach the
			// curve's endpoints.
			points.Add(bb.GetValue());
			points.Add(bb.StartPoint());


			// 排序
			points = points.CollapseClusters(bf);
			points = points.SortByDominantAxis(bf);

			// 根据分段点生成线段
			List<LineSegment> lls = new List<LineSegment>();
			for (int i = 0; i < points.Count - 1; i++)
			{
				var a = points[i];
				var b = points[i + 1];
				var m = (a + b) / 2;



				// 检测是否可用
				Polyline r = ba;
                List<Vector3D> mp = new List<Vector3D> { m };
                // A piece is kept only if its midpoint lies in the region; be controls whether a
                // midpoint on the boundary counts.
                if (r.InvokeIsWithinRegion(mp , be, bf))
				{
					// Pieces shorter than bd are dropped even when inside.
					if (GeometryExtensions3.Distance(a, b) >= bd)
					{
						lls.Add(new LineSegment { First = a, Second = b });
					}
				}
			}

            if (bc != null && bc.EdgeGroups.TryGetValue(ba, out var lf7)  )
            {
                var jds = new List<LineSegment>();

                foreach(var o in  lls)
                {
                    foreach ( var rv in lf7)
                    {
                        // Pieces lying inside any grouped polygon are collected and then removed,
                        // so parts crossing those holes are excluded.
                        var y = rv.GetDividingSegments(o, null, bd);
                        jds.AddRange(y);
                    }
                }
                lls = lls.Difference(jds, 1e-6);
            }

            // 返回结果
            return lls;

		}





		/// <summary>
		/// 判断一个多边形的点是否都不在另一个多边形之外
		/// </summary>
		/// <param name="outLoop"></param>
		/// <param name="inLoop"></param>
		/// <returns></returns>
		public static bool IsInsidePolygon(this Polyline outLoop , Polyline inLoop , SharedKindI bc, double be = 1e-6) 
		{
			if (outLoop != null && outLoop.Corners.Count>=3 && inLoop!=null && inLoop.Corners.Count>=3 )
			{
				double scale = 1 / be;
				Cycle cx = outLoop.ToProjectedFaces(bc, scale);

				List<IntPoint> pp = inLoop.ToProjectedList(bc, scale);
				foreach (var item in pp)
				{
					var t = PointLocator.Locate(item, cx);
					// Points on the boundary are accepted; only a point strictly outside fails the
					// test.
					if (t == SwitchFlags.Outside) return false;
				}

				return true;
			}
			return false ;
		}
	}
}
