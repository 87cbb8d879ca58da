/*
 * Provides extension methods for network models, edges, nodes, groups, operation lists and segment
 * geometry. They key, measure, compare and aggregate these objects. BuildBoundingPolygon builds a
 * rectangle around operation curves, and the width, height and top-Y readers use it; the top Y
 * then supplies the split values in SolveEquilibrium. MeasureRoute and MeasureNode yield the
 * weights that the tree builders attach to each NodeSet and that the graph builders pass on.
 * Several entry points cast to dynamic, so the runtime type picks a GetLabel, Overlaps or ToGraph
 * overload, and private catch-all overloads log the type and return null, false or a default
 * label. No state is kept between calls.
 */
using Resources;
using Diagnostics;
using App.Geometry;
using Geometry;
using Measurement.Aggregation;
using Models;
using Geometry.Sections;
using App.Contracts3;
using App.Network;
using App.Operations;
using Model;
using App.Graph2;
using Records4;
using Loading;
using App.Values;
using Valuation;
using static Geometry.Sections.ShapeExtensions;
using Math = System.Math;
using Node = App.Network.Node;
using GraphNode = App.Graph2.Node;
using Sample = Models.Sample;
using ShapeExtensions = Geometry.Sections.ShapeExtensions;
using System.Collections.Generic;
using System.Linq;
using System;
using Model.Nodes;

namespace BondAnalytics
{
    public static partial class GeometryExtensions2
    {
            /// <summary>
            /// 将两个列表按位置配对合成一个字符串，先排序再拼接。
            /// </summary>
            /// <param name="d">列表</param>
            /// <param name="e">列表</param>
            /// <returns></returns>
            public static string JoinSortedPairKeys(this List<Contact> d,
               List<IPersistable> e)
            {
                // Builds one key per index pair from e[D]'s edge key and d[D]'s segment key, then
                // joins them with the Text004 text as separator.
                string n = StringTable.Text004();
                List<string> x = new List<string>();

                // Lists of different length give null rather than a partial pairing; two empty
                // lists pass and yield an empty string.
                if (d.Count != e.Count)
                {
                    Logger.Warning(StringTable.PairCountMismatchMessage());
                    return null;
                }

                for (int D = 0; D < d.Count; D++)
                {
                    Contact row = d[D];
                    IPersistable col = e[D];
                    // Both keys go through dynamic dispatch to the GetLabel overloads, so the text
                    // depends on each element's runtime type; a contact with no better overload
                    // contributes the fallback text Text010.
                    string a = StringTable.PairKeyPrefix() + col.GetEdgeKey() + StringTable.PairKeySeparator() + row.GetSegmentKey();
                    x.Add(a);
                }

                // Sorting with the default, culture-sensitive comparer makes the result
                // independent of input order: pairs (A,x),(B,y) and (B,y),(A,x) give the same
                // string, while duplicate pairs stay duplicated.
                x.Sort();

                return string.Join(n, x);
            }

            /// <summary>
            /// 返回包围矩形在X方向的尺寸
            /// </summary>
            /// <param name="d"></param>
            /// <returns></returns>
            public static double GetBoundingWidth(this OperationList d)
            {
                // Width is the X component of Direction() on the box around the rectangle from
                // BuildBoundingPolygon; a null list logs an error and gives 0.
                if (d == null)
                {
                    Logger.Error(StringTable.NullOperationListForWidth());

                    return 0;
                }

                Polyline x = d.BuildBoundingPolygon();
                BoundingBox z = x.BoundsOfShapeGroupWrapper();

                // A missing box also reads as 0, so callers cannot tell it apart from a null list.
                if (z == null)
                    return 0;

                return z.Direction().X;
            }


            /// <summary>
            /// 返回只与自身匹配一次的线段
            /// </summary>
            /// <param name="d"></param>
            /// <returns></returns>
            public static List<Contact> SelectSingleOccurrences(this IEnumerable<IPersistable> d)
            {
                // A null input returns null, not an empty list.
                if (d == null)
                    return null;

                // Segments from every item are pooled first, so each segment is matched against
                // the segments of all items, not only its own.
                List<Contact> ls = new List<Contact>();

                foreach (var item in d)
                {
                    ls.AddRange(item.CollectOwnSegments(true));
                }

                List<Contact> l = new List<Contact>();

                foreach (Curve2 i in ls)
                {
                    // MatchingPositions searches the whole pool, including the segment itself, and
                    // a segment is kept only when exactly one entry comes back. Any segment with
                    // two or more reported positions is dropped. Every segment is matched against
                    // the full pool, so cost grows with the square of the pool size.
                    List<Contact> a = ((Contact)i).MatchingPositions(ls);

                    if (a.Count == 1)
                        l.Add((Contact)i);
                }

                return l;
            }


            /// <summary>
            /// 判断两个实例的定向方向
            /// </summary>
            /// <param name="d"></param>
            /// <param name="c"></param>
            /// <param name="e"></param>
            /// <returns></returns>
            public static string ClassifyTurnDirection(this Node d, Edge c, double e = 0.7854)
            {
                // Without a node, an edge or a node measure curve there is nothing to classify,
                // and null is returned.
                if (d == null || c == null || d.Measure == null)
                    return null;

                Curve2 m = d.Measure;
                // Only the size of the tangent's Z component counts, so rising and falling curves
                // are treated alike.
                double a = Math.Abs(GeometryExtensions3.TangentDynamic(m).Z);

                // e is an angle in radians, as it goes to Math.Sin. With the default 0.7854 the
                // threshold is about 0.707: a tangent Z of 0.8 gives the steep text, while 0.5
                // goes on to the height test.
                if (a > Math.Sin(e))
                    return StringTable.TurnDirectionSteep();

                // Otherwise the Z of the curve at parameter 0.5 is compared with the Z of
                // PointCentroid over the edge's gathered points. A strictly higher midpoint gives
                // the above text; an equal or lower one gives the below text.
                if (GeometryExtensions3.PointAtParameterDynamic(m, 0.5).Z > GeometryExtensions3.PointCentroid((IEnumerable<Vector3D>)ShapeExtensions.GatherPointsDynamic(c)).Z)
                    return StringTable.TurnDirectionAbove();
                else
                    return StringTable.TurnDirectionBelow();
            }


