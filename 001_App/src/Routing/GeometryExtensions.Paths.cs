/*
 * Extension methods for routing geometry: they flatten 3D path corners onto a plane picked by a
 * SharedKindI axis, scale them to integer points and lift them back, test whether loops contain
 * segments, points or other loops, and compare element nodes by their style geometry. Corners go
 * out through ProjectToPlane then ToScaledPoint, and come back through ToVector3D then
 * MovePointAlongAxis at a given level. DistinctPaths and IsCoveredByWithRules read the shared
 * alignment from SharedState.Instance, so their results change with that global setting.
 * ComputeSampledCoordinates maps boxes into table-local coordinates with ToLocalCoordinates and
 * builds sample lists from them.
 */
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

        //取點
        public static Vector3D ProjectToPlane(this Vector3D point, SharedKindI axis, double scale = 1000000.0)
        {
            // Each axis keeps two coordinates and drops the third: Kind1 drops Z, Kind2 keeps X
            // and Z, Kind3 keeps Y and Z. Any other axis value throws ArgumentException.
            if (axis == SharedKindI.Kind1)
                return GeometryFactory.CreatePoint(point.X, point.Y, 0.0);
            if (axis == SharedKindI.Kind2)
                return GeometryFactory.CreatePoint(point.X, point.Z, 0.0);
            if (axis == SharedKindI.Kind3)
                return GeometryFactory.CreatePoint(point.Y, point.Z, 0.0);
            throw new ArgumentException(StringTable.UnsupportedAxisText());
        }

        //Points的距離
        public static double DotWithDirection(this Vector3D from, Vector3D to, Vector3 direction)
        {
            // Signed length of the offset along the unit direction; for from (0,0,0), to (3,4,0)
            // and direction (2,0,0) the result is 3.
            var offset = to - from;
            return GeometryExtensions3.Dot(offset, GeometryExtensions2.Normalize(direction));
        }


        #region Line Vectors

        //繞線大致向量方向
        public static Vector3 GetPathDirection(this Polyline path)
        {
            // A two-corner path returns the unit direction of its single segment. Longer paths
            // return the raw first-to-last vector, which is not normalized.
            if (path.Corners.Count == 2)
            {
                return path.ToPeriods().First().GetLineDirection();
            }
            else
            {
                var from = path.Corners.First();
                var to = path.Corners.Last();
                // A closed path ends on its first corner, so the second-to-last corner is used to
                // avoid a zero vector.
                if (path.IsClosed2(1e-06))
                    to = path.Corners[path.Corners.Count - 2];
                return to - from;
            }
        }

        //方向量
        public static Vector3 GetLineDirection(this Curve2 curve)
        {
            // Unit vector from the curve's first point to its last, whatever shape lies between
            // them.
            var list = curve.AsPointList();
            return GeometryExtensions2.Normalize(list.Last() - list.First());
        }

        //取得依AsmMax設定的子區域邊界點
        public static ValueTuple<double, double> ToLocalCoordinates(this Vector3D point, Table table)
        {
            // After projecting onto the table's Left plane, the point is measured from the world
            // origin, not the plane origin. Both values are negated dot products with Header and
            // Footer: a projected point (2,0,0) with Header (1,0,0) gives top = -2.
            var pts = point.ProjectPointOntoPlane(table.Left);
            var top = -pts.DotWithDirection(Vector3D.Zero, table.Header);
            var lef = -pts.DotWithDirection(Vector3D.Zero, table.Footer);
            return (top, lef);
        }

        public static Vector3D MovePointAlongAxis(this Vector3D point, SharedKindI axis, double level)
        {
            // Reverses ProjectToPlane: the 2D X and Y go back into the kept coordinates and level
            // fills the dropped one. For example, Kind2 flattens (1,5,2) to (1,2,0), and lifting
            // at level 5 restores (1,5,2).
            if (axis == SharedKindI.Kind1)
                return new Vector3D { X = point.X, Y = point.Y, Z = level };
            if (axis == SharedKindI.Kind2)
                return new Vector3D { X = point.X, Y = level, Z = point.Y };
            if (axis == SharedKindI.Kind3)
                return new Vector3D { X = level, Y = point.X, Z = point.Y };
            throw new ArgumentException(StringTable.UnsupportedAxisText());
        }

        /// <summary>
        /// Each of these three checks tests the node's concrete type first, so a node of any other
        /// type returns false.
        /// </summary>
        public static bool MatchesKindA(this ElementNode node, SharedKindO kind)
        {
            if (node is Cell2 cell)
            {
                return cell.Profile == kind;
            }
            return false;
        }

        public static bool MatchesKindB(this ElementNode node, SharedKindL kind)
        {
            if (node is Layer layer)
            {
                return layer.Rule == kind;
            }
            return false;
        }

        public static bool MatchesKindC(this ElementNode node, SharedKindK kind)
        {
            if (node is Transform2 transform)
            {
                return transform.Placement == kind;
            }
            return false;
        }

        #region Dict

        /// <summary>
        /// Scans every list and stops at the first match; an empty dictionary returns false.
        /// </summary>
        public static bool ContainsInAnyValue<TKey, TValue>(this Dictionary<TKey, List<TValue>> dictionary, TValue value)
        {
            foreach (List<TValue> List in dictionary.Values)
            {
                if (List.Contains(value))
                {
                    return true;
                }
            }
            return false;
        }


        #endregion


        //連線是否順向相同掛帳
        public static bool IsBlockedBy(this ElementNode first, ElementNode second, SharedKindJ kind)
        {
            // A null Focus on the first node returns false before any intersection test.
            if (first.Style.Focus != null)
            {

                if (GeometryExtensions3.Intersects(first.Style.Focus, second.Style.Cursor, 1E-06))
                {
                    // For the default kind or Kind1, the Focus/Cursor intersection alone decides.
                    // Other kinds also need second's Root to intersect first's Edge or Connector;
                    // a null one is skipped, and when both are null the result is false.
                    if (kind != default(SharedKindJ) && kind != SharedKindJ.Kind1)
                    {
                        var pd1 = first.Style.Edge;
                        var pd2 = first.Style.Connector;
                        var pp = second.Style.Root;

                        if ((pd1 != null && pp.Intersects(pd1, 1E-06))
                        || (pd2 != null && pp.Intersects(pd2, 1E-06)))
                        {
                            return true;
                        }
                    }
                    else
                        return true;
                }

            }
            return false;
        }


        #endregion

        //通過展開絞線
        public static Cycle ToProjectedFaces(this Polyline path, SharedKindI axis, double scale = 1000000.0)
        {
            // The corners are copied so the path is not changed. A closed path repeats its first
            // corner at the end, so index 0 is removed to leave each vertex once.
            var corners = new List<Vector3D>(path.Corners);
            if (path.IsClosed2(1e-06))
                corners.RemoveAt(0);
            // Each corner is flattened onto the plane chosen by the axis, then multiplied by scale
            // and rounded to an integer point for the cycle.
            return new Cycle(corners.Select(m => m.ProjectToPlane(axis, scale)).Select(n => n.ToScaledPoint(scale)));
        }

        //通過展開絞線
        public static List<IntPoint> ToProjectedList(this Polyline path, SharedKindI axis, double scale = 1000000.0)
        {
            var corners = new List<Vector3D>(path.Corners);//直線法描邊點集合
            if (path.IsClosed2(1e-06))
                corners.RemoveAt(0);
            // Same flattening as ToProjectedFaces, returned as a list instead of a Cycle.
            var datLst = corners.Select(m => m.ProjectToPlane(axis, scale)).Select(n => n.ToScaledPoint(scale)).ToList();//輪廓資訊集合
            return datLst;
        }

        /// <summary>
        /// 繞線絞線的最外緣環線過濾
        /// </summary>
        public static List<Polyline> DistinctPathsByAxis(this IEnumerable<Polyline> Loops, SharedKindI eDx, bool useLar = false)
        {
            // Loops are kept in input order, and each one that lies inside an already kept loop is
            // dropped. The outcome therefore depends on order: a later loop does not remove an
            // earlier kept one that it encloses.
            var outers = new List<Polyline>();

            var axis = eDx;

            foreach (var item in Loops)
            {
                // With useLar, oversized loops are skipped and never become outers.
                if (useLar && IsOversized(item))
                    continue;

                if (!outers.Any(n => IsInsidePolygon(n, item, axis, 1e-06)))
                    outers.Add(item);
            }

            if (outers.Any())
                return outers;

            // When nothing was kept, for example because every loop was oversized, the full input
            // comes back unfiltered.
            return Loops.ToList();
        }

        //繞線移除離奇散點
        public static Polyline SimplifyPath(this Polyline edgeloop)
        {
            var pts = edgeloop.Corners;
            // Returning early for a single corner also keeps Take from getting a negative count.
            if (pts.Count < 2)
                return edgeloop;
            var first = pts.First();
            var fList = new List<Vector3D>() { first };
            //中間的散點
            var rest = pts.Skip(1).Take(pts.Count - 2).ToList();
            var fp = GeometryExtensions3.SimplifyPoints(new Polyline { Corners = rest }, 1e-06, 1.0);
            fList.AddRange(fp);
            fList.Add(pts.Last());

            return new Polyline { Corners = fList };

        }

        //搾出Asm參考用的H box
        public static Endpoints GetBoundingBox(this BoundingBox box, Table table)
        {
            // The eight corners of the box are measured along Header and Footer from the Left
            // plane origin. Their extremes span a rectangle on that plane, rebuilt as origin plus
            // axis times coefficient.
            var xf = table.Left.Origin;//原點
            var xv = table.Header;
            var yv = table.Footer;

            var rs = box.Min;
            var re = box.Max;

            var ps = new[] {
                new Vector3D { X = rs.X, Y = rs.Y, Z = rs.Z },
                new Vector3D { X = re.X, Y = rs.Y, Z = rs.Z },
                new Vector3D { X = re.X, Y = re.Y, Z = rs.Z },
                new Vector3D { X = rs.X, Y = re.Y, Z = rs.Z },

                new Vector3D { X = rs.X, Y = rs.Y, Z = re.Z },
                new Vector3D { X = re.X, Y = rs.Y, Z = re.Z },
                new Vector3D { X = re.X, Y = re.Y, Z = re.Z },
                new Vector3D { X = rs.X, Y = re.Y, Z = re.Z }
            };

            // Infinite starting bounds let the first corner set all four extremes.
            var left = Double.PositiveInfinity;
            var right = Double.NegativeInfinity;
            var bottom = Double.PositiveInfinity;
            var top = Double.NegativeInfinity;

            foreach (var item in ps)
            {
                var r = item - xf;

                var left_y = GeometryExtensions3.Dot(r, xv);
                var bottom_x = GeometryExtensions3.Dot(r, yv);

                if (left_y < left) left = left_y;
                if (left_y > right) right = left_y;

                if (bottom_x < bottom) bottom = bottom_x;
                if (bottom_x > top) top = bottom_x;
            }

            var ptLeftBottom = xf + xv * left + yv * bottom;
            var ptRightBottom = xf + xv * right + yv * bottom;
            var ptRightTop = xf + xv * right + yv * top;
            var ptLeftTop = xf + xv * left + yv * top;

            // Source and Destination take the top edge (left, right), and Upper and Lower take the
            // bottom edge.
            return new Endpoints
            {
                Source = ptLeftTop,
                Destination = ptRightTop,
                Upper = ptLeftBottom,
                Lower = ptRightBottom
            };
        }




        //確認繞線有無包到線段(點位不算)
        public static bool ContainsSegment(this Polyline loop, LineSegment segment, double tol = 1E-06)
        {
            // Only closed loops can contain a segment; an open loop always returns false.
            if (loop.IsClosed2(tol))
            {
                var layers = new List<ValueTuple<double, Vector3>>();
                // FindCrossings fills layers with crossing data. A true return makes the result
                // false; otherwise the parity of the collected crossings decides.
                var con = !FindCrossings(loop, segment, tol, ref layers, true, true);
                if (con && layers.Count > 0)
                    return HasOddCrossings(segment, layers, tol);
            }
            return false;
        }





        //區塊模數是否一樣
        public static bool TryMergeOverlap(this ElementNode first, ElementNode second, SharedKindJ kind)
        {
            // Cursors are compared with a looser 0.01 tolerance than the other node checks here.
            if (GeometryExtensions3.Intersects(first.Style.Cursor, second.Style.Cursor, 0.01))
            {
                // The default kind and Kind1 report a match without changing either node. Other
                // kinds need Root overlap in either argument order, and only then is second's
                // Transform.Extension raised by 3 and MergeInto called.
                if (kind != default(SharedKindJ) && kind != SharedKindJ.Kind1)
                {
                    var ozs = second.Style.Root;
                    var cng = first.Style.Root;
                    var np = Overlaps(cng, ozs, null) || Overlaps(ozs, cng, null);

                    if (np)
                    {
                        second.Transform.Extension += 3;
                        MergeInto(second, first);
                        return true;
                    }
                }
                else
                    return true;

            }
            return false;
        }

    



        //確認繞線是否包含另一繞線的所有線段
        public static bool IsCoveredBy(this Polyline outer, Polyline inner, double tol = 1E-06)
        {
            // Every segment of inner must lie in outer; an inner polyline with no segments yields
            // true because All is true on an empty sequence.
            return inner.ToPeriods().All(m => outer.ContainsSegment(m, tol));
        }


        //確認繞線有無包到線段
        public static bool ContainsSegmentWithRules(this Polyline loop, LineSegment segment, Network2 network, double tol = 1E-06)
        {
            if (loop.ContainsSegment(segment, tol))
            {
                List<Polyline> list;
                // When the network has an edge group for this loop, every polyline in that group
                // must also contain the segment. With no network or no group, the plain
                // containment result stands.
                if (network != null && network.EdgeGroups.TryGetValue(loop, out list))
                {
                    if (list.All(m => m.ContainsSegment(segment, tol)))
                    {
                        return true;
                    }
                }
                else
                    return true;
            }

            return false;
        }




        //區塊模數是否一樣
        public static bool IsMirroredPair(this ElementNode first, ElementNode second)
        {
            // Both nodes need a Focus; only intersecting Focus regions go on to the SharesEdge
            // test.
            if (first.Style.Focus == null || second.Style.Focus == null)
                return false;

            if (GeometryExtensions3.Intersects(first.Style.Focus, second.Style.Focus, 1E-06))
            {
                return SharesEdge(second, first) ? true : false;
            }
            return false;
        }

        //True when no normal can be computed for the path
        public static bool HasNoValidTrace(this Polyline path)
        {
            // The listener is attached only around PolygonNormal, so log records raised during
            // that call reach LogWhenFiltered. Removing it with a new delegate works because
            // delegates for the same static method compare equal.
            Logger.AddListener(new EventHandler<TimestampedRecord>(RoutingExtensions.LogWhenFiltered));
            var normal = GeometryExtensions3.PolygonNormal(path, 1e-06);
            Logger.RemoveListener(new EventHandler<TimestampedRecord>(RoutingExtensions.LogWhenFiltered));
            return normal == null;
        }

        /// <summary>
        /// 繞線絞線的最外緣環線過濾
        /// </summary>
        public static List<Polyline> DistinctPaths(this IEnumerable<Polyline> Loops, bool useLar = false)
        {
            var cnt = Loops.Count();
            // With fewer than two loops there is nothing to filter, so a plain copy is returned.
            if (cnt < 2)
                return Loops.ToList();

            //投影到axis 展開方向
            var axis = SharedState.Instance.Root.Root.Alignment;

            var outers = Loops.DistinctPathsByAxis(axis, useLar);

            return outers;
        }

        //將繞線包框數值轉成輪廓用數值
        public static Polyline ToPathFromSegments(this Cycle cycle, SharedKindI axis, double level, double scale = 1000000.0)
        {
            // Reverses ToProjectedFaces: each integer point is converted back with the same scale,
            // lifted to level on the axis, and the corner list goes through CloseLoop.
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
            // A non-default global alignment switches to a planar containment test on that axis
            // and leaves network unused. Otherwise each segment of inner is checked against the
            // network's edge-group rules.
            var axis = SharedState.Instance.Root.Root.Alignment;
            if (axis != default(SharedKindI))
                return IsInsidePolygon(outer, inner, axis, tol);
            return inner.ToPeriods().All(m => outer.ContainsSegmentWithRules(m, network, tol));
        }

        public static bool ContainsAllPoints(this Network2 network, List<Vector3D> points)
        {
            // Points are removed from a working copy as selected edges claim them, and the loop
            // stops early once none are left. A point inside an edge but also inside all of that
            // edge's hole loops is not claimed by that edge, but a later edge can still claim it.
            var with = new List<Vector3D>(points);
            foreach (var fk in network.SelectedEdges)
            {
                if (!with.Any())
                {
                    break;
                }


                List<Polyline> holes = null;
                if (network != null)
                    network.EdgeGroups.TryGetValue(fk, out holes);

                // Iterating backward keeps RemoveAt from shifting points that are still to be
                // checked.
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
            // True only when every point was claimed; an empty input list returns true.
            return with.Count == 0;
        }

        //檢查多段線是否在繞線夠內部
        public static bool ContainsAllPointsInPaths(this List<Polyline> loops, List<Vector3D> points, bool useBound = true, double tol = 1E-06)
        {
            // Same consuming scan as ContainsAllPoints, but without holes and with the caller's
            // boundary flag and tolerance.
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

        public static PairHolder<List<double>, List<double>> ComputeSampledCoordinates(this PathSegment segment, Table table, Viewport2 viewport)
        {
            #region Outline that covers by ASM

            PairHolder<List<double>, List<double>> aTmp = null;
            // Returns null when the segment or its markers are missing, or when no range setting
            // exists.
            if (segment?.Markers == null)
                return aTmp;

            // A Kind1 range is preferred, and otherwise the block's first item is used.
            RangeSettings range = FindByKind(segment.Block, SharedKindP.Kind1);
            if (range == null)
                range = segment.Block.Items.FirstOrDefault();
            if (range == null)
                return aTmp;
            #endregion

            var listRep = new List<BoundingBox>();
            // A visible table samples the brush box only. Otherwise each marker outline is
            // intersected with every table cell, and the box of each piece is added in order of
            // descending area.
            if (table.IsVisible == true)
            {
                listRep.Add(segment.Brush.Source);
            }
            else
            {


                foreach (var group in segment.Markers)
                {

                    var rv = group.Parent as Polyline;//Outline
                    // One marker outline with no computable normal makes the whole method return
                    // null.
                    if (HasNoValidTrace(rv)) return null;

                    var sel = table.Cells
                        .SelectMany(m => rv.Intersection(m, 1e-06))//交集
                        .ToList();

                    sel.OrderByDescending(n => n.Area()).ToList().ForEach(m => listRep.Add(m.BoundsOfShapeGroupWrapper()));
                }
            }


            var dist_Asm_top = new List<double>();
            var dist_Asm_lef = new List<double>();

            foreach (var rec in listRep)
            {
                var pts = GeometryExtensions3.CenterOfBox(rec);

                // Min and max give the span, and the center gives the anchor from which
                // SymmetricSequence spreads values.
                var top = ToLocalCoordinates(rec.Min, table);
                var fmat = ToLocalCoordinates(rec.Max, table);
                var recH = ToLocalCoordinates(pts, table);

                #region Sort by Asm module

                var zh = viewport.Source.Limits;

                var row = zh.StepDivisor;
                var col = zh.MaxSegmentCount;

                var l_u = range.MinValue;
                var l_v = range.MaxValue;

                //相對平面座標，Distance against origin (0,0,0)
                var nmls = recH.Item1;
                var nmlf = top.Item1;
                var nmle = fmat.Item1;

                // The step starts at the range size divided by StepDivisor and doubles until the
                // sequence fits MaxSegmentCount. With MinValue 600 and divisor 4 the step is 150;
                // if that gives 9 values against a limit of 5, the step becomes 300 and the
                // sequence is rebuilt.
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
                // The V direction uses MaxValue with the same divisor and the same doubling rule.
                var dv = l_v / row;
                var mvs = SymmetricSequence(nmvs, nmvf, nmve, dv);
                while (mvs.Count > col)
                {
                    dv *= 2;
                    mvs = SymmetricSequence(nmvs, nmvf, nmve, dv);
                }

                #endregion

                // Values from all boxes are appended into one pair of lists, with U (Header) first
                // and V (Footer) second.
                dist_Asm_top.AddRange(mls);
                dist_Asm_lef.AddRange(mvs);
            }

            return new PairHolder<List<double>, List<double>>()
            {
                First = dist_Asm_top,
                Second = dist_Asm_lef
            };

        }

        public static double ComputeOverlapScore(this ElementNode node, Network2 t, Viewport2 asc, bool bd, List<Network2> asm, double WidthTol = 0.003)
        {
            // isWeb is true only when t is the very object set as the owner's Primary.
            var isWeb = ReferenceEquals(node.Owner.Primary, t);
            if (GeometryExtensions3.Intersects(t.Source, node.Style.Cursor, WidthTol))
            {
                // Non-intersecting geometry or a non-positive relation scores 0. A positive
                // relation is multiplied by 4 when t is enabled or locked and by 2 otherwise, so a
                // relation of 3 scores 12 or 6.
                var hk = ClassifyRelation(node, t, WidthTol, asc, isWeb);
                if (hk > 0)
                {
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
