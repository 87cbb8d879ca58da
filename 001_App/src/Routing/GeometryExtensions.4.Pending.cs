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