            /// <summary>
            /// 按各来源节点的Y坐标切分并分解边的曲线
            /// </summary>
            /// <param name="d"></param>
            /// <returns></returns>
            public static Component SolveEquilibrium(this Edge d)
            {
                // A null edge is logged and gives null before any geometry is built.
                if (d == null)
                {
                    Logger.Error(StringTable.NullEdgeForEquilibrium());

                    return null;
                }

                // The route is the merged chain of all source measure curves. It must pass IsValid
                // at 1e-06 before any split value is read; otherwise the edge id is logged and
                // null is returned.
                CompositeCurve x = d.BuildRouteFromNode();

                List<double> ls = new List<double>();

                if (!x.IsValid(1e-06))
                {
                    Logger.Warning(StringTable.InvalidRoutePrefix() + d.UniqueId + StringTable.InvalidRouteSuffix());

                    return null;
                }

                foreach (var h in d.Sources)
                {
                    // Each source contributes one split value: the top Y of its operations'
                    // bounding rectangle, negated, so a top at Y = 2.5 becomes -2.5. A source
                    // without operations, or whose rectangle gives no box, yields 0 from
                    // GetStartCoordinateY.
                    double a = h.Operations.GetStartCoordinateY();

                    ls.Add(a * -1);
                }

                // A zero split value rejects the whole edge with a warning and null, whether it
                // comes from a source whose top lies at Y = 0 or from one without a usable
                // rectangle.
                if (ls.Any(v => v == 0))
                {
                    Logger.Warning(StringTable.EdgeMessagePrefix() + d.UniqueId + StringTable.ZeroStartSuffix());

                    return null;
                }

                // The route is split at the collected values with tolerance 1e-06. The unsplit
                // route is then decomposed against the split chain, and the ConstraintGroup from
                // DecomposeShape is the result.
                CompositeCurve j = x.SplitChainAtValues(ls, null, false, 1e-06);
                ConstraintGroup g = (x as Curve2).DecomposeShape(new List<Curve2>() { j as Curve2 }, 1e-06);

                return g;
            }





            /// <summary>
            /// The runtime type of d chooses the ToGraph overload: Node, Group2 and Edge reach
            /// their public overloads, and any other type falls to the private object overload.
            /// </summary>
            public static Graph3 ToNodeDynamic(this IParentBinding d) => ToGraph((dynamic)d);





            /// <summary>
            /// Catch-all for ToNodeDynamic. It logs the unsupported type name and returns null
            /// instead of building a graph.
            /// </summary>
            private static Graph3 ToGraph(this object d)
            {
                Logger.Error(StringTable.UnsupportedTypePrefix() + d.GetType().Name + StringTable.CachedString866());

                return null;
            }


            /// <summary>
            /// Merges the measure curves of all nodes into chains at 1e-06 and decomposes only the
            /// first chain in MergeCloseChains order; the other chains are ignored.
            /// </summary>
            public static ConstraintGroup SelectFirstSegment(this NetworkModel d)
            {
                CompositeCurve h = d?.Nodes?.ConvertAll(xh => xh?.Measure).MergeCloseChains(1e-06).FirstOrDefault();

                return ((Curve2)h).DecomposeShape(null, 1e-06);
            }


            /// <summary>
            /// The returned composite holds the merged chains of the sources' measure curves. A
            /// null source passes a null measure on to MergeCloseChains rather than being skipped.
            /// </summary>
            public static CompositeCurve BuildRouteFromNode(this Edge d)
            {
                CompositeCurve R = new CompositeCurve()
                {
                    Curves = d?.Sources?.ConvertAll(xh => xh?.Measure).MergeCloseChains(1e-06).Cast<Curve2>().ToList(),
                };

                return R;
            }


