/*
 * Clusters 3D points by one of three strategies: a fixed number of clusters through
 * ClusterExtensions.RunKMeans, a radius-driven adaptive pass, or radius grouping with a minimum
 * point count. Each method first rejects a null or empty list, or any null point, and returns an
 * empty result. Otherwise it converts every point with SeriesFactory.GroupFromPoint and runs the
 * algorithm with a DefaultMetric. It then turns the returned items back into points through
 * ToPoint.
 */
namespace PointClustering {
    using Contouring.Text;
    using System.Collections.Generic;
    using System.Linq;
    using x0656fa0a0eba7c1b;
    using Geometry;
    using Geometry.Model;
    using App.Core;
    using xb4da229c32c8982b;
    using Clustering;
    
    
    public static class Clustering2 {
        
        public static Triple<List<List<Point2>>, List<Point2>, int> ClusterPoints(this List<Point2> points, int clusterCount, double tolerance = 1E-06, int maxIterations = 1000) {
            // On rejected input only Third is set, to -1, keeping this case apart from the value
            // RunKMeans reports in Third.
            if (Cloner.IsNullOrEmpty(points, StringTable.GetString1(), StringTable.ClusterContext()) || points.Any(p => GeometryExtensions3.ReportIfNull(p, StringTable.GetString1(), StringTable.ClusterContext())))  {
                return new Triple<List<List<Point2>>, List<Point2>, int>() {
                    Third = -1};
            }
            Triple<List<ClusterPoint>, List<Centroid>, int> result = ClusterExtensions.RunKMeans(points.Select(SeriesFactory.GroupFromPoint).ToList(), clusterCount, new DefaultMetric(), tolerance, maxIterations);
            List<List<Point2>> clusters = new List<List<Point2>>();
            if (result.First.Any()) {
                // Sorting by ClusterIndex before grouping yields the inner lists in ascending
                // index order, since GroupBy keeps the order in which keys first appear.
                clusters = result.First.OrderBy(q => q.ClusterIndex).GroupBy(q => q.ClusterIndex).Select(g => g.Select(ToPoint).ToList()).ToList();
            }
            List<Point2> centroids = new List<Point2>();
            if (result.Second.Any()) {
                centroids = result.Second.Select(ToPoint).ToList();
            }
            return new Triple<List<List<Point2>>, List<Point2>, int>() {
                First = clusters,
                Second = centroids,
                Third = result.Third};
        }
        
        public static Pair<List<List<Point2>>, List<Point2>> ClusterPoints(this List<Point2> points, double radius, double tolerance = 1E-06) {
            // Rejected input returns a Pair with no members set.
            if (Cloner.IsNullOrEmpty(points, StringTable.GetString1(), StringTable.ClusterContext()) || points.Any(p => GeometryExtensions3.ReportIfNull(p, StringTable.GetString1(), StringTable.ClusterContext())))  {
                return new Pair<List<List<Point2>>, List<Point2>>();
            }
            // The radius is squared and passed as a one-item list, so a radius of 3 is sent as 9.
            Pair<List<ClusterPoint>, List<Centroid>> result = ClusterExtensions.ClusterRecordsAdaptive(points.Select(SeriesFactory.GroupFromPoint).ToList(), new List<double>() {
                        radius * radius}, new DefaultMetric(), tolerance);
            List<List<Point2>> clusters = new List<List<Point2>>();
            if (result.First.Any()) {
                clusters = result.First.OrderBy(q => q.ClusterIndex).GroupBy(q => q.ClusterIndex).Select(g => g.Select(ToPoint).ToList()).ToList();
            }
            List<Point2> centroids = new List<Point2>();
            if (result.Second.Any()) {
                centroids = result.Second.Select(ToPoint).ToList();
            }
            return new Pair<List<List<Point2>>, List<Point2>>() {
                First = clusters,
                Second = centroids};
        }
        
        public static List<List<Point2>> GroupPoints(this List<Point2> points, double radius, int minPoints = 1) {
            if (Cloner.IsNullOrEmpty(points, StringTable.GetString1(), StringTable.GroupContext()) || points.Any(p => GeometryExtensions3.ReportIfNull(p, StringTable.GetString1(), StringTable.GroupContext())))  {
                return new List<List<Point2>>();
            }
            // Items with ClusterIndex 0 or below are dropped, so those points join no group. With
            // no sort here, groups follow the order in which each label first occurs.
            return ClusterExtensions.AssignClusterLabels(points.Select(SeriesFactory.GroupFromPoint).ToList(), radius * radius, new DefaultMetric(), minPoints).Where(q => q.ClusterIndex > 0).GroupBy(q => q.ClusterIndex).Select(g => g.Select(ToPoint).ToList()).ToList();
        }
        
        /// <summary>
        /// Reads X, Y and Z from the first three values of the item's first sample, so that sample
        /// must hold at least three values.
        /// </summary>
        private static Point2 ToPoint(this ClusterItem item) {
            return new Point2() {
                    X = item.Samples[0].Values[0],
                    Y = item.Samples[0].Values[1],
                    Z = item.Samples[0].Values[2]};
        }
    }
}
