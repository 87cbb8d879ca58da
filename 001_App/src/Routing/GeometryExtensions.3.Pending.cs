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

        public static PairHolder<List<double>, List<double>> ComputeSampledCoordinates(this PathSegment segment, Table table, Viewport2 viewport)
        {
            #region Outline that covers by ASM

            PairHolder<List<double>, List<double>> aTmp = null;
            // A null result means there is nothing to sample. Callers must handle null as well as
            // empty lists.
            if (segment?.Markers == null)
                return aTmp;

            // The Kind1 range is preferred. Otherwise the block's first range is used, and with no
            // range at all null is returned.
            RangeSettings range = FindRange(segment.Block, SharedKindP.Kind1);
            if (range == null)
                range = segment.Block.Ranges.FirstOrDefault();
            if (range == null)
                return aTmp;
            #endregion

            var listRep = new List<BoundingBox>();
            // A visible table samples only the brush source box. Otherwise each marker outline is
            // cut by every table cell, and each piece contributes its bounds.
            if (table.IsVisible == true)
            {
                listRep.Add(segment.Brush.Source);
            }
            else
            {


                foreach (var group in segment.Markers)
                {

                    var rv = group.Parent as Polyline;//Outline
                    // One outline with no computable normal makes the whole call return null, even
                    // after earlier markers were processed.
                    if (HasNoValidTrace(rv)) return null;

                    var sel = table.Cells
                        .SelectMany(m => rv.IntersectWith(m, 1e-06))//交集
                        .ToList();

                    // The pieces are added largest area first, so the boxes near the front of the
                    // list belong to the biggest overlaps.
                    sel.OrderByDescending(n => n.GetArea()).ToList().ForEach(m => listRep.Add(m.GetBounds()));
                }
            }


            var dist_Asm_top = new List<double>();
            var dist_Asm_lef = new List<double>();

            foreach (var rec in listRep)
            {
                var pts = GeometryExtensions3.CenterOfBox(rec);

                var top = ToLocalCoordinates(rec.Min, table);
                var fmat = ToLocalCoordinates(rec.Max, table);
                var recH = ToLocalCoordinates(pts, table);

                #region Sort by Asm module

                var zh = viewport.Source.Sampling;

                var row = zh.Divisions;
                var col = zh.MaxSegments;

                var l_u = range.MinValue;
                var l_v = range.MaxValue;

                //相對平面座標，Distance against origin (0,0,0)
                var nmls = recH.Item1;
                var nmlf = top.Item1;
                var nmle = fmat.Item1;

                // The step starts at the range length divided by the division count. It doubles
                // until the sequence fits the segment limit, so each doubling roughly halves the
                // count. For example, 40 values against a limit of 12 go to about 20 and then
                // about 10.
                var du = l_u / row;
                var mls = SymmetricSequence(nmls, nmlf, nmle, du);
                //repeat re-assign the values of du
                while (mls.Count > col)
                {
                    du *= 2;
                    mls = SymmetricSequence(nmls, nmlf, nmle, du);
                }


                //相對平面座標，Distance against origin (0,0,0)
                var nmvs = recH.Item2;
                var nmvf = top.Item2;
                var nmve = fmat.Item2;
                var dv = l_v / row;
                var mvs = SymmetricSequence(nmvs, nmvf, nmve, dv);
                while (mvs.Count > col)
                {
                    dv *= 2;
                    mvs = SymmetricSequence(nmvs, nmvf, nmve, dv);
                }

                #endregion

                // The values from every box are appended into one list per direction, without
                // sorting or removing duplicates.
                dist_Asm_top.AddRange(mls);
                dist_Asm_lef.AddRange(mvs);
            }

            return new PairHolder<List<double>, List<double>>()
            {
                First = dist_Asm_top,
                Second = dist_Asm_lef
            };

        }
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
