// Members of GeometryExtensions.3.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using App.Attachments;
using App.Geometry;
using App.Contracts3;
using Configuration2;
using Diagnostics;
using Diagram.Model;
using Geometry;
using Slicing;
using Model.Switches;
using Resources;
using Curve2 = Geometry.Curve2;

namespace Routing
{
    public static partial class GeometryExtensions
    {

        #region IEnentity Extenssion Methods

        #region Outline

        #endregion

        #region 絞線離奇點 = 近似直線

        #endregion

        #region GrainDir

        #endregion
        #endregion
        #endregion
        #region Check closed Polygon(EdgeLoop) contain a Point as true
        #endregion
        #region Check 2個分區的Asm模數是否一致
        #region Same
        #endregion
        #region Check
        #region Segment of Line intersect a closed Polygon(EdgeLoop) as true

        public static double ComputeOverlapScore(this ElementNode node, Network2 t, Viewport2 asc, bool bd, List<Network2> asm, double WidthTol = 0.003)
        {
            var isWeb = ReferenceEquals(node.Owner.Primary, t);
            if (GeometryExtensions3.Intersects(t.Source, node.Style.Bounds, WidthTol))
            {
                var hk = ClassifyRelation(node, t, WidthTol, asc, isWeb);
                if (hk > 0)
                {
                    // A positive relation score is multiplied by 4 for enabled or locked networks
                    // and by 2 otherwise. For example, 3 becomes 12 or 6.
                    if (t.IsEnabled || t.IsLocked)
                        hk *= 4;
                    else
                        hk *= 2;

                    return hk;

                }
            }
            return 0;
        }
}
}