            /// <summary>
            /// A null segment is logged and gives false.
            /// </summary>
            public static bool Overlaps(this LineSegment d, LineSegment e, double p = 1e-06)
            {
                if (d == null || e == null)
                {
                    Logger.Error(StringTable.NullSegmentsForOverlap());

                    return false;
                }

                List<Vector3D> L = new List<Vector3D>() { d.First, d.Second, e.First, e.Second };

                // Overlap is only possible when the four endpoints pass IsSmooth at the fixed
                // 1e-06, not p; p serves only the endpoint and containment tests below. Segments
                // that fail this test always give false.
                if (L.IsSmooth(1e-06))
                {
                    //起点终点重合
                    Vector3D s = d.First, en = d.Second, s1 = e.First, en1 = e.Second;

                    // Identical segments in either direction overlap, e.g. (0,0,0)-(1,0,0) against
                    // (1,0,0)-(0,0,0).
                    if (s.Distance(s1) <= p && en.Distance(en1) <= p ||
                        s.Distance(en1) <= p && en.Distance(s1) <= p)
                        return true;

                    // A sample of d inside e's axis-aligned box grown by p, yet more than p from
                    // both ends of e, proves shared length. The end exclusion means segments that
                    // only touch end to end, such as (0,0,0)-(1,0,0) and (1,0,0)-(2,0,0), do not
                    // overlap.
                    foreach (Vector3D i in d.SamplePoints())
                    {
                        if (i.X <= Math.Max(s1.X, en1.X) + p
                            && i.X >= Math.Min(s1.X, en1.X) - p
                            && i.Y <= Math.Max(s1.Y, en1.Y) + p
                            && i.Y >= Math.Min(s1.Y, en1.Y) - p
                            && i.Z <= Math.Max(s1.Z, en1.Z) + p
                            && i.Z >= Math.Min(s1.Z, en1.Z) - p
                            && i.Distance(s1) > p
                            && i.Distance(en1) > p)
                            return true;
                    }

                    // The same test with the roles of d and e swapped makes the result symmetric
                    // in the two segments.
                    foreach (Vector3D i in e.SamplePoints())
                    {
                        if (i.X <= Math.Max(s.X, en.X) + p
                            && i.X >= Math.Min(s.X, en.X) - p
                            && i.Y <= Math.Max(s.Y, en.Y) + p
                            && i.Y >= Math.Min(s.Y, en.Y) - p
                            && i.Z <= Math.Max(s.Z, en.Z) + p
                            && i.Z >= Math.Min(s.Z, en.Z) - p
                            && i.Distance(s) > p
                            && i.Distance(en) > p)
                            return true;
                    }
                }

                return false;
            }

            public static bool HasCrossingEdges(this LineSegment d, LineSegment e, double p = 1e-06)
            {
                if (d == null || e == null)
                {
                    Logger.Error(StringTable.NullSegmentsForCrossing());

                    return false;
                }

                // c stays false unless the segments touch within 1e-06 and also pass IsSmooth on
                // their four endpoints, so segments meeting at an angle give false.
                bool c = false;

                //取最近的两端点
                var t = d.ClosestPoints(e, 1e-06);

                // dis is the gap between the closest points of the two segments; below 1e-06 they
                // are taken to touch.
                double dis = t.First.Distance(t.Second);

                //判断是否有交集
                if (dis < 1e-06)
                {
                    //判断是否为直线

                    List<Vector3D> L = new List<Vector3D>() { d.First, d.Second, e.First, e.Second };

                    if (L.IsSmooth(1e-06))
                    {
                        // The factor (p, p, p) is passed to Scale about Vector3D.Zero to shorten
                        // d's unit direction to a step of about p.
                        Vector3 scale = new Vector3() { X = p, Y = p, Z = p };

                        if (t.First.Distance(d.First) < p)//交接点与起点重合
                        {
                            // When the contact is at d's start, the contact point is nudged by p
                            // into d. If that brings it closer to either end of e, d runs along e
                            // past the contact, and c becomes true.
                            Vector3D R = t.First.TranslateBy(d.UnitEdgeVector(1e-06).Normalize().Scale(Vector3D.Zero, scale));
                            
                            if (R.Distance(e.First) < t.First.Distance(e.First)
                                || R.Distance(e.Second) < t.First.Distance(e.Second)
                                )
                                c = true;
                        }
                        else if (t.First.Distance(d.Second) < p)//交接点与终点重合
                        {
                            // At d's end the step goes backwards along d. Example: d
                            // (0,0,0)-(1,0,0) and e (1,0,0)-(2,0,0) touch at (1,0,0). The step
                            // lands at (1-p,0,0), which is p from e's start instead of 0 and 1+p
                            // from its end instead of 1, so c stays false.
                            Vector3D R = t.First.TranslateBy(d.UnitEdgeVector(1e-06).NegateVector().Normalize().Scale(Vector3D.Zero, scale));

                            if (R.Distance(e.First) < t.First.Distance(e.First)
                                || R.Distance(e.Second) < t.First.Distance(e.Second)
                                )
                                c = true;
                        }
                        else
                            c = true;
                    }
                }

                return c;
            }

            public static bool Overlaps(this LineSegment d, Polyline E, double p = 1e-06)
            {
                if (d == null || E == null)
                {
                    Logger.Error(StringTable.NullSegmentOrPolyline());

                    return false;
                }

                // Each segment of E from ToPeriods is tested against d, and the first overlap ends
                // the search with true.
                foreach (LineSegment i in E.ToPeriods())
                    if (d.Overlaps(i, p))
                        return true;

                return false;
            }

            public static bool Overlaps(this Polyline d, LineSegment T, double p = 1e-06)
            {
                if (d == null || T == null)
                {
                    Logger.Error(StringTable.NullPolylineOrSegment());

                    return false;
                }

                // Each segment of d is tested against T in turn; the first overlap returns true.
                foreach (LineSegment i in d.ToPeriods())
                    if (i.Overlaps(T, p))
                        return true;

                return false;
            }

            public static bool Overlaps(this Polyline d, Polyline E, double p = 1e-06)
            {
                if (d == null || E == null)
                {
                    Logger.Error(StringTable.NullPolylines());

                    return false;
                }

                // Every segment of E goes through the polyline-segment overload, so pairs of
                // segments are tried until one overlaps; the cost is the product of the two
                // segment counts.
                foreach (LineSegment i in E.ToPeriods())
                    if (d.Overlaps(i, p))
                        return true;

                return false;
            }


