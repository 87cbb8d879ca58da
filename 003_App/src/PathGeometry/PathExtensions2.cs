/*
 * Cleans, merges, groups, intersects and splits 2D geometry: segments wrapped in Coordinate items,
 * and shapes that have an outer boundary and holes. Path extraction flattens items into segments
 * and groups them with SideOf. It then merges each cluster of compatible segments onto one fitted
 * line. Pairwise searches first build a spatial index (Builders2.BuildTree or
 * SectionFactory.ToTessellated) and query it with FloatCompare.Query, so exact tests run only on
 * candidates whose bounds come within tolerance. Shape splitting cuts edges and cutters at their
 * crossings, walks the pieces into closed loops, rebuilds shapes from them and reattaches split
 * holes. Tolerances are usually squared once and compared against squared distances.
 */
using App.Core;
using App.Instruments;
using Chains;
using Contouring.Text;
using Diagnostics2;
using Factories;
using Geometry;
using Geometry.Model;
using Geometry.Items;
using Indexing;
using System;
using System.Collections.Generic;
using System.Linq;
using Shape = Geometry.Items.Shape;

namespace PathGeometry
{
    public static class PathExtensions2
    {
        /// <summary>
        /// Turns every item that is not a Curve2 into segments, projects each with
        /// ProjectLineOntoLine against Line2.XAxis and drops pieces no longer than o. It groups
        /// what remains with GroupSegments(n) and merges each group through MergeCollinear. Each
        /// result is named with StringTable.GetString1().
        /// </summary>
        public static IEnumerable<NamedInstrument> ExtractPaths(this IEnumerable<IGeometryItem> j, double k, double l = 0, bool m = false, double n = 0.000001,double o=0.000001)
        {
            // Concat is lazy, so the exploded pieces of all items are only produced when the chain
            // is later enumerated.
            IEnumerable<Segment> q = new List<Segment>();
            foreach (var t in j.Where(eT => !(eT is Curve2)))
                q = q.Concat(t.ToCurves(true).SelectMany(eT => eT.Explode()).Select(eT => eT as Segment));
            // Exploded pieces that are not Segment become null through the "as" cast; one warning
            // is logged and they are filtered out.
            if (q.Any(eT => eT == null))
            {
                Logger.LogWarning(StringTable.StringAt952());
                q = q.Where(eT => eT != null);
            }
                
            q = q.Select(eT => eT.ProjectLineOntoLine(Line2.XAxis));
            // Squaring o lets the filter use LengthSquared without square roots. With o = 0.000001
            // the bound is 1e-12, so a segment exactly 1e-6 long is dropped (the test is strict).
            var p = o * o;
            q = q.Where(eT => eT.LengthSquared() > p);
            var r = new List<Segment>();
            // k and l are squared here because MergeCollinear passes them on as squared thresholds
            // to AreCompatible and FitLine.
            var s = k * k;
            var t1 = l * l;
            foreach (var u in GroupSegments(q, n))
                r.AddRange(MergeCollinear(u, s, t1, m, n, o));
            return r.Select(eT => eT.ToNamed(StringTable.GetString1()));
        }

