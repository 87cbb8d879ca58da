/*
 * Sorts coordinates, shapes and closed polylines into clusters of similar geometry and builds, for
 * each cluster, its member list, per-member shapes rebuilt from the cluster centroid, and one
 * centred template per centroid. The shape and path entry points first drop invalid input, then
 * split members into groups whose keys include point count. For each group they compute offset
 * point features, cluster them by tolerance or by target count, and pass the results to
 * AddClusterResults or AddPathClusterResults. Those helpers append to three lists that persist
 * across groups, so clusters from later groups follow earlier ones in every output list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contouring.Text;
using Diagnostics2;
using App.Core;
using Chains;
using ClusterModel;
using Metrics;
using Clustering;
using Geometry.Model;
using Geometry;
using Shapes;

namespace Geometry.Offsetting
{
    public static class Partitioner
    {
        /// <summary>
        /// Builds one single-series feature group per coordinate from its value source and clusters
        /// them with radius g/2 and g/1000 as the last setting; the default g of 1e-3 gives 5e-4
        /// and 1e-6. A null or empty list, or any null element, yields an empty pair.
        /// </summary>
        public static Pair<List<List<Coordinate>>, List<ClusterGroup>> GroupByDistance(this List<Coordinate> f, double g = 1e-3)
        {
            // nullや要素nullは処理対象外
            if (Cloner.IsNullOrEmpty(f, StringTable.GetString1(), StringTable.GroupByDistanceCaller()) || f.Any(h => h == null)) return new Pair<List<List<Coordinate>>, List<ClusterGroup>>();
            var rs = ClusterExtensions.ClusterRecordsAdaptive(f.Select(h => SeriesFactory.SeriesFromSource(NodeAccess.GetValueSource(h), StringTable.CoordinateSeriesName())).Select(h => SeriesFactory.GroupFromNested(new List<FeatureValues> { h })).ToList(), new List<double> { g / 2 }, new KernelOptions(), g / 1000);
            return ClusterExtensions.BuildClusterResults(f, rs.First, rs.Second);
        }

        /// <summary>
        /// Samples each coordinate's curve at parameter h and clusters on the sampled point's Z
        /// value alone. h must lie in the closed range 0 to 1; any other value logs an error and
        /// returns an empty result.
        /// </summary>
        public static Pair<List<List<Coordinate>>, List<ClusterGroup>> GroupByDistanceScaled(this List<Coordinate> f, double g = 1e-3, double h = 0.5)
        {
            // nullや要素nullは処理対象外
            if (Cloner.IsNullOrEmpty(f, StringTable.GetString1(), StringTable.GroupByDistanceScaledCaller()) || f.Any(i => i == null)) return new();

            // 糸巻き線強度範囲外
            if (h < 0 || h > 1)
            {
                Logger.LogError(StringTable.StrengthOutOfRangeMessage());
                return new();
            }

            var rs = ClusterExtensions.ClusterRecordsAdaptive(f.Select(i => GeometryExtensions3.PointAtParameter(NodeAccess.ToCurve(i), h)).Select(i => SeriesFactory.GroupFromValues(new List<double> { i.Z }, StringTable.DistanceSeriesName())).ToList(), new List<double> { g / 2 }, new KernelOptions(), g / 1000);
            return ClusterExtensions.BuildClusterResults(f, rs.First, rs.Second);
        }

        /// <summary>
        /// Like the scaled distance grouping, but features are the sampled point's X and Y, the
        /// radius is the full g rather than g/2, and a different kernel option set is used.
        /// </summary>
        public static Pair<List<List<Coordinate>>, List<ClusterGroup>> GroupByAngleScaled(this List<Coordinate> f, double g = 1e-3, double h = 0.5)
        {
            // nullや要素nullは処理対象外
            if (Cloner.IsNullOrEmpty(f, StringTable.GetString1(), StringTable.GroupByAngleScaledCaller()) || f.Any(i => i == null)) return new();

            // 糸巻き線強度範囲外
            if (h < 0 || h > 1)
            {
                Logger.LogError(StringTable.StrengthOutOfRangeMessage());
                return new();
            }

            var rs = ClusterExtensions.ClusterRecordsAdaptive(f.Select(i => GeometryExtensions3.PointAtParameter(NodeAccess.ToCurve(i), h)).Select(i => SeriesFactory.GroupFromValues(new List<double> { i.X, i.Y }, StringTable.PlanarSeriesName())).ToList(), new List<double> { g }, new KernelOptionsAlt(), g / 1000);
            return ClusterExtensions.BuildClusterResults(f, rs.First, rs.Second);
        }

        /// <summary>
        /// Returns original shapes per cluster (First), shapes rebuilt from each member's centroid
        /// match (Second) and one mesh-aligned template per centroid (Third). j, k and l are passed
        /// to OffsetPoints, and m sets useMeshnodes on the shared metric.
        /// </summary>
        public static Triple<List<List<Shape>>, List<List<Shape>>, List<Shape>> PartitionByTolerance(this IEnumerable<Shape> f, double g, bool h = true, string i = "", double j = 0, bool k = true, bool l = true, bool m = true)
        {
            int cnt = f.Count();
            // The helper keeps only non-null shapes with no issues and at least three nodes, so
            // the count comparison detects any dropped input.
            var ixLs = f.ClearIndexDuplicates();
            if (cnt != ixLs.Count) Logger.LogWarning(StringTable.InvalidShapesRemovedMessage());

            // The same metric instance drives the clustering and the later MeasureDistance calls,
            // so both use the same useMeshnodes setting.
            AlignmentMetric ss = new() { useMeshnodes = m };
            List<List<Shape>> o = new();
            List<List<Shape>> p = new();
            List<Shape> q = new();

            // ラベル毎でグループ化
            foreach (var ix in ixLs.GroupByLabel2D(h, i))
            {
                // Features stay index-aligned with ix, which AddClusterResults relies on when it
                // pairs shape k with gfLs[k] and its cluster point.
                var gfLs = ix.Select(w => OffsetExtensions.OffsetPoints(NodeAccess.GetPoints(w), j, k, l)).ToList();
                var rs = ClusterExtensions.ClusterRecordsAdaptive(gfLs, new List<double> { g }, ss, g / 1000);
                AddClusterResults(ix, rs.First, rs.Second, ss, gfLs, ref o, ref p, ref q);
            }
            return new() { First = o, Second = p, Third = q };
        }

        /// <summary>
        /// Same outputs as PartitionByTolerance, but g is the number of clusters wanted per group
        /// instead of a distance.
        /// </summary>
        public static Triple<List<List<Shape>>, List<List<Shape>>, List<Shape>> PartitionByCount(this IEnumerable<Shape> f, int g, bool h = true, string i = "", double j = 0, bool k = true, bool l = true, bool m = true)
        {
            int cnt2 = f.Count();
            var ixLs = f.ClearIndexDuplicates();
            if (cnt2 != ixLs.Count) Logger.LogWarning(StringTable.InvalidShapesRemovedMessage());

            AlignmentMetric ss = new() { useMeshnodes = m };
            List<List<Shape>> o = new();
            List<List<Shape>> p = new();
            List<Shape> q = new();

            // ラベル毎でグループ化
            foreach (var ix in ixLs.GroupByLabel2D(h, i))
            {
                // A group no larger than g needs no k-means: each shape becomes its own cluster,
                // the offset shape fills both First and Second, and its aligned copy fills Third.
                if (ix.Count <= g)
                {
                    // Indexes start at the clusters already emitted; with 5 existing clusters and
                    // a group of two shapes, the tags are 5 and 6.
                    int index = o.Count;
                    foreach (var kk in ix)
                    {
                        var kkk = OffsetOps.OffsetShape(SeriesExtensions.AddIndexIfSource(kk, index), j, k, l);
                        o.Add(new() { kkk });
                        p.Add(new() { kkk });
                        q.Add(kkk.BringToMeshLL());
                        index++;
                    }
                    continue;
                }

                var gfLs = ix.Select(w => OffsetExtensions.OffsetPoints(NodeAccess.GetPoints(w), j, k, l)).ToList();

                // Larger groups run k-means over the offset features with g as the cluster count.
                var rs = ClusterExtensions.RunKMeans(gfLs, g, ss, 1e-6, 1000);
                AddClusterResults(ix, rs.First, rs.Second, ss, gfLs, ref o, ref p, ref q);
            }
            return new() { First = o, Second = p, Third = q };
        }

        /// <summary>
        /// Filters rather than deduplicates: null shapes, shapes reporting issues and shapes with
        /// fewer than three nodes are dropped, and input order is kept.
        /// </summary>
        private static List<Shape> ClearIndexDuplicates(this IEnumerable<Shape> f)
        {
            List<Shape> g = new();
            foreach (var i in f)
            {
                if (i != null && NodeAccess.GetIssues(i).Count == 0 && NodeAccess.GetNodes(i).Count >= 3) g.Add(i);
            }
            return g;
        }

        private static List<List<Shape>> GroupByLabel2D(this List<Shape> f, bool g, string h)
        {
            // GroupBy keeps groups in order of each key's first appearance, so cluster numbering
            // follows input order.
            return f.GroupBy(i => GetGroupKey(i, g, h)).Select(x => x.ToList()).ToList();
        }

        /// <summary>
        /// Every key carries the shape's point count; g adds the runtime type, and a non-blank
        /// property name adds that property's value when it is non-null. A triangle and a
        /// quadrilateral therefore never share a group, whatever their labels.
        /// </summary>
        private static object GetGroupKey(Shape f, bool g, string h)
        {
            object i = null;
            if (!string.IsNullOrWhiteSpace(h)) i = Cloner.GetPropertyValue(f, h);
            if (g)
            {
                if (i != null) return new TypedKeyWithValue<int, Type, object>(NodeAccess.GetPoints(f).Count, f.GetType(), i);
                return new TypedKey<int, Type>(NodeAccess.GetPoints(f).Count, f.GetType());
            }
            if (i != null) return new ValueKey<int, object>(NodeAccess.GetPoints(f).Count, i);
            return new CountKey<int>(NodeAccess.GetPoints(f).Count);
        }

        /// <summary>
        /// rf, ix and gfLs are parallel lists, and each ClusterIndex in ix indexes into sn.
        /// </summary>
        static void AddClusterResults(List<Shape> rf, List<ClusterPoint> ix, List<Centroid> sn, AlignmentMetric ss, List<ClusterPoint> gfLs, ref List<List<Shape>> o, ref List<List<Shape>> p, ref List<Shape> q)
        {
            // Sorted dictionaries emit clusters in ascending cluster index order, so o and p gain
            // matching entries in the same order.
            SortedDictionary<int, List<Shape>> vvLs = new();
            SortedDictionary<int, List<Shape>> wwLs = new();

            // The group's first shape is the t passed to WithTerms for every rebuilt shape and
            // template in this group.
            var t = rf[0];
            // Tags are offset by clusters already in o; with 3 existing clusters, cluster 0 of
            // this group is tagged 3.
            var cnt = o.Count;
            for (int k = 0; k < rf.Count; k++)
            {
                var rfk = rf[k];
                var street = ix[k].ClusterIndex;
                var rwk = sn[street];

                // 追加元
                if (!vvLs.ContainsKey(street)) vvLs[street] = new();
                vvLs[street].Add(SeriesExtensions.AddIndexIfSource(rfk, street + cnt));

                // The rebuilt shape takes the centroid-matched feature rows, centres them, moves
                // them onto this shape's mean point, and closes the ring by repeating the first
                // point.
                var center = GeometryExtensions3.Mean(NodeAccess.GetPoints(rfk).AsEnumerable());
                var offsets = ToCenteredVectors(ClusterExtensions.MeasureDistance(ss, gfLs[k], rwk).Second);
                var yy = new Polyline { Points = offsets.Select(v => center + v).ToList() };
                yy.Points.Add(yy.Points[0]);
                var uu = PolynomialExtensions.WithTerms(t, GeometryExtensions3.ToCoordinates(yy).Cast<Coordinate>().ToList());

                // 追加先
                if (!wwLs.ContainsKey(street)) wwLs[street] = new();
                wwLs[street].Add(SeriesExtensions.AddIndexIfSource(uu, street + cnt));
            }

            o.AddRange(vvLs.Select(nn => nn.Value));
            p.AddRange(wwLs.Select(nn => nn.Value));

            // One template per centroid, centred on the origin and tagged from cnt, so centroid n
            // of this group gets tag cnt + n.
            var index = cnt;
            foreach (var nn in sn)
            {
                var lll = new Polyline { Points = ToCenteredVectors(nn).Select(v => Point2.Origin + v).ToList() };
                lll.Points.Add(lll.Points[0]);
                var ppp = PolynomialExtensions.WithTerms(t, GeometryExtensions3.ToCoordinates(lll).Cast<Coordinate>().ToList());
                q.Add(SeriesExtensions.AddIndexIfSource(ppp, index).BringToMeshLL());
                index++;
            }
        }

        /// <summary>
        /// Builds a frame at the mean of the points, with the x axis toward the first point and y
        /// as the cross product of the ToAxis normal with x, and then evaluates the shape through
        /// that frame's transform.
        /// </summary>
        private static Shape BringToMeshLL(this Shape f)
        {
            var l = NodeAccess.GetPoints(f);
            var g = GeometryExtensions3.Mean(l.AsEnumerable());
            var h = GeometryExtensions2.ToAxis(l, 1e-6).Normal;
            var i = CurveExtensions2.Normalize(l[0] - g);
            var j = GeometryExtensions3.Cross(h, i);
            var k = CurveFactory.ToTransform(CurveFactory.CreateFrame(g, i, j));
            return PolynomialExtensions.Evaluate(f, k, 1e-6);
        }

        /// <summary>
        /// Path version of PartitionByTolerance. Groups use point count only, members get no index
        /// tags, and templates are not frame-aligned.
        /// </summary>
        public static Triple<List<List<Polyline>>, List<List<Polyline>>, List<Polyline>> PartitionPaths(List<Polyline> f, double g, double h = 0, bool i = true, bool j = false, bool k = true)
        {
            int cnt = f.Count;
            // More than three points on a closed ring means at least a triangle plus its closing
            // point; open, null or shorter paths are dropped with a warning.
            f = f.Where(l => l != null && l.Points != null && l.Points.Count > 3 && GeometryExtensions3.IsClosed2(l, 1e-6)).ToList();
            if (cnt != f.Count) Logger.LogWarning(StringTable.InvalidPathsRemovedMessage());

            AlignmentMetric m = new() { useMeshnodes = k };
            List<List<Polyline>> n = new();
            List<List<Polyline>> o = new();
            List<Polyline> p = new();

            foreach (var ix in f.GroupBy(l => l.Points.Count).ToList())
            {
                var fg = ix.ToList();
                var gfLs = fg.Select(nn => OffsetExtensions.OffsetPolygon(nn, h, i, j)).ToList();
                var rs = ClusterExtensions.ClusterRecordsAdaptive(gfLs, new List<double> { g }, m, g / 1000);
                AddPathClusterResults(fg, rs.First, rs.Second, m, gfLs, ref n, ref o, ref p);
            }
            return new() { First = n, Second = o, Third = p };
        }

        /// <summary>
        /// Path version of PartitionByCount, with g as the number of clusters wanted per
        /// point-count group.
        /// </summary>
        public static Triple<List<List<Polyline>>, List<List<Polyline>>, List<Polyline>> PartitionPathsByCount(List<Polyline> f, int g, double h = 0, bool i = true, bool j = false, bool k = true)
        {
            int cnt = f.Count;
            f = f.Where(l => l != null && l.Points != null && l.Points.Count > 3 && GeometryExtensions3.IsClosed2(l, 1e-6)).ToList();
            if (cnt != f.Count) Logger.LogWarning(StringTable.InvalidPathsRemovedMessage());

            AlignmentMetric m = new() { useMeshnodes = k };
            List<List<Polyline>> n = new();
            List<List<Polyline>> o = new();
            List<Polyline> p = new();

            foreach (var ix in f.GroupBy(l => l.Points.Count).ToList())
            {
                var fg = ix.ToList();

                // When a group has at most g polygons, each offset polygon is its own cluster and
                // is stored unchanged in both First and Second.
                if (fg.Count <= g)
                {
                    foreach (var kk in fg)
                    {
                        var kkk = OffsetOps.OffsetClosedPolygon(kk, h, i, j);
                        n.Add(new() { kkk });
                        o.Add(new() { kkk });
                        // The template is moved by the offset shape's mean, which includes the
                        // closing point.
                        p.Add(CurveExtensions2.Translate(kkk, GeometryExtensions3.Mean(kkk.Points.AsEnumerable()) - Point2.Origin));
                    }
                    continue;
                }
                var gfLs = fg.Select(nn => OffsetExtensions.OffsetPolygon(nn, h, i, j)).ToList();
                var rs = ClusterExtensions.RunKMeans(gfLs, g, m, 1e-6, 1000);
                AddPathClusterResults(fg, rs.First, rs.Second, m, gfLs, ref n, ref o, ref p);
            }
            return new() { First = n, Second = o, Third = p };
        }

        /// <summary>
        /// Mirrors AddClusterResults for polylines. Originals are stored untouched, rebuilt rings
        /// are centred on each member's mean, and templates stay centred on the origin without tags
        /// or alignment.
        /// </summary>
        static void AddPathClusterResults(List<Polyline> qq, List<ClusterPoint> rq, List<Centroid> rw, AlignmentMetric sm, List<ClusterPoint> gfLs, ref List<List<Polyline>> o, ref List<List<Polyline>> p, ref List<Polyline> q)
        {
            SortedDictionary<int, List<Polyline>> vvLs = new();
            SortedDictionary<int, List<Polyline>> wwLs = new();

            for (int k = 0; k < qq.Count; k++)
            {
                var jjq = qq[k];
                var street = rq[k].ClusterIndex;
                var rwk = rw[street];

                // 追加元
                if (!vvLs.ContainsKey(street)) vvLs[street] = new();
                vvLs[street].Add(jjq);

                // The centre leaves out the duplicated first/closing point so it is not weighted
                // toward the start node.
                var center = GeometryExtensions3.Mean(jjq.Points.Skip(1));
                var offsets = ToCenteredVectors(ClusterExtensions.MeasureDistance(sm, gfLs[k], rwk).Second);
                var yy = new Polyline { Points = offsets.Select(v => center + v).ToList() };
                yy.Points.Add(yy.Points[0]);

                // 追加先
                if (!wwLs.ContainsKey(street)) wwLs[street] = new();
                wwLs[street].Add(yy);
            }

            o.AddRange(vvLs.Select(nn => nn.Value));
            p.AddRange(wwLs.Select(nn => nn.Value));

            // Emits one closed template per centroid in sn order, matching the sorted cluster
            // order above only when every centroid received members.
            foreach (var nn in rw)
            {
                var lll = new Polyline { Points = ToCenteredVectors(nn).Select(v => Point2.Origin + v).ToList() };
                lll.Points.Add(lll.Points[0]);
                q.Add(lll);
            }
        }

        private static List<Vector> ToCenteredVectors(this ClusterItem f) => ToCenteredVectors(f.Features);

        /// <summary>
        /// Reads the first three values of each feature row as x, y and z, then subtracts their
        /// average, so every row needs at least three values. Rows (0,0,0) and (2,0,0) have mean
        /// (1,0,0) and become (-1,0,0) and (1,0,0).
        /// </summary>
        private static List<Vector> ToCenteredVectors(this List<FeatureValues> f)
        {
            List<Vector> g = new();
            Vector h = new();
            foreach (var j in f)
            {
                var k = new Vector { X = j.Values[0], Y = j.Values[1], Z = j.Values[2] };
                g.Add(k);
                h += k;
            }
            h /= f.Count;
            for (int l = 0; l < g.Count; l++) g[l] = g[l] - h;
            return g;
        }
    }
}
