// Members of GeometryExtensions.4.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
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
		/// 判断一条线与多条线的端点是否有相交
		/// </summary>
		/// <param name="ba"></param>
		/// <param name="bb"></param>
		/// <param name="bc">0端点，1全部</param>
		/// <returns></returns>
		public static bool HasMatchingVertex(this ElementNode ba , Network2 bb , SharedKindJ bc )
		{
			for (int i = 0; i < bb.SelectedEdges.Count; i++)
			{
				// The node's main bounds are tested first; the alternate bounds below get their
				// own independent test for the same edge.
				if (GeometryExtensions3.Intersects(ba.Style.Bounds, bb.HighlightedNodes[i], 1e-6) )
				{
					// Kind0 accepts a bounds overlap alone; other kinds require the segments
					// themselves to meet.
					if(bc == SharedKindJ.Kind0) return true ;
					if (IsTerminal(bb ) ) 
					{
						if (IntersectsAtTerminal(bb.SelectedEdges[i],ba.Style.Segment, bb, 1e-6) ) 
						{
							return true;
						}
					} 
					else
					{
						if (Touches(bb.SelectedEdges[i],ba.Style.Segment, bb, 1e-6) ) 
						{
							return true;
						}
					}
				}
				if (ba.Style.AltBounds != null && GeometryExtensions3.Intersects(ba.Style.AltBounds, bb.HighlightedNodes[i], 1e-6) )
				{
					if(bc == SharedKindJ.Kind0) return true ;
					if (IsTerminal(bb ) ) 
					{
						if (IntersectsAtTerminal(bb.SelectedEdges[i],ba.Style.AltSegment, bb, 1e-6) ) 
						{
							return true;
						}
					} 
					else
					{
						if (Touches(bb.SelectedEdges[i],ba.Style.AltSegment, bb, 1e-6) ) 
						{
							return true;
						}
					}
				}
			}

			return false ;
		}




		public static bool IntersectsOutline(this ElementNode ba , ShapeGroup bb)
		{
            var closure = new PlaneMatchClosure { Target = ba, Source = bb };

            var connections = closure.Source.Connections;

            var segments = new List<LineSegment> { closure.Target.Style.Segment };
            var alt = closure.Target.Style.AltSegment ;
            if (alt != null) segments.Add(alt);

            //先检查是否距离太远
            if (!GeometryExtensions3.Intersects(ToClosedPolyline(segments), closure.Source.Target, 1e-6)) return false;


            // Containment of either side in the other counts as a match before any crossing test.
            if (connections.Any(closure.MatchesTarget)  || segments.Any(closure.AnyMatchesSource)  )
            {
                return true ;
            }


            //就算不在内部，也可能相交
            foreach (var oa in segments)
            {
                foreach (var ob in connections)
                {
                    if (oa==null || ob == null) continue ;
                    if (Intersects(oa, ob, 1e-6)) return true  ;
                }
            }

            return false;
        }

		public static bool SharesOutlineEdge(this ShapeGroup ba , ShapeGroup bb)
		{
            var closure = new RegionContext { First = ba, Second = bb };

            var first = closure.First.Connections ;
			var second = closure.Second.Connections ;


			//先检查是否距离太远
			if (!GeometryExtensions3.Intersects(closure.First.Target, closure.Second.Target, 1e-6)) return false;



			if (second.Any(closure.MatchesFirst)  || 
				first.Any(closure.AnyMatchesSecond)  )
			{
				return true ;
			}


			//就算不在内部，也可能相交
			foreach (var oa in  first)
			{
				foreach (var ob in second)
				{
					if (oa==null || ob == null) continue ;
					if (Intersects(oa, ob, 1e-6)) return true  ;
				}
			}

            return false;

		}






        /// <summary>
        /// 位于A线段的两侧（垂直方向），墙类型判断
        /// </summary>
        /// <param name="bb"></param>
        /// <param name="ba"></param>
        /// <returns></returns>
        public static int ClassifyRelation(this ElementNode ba , Network2 bb , double bc , Viewport2 bd , bool be ) 
        {
            var kind = bd.Source.Kind;

           
            if (be == true ) 
            {
			    for (int i = 0; i < bb.SelectedNodes.Count; i++)
			    {
				    if (GeometryExtensions3.Intersects(bb.SelectedNodes[i], ba.Style.Box, 1e-6) )
				    {
					    // Returns 3 on a bounds overlap when the kind is Kind0 or Kind1 or the
					    // node is standalone; otherwise the geometry must touch.
					    if ( kind == SharedKindJ.Kind0 ||  kind == SharedKindJ.Kind1 || IsStandalone(ba) == true ) return 3;
					    var a = bb.RemovedEdges[i] ;
					    var b = ba.Style.Outline;
					    if( Touches(b, a, null)) return 3;
					    if ( kind == SharedKindJ.Kind3 && Touches(a, b, null)) return 3;
				    }
			    }

                // Without a curved owner, or when the owner's curve has only two corners, the
                // conflict check is skipped and 0 is returned.
                if (!(ba.Owner is Diagram.Model.Curve2 qq) || qq.Curvature.Corners.Count == 2 ) return 0;
            }

            // 2 means a conflict; 0 means no relation was found.
            if (HasConflict(ba,bb,kind) ) return 2;
			return 0; 
		}
}
}