            public static bool SegmentsCoincide(this Curve2 d, Curve2 E, double p = 1e-06)
            {
                if (d == null || E == null)
                {
                    Logger.Error(StringTable.NullCurvesForCoincidence());

                    return false;
                }

                // Both curves become polylines through their point lists. p is accepted, but the
                // polyline test runs with its default 1e-06.
                return new Polyline() { Corners = d.AsPointList() }.Overlaps(new Polyline() { Corners = E.AsPointList() });
            }


            public static bool ElementsCoincide(this Contact d, Contact E, double p = 1e-06)
            {
                if (d == null || E == null)
                {
                    Logger.Error(StringTable.NullContactsForCoincidence());

                    return false;
                }

                // dynamic picks among the Overlaps overloads in this class by the runtime types of
                // both contacts. LineSegment and Polyline types reach the geometric tests,
                // IOriginated types the Origin11 comparison, and other pairs a private catch-all
                // that warns and returns false. p is not forwarded.
                return Overlaps((dynamic)d, (dynamic)E);
            }


            /// <summary>
            /// Catch-all for curve pairs with no specific overload; it logs both type names and
            /// compares no geometry.
            /// </summary>
            private static bool Overlaps(this Curve2 d, Curve2 E, double p = 1e-06)
            {
                if (d == null || E == null)
                {
                    Logger.Error(StringTable.NullCurvesForOverlap());

                    return false;
                }

                Logger.Warning(StringTable.UnsupportedOverlapPrefix() + d.GetType().Name + StringTable.GetCachedText707() + E.GetType().Name + StringTable.Text166());

                return false;
            }

            /// <summary>
            /// Catch-all for contact pairs with no specific overload, with the same warning and
            /// false result.
            /// </summary>
            private static bool Overlaps(this Contact d, Contact E, double p = 1e-06)
            {
                if (d == null || E == null)
                {
                    Logger.Error(StringTable.NullContactsForCoincidence());

                    return false;
                }

                Logger.Warning(StringTable.UnsupportedOverlapPrefix() + d.GetType().Name + StringTable.GetCachedText707() + E.GetType().Name + StringTable.Text166());

                return false;
            }

            /// <summary>
            /// Two originated objects overlap when both have an Origin11 curve and those curves
            /// coincide under SegmentsCoincide. A missing object or origin gives false without
            /// logging, unlike the public overloads.
            /// </summary>
            private static bool Overlaps(this IOriginated d, IOriginated E, double p = 1e-06)
            {
                if (d == null || E == null)
                    return false;

                var x = d.Origin11;
                var z = E.Origin11;

                if (x != null && z != null)
                    return x.SegmentsCoincide(z);
                else
                    return false;
            }

            /// <summary>
            /// The origin curve of d is compared with the plain curve E in the same way.
            /// </summary>
            private static bool Overlaps(this IOriginated d, Curve2 E, double p = 1e-06)
            {
                if (d == null || E == null)
                    return false;

                var x = d.Origin11;

                if (x != null && E != null)
                    return x.SegmentsCoincide(E);
                else
                    return false;
            }

            /// <summary>
            /// The plain curve d is compared with the origin curve of E in the same way.
            /// </summary>
            private static bool Overlaps(this Curve2 d, IOriginated E, double p = 1e-06)
            {
                if (d == null || E == null)
                    return false;

                var z = E.Origin11;

                if (d != null && z != null)
                    return d.SegmentsCoincide(z);
                else
                    return false;
            }











            /// <summary>
            /// The key comes from the GetLabel overload that matches the runtime type: Node,
            /// IOriginated, Group2 and Edge have their own, and other persistable types use the
            /// reflective lookup. Null input gives null, not Text010.
            /// </summary>
            public static string GetEdgeKey(this IPersistable d)
            {
                if (d == null)
                    return null;

                return GetLabel((dynamic)d);
            }

            /// <summary>
            /// Uses the same dispatch for contacts; a contact whose runtime type matches no
            /// specific overload reaches the private contact overload and yields Text010.
            /// </summary>
            public static string GetSegmentKey(this Contact d)
            {
                if (d == null)
                    return null;

                return GetLabel((dynamic)d);
            }


            public static string GetLabel(this Node d)
            {
                // A node label is its operation list's Description, with Text010 when the node or
                // list is missing.
                return d != null && d.Operations != null ? d.Operations.Description : StringTable.Text010();
            }

            public static string GetLabel(this IOriginated d)
            {
                return d != null ? d.Name : StringTable.Text010();
            }

            public static string GetLabel(this Group2 d)
            {
                // Group and edge labels come from the Name of their Extent and Axis respectively,
                // with Text010 when either is missing.
                return d != null && d.Extent != null ? d.Extent.Name : StringTable.Text010();
            }

            public static string GetLabel(this Edge d)
            {
                return d != null && d.Axis != null ? d.Axis.Name : StringTable.Text010();
            }

            private static string GetLabel(this IPersistable d)
            {
                // Three property names are read by reflection through Cloner.GetPropertyValue, all
                // before any test. The first non-null value, in primary, secondary, tertiary
                // order, wins; Text010 is used when all three are null.
                string r = Cloner.GetPropertyValue(d, StringTable.LabelKeyPrimary())?.ToString();
                string u = Cloner.GetPropertyValue(d, StringTable.LabelKeySecondary())?.ToString();
                string b = Cloner.GetPropertyValue(d, StringTable.LabelKeyTertiary())?.ToString();

                if (r != null) return r;
                else if (u != null) return u;
                else if (b != null) return b;
                else return StringTable.Text010();
            }

            /// <summary>
            /// Contacts with no better overload all share one constant label, so their keys never
            /// differ from each other.
            /// </summary>
            private static string GetLabel(this Contact d) => StringTable.Text010();

