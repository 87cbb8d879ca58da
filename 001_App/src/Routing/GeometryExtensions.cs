/*
 * Extension helpers for route and network geometry: numeric ranges, mapping one enum kind onto a
 * shared category, and measuring how far route corners lie from the route's tail. They also pick
 * split anchors, recursively subdivide routes, and group cells either by a distance tolerance or
 * by repeated k-means runs. Subdivide drives the main path: it sets route.Tail, then FindBestSplit
 * rebuilds route.Waypoints with ExtractRuns and scores corners with MeasureDistanceToBoundary.
 * Both of those depend on IsOnBoundary, so Tail must be assigned before any of them runs.
 * IsPassableTo and PartitionIntoClusters both read the shared SharedState.Instance.Root.Root
 * object.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using App.Contracts3;
using App.Geometry;
using App.Tracks;
using Diagnostics;
using Diagram.Model;
using Geometry;
using Resources;
using SeriesAnalysis;

namespace Routing
{
    public static partial class GeometryExtensions
    {
        private static ConcurrentDictionary<PathSegment, List<ElementNode>> routeCache;

        /// <summary>
        /// Builds an inclusive range that moves toward end by step, adding when ascending and
        /// subtracting when descending, so step is expected as a positive magnitude. For example, 0
        /// to 1 with step 0.25 gives 0, 0.25, 0.5, 0.75, 1, and 1 to 0 with step 0.5 gives 1, 0.5,
        /// 0. An equal start and end returns an empty list.
        /// </summary>
        public static List<double> GenerateRange(this double start, double end, double step)
        {
            List<double> values = new List<double>();
            if (start < end)
            {
                for (double value = start; value <= end; value += step)
                {
                    values.Add(value);
                }
            }
            else if (start > end)
            {
                for (double value = start; value >= end; value -= step)
                {
                    values.Add(value);
                }
            }
            return values;
        }

        public static bool IsTerminal(this Network2 network)
        {
            return network.IsExpanded;
        }

        public static string GetCurrentMethodName()
        {
            return MethodBase.GetCurrentMethod().Name;
        }

        /// <summary>
        /// Several source kinds share a target: Kind2 and Kind4 both become Kind3, and Kind3 and
        /// Kind5 both become Kind2. Any value not listed falls through to Kind0.
        /// </summary>
        public static SharedKindP ToCategory(this SharedKindO kind)
        {
            switch (kind)
            {
                case SharedKindO.Kind1:
                    return SharedKindP.Kind1;
                case SharedKindO.Kind2:
                    return SharedKindP.Kind3;
                case SharedKindO.Kind3:
                    return SharedKindP.Kind2;
                case SharedKindO.Kind4:
                    return SharedKindP.Kind3;
                case SharedKindO.Kind5:
                    return SharedKindP.Kind2;
                case SharedKindO.Kind6:
                    return SharedKindP.Kind4;
                case SharedKindO.Kind7:
                    return SharedKindP.Kind5;
                case SharedKindO.Kind8:
                    return SharedKindP.Kind6;
                case SharedKindO.Kind9:
                    return SharedKindP.Kind7;
            }
            return SharedKindP.Kind0;
        }

        /// <summary>
        /// Kind3 maps explicitly to Kind0, which is the same result an unlisted value gets from the
        /// fallback.
        /// </summary>
        public static SharedKindP ToCategory(this SharedKindL kind)
        {
            switch (kind)
            {
                case SharedKindL.Kind1:
                    return SharedKindP.Kind1;
                case SharedKindL.Kind2:
                    return SharedKindP.Kind8;
                case SharedKindL.Kind3:
                    return SharedKindP.Kind0;
                case SharedKindL.Kind4:
                    return SharedKindP.Kind2;
            }
            return SharedKindP.Kind0;
        }

        /// <summary>
        /// A point on the tail scores 0. Otherwise the first waypoint run containing a corner
        /// within 1e-6 of the point decides the score: the point's distance to the chord joining
        /// that run's first and last corners. A point found in no run also scores 0. Waypoints must
        /// already be filled by ExtractRuns, and Tail must be set.
        /// </summary>
        public static double MeasureDistanceToBoundary(Vector3D point, Route route)
        {
            if (IsOnBoundary(point, route))
            {
                return 0d;
            }
            foreach (Polyline run in route.Waypoints)
            {
                foreach (Vector3D corner in run.Corners)
                {
                    if (GeometryExtensions3.Distance(corner, point) < 1e-06)
                    {
                        LineSegment chord = new LineSegment { First = run.Corners.First(), Second = run.Corners.Last() };
                        return GeometryExtensions3.DistanceToEdge(point, chord, false);
                    }
                }
            }
            return 0d;
        }

        /// <summary>
        /// Scores a bridge from a stop to the route head. It finds the closest pair between head
        /// corners and the two ends returned for the stop, keeping the first pair found on ties
        /// because the comparison is strict. If the head has no corners, both endpoints stay null.
        /// </summary>
        public static Segment EvaluateBridge(Polyline stop, Route route, double extra)
        {
            List<Vector3D> ends = FindFarthestVertexPair(stop);
            List<Vector3D> corners = route.Head.Corners;
            Vector3D nearestEnd = null;
            Vector3D nearestCorner = null;
            double gap = double.MaxValue;
            foreach (Vector3D corner in corners)
            {
                foreach (Vector3D end in ends)
                {
                    double distance = GeometryExtensions3.Distance(corner, end);
                    if (distance < gap)
                    {
                        nearestCorner = corner;
                        nearestEnd = end;
                        gap = distance;
                    }
                }
            }
            // The length sums the corner's boundary distance, the stop's end-to-end span, the gap
            // and extra. For example, 2 + 5 + 1 + 0.5 gives 8.5.
            double length = MeasureDistanceToBoundary(nearestCorner, route)
                + GeometryExtensions3.Distance(ends[0], ends[1])
                + gap
                + extra;
            return new Segment { Length = length, Begin = nearestEnd, Finish = nearestCorner };
        }

        /// <summary>
        /// A point counts as on the boundary when its measured length to route.Tail is below 1e-6,
        /// so Tail must be assigned before this is called.
        /// </summary>
        public static bool IsOnBoundary(this Vector3D point, Route route)
        {
            return GeometryExtensions3.Length(point, route.Tail) < 1e-06;
        }

        /// <summary>
        /// Pairs the elements of both sequences in step and stops at the shorter one, so [1,2,3]
        /// with [4,5] gives (4+10)/2 = 7. Either sequence being empty gives 0. When both inputs are
        /// mean-centred, the result is their population covariance.
        /// </summary>
        public static double AverageProduct(this IEnumerable<double> first, IEnumerable<double> second)
        {
            int count = 0;
            double sum = 0d;
            IEnumerator<double> left = first.GetEnumerator();
            IEnumerator<double> right = second.GetEnumerator();
            while (left.MoveNext() && right.MoveNext())
            {
                sum += left.Current * right.Current;
                count++;
            }
            return count == 0 ? 0d : sum / count;
        }

        /// <summary>
        /// Splits the head into runs of consecutive off-boundary corners. Each run is bracketed by
        /// the corner before it and the on-boundary corner that ends it. For example, corners
        /// A(on), B(off), C(off), D(on) yield one run [A, B, C, D].
        /// </summary>
        public static List<Polyline> ExtractRuns(this Route route)
        {
            bool inRun = false;
            List<Polyline> runs = new List<Polyline>();
            List<Vector3D> corners = route.Head.Corners;
            for (int i = 0; i < corners.Count; i++)
            {
                Vector3D current = corners[i];
                // For the first corner, the previous corner wraps around to the last one, so a run
                // that begins at index 0 still gets a leading corner.
                Vector3D previous = i == 0 ? corners.Last() : corners[i - 1];
                if (IsOnBoundary(current, route))
                {
                    // An on-boundary corner only matters when it closes an open run. A run still
                    // open when the loop ends is returned without a closing corner.
                    if (inRun)
                    {
                        runs.Last().Corners.Add(current);
                        inRun = false;
                    }
                }
                else if (!inRun)
                {
                    runs.Add(new Polyline { Corners = new List<Vector3D> { previous, current } });
                    inRun = true;
                }
                else
                {
                    runs.Last().Corners.Add(current);
                }
            }
            return runs;
        }

        /// <summary>
        /// Starts the results from the Labels4 endpoints, then appends sampled points of each
        /// chosen edge. Every polyline in that edge's group is also passed to
        /// collector.AddSegments.
        /// </summary>
        public static List<Vector3D> CollectEdges(this Network2 network)
        {
            EdgeCollector collector = new EdgeCollector();
            collector.Results = network.Labels4.SelectMany(DelegateCache.Instance2.EndPoints).ToList();
            List<Polyline> edges = new List<Polyline>(network.SelectedEdges);
            // Selected edges take precedence. Only when none are selected are the regular, pending
            // and removed edges all processed together.
            if (!edges.Any())
            {
                edges.AddRange(network.Edges);
                edges.AddRange(network.PendingEdges);
                edges.AddRange(network.RemovedEdges);
            }
            foreach (Polyline edge in edges)
            {
                collector.Results.AddRange(GeometryExtensions3.SamplePoints(edge));
                List<Polyline> group;
                if (network.EdgeGroups.TryGetValue(edge, out group))
                {
                    group.ForEach(collector.AddSegments);
                }
            }
            return collector.Results;
        }

        /// <summary>
        /// Returns null for a null or empty list. Otherwise it collects one point per segment and
        /// appends the first segment's First again so the point loop closes, then computes the
        /// bounds of those points.
        /// </summary>
        public static BoundingBox ToClosedPolyline(this List<LineSegment> segments)
        {
            if (segments == null || segments.Count == 0)
            {
                return null;
            }
            List<Vector3D> points = segments.Select(DelegateCache.Instance2.StartOf).ToList();
            points.Add(segments.First().First);
            return GeometryExtensions3.BoundsOfBoxes(points);
        }

        /// <summary>
        /// Clusters the cells' anchor points within the tolerance, then maps each clustered point
        /// back to a cell. Clusters that match no cell are dropped, and a null or empty input gives
        /// an empty result.
        /// </summary>
        public static List<List<Cell>> GroupByCluster(this List<Cell> cells, double tolerance)
        {
            if (cells == null || cells.Count == 0)
            {
                return new List<List<Cell>>();
            }
            List<Vector3D> points = cells.Select(DelegateCache.Instance2.AnchorOf).ToList();
            List<List<Vector3D>> clusters = App.Geometry.GeometryExtensions.ClusterPoints(points, tolerance, 1);
            // Keeps a queue of indices per point because several cells can share an equal anchor.
            // Each occurrence in a cluster consumes the next unused index, so duplicate points map
            // to distinct cells instead of repeating one cell.
            Dictionary<Vector3D, List<int>> indicesByPoint = new Dictionary<Vector3D, List<int>>();
            for (int i = 0; i < points.Count; i++)
            {
                Vector3D point = points[i];
                if (!indicesByPoint.ContainsKey(point))
                {
                    indicesByPoint[point] = new List<int>();
                }
                indicesByPoint[point].Add(i);
            }
            List<List<Cell>> groups = new List<List<Cell>>();
            foreach (List<Vector3D> cluster in clusters)
            {
                List<Cell> group = new List<Cell>();
                foreach (Vector3D point in cluster)
                {
                    List<int> indices;
                    if (indicesByPoint.TryGetValue(point, out indices) && indices.Any())
                    {
                        int index = indices[0];
                        indices.RemoveAt(0);
                        group.Add(cells[index]);
                    }
                }
                if (group.Any())
                {
                    groups.Add(group);
                }
            }
            return groups;
        }

        /// <summary>
        /// Always false while the shared root is locked. Otherwise the move is allowed when the
        /// source is selected or the target is not dirty.
        /// </summary>
        public static bool IsPassableTo(this Network2 source, Network2 target)
        {
            if (SharedState.Instance.Root.Root.IsLocked)
            {
                return false;
            }
            return source.IsSelected || !target.IsDirty;
        }
        /// <summary>
        /// Finds the dominant direction of the corners. It centres the coordinates on their means,
        /// builds the 3x3 population covariance matrix (dividing by n), and selects the eigenvector
        /// associated with the largest eigenvalue.
        /// </summary>
        public static Vector3 ComputePrincipalAxis(this Polyline polyline)
        {
            CovarianceState state = new CovarianceState();
            IEnumerable<double> xs = polyline.Corners.Select(DelegateCache.Instance2.CornerX);
            IEnumerable<double> ys = polyline.Corners.Select(DelegateCache.Instance2.CornerY);
            IEnumerable<double> zs = polyline.Corners.Select(DelegateCache.Instance2.CornerZ);
            state.OffsetX = xs.Average();
            state.OffsetY = ys.Average();
            state.OffsetZ = zs.Average();
            // These Select calls are deferred, so each later Average and AverageProduct re-reads
            // the corners and subtracts the offsets stored in state. The offsets therefore have to
            // remain fixed until the covariances are computed.
            xs = xs.Select(state.SubtractX);
            ys = ys.Select(state.SubtractY);
            zs = zs.Select(state.SubtractZ);

            double varianceX = xs.Select(DelegateCache.Instance2.Squared).Average();
            double varianceY = ys.Select(DelegateCache.Instance2.SquaredValue).Average();
            double varianceZ = zs.Select(DelegateCache.Instance2.SquareOf).Average();
            double covarianceXY = AverageProduct(xs, ys);
            double covarianceXZ = AverageProduct(xs, zs);
            double covarianceYZ = AverageProduct(ys, zs);

            Matrix4x4 covariance = new Matrix4x4();
            covariance.Elements = new double[,]
            {
                { varianceX, covarianceXY, covarianceXZ },
                { covarianceXY, varianceY, covarianceYZ },
                { covarianceXZ, covarianceYZ, varianceZ }
            };
            List<double> eigenvalues = App.Geometry.GeometryExtensions.Eigenvalues(covariance, 1e-06).ToList();
            Vector3[] eigenvectors = App.Geometry.GeometryExtensions.Eigenvectors(covariance, 1e-06);
            return eigenvectors[eigenvalues.IndexOf(eigenvalues.Max()) * 2];
        }
        /// <summary>
        /// Mutates the route passed in, because state.Model is the same reference and its Waypoints
        /// are replaced. The corner with the greatest boundary distance becomes the primary anchor,
        /// and that distance becomes Radius. With no head corners, primary stays null and Offset
        /// stays at double.MinValue.
        /// </summary>
        public static Anchor FindBestSplit(this Route route)
        {
            BestSplitState state = new BestSplitState();
            state.Model = route;
            state.Model.Waypoints = ExtractRuns(state.Model);
            Vector3D primary = null;
            state.Radius = double.MinValue;
            foreach (Vector3D corner in state.Model.Head.Corners)
            {
                double distance = MeasureDistanceToBoundary(corner, state.Model);
                if (distance > state.Radius)
                {
                    state.Radius = distance;
                    primary = corner;
                }
            }

            Vector3D secondary = null;
            // Each stop is mapped to a segment and the one ranked longest is kept. If its length
            // exceeds Radius, its endpoints replace the anchor corners, but Offset is still
            // reported as Radius.
            if (state.Model.Stops.Any())
            {
                Segment longest = state.Model.Stops
                    .Select(state.FindNearest)
                    .OrderByDescending(DelegateCache.Instance2.BridgeLength)
                    .First();
                if (longest.Length > state.Radius)
                {
                    primary = longest.Begin;
                    secondary = longest.Finish;
                }
            }
            return new Anchor { Offset = state.Radius, Secondary = secondary, Primary = primary };
        }

        /// <summary>
        /// Normalizes both vectors, takes the angle between them from acos of their dot product,
        /// and rotates the start about their cross product by half that angle, then normalizes the
        /// result. For vectors 90 degrees apart, the rotation is 45 degrees.
        /// </summary>
        public static Vector3 Slerp(this Vector3 from, Vector3 to)
        {
            Vector3 start = GeometryExtensions2.Normalize(from);
            Vector3 end = GeometryExtensions2.Normalize(to);
            float angle = (float)Math.Acos(GeometryExtensions3.Dot(start, end));
            float halfAngle = angle / 2f;
            Vector3 axis = GeometryExtensions3.Cross(start, end);
            Matrix4x4 rotation = GeometryFactory.RotationAboutAxis(Vector3D.Zero, axis, halfAngle);
            return GeometryExtensions2.Normalize(GeometryExtensions2.TransformBy(start, rotation));
        }

        public static List<List<Cell>> PartitionIntoClusters(this List<Cell> cells, int clusterCount)
        {
            ClusterContext context = new ClusterContext();
            List<List<Cell>> empty = new List<List<Cell>>();
            // Nothing is partitioned unless there are more cells than requested clusters and more
            // than one cluster is asked for.
            if (cells == null || cells.Count == 0 || clusterCount <= 1)
            {
                return empty;
            }
            if (cells.Count <= clusterCount)
            {
                return empty;
            }

            // Cells are projected into 2D coordinates using the shared root's Header, Footer and
            // Left.Origin. Each axis is then standardized by its mean and spread, and a spread
            // below 1e-6 is replaced by 1 to avoid dividing by almost zero.
            context.Options = SharedState.Instance.Root.Root;
            context.BasisX = context.Options.Header;
            context.BasisY = context.Options.Footer;
            context.Origin = context.Options.Left.Origin;
            context.Coordinates = cells.Select(context.ToCoordinates).ToArray();
            context.MeanX = context.Coordinates.Average(DelegateCache.Instance2.FirstItem);
            context.MeanY = context.Coordinates.Average(DelegateCache.Instance2.SecondItem);
            double spreadX = Math.Sqrt(context.Coordinates.Select(context.ResidualX).Average());
            double spreadY = Math.Sqrt(context.Coordinates.Select(context.ResidualY).Average());
            if (spreadX < 1e-06)
            {
                spreadX = 1d;
            }
            if (spreadY < 1e-06)
            {
                spreadY = 1d;
            }

            IClusterOptions options = new WriterState();
            // Each weighting stretches one axis before clustering, which gives k-means differently
            // shaped candidates to compare.
            double[][] weightings = new double[][]
            {
                new double[] { 1d, 1d },
                new double[] { 1.25, 1d },
                new double[] { 1d, 1.25 },
                new double[] { 1.5, 1d },
                new double[] { 1d, 1.5 }
            };
            List<int> bestAssignment = null;
            double bestScore = double.PositiveInfinity;
            // The number of seeds is count/15, clamped to between 3 and 6, and the seeds are
            // spaced count/seedCount apart. For 20 cells this gives 3 seeds with shifts 0, 6 and
            // 12; for 120 cells it gives 6 seeds.
            int seedCount = Math.Min(6, Math.Max(3, cells.Count / 15));
            int count = cells.Count;
            int seedStep = Math.Max(1, count / seedCount);

            foreach (double[] weighting in weightings)
            {
                double weightX = weighting[0];
                double weightY = weighting[1];
                List<TrackData> samples = new List<TrackData>(count);
                for (int i = 0; i < count; i++)
                {
                    double x = (context.Coordinates[i][0] - context.MeanX) / spreadX * weightX;
                    double y = (context.Coordinates[i][1] - context.MeanY) / spreadY * weightY;
                    SeriesRecord record = new SeriesRecord
                    {
                        SeriesName = StringTable.SeriesLabel(),
                        Samples = new List<double> { x, y }
                    };
                    samples.Add(new TrackData { Entries2 = new List<SeriesRecord> { record } });
                }

                for (int seed = 0; seed < seedCount; seed++)
                {
                    // Each seed rotates the sample order so k-means starts from a different
                    // arrangement. sourceIndices records where each rotated sample came from, so
                    // assignments can be mapped back to the original cell order.
                    int shift = seed * seedStep % count;
                    List<TrackData> rotated = new List<TrackData>(count);
                    int[] sourceIndices = new int[count];
                    for (int i = 0; i < count; i++)
                    {
                        int sourceIndex = (i + shift) % count;
                        rotated.Add(samples[sourceIndex]);
                        sourceIndices[i] = sourceIndex;
                    }

                    TripleHolder<List<TrackData>, List<TrackGroup>, int> result =
                        ConformerClusterer.ClusterKMeans(rotated, clusterCount, options, 0.0001, 200);
                    // Runs whose result is missing or holds a different number of samples than
                    // cells are skipped.
                    if (result.First == null || result.First.Count != count)
                    {
                        continue;
                    }

                    int[] assignment = new int[count];
                    for (int i = 0; i < count; i++)
                    {
                        assignment[sourceIndices[i]] = result.First[i].SelectedIndex;
                    }

                    // The score sums bounding-box area times aspect ratio to the sixth power over
                    // the non-empty clusters, so elongated clusters are penalized heavily. A 2 by
                    // 1 box scores 2 × 64 = 128, while a 1.5 by 1.5 box scores 2.25. The lowest
                    // total across all weightings and seeds wins.
                    double score = 0d;
                    for (int cluster = 0; cluster < clusterCount; cluster++)
                    {
                        List<int> members = new List<int>();
                        for (int i = 0; i < count; i++)
                        {
                            if (assignment[i] == cluster)
                            {
                                members.Add(i);
                            }
                        }
                        if (members.Count == 0)
                        {
                            continue;
                        }
                        double minX = members.Min(context.CoordinateXForMin);
                        double maxX = members.Max(context.CoordinateXForMax);
                        double minY = members.Min(context.CoordinateYForMin);
                        double maxY = members.Max(context.CoordinateYForMax);
                        // Width and height are floored at 1e-6 so single-point or collinear
                        // clusters do not divide by zero when the aspect ratio is computed.
                        double width = Math.Max(1e-06, maxX - minX);
                        double height = Math.Max(1e-06, maxY - minY);
                        double area = width * height;
                        double aspect = Math.Max(width / height, height / width);
                        score += area * Math.Pow(aspect, 6d);
                    }

                    if (score < bestScore)
                    {
                        bestScore = score;
                        bestAssignment = assignment.ToList();
                    }
                }
            }

            // This is reached when every run was skipped.
            if (bestAssignment == null)
            {
                return empty;
            }

            List<List<Cell>> groups = new List<List<Cell>>();
            for (int cluster = 0; cluster < clusterCount; cluster++)
            {
                groups.Add(new List<Cell>());
            }
            // Cluster indices outside 0 to clusterCount-1 are ignored, and the groups pass through
            // HasItems before they are returned.
            for (int i = 0; i < cells.Count; i++)
            {
                int cluster = bestAssignment[i];
                if (cluster >= 0 && cluster < clusterCount)
                {
                    groups[cluster].Add(cells[i]);
                }
            }
            return groups.Where(DelegateCache.Instance2.HasItems).ToList();
        }

        /// <summary>
        /// Recursively splits a route until each piece's best split offset is at most maxOffset. A
        /// head that is already smooth is returned unchanged.
        /// </summary>
        public static List<Route> Subdivide(this Route route, double maxOffset)
        {
            List<Vector3D> corners = route.Head.Corners;
            if (GeometryExtensions3.IsSmooth(corners, 1e-06))
            {
                return new List<Route> { route };
            }

            // Tail must be set before FindBestSplit, because the boundary checks it relies on
            // measure against Tail.
            route.Tail = new Polyline { Corners = App.Geometry.GeometryExtensions.OrderPoints(corners, 1e-06) };
            Anchor split = FindBestSplit(route);
            if (split.Offset <= maxOffset)
            {
                return new List<Route> { route };
            }

            // Rotates the corner list until it starts on the tail, then rebuilds the head as a
            // simplified, closed polyline. This requires at least one head corner to lie on the
            // tail.
            if (!IsOnBoundary(corners[0], route))
            {
                do
                {
                    corners = ObjectExtensions.RotateList(corners, 1);
                }
                while (!IsOnBoundary(corners[0], route));
                route.Head = GeometryExtensions2.CloseLoop(
                    new Polyline { Corners = PathExtensions.SimplifyPolyline(corners, 1e-06) }, 1e-06);
            }

            List<Route> pieces = new List<Route>();
            List<Route> slices = SliceAlongCut(route, split);
            // When the cut produces several slices, only those that are not smooth within 0.001
            // are subdivided further, and smooth slices are left out of the result. A single slice
            // is returned as it is.
            if (slices.Count > 1)
            {
                foreach (Route slice in SliceAlongCut(route, split))
                {
                    if (!GeometryExtensions3.IsSmooth(slice.Head.Corners, 0.001))
                    {
                        pieces.AddRange(Subdivide(slice, maxOffset));
                    }
                }
            }
            else
            {
                pieces.Add(slices[0]);
            }
            return pieces;
        }
    }
}
