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

        //True when no normal can be computed for the path
        public static bool HasNoValidTrace(this Polyline path)
        {
            // The listener is attached only while the normal is computed, so log records raised
            // during this check go to LogWhenFiltered.
            Logger.AddListener(new EventHandler<TimestampedRecord>(RoutingExtensions.LogWhenFiltered));
            var normal = GeometryExtensions3.PolygonNormal(path, 1e-06);
            Logger.RemoveListener(new EventHandler<TimestampedRecord>(RoutingExtensions.LogWhenFiltered));
            // A null normal counts as having no valid trace.
            return normal == null;
        }

        #endregion

        #endregion



        /// <summary>
        /// 繞線絞線的最外緣環線過濾
        /// </summary>
        public static List<Polyline> DistinctPaths(this IEnumerable<Polyline> Loops, bool useLar = false)
        {
            var cnt = Loops.Count();
            // With zero or one loop there is nothing to filter, so a copy is returned as it is.
            if (cnt < 2)
                return Loops.ToList();

            //投影到axis 展開方向
            var axis = SharedState.Instance.Root.Layout.Alignment;

            var outers = Loops.DistinctPathsByAxis(axis, useLar);

            return outers;
        }

        //將繞線包框數值轉成輪廓用數值
        public static Polyline ToPathFromSegments(this Cycle cycle, SharedKindI axis, double level, double scale = 1000000.0)
        {
            // This undoes ToProjectedFaces. Each point is scaled back from integers, the plane
            // coordinates are put back on their axes, and the level fills the dropped coordinate.
            // The loop is then closed again.
            var pts = cycle.Select(m => m.ToVector3D(scale).MovePointAlongAxis(axis, level)).ToList();
            var er = GeometryExtensions2.CloseLoop(new Polyline { Corners = pts }, 1e-06);
            return er;
        }

        public static Polyline ToPathFromList(this List<IntPoint> points, SharedKindI axis, double level, double scale = 1000000.0)
        {
            var pts = points.Select(m => m.ToVector3D(scale).MovePointAlongAxis(axis, level)).ToList();
            var er = GeometryExtensions2.CloseLoop(new Polyline { Corners = pts }, 1e-06);
            return er;
        }

        public static bool IsCoveredByWithRules(this Polyline outer, Polyline inner, Network2 network, double tol = 1E-06)
        {
            var axis = SharedState.Instance.Root.Layout.Alignment;
            // When a layout alignment is set, a planar containment test is used instead of the
            // segment-by-segment test.
            if (axis != default(SharedKindI))
                return IsInsidePolygon(outer, inner, axis, tol);
            return inner.ToPeriods().All(m => outer.ContainsSegmentWithRules(m, network, tol));
        }
        #endregion
        #region Check closed Polygon(EdgeLoop) contain a Point as true
        #endregion
        #region Check 2個分區的Asm模數是否一致
        #region Same
        #endregion
        #region Check
        #region Segment of Line intersect a closed Polygon(EdgeLoop) as true

        public static bool ContainsAllPoints(this Network2 network, List<Vector3D> points)
        {
            var with = new List<Vector3D>(points);
            foreach (var fk in network.SelectedEdges)
            {
                if (!with.Any())
                {
                    break;
                }


                List<Polyline> holes = null;
                // A loop with no entry in EdgeGroups has no holes.
                if (network != null)
                    network.EdgeGroups.TryGetValue(fk, out holes);

                // The loop runs backwards so that removing a point keeps the lower indices valid.
                // A point is settled by the first edge that holds it outside that edge's holes.
                for (int i = with.Count - 1; i >= 0; i--)
                {
                    //point to be checked
                    var init = new List<Vector3D> { with[i] };

                    if (IsInsideRingDefault(fk, init, true, 1e-06))
                    {
                        if (holes == null || !holes.ContainsAllPointsInPaths(init, true, 1e-06))
                            with.RemoveAt(i);
                    }
                }
            }
            // This is true only when every point was placed. An empty point list is always true.
            return with.Count == 0;
        }



        //檢查多段線是否在繞線夠內部
        public static bool ContainsAllPointsInPaths(this List<Polyline> loops, List<Vector3D> points, bool useBound = true, double tol = 1E-06)
        {
            var with = new List<Vector3D>(points);
            foreach (var fk in loops)
            {
                if (!with.Any())
                {
                    break;
                }



                for (int i = with.Count - 1; i >= 0; i--)
                {
                    //point to be checked
                    var init = new List<Vector3D> { with[i] };

                    if (IsInsideRingDefault(fk, init, useBound, tol))
                    {
                        with.RemoveAt(i);
                    }
                }
            }
            return with.Count == 0;
        }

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