            public static bool AllNodesCompatible(this List<Edge> d)
            {
                //判断是否出现重复提取
                for (int i = 0; i < d.Count; i++)
                {
                    // Each edge is checked against a copy of the list without itself, so its own
                    // sources are never compared with each other. Every pair of edges is visited
                    // twice, once from each side. An empty list gives true, and the first failing
                    // edge ends the check.
                    List<Edge> newDCs = d.ToList();
                    newDCs.RemoveAt(i);

                    Edge d_i = d[i];

                    if (!d_i.NodeCompatibleWithOthers(newDCs))
                        return false;
                }

                return true;
            }



            public static bool NodeCompatibleWithOthers(this Edge d, List<Edge> ds)
            {
                // Sources of all other edges are pooled, so each own source is compared with every
                // foreign source.
                List<Node> duplicatesAll = new List<Node>();
                foreach (var item in ds)
                {
                    duplicatesAll.AddRange(item.Sources);
                }

                foreach (var item1 in d.Sources)
                {
                    // A source that does not implement IOriginated becomes null here; the
                    // IOriginated overload of Overlaps then returns false, so such a source never
                    // reaches the offset check.
                    var condA = item1 as IOriginated;

                    foreach (var item2 in duplicatesAll)
                    {
                        var condB = item2 as IOriginated;

                        //点在线排重
                        if (condA.Overlaps(condB))
                        {
                            // Only sources whose origin curves coincide must agree, and they must
                            // hold equal offsets under RoutesCompatible; one mismatch makes the
                            // whole edge incompatible.
                            if (!item1.RoutesCompatible(item2))
                                return false;
                        }
                        else
                            continue;
                    }
                }

                return true;
            }



            public static bool RouteCompatibleWithAll(this Node d, List<Node> ds)
            {
                if (d == null)
                {
                    Logger.Error(StringTable.NullNodeForCompatibility());

                    return false;
                }

                // Every node in ds must share d's offset, and an empty ds gives true.
                foreach (var item in ds)
                {
                    if (!d.RoutesCompatible(item))
                        return false;
                }

                return true;
            }


            public static bool RoutesCompatible(this Node d, Node E)
            {
                if (d == null || E == null)
                {
                    Logger.Error(StringTable.NullNodesForCompatibility());

                    return false;
                }

                // Each operation list must carry exactly one OffsetHolder attribute, found by
                // Cloner.FindAttributes. None or several logs the node id and returns false before
                // any comparison.
                List<Attribute2> g = Cloner.FindAttributes(d.Operations, typeof(OffsetHolder));
                List<Attribute2> g1 = Cloner.FindAttributes(E.Operations, typeof(OffsetHolder));

                if (g.Count == 0)
                {
                    Logger.Error(string.Format(StringTable.MissingOffsetFormat(), d.UniqueId));

                    return false;
                }

                if (g1.Count == 0)
                {
                    Logger.Error(string.Format(StringTable.MissingOffsetFormat(), E.UniqueId));

                    return false;
                }

                if (g.Count > 1)
                {
                    Logger.Error(string.Format(StringTable.MultipleOffsetsFormat(), d.UniqueId));

                    return false;
                }

                if (g1.Count > 1)
                {
                    Logger.Error(string.Format(StringTable.MultipleOffsetsFormat(), E.UniqueId));

                    return false;
                }

                var r1 = (OffsetHolder)(object)g[0];
                var r2 = (OffsetHolder)(object)g1[0];

                // Offsets are compared with == and no tolerance: 0.2 against 0.2 is compatible,
                // 0.2 against 0.25 is not.
                return r1.Offset == r2.Offset;
            }


            public static Polyline BuildBoundingPolygon(this OperationList d)
            {
                if (d == null)
                {
                    Logger.Error(StringTable.NullOperationListForPolygon());

                    return null;
                }

                List<BoundingBox> ls = new List<BoundingBox>();

                List<Curve2> F = new List<Curve2>();

                // An empty operation list gives an empty polyline after a warning, not null; the
                // same happens below when no quote has a source with curves.
                if (d.Operations.Count == 0)
                {
                    Logger.Warning(StringTable.NoOperationsForPolygon());

                    return new Polyline();
                }

                // Only quotes with a Source contribute, and their Links curves are concatenated in
                // quote order.
                foreach (PriceQuote l in d.Operations)
                {
                    if (l.Source != null)
                    {
                        List<Curve2> U = l.Source.Links.ToList();

                        F = F.Concat(U).ToList();
                    }
                }

                if (F.Count == 0)
                {
                    Logger.Warning(StringTable.NoCurvesForPolygon());

                    return new Polyline();
                }

                // Curves are merged into chains at 1e-06 and each chain's box is taken;
                // BoundsOfBoxes unites these boxes into one.
                List<CompositeCurve> D = F.MergeCloseChains(1e-06);

                foreach (CompositeCurve u in D)
                {
                    ls.Add(u.BoundsOfShapeGroup());
                }

                BoundingBox U1 = ls.BoundsOfBoxes();

                double uY = U1.Max.Y;
                double ly = U1.Min.Y;
                double ux = U1.Max.X;
                double lx = U1.Min.X;

                // The outline runs top-left, top-right, bottom-right, bottom-left and back to
                // top-left, closing with five points and leaving Z unset. For a union box from
                // (1,2) to (4,6), the points are (1,6), (4,6), (4,2), (1,2), (1,6), which give a
                // width of 3 and a height of 4 in the readers.
                Polyline N = new List<Vector3D>()
                {
                    new Vector3D() { X = lx, Y = uY },
                    new Vector3D() { X = ux, Y = uY },
                    new Vector3D() { X = ux, Y = ly },
                    new Vector3D() { X = lx, Y = ly },
                    new Vector3D() { X = lx, Y = uY }
                }.CreatePointChain();

                return N;
            }