        /// <summary>
        /// Clusters the group with GroupConnected, using AreCompatible as the link test. Each
        /// cluster is replaced by one segment spanning all of its endpoints projected onto the
        /// fitted line. Clusters that FitLine rejects are kept unchanged, as are inputs of zero or
        /// one item.
        /// </summary>
        private static IEnumerable<Segment> MergeCollinear(this IEnumerable<Coordinate> j, double k, double l = 0, bool m = false, double n = 0.000001, double o = 0.000001)
        {
            var s = j.Select(eT => eT.GetGeometry() as Segment).ToList();
            if (s.Count() <= 1)
                return s;
            var t = new List<Segment>();
            foreach (var u in ClusterExtensions.GroupConnected(s.ToList(), (eT, eU) => eT.AreCompatible(eU, k, l, n, o), 1))
            {
                var v = FitLine(u, k, l, m, n, o);
                if (v == null)
                    t.AddRange(u);
                else
                {
                    // Example: members (0,0)-(2,0) and (1,0)-(3,0) on a line along y = 0 project
                    // to 0, 2, 1, 3. After deduplication and sorting the cluster becomes the
                    // single segment (0,0)-(3,0).
                    var x = u.SelectMany(eT => eT.GetPoints().Select(eO => eO.ProjectPointOntoCurve(v)));
                    var y = x.ToList().RemoveDuplicatePoints(0.000001);
                    y = y.SortByVaryingCoordinate(0.000001);
                    t.Add(new Segment { Start = y.First(), End = y.Last() });
                }

            }
            return t;
        }
        /// <summary>
        /// Returns null for a single-member cluster. Otherwise it takes a line through the first
        /// member's location along its vector, projects every member's location onto it and uses
        /// the bounding box of those points. The box diagonal, oriented along the line direction,
        /// is the fitted segment.
        /// </summary>
        internal static Segment FitLine(this IEnumerable<Coordinate> j, double k, double l = 0, bool m = false, double n = 0.000001, double o = 0.000001)
        {
            if (j.Count() == 1)
                return null;
            var p = j.First();
            var t = new Line2 { Origin = p.GetLocation(), Direction = p.GetVector() };
            var r = j.Select(eT => eT.GetLocation().ProjectPointOntoLine(t)).ToList().RemoveDuplicatePoints(0.000001).BoundingBox();
            // When m is set, a span whose squared length exceeds k - o is rejected with a warning.
            // Callers pass k already squared, so it is compared with squared lengths.
            if(m)
            {
                var q = r.ComputeDisplacement();
                if(q.LengthSquared() > k - o)
                {
                    Logger.LogWarning(StringTable.StringAt953());
                    return null;
                }
            }
            return CurveFactory.OrientAlong(r.Diagonal(), t.Direction);
        }
        /// <summary>
        /// Two segments are compatible only if p.Start lies within squared distance l + o of its
        /// projection onto q. At least one of three projected points (p.End and p.Start onto q,
        /// q.Start onto p) must also lie within squared distance m + o of the other segment.
        /// Non-segment geometry is never compatible.
        /// </summary>
        internal static bool AreCompatible(this Coordinate j, Coordinate k, double l, double m, double n = 0.000001, double o = 0.000001)
        {
            var p = j.GetGeometry() as Segment;
            var q = k.GetGeometry() as Segment;
            if (p == null || q == null)
                return false;
            // Flipped is set on the shared segment instance only for these projections and cleared
            // straight after, so later uses of q see it unflipped.
            q.Flipped = true;
            var r = p.Start.ProjectPointOntoCurve(q);
            var s = p.End.ProjectPointOntoCurve(q);
            q.Flipped = false;
            if (r.SquaredDistance(p.Start) > l + o)
                return false;
            // The same temporary flip is applied to p to project q.Start back onto it.
            p.Flipped = true;
            var t = q.Start.ProjectPointOntoCurve(p);
            p.Flipped = false;
            if (s.SquaredDistance(q, false) >= m + o && r.SquaredDistance(q, false) >= m + o && t.SquaredDistance(p, false) >= m+o)
                return false;
            return true;
        }
        /// <summary>
        /// Unions j's segment with the segments in k. Every resulting piece is rebuilt from j
        /// through Rebuild. If j is not a segment, an error is logged and j is returned alone;
        /// non-segments in k are dropped with a warning.
        /// </summary>
        public static List<Coordinate> UnionWith(Coordinate j, List<Coordinate> k, double l = 0.000001)
        {
            var m = j.GetGeometry() as Segment;
            if (m == null)
            {
                ReportConversionError();
                return new List<Coordinate> { j };
            }
                
            var n = k.Select(eY => eY.GetGeometry() as Segment).ToList();
            if (n.Any(eY => eY == null))
            {
                ReportNonSegmentWarning();
                n = n.Where(eY => eY != null).ToList();
            }
            var aa = new List<Segment> { m }.UnionCurves(n, l);
            var o = new List<Coordinate>();
            foreach (var p in aa)
                o.Add(j.Rebuild(p));
            return o;
        }
        /// <summary>
        /// Unions each shape in j with the outer boundaries of all shapes in k. Each resulting
        /// surface's segments are mapped back to original edges through RestoreEdges before they
        /// become the terms of a new shape. One outer boundary that cannot become a polyline makes
        /// the whole call return null.
        /// </summary>
        public static List<Shape> UnionWith(this List<Shape> j, List<Shape> k, double l = 0.000001)
        {
            var m = new List<Polyline>();
            var n = new List<Coordinate>();
            foreach (var o in k)
            {
                var p = o.GetOuter().ToPolyline();
                if (p == null)
                {
                    Logger.LogError(StringTable.StringAt954());
                    return null;
                }
                    
                m.Add(p);
                // The edges of every shape in k are gathered once so each result can also match
                // pieces that came from the other shapes.
                n.AddRange(o.GetEdges());
            }
            var q = new List<Shape>();
            foreach (var r in j)
            {
                var s = r.GetOuter().ToPolyline();
                if (s == null)
                {
                    Logger.LogError(StringTable.StringAt954());
                    return null;
                }
                    
                var t = r.GetEdges();
                t.AddRange(n);
                foreach(var u in s.UnionSurfaces(m,  l))
                {
                    var v = u.GetSegments().RestoreEdges(t, l);
                    q.Add(r.WithTerms(v));
                }
                    
            }
            return q;
        }
        /// <summary>
        /// For each new segment, each original edge whose segment lies within l of both endpoints
        /// yields a copy rebuilt from that original edge. Several matching edges give several
        /// copies; a segment with no match is kept plain. Any original edge that is not a segment
        /// makes the call return null.
        /// </summary>
        private static List<Coordinate> RestoreEdges(this List<Segment> j, List<Coordinate> k, double l = 0.000001)
        {
            var m = l * l;

            var n = new List<Coordinate>();
            var o = new List<Tuple<Coordinate, Segment>>();
            foreach (var p in k)
            {
                var q = p.GetGeometry() as Segment;
                if (q == null)
                {
                    Logger.LogError(StringTable.StringAt955());
                    return null;
                }
                o.Add(new Tuple<Coordinate, Segment>(p, q));
            }
            foreach (var r in j)
            {
                var s = false;
                foreach (var t in o)
                    if (r.Start.SquaredDistance(t.Item2, false) <= m && r.End.SquaredDistance(t.Item2, false) <= m)
                    {
                        s = true;
                        n.Add(t.Item1.Rebuild(r));
                    }
                if (!s)
                    n.Add(r);
            }
            return n;
        }
        /// <summary>
        /// Finds the shared geometry of segment pairs. Only pairs whose bounding boxes come within
        /// k and that pass SegmentsEqual at 1e-6 reach IntersectCurvePair. Non-segment items are
        /// skipped with a warning, and null results are not collected.
        /// </summary>
        public static List<Curve3> FindIntersections(this List<Coordinate> j, double k = 0.000001)
        {
            var l = new List<Curve3>();
            var m = new List<Segment>();
            foreach (var n in j)
            {
                var o = n.GetGeometry() as Segment;
                if (o == null)
                    ReportNonSegmentWarning();
                else
                    m.Add(o);
            }
            var p = Builders2.BuildTree(m.Select((eO, eP) => Builders2.CreateCluster(eP, eO.BoundingBox().ToCurvePairSet())), 16, 16, 60);
            // The r > q test handles each pair once and skips an index's match with itself, which
            // is also why the loop stops before the last index.
            for (var q = 0; q < m.Count-1; q++)
                foreach (var r in FloatCompare.Query(p, m[q].BoundingBox().ToCurvePairSet(), k))
                    if(r>q && m[q].SegmentsEqual(m[r], 0.000001))
                    {
                        var s = m[q].IntersectCurvePair(m[r], k);
                        if (s != null)
                            l.Add(s);
                    }
            return l;
        }
        /// <summary>
        /// Within each group from GroupByProximityAll, each shape becomes a list holding its outer
        /// path first, followed by its holes. Shapes with an open outer boundary or any open hole
        /// are left out with a warning. Each candidate pair then has its outer paths intersected,
        /// and every piece is combined through UnionSolids with the merged holes of both shapes.
        /// </summary>
        public static List<Curve3> FindIntersections(this List<Shape> j, double k = 0.000001)
        {
            var l = new List<Curve3>();
            foreach (var m in j.GroupByProximityAll(k))
            {
                var n = new List<List<Path2>>();
                foreach (var o in m)
                {
                    var p = new List<Path2>();
                    var q = o.GetOuter();
                    if (!q.IsClosed(k))
                    {
                        ReportOpenBoundaryWarning();
                        continue;
                    }
                    p.Add(q);
                    var r = true;
                    foreach (var s in o.GetInnerBoundaries())
                    {
                        if(!s.IsClosed(k))
                        {
                            r = false;
                            ReportOpenBoundaryWarning();
                            break;
                        }
                        p.Add(s);
                    }
                    if(r)
                        n.Add(p);
                }
                // The index holds only outer boundaries (element 0); its positions match the
                // indices of n, so x can index n directly.
                var t = Builders2.BuildTree(n.Select((eP, eQ) => Builders2.CreateCluster(eQ, eP[0].BoundingBox().ToCurvePairSet())), 16, 16, 60);
                for(var u=0; u<n.Count-1; u++)
                {
                    var v = n[u][0];
                    var w = n[u].Skip(1).ToList();
                    foreach (var x in FloatCompare.Query(t, v.BoundingBox().ToCurvePairSet(), k))
                        if(x > u)
                        {
                            var y = n[x][0];
                            var z = n[x].Skip(1).ToList();
                            z.AddRange(w);
                            z = z.MergeSegments(k);
                            foreach (Path2 aa in v.IntersectPaths(y, k))
                                l.AddRange(aa.UnionSolids(z, k));
                        }    
                }    
            }
            return l;
        }
        /// <summary>
        /// Greedy grouping: an item is compared only with the first member of each existing group
        /// and joins the first group it matches. Grouping therefore depends on order. An item close
        /// to a later member but not to a group's head starts a new group.
        /// </summary>
        public static List<List<Coordinate>> GroupByProximity(this List<Coordinate> j, double k = 0.000001)
        {
            var l = new List<List<Coordinate>>();
            foreach (var m in j)
            {
                var n = false;
                foreach (var o in l)
                    if (m.SegmentsEqual(o[0], k))
                    {
                        o.Add(m);
                        n = true;
                        break;
                    }
                if (!n)
                    l.Add(new List<Coordinate> { m });
            }
            return l;
        }
        /// <summary>
        /// Same greedy head-only grouping as GroupByProximity, using SharesBoundary as the match
        /// test.
        /// </summary>
        public static List<List<Shape>> GroupByProximityAll(this List<Shape> j, double k = 0.000001)
        {
            var l = new List<List<Shape>>();
            foreach (var m in j)
            {
                var n = false;
                foreach (var o in l)
                    if (m.SharesBoundary(o[0], false, k))
                    {
                        o.Add(m);
                        n = true;
                        break;
                    }
                if (!n)
                    l.Add(new List<Shape> { m });
            }
            return l;
        }
        public static IEnumerable<IEnumerable<Coordinate>> GroupSegments(this IEnumerable<Coordinate> j, double k=0.000001) => j.GroupSegmentsWithIndices(k).First;

