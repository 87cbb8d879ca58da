/*
 * Polygon and segment tests and polygon boolean operations for routing, working on Polyline
 * outlines, diagram nodes and shape groups. Most polygon methods project both outlines onto the
 * plane chosen by a SharedKindI value, scale them to integer points (mostly by 1e6) and hand them
 * to PointLocator or BooleanOperator, then turn any result cycles back into Polyline objects. When
 * the SharedKindI value is Kind0 they call the App.Geometry or GeometryExtensions3 routines
 * instead of projecting. Methods ending in Default read that value from SharedState.Instance, and
 * the Topology variants and GetDividingSegments also look up hole polylines for an outline in
 * Network2.EdgeGroups.
 */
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


        /// <summary>
        /// Turns X and Y into integer grid coordinates by rounding each after scaling; Z is
        /// dropped. With scale 1e6, X = 1.2345678 becomes 1234568.
        /// </summary>
        public static IntPoint ToScaledPoint(this Vector3D ba , double scale)
        {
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
			// The curve's own end points are added so that the pieces before the first and after
			// the last crossing also become candidate segments.
			points.Add(bb.GetValue());
			points.Add(bb.EndPoint());


			// 排序
			points = points.CollapseClusters(bf);
			// Near-duplicate points are merged within bf first, so no zero-length piece is formed
			// between two copies of one crossing, and sorting along the dominant axis puts the
			// points in order along the curve.
			points = points.SortByDominantAxis(bf);

			// 根据分段点生成线段
			List<LineSegment> lls = new List<LineSegment>();
			// Each neighbouring pair of sorted points bounds one candidate piece; n points give n
			// - 1 pieces.
			for (int i = 0; i < points.Count - 1; i++)
			{
				var a = points[i];
				var b = points[i + 1];
				// A piece lies wholly on one side of the boundary because all crossings are split
				// points, so testing its midpoint decides the whole piece.
				var m = (a + b) / 2;



				// 检测是否可用
				Polyline r = ba;
                List<Vector3D> mp = new List<Vector3D> { m };
                if (r.InvokeIsWithinRegion(mp , be, bf))
				{
					// Inside pieces shorter than bd are dropped; with bd = 1e-6 a piece of length
					// 5e-7 is not returned.
					if (GeometryExtensions3.Distance(a, b) >= bd)
					{
						lls.Add(new LineSegment { First = a, Second = b });
					}
				}
			}

            // When the network lists holes for this outline, the parts of each kept piece that
            // fall inside a hole are removed.
            if (bc != null && bc.EdgeGroups.TryGetValue(ba, out var holes)  )
            {
                var jds = new List<LineSegment>();

                foreach(var o in  lls)
                {
                    foreach ( var rv in holes)
                    {
                        // The null network stops the recursion at one level, so holes of holes are
                        // not looked up.
                        var y = rv.GetDividingSegments(o, null, bd);
                        jds.AddRange(y);
                    }
                }
                // Pieces found inside holes are subtracted from the kept pieces at a fixed 1e-6
                // tolerance.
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
			// Null outlines or ones with fewer than three corners give false rather than an error.
			if (outLoop != null && outLoop.Corners.Count>=3 && inLoop!=null && inLoop.Corners.Count>=3 )
			{
				// Both outlines use the same 1/be scale, so be = 1e-6 puts them on a grid of
				// millionths.
				double scale = 1 / be;
				Cycle cx = outLoop.ToProjectedFaces(bc, scale);

				List<IntPoint> pp = inLoop.ToProjectedList(bc, scale);
				foreach (var item in pp)
				{
					var t = PointLocator.PointInPolygon(item, cx);
					// Only a point located outside fails the test, so inner corners lying on the
					// outer boundary still count as inside.
					if (t == SwitchFlags.Outside) return false;
				}

				return true;
			}
			return false ;
		}


		public static bool OverlapsRegion(this ElementNode ba , ElementNode bb , SharedKindJ bc)
		{
			// A node with no Extent never overlaps anything.
			if (ba.Style.Extent != null)
			{
				if (GeometryExtensions3.Intersects(ba.Style.Extent, bb.Style.Cursor, 1e-6)  )
				{
					// For Kind0 and Kind1 the extent test is enough; other kinds also need bb's
					// Root outline to cross ba's Edge or Connector.
					if (bc==SharedKindJ.Kind0 || bc==SharedKindJ.Kind1)	return true  ;
					var first = ba.Style.Edge;
					var second = ba.Style.Connector;
					var outline = bb.Style.Root;
					// Edge and Connector may be null; a missing one simply cannot intersect.
					bool b = first!=null && Intersects(outline, first,  1e-6) ;
					bool c = second!=null && Intersects(outline, second,  1e-6) ;
					if (b||c) return true  ;
				}
			} 
			return false  ;
		}


		public static bool SharesEdge(this ElementNode ba , ElementNode bb)
		{
            // Each node contributes up to two segments, giving at most four pairs to test; null
            // slots are skipped inside the loop.
            var first = new List<LineSegment> { ba.Style.Edge, ba.Style.Connector  };
			var second = new List<LineSegment> { bb.Style.Edge, bb.Style.Connector  };

            foreach (var o in first)
            {
                foreach (var o3 in second)
                {
                    if (o == null || o3 == null) continue;
                    if (Intersects(o, o3, 1e-6)) return true  ;
                }
            }

            return false;
        }

    




		public static bool IsInsideRing(this Polyline ba , List<Vector3D> bb , SharedKindI bc , bool bd = true , double be = 1e-6) 
		{
            // Null or degenerate input, or an empty point list, gives false.
            if (ba != null && bb != null && ba.Corners.Count >= 3 && bb.Count>0 )
			{
				// Kind0 skips projection and ignores bd and be, always allowing boundary points
				// and using a 1e-6 tolerance.
				if (bc == SharedKindI.Kind0 )  return GeometryExtensions3.IsWithinRegion(ba, bb, true, 1e-6);

                double scale = 1 / be;
				// The ring and the test points are both scaled by 1/be, so they sit on the same
				// integer grid for any tolerance.
				Cycle cx = ba.ToProjectedFaces(bc, scale);
				foreach (var o in bb)
				{
					// Points are projected with a fixed 1e6 before being scaled by 1/be for the
					// grid.
					var tt2 = o.ProjectToPlane(bc, 1e6) ;
					IntPoint f = tt2.ToScaledPoint(scale) ;

					var t = PointLocator.PointInPolygon(f, cx);
					if (t == SwitchFlags.Outside) return false ;
					// With bd false a point on the ring's edge counts as outside, so only strictly
					// interior points pass.
					if (bd==false && t == SwitchFlags.OnEdge) return false ;
				}
				return true;
			}
			return false ;
		}



		/// <summary>
		/// 两个多边形经过布尔相交运算后是否有结果
		/// </summary>
		/// <param name="ba"></param>
		/// <param name="bb"></param>
		/// <param name="bc"></param>
		/// <returns></returns>
		public static bool IntersectsPolygon(this Polyline ba , Polyline bb, SharedKindI bc )
		{
            // Null or degenerate outlines return false without running the boolean operation.
            if (ba != null && bb != null && ba.Corners.Count >= 3 && bb.Corners.Count >= 3)
			{
				// Both outlines are fixed to a 1e6 scale here, unlike the tolerance-based scale of
				// IsInsidePolygon.
				Cycle subject = ba.ToProjectedFaces(bc, 1e6) ;
				Cycle clip = bb.ToProjectedFaces(bc, 1e6) ;

				// 布尔相交
				BooleanOperator clipper = new BooleanOperator();

				clipper.AddSubject(subject);
				clipper.AddClip(clip);

				PathList results = new PathList();
				// Any non-empty intersection counts, even a very small one that survives the
				// integer rounding.
				clipper.Execute(SwitchMode.Intersection, SwitchPhase.NonZero , results);

				// The result is true when the intersection yields at least one cycle.
				return results.Count > 0;
			}
			return false ;
		}

        /// <summary>
        /// 两个多边形相交，判断是否区域重叠
        /// </summary>
        /// <param name="ba"></param>
        /// <param name="bb"></param>
        /// <param name="bc"></param>
        /// <returns></returns>
        public static bool OverlapsPolygon(this Polyline ba, Polyline bb, SharedKindI bc)
        {
            // Same projection, scale and intersection test as IntersectsPolygon; the two methods
            // give the same answer for the same input.
            if (ba != null && bb != null && ba.Corners.Count >= 3 && bb.Corners.Count >= 3)
            {
                Cycle subject = ba.ToProjectedFaces(bc, 1e6);
                Cycle clip = bb.ToProjectedFaces(bc, 1e6);

                // 布尔相交
                BooleanOperator clipper = new BooleanOperator();

                clipper.AddSubject(subject);
                clipper.AddClip(clip);

                PathList results = new PathList();
                clipper.Execute(SwitchMode.Intersection, SwitchPhase.NonZero, results);

                return results.Count > 0;
            }
            return false;
        }


		public static bool IsInsidePolygonTopology(this Polyline outLoop, Polyline inLoop, SharedKindI bc ,Network2 bd , double be = 1e-6)
		{
			// Kind0 delegates entirely, ignoring the hole network and be.
			if (bc == SharedKindI.Kind0 )  return GeometryExtensions3.InvokeIsWithinRegion(outLoop, inLoop, true, 1e-6);

			// The inner outline must first lie within the outer boundary; holes are checked only
			// after this passes.
			var t = outLoop.IsInsidePolygon(inLoop, bc , be) ;
			if(t == false) return false ;

			if (bd != null && bd.EdgeGroups.TryGetValue(outLoop, out List<Polyline> holes) )
			{
				// Lying within a hole rules the inner outline out, while one that only partly
				// overlaps a hole still passes.
				if (holes.Any(  o => o.IsInsidePolygon(inLoop, bc , be ) ) ) return false ;
			}


			return true;
		}

		public static bool IntersectsPolygonTopology(this Polyline ba , Polyline bb, SharedKindI bc , Network2 bd)
		{
			// Touching the outer outline is enough; the hole test runs only when it fails.
			if (ba.IntersectsPolygon(bb,bc) ) return true ;

			// A hole that meets bb also counts as an intersection of the outline with bb.
			if (bd != null && bd.EdgeGroups.TryGetValue(ba, out List<Polyline> holes) )
			{
				if (holes.Any( o => o.IntersectsPolygon(bb,bc )) ) return true ;
			}
			return false;
		}


        public static bool OverlapsPolygonTopology(this Polyline ba, Polyline bb, SharedKindI bc, Network2 bd)
        {
            // The outer outline is tried first, then each hole of ba listed in the network.
            bool f86 = ba.OverlapsPolygon(bb, bc);
            if (f86) return true;

            if (bd != null && bd.EdgeGroups.TryGetValue(ba, out List<Polyline> holes))
            {
                if (holes.Any(o => o.OverlapsPolygon(bb, bc))) return true;
            }
            return false;
        }

        public static bool IsInsideRingDefault(this Polyline ba, List<Vector3D> bb, bool bc = true, double bd = 1e-6)
        {
            // The projection comes from the shared application state, so results depend on the
            // currently loaded root's alignment.
            var projection = SharedState.Instance.Root.Root.Alignment;
            return ba.IsInsideRing(bb, projection, bc, bd);
        }

        public static List<Polyline> SplitByPolygonsDefault(this Polyline ba, List<Polyline> bb)
        {
            SharedKindI bc = SharedState.Instance.Root.Root.Alignment;
            List<Polyline> rvs;
            // Kind0 uses the App.Geometry difference; other values project and use BooleanOperator
            // through SplitByPolygons.
            if (bc != SharedKindI.Kind0)
            {
                rvs = ba.SplitByPolygons(bb, bc);
            }
            else
            {
                // The LogWhenFiltered handler is subscribed only for the duration of the
                // Difference call and removed right after it.
                Logger.Subscribe(RoutingExtensions.LogWhenFiltered);
                rvs = App.Geometry.GeometryExtensions.Difference(ba, bb, 1e-6);
                Logger.Unsubscribe(RoutingExtensions.LogWhenFiltered);
            }
            return rvs;
        }

		public static List<Polyline> ClipPolygonsDefault(this Polyline ba, Polyline bb)
		{
            SharedKindI bc = SharedState.Instance.Root.Root.Alignment;

            List<Polyline> rvs;
            // Same split as SplitByPolygonsDefault, but for intersection through ClipPolygons or
            // the App.Geometry Intersection.
            if (bc != SharedKindI.Kind0)
            {
                rvs = ba.ClipPolygons(bb, bc);
            }
            else
            {
                Logger.Subscribe(RoutingExtensions.LogWhenFiltered);
                rvs = App.Geometry.GeometryExtensions.Intersection(ba, bb, 1e-6, 1e-6);
                Logger.Unsubscribe(RoutingExtensions.LogWhenFiltered);
            }
            return rvs;
		}

		/// <summary>
		/// 合并多边形
		/// </summary>
		/// <param name="ba"></param>
		/// <returns></returns>
		public static List<Polyline> UnionAllDefault(this List<Polyline> ba )
		{
			var merged = new List<Polyline>();
			SharedKindI bc = SharedState.Instance.Root.Root.Alignment;
			// Under Kind0 regions are built by MergePolygons and copied into a new list; otherwise
			// UnionAll does a projected union.
			if (bc == SharedKindI.Kind0)  
			{
				merged.AddRange(ba.MergePolygons()) ;
                return merged;
            }

            return ba.UnionAll(bc);
		}

		public static List<Polyline> MergePolygons(this List<Polyline> ba )
		{
			// LogWhenMatched is subscribed only while BuildRegions runs.
			Logger.Subscribe(RoutingExtensions.LogWhenMatched); 
		    List<Polyline> rvs = App.Geometry.GeometryExtensions.BuildRegions(ba, 1e-6)  ;
			Logger.Unsubscribe(RoutingExtensions.LogWhenMatched); 

            return rvs ;
		}

        public static List<Polyline> SplitByPolygons(this Polyline ba, List<Polyline> bb, SharedKindI bc  )
		{
			// 预处理
			if (!(ba != null && bb != null)) return null ;
			// Null or degenerate input returns null, while an empty clip list returns the outline
			// itself unchanged.
			if (ba.Corners.Count < 3) return null  ;
			if (bb.Count == 0) return new List<Polyline> { ba } ;

			// The first corner's coordinate for bc is kept and passed to ToPathFromSegments when
			// rebuilding each result.
			var be = ba.Corners[0].GetCoordinate(bc) ;
			Cycle K = ba.ToProjectedFaces(bc, 1e6) ;

			PathList nb = new PathList();
			foreach (var c2 in bb)
			{
				// Null or degenerate clip outlines are skipped instead of failing the whole
				// operation.
				if (c2 == null) continue;
				if (c2.Corners.Count < 3) continue ;
				Cycle bf0 = c2.ToProjectedFaces(bc, 1e6) ;
				nb.Add(bf0);
			}

			// When every clip was skipped, the same single-item result as an empty clip list is
			// returned.
			if (nb.Count == 0) return new List<Polyline> { ba } ;


			// 布尔减法
			BooleanOperator clipper = new BooleanOperator();

			clipper.AddSubject(K);
			clipper.AddClip(nb);
			
			
			PathList results = new PathList();
			// All clip cycles are taken from the subject in one difference, so overlapping clips
			// are removed together.
			clipper.Execute(SwitchMode.Difference, SwitchPhase.NonZero , results);
			// A fully covered outline gives an empty list, not null, which callers can tell apart
			// from invalid input.
			if (results.Count == 0) return new List<Polyline>();

			// 结果转换
			List<Polyline> rvs = new List<Polyline>();
			foreach (Cycle item in results)
			{
				rvs.Add(item.ToPathFromSegments(bc, be, 1e6));
			}
			return rvs;
		}

		/// <summary>
		/// 两个多边形布尔相交运算
		/// </summary>
		/// <param name="ba"></param>
		/// <param name="bb"></param>
		/// <param name="bc"></param>
		/// <returns></returns>
		public static List<Polyline> ClipPolygons(this Polyline ba, Polyline bb, SharedKindI bc ) 
		{
            // Unlike SplitByPolygons, bad input and an empty intersection both give null here.
            if (ba == null || bb == null) return null;
            if (ba.Corners.Count < 3) return null;
            if (bb.Corners.Count < 3) return null;

			// This coordinate of ba's first corner is passed to ToPathFromList for every result
			// cycle.
			var be = ba.Corners[0].GetCoordinate(bc) ;

			Cycle subject = ba.ToProjectedFaces(bc, 1e6) ;
			Cycle clip = bb.ToProjectedFaces(bc, 1e6) ;

			// 布尔相交
			BooleanOperator clipper = new BooleanOperator();

			clipper.AddSubject(subject);
			clipper.AddClip(clip);

			PathList results = new PathList();
			clipper.Execute(SwitchMode.Intersection, SwitchPhase.NonZero , results);

			if (results.Count == 0) return null;

            // 结果转换
            List<Polyline> rvs = new List<Polyline>();
			// Each result cycle is read as a list of integer points and converted back with the
			// 1e6 scale.
			foreach (List<IntPoint> item in results)
			{
				rvs.Add(item.ToPathFromList(bc, be, 1e6));
			}
            return rvs;
		}

		public static List<Polyline> UnionAll(this List<Polyline> ba, SharedKindI bc )
		{
			// Null or empty input gives an empty list.
			if (ba == null || ba.Count == 0) return new List<Polyline>() ;
			// A single outline is returned as the same list instance, without a union or copy.
			if (ba.Count == 1) return ba  ;
			if (bc == SharedKindI.Kind0) return ba.MergePolygons();

			// The first entry is read before the null filter below, so it must be non-null and
			// have at least one corner.
			var be = ba[0].Corners[0].GetCoordinate(bc) ;
			PathList nb = new PathList();
			foreach (var c2 in ba)
			{
				// Null or degenerate outlines are left out of the union.
				if (c2 == null) continue;
				if (c2.Corners.Count < 3) continue ;
				Cycle bf0 = c2.ToProjectedFaces(bc, 1e6) ;
				nb.Add(bf0);
			}

			if (nb.Count == 0) return new List<Polyline>();


			// 布尔算法
			PathList results = new PathList();
						
			BooleanOperator clipper = new BooleanOperator();

			// All outlines go in as subjects with no clip, so the union merges overlapping ones
			// into shared cycles.
			clipper.AddSubject(nb);
			clipper.Execute(SwitchMode.Union, SwitchPhase.NonZero, results);

			// 结果转换
			List<Polyline> rvs = new List<Polyline>();
			foreach (Cycle item in results)
			{
				rvs.Add(item.ToPathFromSegments(bc, be, 1e6));
			}
			return rvs;
		}

        public static bool IsSameShape(this Polyline ba, Polyline bb, SharedKindI bc , bool _force = false, double tolerance = 1e-3)
		{
			// Nulls and differing corner counts reject the pair before any projection.
			if (ba == null || bb == null) return false ;
			if (ba.Corners.Count != bb.Corners.Count) return false;

			// Under Kind0 the comparison is by near-matching corner sets rather than projected
			// rounded points.
			if (bc == SharedKindI.Kind0) return ba.HasSameVertexSet(bb);
				

			var be = ba.Corners[0].GetCoordinate(bc) ;
			var bf = bb.Corners[0].GetCoordinate(bc) ;

			// The grid step is the tolerance: with 1e-3 the scale is 1000, so X values 1.0004 and
			// 1.0002 both round to 1000 and compare equal.
			var scale = 1 / tolerance;

			List<IntPoint> pset = ba.ToProjectedList(bc , scale);
			List<IntPoint> qset = bb.ToProjectedList(bc, scale);

			// Both projected point lists are compared with IsCyclicEqual.
			return pset.IsCyclicEqual(qset);
		}

        public static bool HasSameVertexSet(this Polyline ba, Polyline bb)
        {
            if (ba.Corners.Count != bb.Corners.Count) return false;

            // Repeated corners of ba collapse into one entry of the set, while the count check
            // above uses the raw corner lists.
            var pset = new DistinctSetContext { Edges = new HashSet<Vector3D>(ba.Corners) } ;

			// Every corner of bb must find a near match among ba's corners, through the context's
			// ContainsNearEdge.
			return bb.Corners.All(pset.ContainsNearEdge);
        }

        /// <summary>
        /// 判断两个多边形是否形状相同
        /// </summary>
        /// <param name="ba"></param>
        /// <param name="bb"></param>
        /// <returns></returns>
        public static bool IsSameShapeDefault(this Polyline ba, Polyline bb)
        {
            // The corner counts are compared before the shared state is read.
            if (ba.Corners.Count != bb.Corners.Count) return false;

            SharedKindI bc = SharedState.Instance.Root.Root.Alignment;
            // For non-Kind0 the fixed tolerance 1e-3 gives a rounding grid of thousandths.
            if (bc != SharedKindI.Kind0) return ba.IsSameShape(bb, bc, true, 1e-3);

            // Kind0 checks that each corner of bb has a near match among ba's corners through
            // NearVertexClosure.ContainsNear.
            var vertices = new NearVertexClosure { Vertices = new HashSet<Vector3D>(ba.Corners) };
            return bb.Corners.All(vertices.ContainsNear);
        }

		public static bool SharesOutlineEdge(this ShapeGroup ba , ShapeGroup bb)
		{
            // The closure holds both groups so its match methods can be passed straight to Any.
            var closure = new RegionContext { First = ba, Second = bb };

            var first = closure.First.Connections ;
			var second = closure.Second.Connections ;


			//先检查是否距离太远
			if (!GeometryExtensions3.Intersects(closure.First.Target, closure.Second.Target, 1e-6)) return false;



			// A connection of one group matching the other group counts as shared before any
			// pairwise crossing test.
			if (second.Any(closure.MatchesFirst)  || 
				first.Any(closure.AnyMatchesSecond)  )
			{
				return true ;
			}


			//就算不在内部，也可能相交
			foreach (var oa in  first)
			{
				// Every connection pair is tested for crossing; null entries are skipped.
				foreach (var ob in second)
				{
					if (oa==null || ob == null) continue ;
					if (Intersects(oa, ob, 1e-6)) return true  ;
				}
			}

            return false;

		}

		public static bool IntersectsOutline(this ElementNode ba , ShapeGroup bb)
		{
            // The closure gives the match methods below access to both the node and the group.
            var closure = new PlaneMatchClosure { Target = ba, Source = bb };

            var connections = closure.Source.Connections;

            // Edge is always added and may be null; Connector is added only when present, and
            // nulls are skipped in the pairwise loop.
            var segments = new List<LineSegment> { closure.Target.Style.Edge };
            var alt = closure.Target.Style.Connector ;
            if (alt != null) segments.Add(alt);

            //先检查是否距离太远
            if (!GeometryExtensions3.Intersects(ToClosedPolyline(segments), closure.Source.Target, 1e-6)) return false;


            // Either direction of match is enough: a group connection matching the node, or a node
            // segment matching the group.
            if (connections.Any(closure.MatchesTarget)  || segments.Any(closure.AnyMatchesSource)  )
            {
                return true ;
            }


            //就算不在内部，也可能相交
            foreach (var oa in segments)
            {
                // Last, each node segment is tested against each group connection for a crossing.
                foreach (var ob in connections)
                {
                    if (oa==null || ob == null) continue ;
                    if (Intersects(oa, ob, 1e-6)) return true  ;
                }
            }

            return false;
        }

		/// <summary>
		/// 判断一条线与多条线的端点是否有相交
		/// </summary>
		/// <param name="ba"></param>
		/// <param name="bb"></param>
		/// <param name="bc">0端点，1全部</param>
		/// <returns></returns>
		public static bool HasMatchingVertex(this ElementNode ba , Network2 bb , SharedKindJ bc )
		{
			// SelectedEdges and HighlightedNodes are indexed together, so HighlightedNodes needs
			// at least as many entries as SelectedEdges.
			for (int i = 0; i < bb.SelectedEdges.Count; i++)
			{
				// The node's Cursor is paired with its Edge, and the Marker test below is paired
				// with its Connector.
				if (GeometryExtensions3.Intersects(ba.Style.Cursor, bb.HighlightedNodes[i], 1e-6) )
				{
					// Kind0 accepts a touch of the highlighted node; other kinds also check the
					// matching edge.
					if(bc == SharedKindJ.Kind0) return true ;
					// Whether the network is terminal picks IntersectsAtTerminal over Overlaps for
					// the segment check.
					if (IsTerminal(bb ) ) 
					{
						if (IntersectsAtTerminal(bb.SelectedEdges[i],ba.Style.Edge, bb, 1e-6) ) 
						{
							return true;
						}
					} 
					else
					{
						if (Overlaps(bb.SelectedEdges[i],ba.Style.Edge, bb, 1e-6) ) 
						{
							return true;
						}
					}
				}
				// A node without a Marker skips this second test.
				if (ba.Style.Marker != null && GeometryExtensions3.Intersects(ba.Style.Marker, bb.HighlightedNodes[i], 1e-6) )
				{
					if(bc == SharedKindJ.Kind0) return true ;
					if (IsTerminal(bb ) ) 
					{
						if (IntersectsAtTerminal(bb.SelectedEdges[i],ba.Style.Connector, bb, 1e-6) ) 
						{
							return true;
						}
					} 
					else
					{
						if (Overlaps(bb.SelectedEdges[i],ba.Style.Connector, bb, 1e-6) ) 
						{
							return true;
						}
					}
				}
			}

			return false ;
		}


        /// <summary>
        /// 位于A线段的两侧（垂直方向），墙类型判断
        /// </summary>
        /// <param name="bb"></param>
        /// <param name="ba"></param>
        /// <returns></returns>
        public static int ClassifyRelation(this ElementNode ba , Network2 bb , double bc , Viewport2 bd , bool be ) 
        {
            // The kind comes from the viewport's source mode, not from a parameter.
            var kind = bd.Source.Mode;

           
            // With be false the per-node checks are skipped and only the conflict test below
            // decides.
            if (be == true ) 
            {
			    for (int i = 0; i < bb.SelectedNodes.Count; i++)
			    {
				    // RemovedEdges is indexed with SelectedNodes, so it needs an entry for each
				    // selected node.
				    if (GeometryExtensions3.Intersects(bb.SelectedNodes[i], ba.Style.Cursor, 1e-6) )
				    {
					    // Kind0, Kind1 or a flagged node returns 3 as soon as a selected node
					    // touches the cursor.
					    if ( kind == SharedKindJ.Kind0 ||  kind == SharedKindJ.Kind1 || IsFlagged(ba) == true ) return 3;
					    var a = bb.RemovedEdges[i] ;
					    var b = ba.Style.Root;
					    if( Overlaps(b, a, null)) return 3;
					    // Kind3 tests overlap in both argument orders, other kinds only with ba's
					    // Root first.
					    if ( kind == SharedKindJ.Kind3 && Overlaps(a, b, null)) return 3;
				    }
			    }

                // After the node checks, a node whose owner is not a Diagram.Model.Curve2, or
                // whose curvature has exactly two corners, returns 0 without the conflict test.
                if (!(ba.Owner is Diagram.Model.Curve2 qq) || qq.Curvature.Corners.Count == 2 ) return 0;
            }

            // The result is 3, 2 or 0; a conflict gives 2 only when no earlier rule returned.
            if (HasConflict(ba,bb,kind) ) return 2;
			return 0; 
		}
	}
}