            public static double GetBoundingHeight(this OperationList d)
            {
                if (d == null)
                {
                    Logger.Error(StringTable.NullOperationListForHeight());

                    return 0;
                }

                // Height is the Y component of the same box's Direction(). Like width, it rebuilds
                // the polygon on every call.
                Polyline x = d.BuildBoundingPolygon();
                BoundingBox z = x.BoundsOfShapeGroupWrapper();

                if (z == null)
                    return 0;

                return z.Direction().Y;
            }

            public static double GetStartCoordinateY(this OperationList d)
            {
                // A null list returns 0 without logging, and SolveEquilibrium treats that 0 as a
                // rejected source.
                if (d == null)
                    return 0;

                Polyline x = d.BuildBoundingPolygon();
                BoundingBox z = x.BoundsOfShapeGroupWrapper();

                if (z == null)
                    return 0;

                // Max.Y is the top edge of the rectangle.
                return z.Max.Y;
            }

            public static NodeSet BuildAssemblyTree(this NetworkModel d)
            {
                if (d == null)
                {
                    Logger.Error(StringTable.NullModelForTree());

                    return null;
                }

                // At least one edge is required; a model with nodes only logs an error and returns
                // null.
                if (d.Edges == null || d.Edges.Count == 0)
                {
                    Logger.Error(StringTable.NoEdgesForTree());

                    return null;
                }

                // ls and rs are parallel lists: a tree and its weight are added together, and only
                // when the tree exists, so rs[i] weights ls[i].
                List<NodeSet> ls = new List<NodeSet>();
                List<double> rs = new List<double>();

                foreach (Edge r in d.Edges)
                {
                    NodeSet o = r.BuildNodeTree();

                    if (o != null)
                    {
                        ls.Add(o);
                        // Weights are the MeasureNode and MeasureRoute terms that MeasureAssembly
                        // sums, so when every tree exists they add up to MeasureAssembly of the
                        // model.
                        rs.Add(r.MeasureNode());
                    }
                }

                foreach (Node R in d.Nodes)
                {
                    NodeSet o = R.BuildRouteTree();

                    if (o != null)
                    {
                        ls.Add(o);

                        rs.Add(R.MeasureRoute());
                    }
                }

                // The null filter removes nothing, since only non-null trees were added, which
                // keeps the two lists aligned for WeightedAverage.
                return ls.Where(l => l != null).ToList().WeightedAverage(rs, null);
            }

            public static NodeSet BuildUnitTree(this Group2 d)
            {
                if (d == null)
                {
                    Logger.Error(StringTable.NullGroupForTree());

                    return null;
                }

                if (d.Extent == null)
                {
                    Logger.Error(StringTable.GroupMessagePrefix() + d.UniqueId + StringTable.MissingExtentSuffix());

                    return null;
                }

                // The extent's converted value must be at least 1e-06; a smaller value logs the
                // group id and returns null.
                if (d.Extent.ConvertedValueToDouble() < 1e-06)
                {
                    Logger.Error(StringTable.GroupMessagePrefix() + d.UniqueId + StringTable.ZeroExtentSuffix());

                    return null;
                }

                // Samples are read by reflection. Any sample without Details rejects the group,
                // while a missing sample list passes.
                List<Sample> samples = (List<Sample>)Cloner.GetPropertyValue(d.Extent, StringTable.SamplesPropertyName());

                if (samples != null && samples.Any(i => i.Details == null))
                {
                    Logger.Error(StringTable.GroupMessagePrefix() + d.UniqueId + StringTable.GroupSampleDetailsMissingSuffix());

                    return null;
                }

                NodeSet s = d.Extent.ToCurveFromConvertedValue();

                List<NodeSet> ss = new List<NodeSet>() { s };
                // The extent's own tree starts with the group's whole MeasureUnit as its weight.
                List<double> ds = new List<double>() { d.MeasureUnit() };

                if (d.Members != null)
                {
                    foreach (Node R in d.Members)
                    {
                        // Members without operations are skipped; their MeasureRoute is 0, so
                        // skipping them changes no weight.
                        if (R.Operations != null)
                        {
                            NodeSet o = R.BuildRouteTree();

                            if (o != null)
                            {
                                ss.Add(o);

                                double p = R.MeasureRoute();
                                ds.Add(p);

                                // Each member or link tree that is added has its weight subtracted
                                // from the first entry, so the extent keeps only the remainder.
                                // Example: MeasureUnit 10, made of area term 6, links 3 and
                                // members 1, leaves 6 for the extent. A member or link whose tree
                                // is null is not subtracted, so its share stays with the extent.
                                ds[0] -= p;
                            }
                        }
                    }
                }

                if (d.Links != null && d.Links.Count != 0)
                {
                    foreach (Edge K in d.Links)
                    {
                        NodeSet o = K.BuildNodeTree();

                        if (o != null)
                        {
                            ss.Add(o);

                            double p = K.MeasureNode();
                            ds.Add(p);

                            ds[0] -= p;
                        }
                    }
                }

                return ss.WeightedAverage(ds, null);
            }