        /// <summary>
        /// Groups with the same head-only rule, joining a group when SideOf against its head is
        /// non-zero. Alongside the groups it records each item's original index, so MergeGroups can
        /// put merged results back in their input positions.
        /// </summary>
        internal static Pair<List<List<Coordinate>>, List<List<int>>> GroupSegmentsWithIndices(this IEnumerable<Coordinate> j, double k= 0.000001)
        {
            var l = new List<List<Coordinate>>();
            var m = new List<List<int>>();
            foreach (var n in j.Select((eP, eQ) => new Tuple<Coordinate,int>(eP, eQ)).ToList())
            {
                var o = false;
                for (var p = 0; p < l.Count; p++)
                {
                    if (n.Item1.SideOf(l[p][0], k) != 0)
                    {
                        l[p].Add(n.Item1);
                        m[p].Add(n.Item2);
                        o = true;
                        break;
                    }
                }
                if (!o)
                {
                    l.Add(new List<Coordinate> { n.Item1 });
                    m.Add(new List<int> { n.Item2 });
                }
            }
            return new Pair<List<List<Coordinate>>, List<List<int>>> { First = l, Second = m };
        }
        /// <summary>
        /// For each item of j, in order, lists the items of k whose indexed bounds come within m
        /// and whose MinimumDistance (l true) or DistanceDynamic (l false) is below m.
        /// </summary>
        public static List<List<A>> FindNeighbours<A>(this IEnumerable<IGeometryItem> j, IEnumerable<A> k,bool l = true, double m = 0.000001) where A : IGeometryItem
        {
            var n = SectionFactory.ToTessellated(k, 16, 16, 60);
            if (l)
                return j.Select(eT => FloatCompare.Query(n, eT.GetBounds().ToCurvePairSet(), m).Where(eQ => eT.MinimumDistance(eQ) < m).ToList()).ToList();
            return j.Select(eT => FloatCompare.Query(n, eT.GetBounds().ToCurvePairSet(), m).Where(eQ => eT.DistanceDynamic(eQ) < m).ToList()).ToList();
        }
        /// <summary>
        /// The bounding-box test compares squared node distance against m = l squared as a cheap
        /// prefilter. The exact MinimumDistance or DistanceDynamic test then uses l itself.
        /// </summary>
        public static List<List<IGeometryItem>> FindNeighbours(this IEnumerable<IGeometryItem> j, bool k = true, double l = 0.000001)
        {
            var m = l * l;
            Func<IGeometryItem, Node> n = eP => eP.GetBounds().ToCurvePairSet();
            Func<Node, Node, bool> o = (eP, eQ) => FloatCompare.SquaredDistance(eP, eQ) < m;
            if (k)
                return ClusterExtensions.ClusterByDistance(j.ToList(), n, o, (eP, eQ) => eP.MinimumDistance(eQ) < l, 1);
            return ClusterExtensions.ClusterByDistance(j.ToList(), n, o, (eP, eQ) => eP.DistanceDynamic(eQ) < l, 1);
        }
        /// <summary>
        /// Removes later duplicates of a segment, meaning segments with the same endpoints in
        /// either direction within k, and keeps the first occurrence. Example: [A (0,0)-(1,0), B, C
        /// (1,0)-(0,0)] becomes [A, B]. Both loops run backwards, so RemoveAt only shifts indices
        /// that have already been visited.
        /// </summary>
        public static List<Coordinate> RemoveRedundantPoints(this List<Coordinate> j, double k = 0.000001)
        {
            var l = k * k;

            var m = new List<Coordinate>(j);
            for (var n = m.Count - 2; n >= 0; n--)
            {
                var o = m[n].GetGeometry() as Segment;
                if (o == null)
                    ReportNonSegmentWarning();
                else
                    for (var p = m.Count - 1; p > n; p--)
                    {
                        var q = m[p].GetGeometry() as Segment;
                        if (q == null)
                            ReportNonSegmentWarning();
                        else if (o.Start.SquaredDistance(q.Start) <= l && o.End.SquaredDistance(q.End) <= l)
                            m.RemoveAt(p);
                        else if (o.Start.SquaredDistance(q.End) <= l && o.End.SquaredDistance(q.Start) <= l)
                            m.RemoveAt(p);
                    }
                        
            }
            return m;
        }
        /// <summary>
        /// Reports pairs of curves whose distance is above l but at most k: near misses that
        /// neither touch nor overlap. Each query box is inflated by k so every pair within that
        /// distance is a candidate, and q &gt; p reports each pair once.
        /// </summary>
        public static List<List<Curve3>> FindShortPairs(this IEnumerable<IGeometryItem> j, double k, double l = 0.000001)
        {
            var m = j.GetCurves(true);
            var n = new List<List<Curve3>>();
            var o = Builders2.BuildTree(m.Select((eP, eQ) => Builders2.CreateCluster(eQ, NodeAccess.BoundingBox((Coordinate)eP).ToCurvePairSet())), 16, 16, 60);
            for (var p = 0; p < m.Count-1; p++)
                foreach (var q in FloatCompare.Query(o, NodeAccess.BoundingBox((Coordinate)m[p]).Inflate(k).ToCurvePairSet(), 0.000001))
                    if(q>p)
                    {
                        var r = GeometryExtensions3.Distance(m[p], m[q], 0.000001);
                        if (r > l && r <= k)
                            n.Add(new List<Curve3> { m[p], m[q] });
                    }
            return n;
        }
        internal static void ReportConversionError() => Logger.LogError(StringTable.StringAt954());
        internal static void ReportOpenShapeError() => Logger.LogError(StringTable.StringAt956());
        internal static void ReportDegenerateError() => Logger.LogError(StringTable.StringAt957());
        /// <summary>
        /// Groups items with SideOf, merges each group through MergeGroup and writes the merged
        /// items back at their original indices. The gap-filling items that merging creates are
        /// appended after them. l squared is passed into the lateral slot of AreCompatible and
        /// FitLine's span limit; k squared is passed into the gap slot.
        /// </summary>
        public static IEnumerable<Coordinate> MergeGroups(this IEnumerable<Coordinate> j, double k, double l, bool m = false, double n = 0.000001,double o=0.000001)
        {
            var p = l * l;
            var q = k * k;
            var r = j.GroupSegmentsWithIndices(k: n);
            var s = new List<Coordinate>();
            for (var t = 0; t < r.First.Count; t++)
            {
                var u = r.First[t].MergeGroup(p, q, m, n,o);
                r.First[t] = u.First.ToList();
                s.AddRange(u.Second);
            }
            // MergeGroup returns each group in its local index order, so position l2 of group k2
            // maps to original index r.Second[k2][l2].
            var v = new Coordinate[j.Count()];
            for (var k2 = 0; k2 < r.First.Count; k2++)
            {
                for (var l2 = 0; l2 < r.First[k2].Count; l2++)
                    v[r.Second[k2][l2]] = r.First[k2][l2];
            }
            return v.Concat(s);
        }
        /// <summary>
        /// Pairs each item with its local index, clusters compatible items and, for each fitted
        /// cluster, snaps every member onto the line. A member's location and origin are projected
        /// to give the new start and end. First holds the results in local index order; Second
        /// holds the gap segments from FillGaps.
        /// </summary>
        private static Pair<IEnumerable<Coordinate>, IEnumerable<Coordinate>> MergeGroup(this IEnumerable<Coordinate> j, double k, double l = 0, bool m = false, double n = 0.000001,double o=0.000001)
        {
            if(j.Count()<=1)
                return new Pair<IEnumerable<Coordinate>, IEnumerable<Coordinate>>{First=j,Second=new List<Coordinate>()};

            var p = new List<Tuple<Coordinate, int>>();
            var q = new List<Coordinate>();
            foreach (var s in ClusterExtensions.GroupConnected(j.Select((eQ, eR) => new Tuple<Coordinate, int>(eQ, eR)).ToList(), (eT, eU) => eT.Item1.AreCompatible(eU.Item1, k, l, n, o), 1))
            {
                var t = s.Select(eT => eT.Item1).FitLine(k, l, m, n, o);
                if (t == null)
                    p.AddRange(s);
                else
                {
                    var u = s.Select(eT => new Tuple<Coordinate, int>(eT.Item1.Rebuild(new Segment { Start = eT.Item1.GetLocation().ProjectPointOntoCurve(t), End = eT.Item1.GetOrigin().ProjectPointOntoCurve(t) }), eT.Item2));
                    p.AddRange(u);
                    q.AddRange(u.Select(eO => eO.Item1).ToList().FillGaps(o));
                }

            }
            var r = new Coordinate[p.Count];
            foreach (var u in p)
                r[u.Item2] = u.Item1;
            return new Pair<IEnumerable<Coordinate>, IEnumerable<Coordinate>> { First = r, Second = q };
        }
        /// <summary>
        /// Merges the segments and sorts their endpoints along the varying coordinate. Points 1-2,
        /// 3-4 and so on then lie between consecutive merged pieces. Example: pieces [0,2], [3,5]
        /// and [7,8] give points 0, 2, 3, 5, 7, 8 and gaps 2-3 and 5-7. Zero or one input yields no
        /// gaps.
        /// </summary>
        private static List<Coordinate> FillGaps(this List<Coordinate> j, double k = 0.000001)
        {
            if (j.Count <= 1)
                return new List<Coordinate>();
            var l = k * k;
            var m = j.Select(eP => eP.GetGeometry() as Segment).ToList().MergeSegments(k, false).SelectMany(eP => eP.GetPoints()).ToList();
            m = m.SortByVaryingCoordinate(0.000001);
            var n = new List<Segment>();
            for (var o = 1; o < m.Count - 1; o += 2)
            {
                var p = m[o];
                var q = m[o + 1];
                n.Add(new Segment { Start = p, End = q });
            }
            // Geometry.Model.Shape is a different type from the Shape alias used elsewhere here.
            // When any item is not one, each gap is rebuilt from an item whose points touch the
            // gap's ends.
            if(j.Any(eP => !(eP is Geometry.Model.Shape)))
            {
                var s = new List<Coordinate>();
                foreach (var t in n)
                {
                    var u = FirstIfConnected(j.Where(eQ => eQ.GetPoints().Any(eR => eR.SquaredDistance(t.Start) < l || eR.SquaredDistance(t.End) < l)).ToList());
                    s.Add(u.Rebuild(t));
                }
                return s;
            }
            return n.Select(eT => eT as Coordinate).ToList();
        }
        /// <summary>
        /// For each collected point and each candidate curve, the point is projected onto the
        /// curve. The pair is kept when the squared distance is above l squared and at most k
        /// squared, so a point lying on its own curve (distance 0) is not reported.
        /// </summary>
        public static List<List<Point2>> FindNearPairs(this IEnumerable<IGeometryItem> j, double k, double l = 0.000001)
        {
            var m = k * k;
            var n = l * l;
            var o = new List<List<Point2>>();
            var p = j.CollectPoints();
            var q = SectionFactory.ToTessellated(j.GetCurves(true), 16, 16, 60);
            foreach (var r in p)
                foreach (var s in FloatCompare.Query(q, r.BoundingBox().Inflate(k).ToCurvePairSet(), 0.000001))
                {
                    var t = s.ProjectPoint(r);
                    var u = r.SquaredDistance(t);
                    if(u>n && u <= m)
                        o.Add(new List<Point2> { r, t });
                }
            return o;
        }
        /// <summary>
        /// Clusters the collected points by distance k, then removes duplicates within l. Only
        /// clusters with at least two distinct points remain, so exactly coincident points alone do
        /// not count.
        /// </summary>
        public static List<List<Point2>> FindClusters(this IEnumerable<IGeometryItem> j, double k, double l = 0.000001)
        {
            var m = new List<List<Point2>>();
            foreach (var o in j.CollectPoints().ClusterByDistance(k,2))
            {
                var n = o.RemoveDuplicatePoints(l);
                if (n.Count > 1)
                    m.Add(n);
            }    
            return m;
        }
        /// <summary>
        /// Returns the first item if every later item IsSameKind with it; otherwise it logs a
        /// warning and returns an empty new Segment. An empty sequence throws
        /// InvalidOperationException from First.
        /// </summary>
        public static Coordinate FirstIfConnected(IEnumerable<Coordinate> j)
        {
            var k = j.First();
            foreach (var l in j.Skip(1))
                if(!k.IsSameKind(l))
                {
                    Logger.LogWarning(StringTable.StringAt958());
                    return new Segment();
                }
            return k;
        }
        /// <summary>
        /// Splits the outer boundary and every hole at self-intersections, groups the pieces and
        /// unions each group, then turns each group into one shape. The group's first polyline
        /// becomes the outer boundary and the rest are merged into holes. Any edge matching an
        /// original edge is rebuilt from it; otherwise the new segment is used. Any boundary that
        /// cannot become a polyline returns the input shape alone.
        /// </summary>
        public static List<Shape> BuildLoops(this Shape j, double k = 0.000001)
        {
            var l = new List<Shape>();
            var m = j.GetOuter().ToPolyline();
            if (m == null)
            {
                ReportConversionError();
                return new List<Shape> { j };
            }
                
            var n = m.SplitSelfIntersections(k);
            foreach (var o in j.GetHoles())
            {
                m = o.GetOuter().ToPolyline();
                if (m == null)
                {
                    ReportConversionError();
                    return new List<Shape> { j };
                }
                n.AddRange(m.SplitSelfIntersections(k));
            }
            var q = n.GroupByProximity3(k);
            // Walking backwards lets RemoveAt and AddRange run safely; the regrouped union results
            // are appended beyond r and are not processed again.
            for(var r=q.Count-1; r>=0; r--)
            {
                var s = q[r];
                var t = s[0].UnionSurfaces(s.Skip(1).ToList(), k);
                q.AddRange(t.GroupByProximity3(k));
                q.RemoveAt(r);
            }
            foreach(var u in q)
            {
                var v = new List<Coordinate>();
                foreach(var x in u[0].GetSegments())
                {
                    Coordinate y = null;
                    var z = false;
                    // The break stops a later non-matching hole from overwriting a match with
                    // null, since MatchEdge returns null on failure. Outer edges are only tried
                    // when no hole edge matched.
                    foreach (var aa in j.GetHoles())
                    {
                        if (z)
                            break;
                        y = x.MatchEdge(aa.GetEdges(), out z, k);
                    }
                    if (!z)
                        y = x.MatchEdge(j.GetEdges(), out z, k);
                    if (z)
                        v.Add(y);
                    else
                        v.Add(x);
                }
                var ab = j.WithTerms(v);
                var ac = new List<Shape>();
                foreach (var ad in u.Skip(1).ToList().MergeSegments(k))
                {
                    var ae = new List<Coordinate>();
                    Coordinate af = null;
                    var ag = j.GetHoleTemplate();
                    foreach (var ah in ad.GetSegments())
                    {
                        var ai = false;
                        foreach (var aj in j.GetHoles())
                        {
                            if (ai)
                                break;
                            af = ah.MatchEdge(aj.GetEdges(), out ai, k);
                        }
                        if (ai)
                            ae.Add(af);
                        else
                            ae.Add(ah);
                    }    
                    ac.Add(ag.WithTerms(ae));
                }    
                ab = ab.RebuildChildren(ac);

                l.Add(ab);
            }    
            return l;
        }
        /// <summary>
        /// Returns a copy of the first edge whose segment lies within m of both endpoints of j,
        /// rebuilt with j's geometry, and sets l. Edges that are not segments are skipped; with no
        /// match it returns null and l stays false.
        /// </summary>
        private static Coordinate MatchEdge(this Segment j, List<Coordinate> k,out bool l, double m = 0.000001)
        {
            l = false;
            var n = m * m;
            foreach (var o in k)
            {
                var p = o.GetGeometry() as Segment;
                if (p == null)
                    continue;
                if (((Coordinate)p).Project(j.Start).SquaredDistance(j.Start) <= n && ((Coordinate)p).Project(j.End).SquaredDistance(j.End) <= n)
                {
                    l = true;
                    return o.Rebuild(j);
                }
            }
            return null;
        }
        /// <summary>
        /// Splits the polyline at its self-intersections and removes each pair of pieces that run
        /// over the same span in opposite directions, meaning one's start meets the other's end
        /// within k and the reverse. The remaining overlaps are then merged.
        /// </summary>
        private static List<Polyline> SplitSelfIntersections(this Polyline j, double k=0.000001)
        {
            var l = j.GetSegments().SelfIntersections(false, k);
            var m = new List<Segment>();
            var n = k * k;
            foreach (var o in j.SplitPolyline(l, k))
                m.AddRange(o.GetSegments());
            var p = m.Count - 1;
            for (var q = 0; q < p; q++)
            {
                var r = m[q];
                for (var s = q + 1; s < m.Count; s++)
                {
                    var t = m[s];
                    if(r.Start.SquaredDistance(t.End)<=n && r.End.SquaredDistance(t.Start) <= n)
                    {
                        // s is removed before q because s > q, so index q stays valid. q--
                        // re-checks the piece that moved into slot q, and p drops by two to follow
                        // the shorter list.
                        m.RemoveAt(s);
                        m.RemoveAt(q);
                        q--;
                        p -= 2;
                        break;
                    }
                }
            }
            return m.MergeOverlaps(k);
        }
        /// <summary>
        /// Keeps only items whose length is at least k.
        /// </summary>
        public static List<Coordinate> FilterBySize(this List<Coordinate> j, double k)
        {
            var l = new List<Coordinate>();
            foreach (var n in j)
                if (n.Length() >= k)
                    l.Add(n);
            return l;
        }
        /// <summary>
        /// Keeps shapes whose area is not below k; the negated test also keeps a NaN area. When l
        /// &gt; 0, the holes are filtered recursively with l as both their area and hole limit.
        /// </summary>
        public static List<Shape> FilterBySize(this List<Shape> j, double k = 0, double l = 0)
        {
            var m = new List<Shape>();
            foreach (var o in j)
                if (!(o.Area() < k))
                {
                    if (l > 0)
                    {
                        var p = o.GetHoles().FilterBySize(l, l);
                        m.Add(o.RebuildChildren(p));
                    }
                    else
                        m.Add(o);
                }
            return m;
        }
        /// <summary>
        /// Rounds every origin and location to k digits and finds the rounded points that occur
        /// only once across all segments. It then removes every segment that has one of these
        /// dangling ends. Example: a closed triangle plus a spur B-D loses only B-D. A single pass
        /// runs, so ends newly exposed by the removal stay.
        /// </summary>
        public static List<Segment> PruneSegments(this List<Segment> j, int k = 3)
        {
            if (j == null)
            {
                Logger.LogError(StringTable.StringAt959());
                return new List<Segment>();
            }
            var m = j.Select(eK => eK.GetOrigin().RoundTo(k)).ToList();          
            var n = j.Select(eK => eK.GetLocation().RoundTo(k)).ToList();
            m.AddRange(n);
            var o = m.Where(eM => m.Count(eX => eX == eM) == 1).ToList();
            return j.Where(eX => !o.Contains(eX.GetOrigin().RoundTo(k))
            && !o.Contains(eX.GetLocation().RoundTo(k))).ToList();
        }
        /// <summary>
        /// Splits j's geometry at the points and rebuilds every piece from j. When j has vertices,
        /// each piece's vertex within l of an original vertex is replaced by that original object,
        /// so pieces reuse j's vertices at shared locations. An empty point list returns j alone.
        /// </summary>
        public static List<Coordinate> SplitBy(this Coordinate j, List<Point2> k, double l = 0.000001)
        {
            if (k.Count == 0)
                return new List<Coordinate> { j };
            var aa = j.GetGeometry().SplitCurve(k, l);
            var m = new List<Coordinate>();
            foreach (var n in aa)
                m.Add(j.Rebuild(n));
            var o = j.GetVertices();
            if(o!=null)
            {
                for (var r = 0; r < m.Count; r++)
                {
                    var s = m[r].GetVertices();
                    var t = new List<Curve2>();
                    foreach (var u in s)
                        t.Add((Curve2)u.GetGeometry());
                    foreach (var v in o)
                    {
                        var w = v.GetGeometry() as Point2;
                        for (var x = 0; x < t.Count; x++)
                        {
                            var y = t[x].GetGeometry() as Point2;
                            if (w.SquaredDistance(y) < l * l)
                                t[x] = v;
                        }
                    }
                    m[r] = m[r].WithFactors(t);
                }
            }
            return m;
        }
        /// <summary>
        /// Collects the crossing points with each curve, then splits at all of them in one call.
        /// </summary>
        public static List<Coordinate> SplitBy(this Coordinate j, List<Curve3> k, double l= 0.000001)
        {
            var m = new List<Point2>();
            foreach (var n in k)
                m.AddRange(j.GetGeometry().IntersectSegments(n, l));
            return j.SplitBy(m,l);
        }
        public static List<Coordinate> SplitBy(this Coordinate j, List<Line2> k, double l = 0.000001)
        {
            var m = new List<Point2>();
            foreach (var n in k)
                m.AddRange(j.GetGeometry().IntersectCurveDynamic(n, l));
            return j.SplitBy(m, l);
        }
        /// <summary>
        /// Crossing points with arbitrary items come from CrossingsDynamic; the splitting goes
        /// through the same point-based overload.
        /// </summary>
        public static List<Coordinate> SplitBy(this Coordinate j, IEnumerable<IGeometryItem> k, double l = 0.000001)
        {
            var m = new List<Point2>();
            foreach (var n in k)
                m.AddRange(j.CrossingsDynamic(n, l));
            return j.SplitBy(m,l);
        }
        /// <summary>
        /// Degenerate shapes are returned unchanged with an error. Otherwise the shape is refined
        /// to tolerance and passed with its normal to the private splitter.
        /// </summary>
        public static List<Shape> SplitBy(this Shape j, List<Segment> k, double l =0.000001)
        {
            if(j.IsDegenerate(l))
            {
                ReportDegenerateError();
                return new List<Shape> { j };
            }
            var m = j.GetNormal();
            return j.RefineToTolerance(m, l).SplitBy(k, m, l);
        }
        /// <summary>
        /// Only polylines for which CompareDirections against the shape's own axis returns non-zero
        /// contribute cutting segments. A shape without an axis throws.
        /// </summary>
        public static List<Shape> SplitBy(this Shape j, List<Polyline> k, double l = 0.000001)
        {
            if (j.IsDegenerate(l))
            {
                ReportDegenerateError();
                return new List<Shape> { j };
            }
            var m = ChainClustering.ToAxis(j, false, 0.000001);
            if (m == null)
                throw new Exception(StringTable.StringAt960());
            var n = new List<Segment>();
            foreach(var o in k)
                if(m.Direction.CompareDirections(o.ToAxis(l).Direction, l)!=0)
                    n.AddRange(o.GetSegments());
            return j.SplitBy(n, l);
        }
        public static List<Shape> SplitBy(this Shape j, List<Line2> k,double l=0.000001)
        {
            if (j.IsDegenerate(l))
            {
                ReportDegenerateError();
                return new List<Shape> { j };
            }
            var m = new List<Segment>();
            foreach (var o in k)
                m.AddRange(j.IntersectLine(o, l, true));
            return j.SplitBy(m, l);
        }
        public static List<Shape> SplitBy(this Shape j, IEnumerable<IGeometryItem> k, double l = 0.000001)
        {
            if (j.IsDegenerate(l))
            {
                ReportDegenerateError();
                return new List<Shape> { j };
            }
            var m = new List<Segment>();
            foreach (var o in k)
                m.AddRange(j.CrossingsDynamic(o, false, l, true));                
            return j.SplitBy(m, l);
        }
        /// <summary>
        /// The dynamic call picks the Shape or Coordinate SplitBy overload by j's runtime type. A
        /// runtime type with no matching overload throws a runtime binder exception; results that
        /// are not IGeometryItem become null.
        /// </summary>
        public static List<IGeometryItem> SplitWithCallSite(this IGeometryItem j, IEnumerable<IGeometryItem> k, double l = 0.000001)
        {
            var m = new List<IGeometryItem>();
            foreach (var o in SplitBy((dynamic)j, k, l))
                m.Add(o as IGeometryItem);
            return m;
        }
        /// <summary>
        /// Cuts each edge at its crossings with the merged cutters and cuts each cutter at edge
        /// crossings and cutter-to-cutter crossings. It keeps the cutter pieces whose midpoint lies
        /// inside the outer polyline and walks all pieces into closed loops. Loops become new
        /// shapes whose holes are added from the hole template. Each original hole is split the
        /// same way and attached to the result shape that contains it.
        /// </summary>
        private static List<Shape> SplitBy(this Shape j, List<Segment> k, Vector l, double m)
        {
            if (!j.IsClosed(false, 0.000001))
            {
                ReportOpenShapeError();
                return new List<Shape> { j };
            }
                
            var n = j.GetOuter().ToPolyline();
            if (n == null)
            {
                ReportConversionError();
                return null;
            }
                
            var o = m * m;
            var p = new List<Shape>();
            var q = new List<Coordinate>();
            var r = k.MergeSegments(0.000001, false);
            // s holds one list of split points per merged cutter; each edge crossing is added both
            // to the edge's own split list and to the cutter's list.
            var s = r.Select(eS => new List<Point2>()).ToList();
            var t = new List<Tuple<Point2, Segment>>();
            foreach(var u in j.GetEdges())
            {
                var v = new List<Point2>();
                for (var w=0; w<r.Count; w++)
                {
                    var x = r[w];
                    var y = u.Trace(x, false, m);
                    v.AddRange(y);
                    s[w].AddRange(y);
                    foreach (var aa in y)
                        t.Add(new Tuple<Point2, Segment>(aa, null));
                }
                        
                q.AddRange(u.SplitBy(v, m));
            }

            for(var z=0; z<r.Count - 1; z++)
                for (var aa = z + 1; aa < r.Count; aa++)
                {
                    var ab = r[z].Intersection(r[aa], false, m, 0.000001);
                    if(ab!= null)
                    {
                        s[z].Add(ab);
                        s[aa].Add(ab);
                    }    
                }
            var ac = new List<Segment>();
            // Inside-ness is decided by the mean of each piece's points, so a piece lying just
            // outside the boundary is discarded. Without any inside piece the shape is returned
            // unchanged.
            for(var ad=0; ad<r.Count; ad++)
                foreach (var ae in r[ad].SplitLine(s[ad], m))
                    if (GeometryExtensions3.Contains(n, new List<Point2> { ae.GetPoints().Mean() },false,m))
                        ac.Add(ae);
            if (ac.Count == 0)
                return new List<Shape> { j };
            // Each inside cutter piece is added in both directions so it can border the regions on
            // both of its sides.
            foreach(var af in ac)
            {
                q.Add(af);
                q.Add(CurveExtensions.Reverse(af));
            }    
            var ag = q.Select(eS => eS.GetVector()).ToList();
            var ah = 3.141591653589793;
            var ai = j.GetHoles();
            var aj = new List<List<Coordinate>>();
            while(q.Count>0)
            {
                var ak = new List<Coordinate> { q[0] };
                q.RemoveAt(0);
                var al = new List<Vector> { ag[0] };
                ag.RemoveAt(0);
                var am = new List<Point2> { ak[0].GetLocation() };
                var an = ak[0].GetOrigin();
                var ap = -1;
                int aq = -1;
                // From the current end an, the walk takes the unused piece starting there with the
                // largest signed angle from the last direction. Angles with a magnitude of at
                // least ah are kept only as a fallback (aq). The walk stops when the new end
                // reaches a location already visited (ap).
                while(ap==-1)
                {
                    var ar = -Math.PI;
                    var @as = al.Last();
                    ap = -1;
                    for (var at = 0; at < q.Count; at++)
                        if(an.SquaredDistance(q[at].GetLocation())<=o)
                        {
                            var au = @as.SignedArcAngle(ag[at], l);
                            if (Math.Abs(au) >= ah)
                                aq = at;
                            else if(au>=ar)
                            {
                                ar = au;
                                ap = at;
                            }    
                        }    
                    if (ap == -1)
                        ap = aq;
                    ak.Add(q[ap]);
                    al.Add(ag[ap]);
                    q.RemoveAt(ap);
                    ag.RemoveAt(ap);
                    am.Add(ak.Last().GetLocation());
                    an = ak.Last().GetOrigin();
                    ap = an.IndexOfNear(am, o);
                }
                // The pieces before the revisited point form a tail rather than part of the loop,
                // and they return to the pool. Example: walking e0, e1, e2, e3 and closing on e1's
                // start gives ap = 1, so e0 is returned and e1 to e3 form the loop.
                q.AddRange(ak.Take(ap));
                ag.AddRange(al.Take(ap));
                var av = ak.Skip(ap).ToList();
                if (av.Count == 0)
                    continue;
                var aw = new Path2 { Curves = av.Select(eO => eO.GetGeometry()).ToList() };
                var bx = aw.GetPoints();
                // Loops with area at most o (the squared tolerance) are dropped, as are loops
                // lying entirely within an existing hole.
                if (((Surface3)aw).Area(0.000001) <= o || ai.Any(eO => bx.AllWithin(eO, true, m)))
                    continue;
                aj.Add(av);
            }
            // In each chain cluster the first chain becomes the outer boundary and the rest become
            // holes; the holes are dropped when the shape has no hole template.
            var ax = j.GetHoleTemplate() != null;
            foreach (var ay in aj.ClusterChains(ax, 0.000001))
            {
                var az = j.WithTerms(new List<Coordinate>(ay[0]));
                var ba = new List<Shape>();
                foreach (var bb in ay.Skip(1))
                {
                    var bc = j.GetHoleTemplate();
                    if (bc != null)
                        ba.Add(bc.WithTerms(bb));
                }    
                az = az.RebuildChildren(ba);
                p.Add(az.RefineToTolerance(l, m));
            }
            // Holes are split by the same cutters, and each piece goes to the first result
            // containing it. Pieces contained by no result are not added.
            foreach(var bc in ai)
            {
                foreach(var bd in bc.SplitBy(r, l, m))
                    bd.AddAsHole(p, 0.000001);
            }
            return p;
        }
        /// <summary>
        /// Returns the first index within squared distance l, or -1; callers pass an already
        /// squared tolerance.
        /// </summary>
        private static int IndexOfNear(this Point2 j, List<Point2> k, double l)
        {
            for (var m = 0; m < k.Count; m++)
                if (k[m].SquaredDistance(j) <= l)
                    return m;
            return -1;
        }
        /// <summary>
        /// Adds j as a hole of the first shape in k whose outer boundary contains it, replacing
        /// that entry in place. If none contains it, nothing changes.
        /// </summary>
        private static void AddAsHole(this Shape j, List<Shape> k, double l = 0.000001)
        {
            var m = j.GetOuter();
            for (var n=0; n<k.Count; n++)
            {
                var o = k[n];
                if (o.GetOuter().ContainsGeometry(m, true, l))
                {
                    var p = o.GetHoles();
                    p.Add(j);
                    k[n] = o.RebuildChildren(p);
                    return;
                }
            }
        }
        /// <summary>
        /// Breaks the closed outer edges into closed chains, one new shape per chain with no
        /// children. It then decomposes every hole the same way and attaches each piece to the
        /// containing result.
        /// </summary>
        public static List<Shape> Decompose(this Shape j, double k = 0.000001)
        {
            if (!j.IsClosed(false, 0.000001))
            {
                ReportOpenShapeError();
                return new List<Shape> { j };
            }
            var l = new List<Shape>();
            foreach (var m in j.GetEdges().Decompose(k))
            {
                var n = j.WithTerms(m);
                l.Add(n.RebuildChildren(new List<Shape>()));
            }
            foreach(var o in j.GetHoles())
                foreach(var p in o.Decompose(k))
                    p.AddAsHole(l, 0.000001);
            return l;
        }
        /// <summary>
        /// Splits every edge at all edge geometries so edges meet only at endpoints, then collects
        /// head-to-tail runs. When a piece's end returns within k to a run start at index r, pieces
        /// r to p form a chain and are removed. Example: a(0→1), b(1→2), c(2→0) close at c. Pieces
        /// that never close are left out.
        /// </summary>
        private static List<List<Coordinate>> Decompose(this List<Coordinate> j, double k = 0.000001)
        {
            var l = new List<List<Coordinate>>();
            var m = k * k;
            var n = j.Select(eP => eP.GetGeometry()).ToList();
            var o = new List<Coordinate>();
            foreach (var s in j)
                o.AddRange(s.SplitBy(n, k));
            var q = new List<Point2>();
            for (var p = 0; p < o.Count; p++)
            {
                q.Add(o[p].GetGeometry().GetFirstPoint());
                for (var r = 0; r < q.Count; r++)
                {
                    var s = q[r];
                    if (o[p].GetGeometry().GetLastPoint().SquaredDistance(s) <= m)
                    {
                        // Setting p back by the chain's length makes the next iteration resume at
                        // index r, now holding the first piece after the removed chain.
                        var t = p - r + 1;
                        p -= t;
                        var u = new List<Coordinate>(o.Skip(r).Take(t));
                        l.Add(u);
                        q.RemoveRange(r, t);
                        o.RemoveRange(r, t);
                        break;
                    }
                }
            }
            return l;
        }
        /// <summary>
        /// Splits every item by the items whose indexed bounds come within k of it, using dynamic
        /// overload dispatch through SplitWithCallSite.
        /// </summary>
        public static List<IGeometryItem> CollectSegments(this IEnumerable<IGeometryItem> j, double k=0.000001)
        {
            var l = new List<IGeometryItem>();
            var m = SectionFactory.ToTessellated(j, 16, 16, 60);
            foreach (var o in j)
                l.AddRange(o.SplitWithCallSite(FloatCompare.Query(m, o.GetBounds().ToCurvePairSet(), k),k));
            return l;
        }
        internal static void ReportNonSegmentWarning() => Logger.LogWarning(StringTable.StringAt952());
        internal static void ReportOpenBoundaryWarning() => Logger.LogWarning(StringTable.StringAt961());
        internal static void ReportError() => Logger.LogWarning(StringTable.StringAt962());
    }
}