            public static NodeSet BuildNodeTree(this Edge d)
            {
                if (d == null)
                {
                    Logger.Error(StringTable.NullEdgeForTree());

                    return null;
                }

                // An edge without an axis, or with an axis value below 1e-06, is still accepted
                // when at least one source has a non-empty operation list; it is then built from
                // its sources alone after a warning.
                if (d.Axis == null || d.Axis.ConvertedValueToDouble() < 1e-06)
                {
                    if (!(d.Sources != null && d.Sources.Any(e => e.Operations != null) && d.Sources.Any(e => e.Operations != null && e.Operations.Operations.Count() != 0)))
                    {
                        Logger.Warning(StringTable.EdgeMessagePrefix() + d.UniqueId + StringTable.MissingAxisSuffix());

                        return null;
                    }

                    Logger.Warning(StringTable.EdgeMessagePrefix() + d.UniqueId + StringTable.AxisWithoutValueSuffix());
                }

                // Axis samples are read by reflection, and a sample without Details rejects the
                // edge.
                List<Sample> samples = (List<Sample>)Cloner.GetPropertyValue(d.Axis, StringTable.SamplesPropertyName());
                if (samples != null && samples.Any(i => i.Details == null))
                {
                    Logger.Error(StringTable.EdgeMessagePrefix() + d.UniqueId + StringTable.EdgeSampleDetailsMissingSuffix());
                    return null;

                }

                List<NodeSet> ls = new List<NodeSet>();
                List<double> ds = new List<double>();

                double dmax = 0;

                // The axis adds its own tree only when its value is at least 1e-06 and it has a
                // sample list. The weight is ExcessValueAndAccrued().First times the axis value
                // when the edge has sources, else region area times that value. MeasureNode
                // instead chooses between these terms by whether the summed source measure is
                // positive.
                if (d.Axis != null && d.Axis.ConvertedValueToDouble() >= 1e-06 && samples != null)
                {
                    if (d.Sources != null && d.Sources.Count != 0)
                    {
                        double E = d.ExcessValueAndAccrued().First;
                        dmax = E * d.Axis.ConvertedValueToDouble();
                    }
                    else
                        dmax = d.ComputeRegionArea() * d.Axis.ConvertedValueToDouble();

                    NodeSet o = d.Axis.ToCurveFromConvertedValue();

                    // A zero axis weight leaves the axis tree out.
                    if (o != null && dmax != 0)
                    {
                        ls.Add(o);
                        ds.Add(dmax);
                    }
                }

                // Sources with operations join with their MeasureRoute as weight. A source whose
                // tree is null or whose measure is 0 is left out, so the empty sets from
                // BuildRouteTree never enter.
                foreach (Node R in d.Sources ?? Enumerable.Empty<Node>())
                {
                    if (R.Operations != null)
                    {
                        NodeSet o = R.BuildRouteTree();
                        double s = R.MeasureRoute();

                        if (o != null && s != 0)
                        {
                            ls.Add(o);
                            ds.Add(R.MeasureRoute());
                        }
                    }
                }

                // With neither an axis tree nor a source tree there is nothing to combine; an
                // error is logged and null returned.
                if (ls.Count == 0)
                {
                    Logger.Error(StringTable.NoTreesForEdge());

                    return null;
                }

                return ls.Where(l => l != null).ToList().WeightedAverage(ds, null);
            }

            public static NodeSet BuildRouteTree(this Node d)
            {
                if (d == null)
                {
                    Logger.Error(StringTable.NullNodeForTree());

                    return null;
                }

                List<NodeSet> ls = new List<NodeSet>();
                List<double> dmaxs = new List<double>();

                // A node without operations gets an empty NodeSet after a warning rather than
                // null, so callers that only test for null still accept it.
                if (d.Operations == null || d.Operations.Operations.Count() == 0)
                {
                    Logger.Warning(StringTable.NodeMessagePrefix() + d.UniqueId + StringTable.NoOperationsSuffix());

                    return new NodeSet(new List<GraphNode>(), new List<double>());
                }


                // A single quote without a Unit rejects the node with null, since every quote
                // becomes a unit of the result.
                if (d.Operations.Operations.Any(e => e.Unit == null))
                {
                    Logger.Error(StringTable.NodeMessagePrefix() + d.UniqueId + StringTable.MissingUnitSuffix());

                    return null;
                }

                List<PriceQuote> L = d.Operations.Operations;

                foreach (PriceQuote l in L)
                {
                    // Each quote becomes a one-unit NodeSet weighted by its quantity times the
                    // node length. Example: length 5 with quantities 2 and 3 gives weights 10 and
                    // 15, whose sum 25 equals MeasureRoute for the node.
                    double dmax = l.GetQuantity() * d.GetLength();

                    dmaxs.Add(dmax);

                    List<GraphNode> units = new List<GraphNode>() { l.Unit };
                    List<double> weights = new List<double>() { 1 };

                    NodeSet o = new NodeSet(units, weights);

                    ls.Add(o);
                }

                return ls.Where(l => l != null).ToList().WeightedAverage(dmaxs, null);
            }

            public static double MeasureRoute(this Node d)
            {
                if (d == null)
                {
                    Logger.Error(StringTable.NullNodeForMeasure());

                    return 0;
                }

                // The measure is the node length times the total quantity of its quotes, and stays
                // 0 when there is no operation list.
                double de = 0;

                if (d.Operations != null)
                {
                    double tX = 0;
                    double M = d.GetLength();

                    List<PriceQuote> quotes = d.Operations.Operations;

                    foreach (PriceQuote h in quotes)
                    {
                        double tx = h.GetQuantity();
                        tX += tx;
                    }

                    de = M * tX;
                }

                return de;
            }

    

            public static Graph3 ToGraph(this Node d)
            {
                if (d == null)
                {
                    Logger.Error(StringTable.NullNodeForGraph());

                    return null;
                }

                // A measure curve is required before any graph is built; without one an error is
                // logged and null returned.
                if (d.Measure == null)
                {
                    Logger.Error(StringTable.NullMeasureForGraph());

                    return null;
                }

                // A node without operations yields an empty table with weight 0 after a warning,
                // rather than null.
                if (d.Operations == null)
                {
                    Logger.Warning(StringTable.NullOperationsForGraph());

                    return new NodeSet(new List<GraphNode>(), new List<double>()).ToWeightings(0d).AsTable();
                }

                // The route tree is weighted by MeasureRoute, the same total as its quote weights,
                // and then converted to a table.
                Series n = d.BuildRouteTree().ToWeightings(d.MeasureRoute());

                return n.AsTable();
            }

            public static double MeasureAssembly(this NetworkModel d)
            {
                // Edges are required and nodes are optional; the total is each edge's MeasureNode
                // plus each node's MeasureRoute.
                if (d == null || d.Edges == null)
                {
                    Logger.Error(StringTable.NullModelForMeasure());

                    return 0;
                }

                double ds = 0;

                foreach (Edge h in d.Edges)
                    ds += h.MeasureNode();

                if (d.Nodes != null)
                {
                    foreach (Node R in d.Nodes)
                        ds += R.MeasureRoute();
                }

                return ds;
            }

            public static double MeasureUnit(this Group2 d)
            {
                if (d == null)
                {
                    Logger.Error(StringTable.NullGroupForMeasure());

                    return 0;
                }

                double de = 0;

                if (d.Extent != null)
                    de = d.Extent.ConvertedValueToDouble();

                // The group's own term is region area times the extent value, 0 without an extent;
                // area 2 and extent 3 give 6 before links and members are added.
                double dh = d.ComputeRegionArea() * de;

                // Links and Members are summed only when present, like Extent above; a null
                // collection adds nothing.
                return dh + (d.Links?.Sum(i => i.MeasureNode()) ?? 0) + (d.Members?.Sum(r => r.MeasureRoute()) ?? 0);
            }

            public static double MeasureNode(this Edge d)
            {
                if (d == null)
                {
                    Logger.Error(StringTable.NullEdgeForMeasure());

                    return 0;
                }

                double dk = 0;

                double iB = 0;

                // iB sums MeasureRoute over all sources and is 0 when there are none.
                if (d.Sources != null && d.Sources.Count != 0)
                {
                    foreach (Node R in d.Sources)
                    {
                        iB += R.MeasureRoute();
                    }
                }

                if (d.Axis != null)
                {
                    // With a positive source sum, the axis term is ExcessValueAndAccrued().First
                    // times the axis value. Otherwise it is region area times that value. Example:
                    // source sum 12, First 0.5 and axis 4 give 2 + 12 = 14; with no source
                    // measure, area 3 and axis 4 give 12. An edge without an axis returns only iB.
                    if (iB > 0)
                    {
                        double E = d.ExcessValueAndAccrued().First;

                        dk = E * d.Axis.ConvertedValueToDouble();
                    }
                    else
                        dk = d.ComputeRegionArea() * d.Axis.ConvertedValueToDouble();
                }

                return dk + iB;
            }
            public static Graph3 ToGraph(this Group2 d)
            {
                if (d == null)
                {
                    Logger.Error(StringTable.NullGroupForGraph());

                    return null;
                }

                // Members and Extent are required, while Links may be null and is treated as
                // empty.
                if (d.Members == null)
                {
                    Logger.Error(StringTable.NullMembersForGraph());

                    return null;
                }

                if (d.Extent == null)
                {
                    Logger.Error(StringTable.NullExtentForGraph());

                    return null;
                }

                List<Graph3> ls = new List<Graph3>();

                foreach (var s in d.Links ?? new List<Edge>())
                {
                    Graph3 c = s.ToGraph();
                    // Link graphs that come back null are skipped.
                    if (c == null)
                        continue;

                    ls.Add(c);
                }

                foreach (var r in d.Members)
                {
                    // Member graphs are added as returned, without a null check.
                    ls.Add(r.ToGraph());
                }

                // The extent's graph uses the group's region area, and MergeGroups combines every
                // collected graph into one.
                ls.Add(SectionExtensions.ToGraph(d.Extent, d.ComputeRegionArea()));

                return ls.MergeGroups(null);
            }

            public static Graph3 ToGraph(this Edge d)
            {
                if (d == null)
                {
                    Logger.Error(StringTable.NullEdgeForGraph());

                    return null;
                }

                if (d.Sources == null)
                {
                    Logger.Error(StringTable.NullSourcesForGraph());

                    return null;
                }

                // The axis must be an EntryList at runtime; the cast through object checks the
                // runtime type instead of the declared one.
                if (!((object)d.Axis is EntryList))
                {
                    Logger.Error(StringTable.AxisNotEntryList());

                    return null;
                }

                List<Graph3> ls = new List<Graph3>();

                foreach (var p in d.Sources)
                {
                    // Each source graph is added as returned, without a null check.
                    ls.Add(p.ToGraph());
                }

                // The axis graph always uses ExcessValueAndAccrued().First, whether or not the
                // sources have a positive measure, unlike MeasureNode.
                ls.Add(SectionExtensions.ToGraph(d.Axis, d.ExcessValueAndAccrued().First));

                return ls.MergeGroups(null);
            }
    }
}
