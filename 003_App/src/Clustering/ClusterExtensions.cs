/*
 * Clusters records by named features: each public entry point turns every record into a
 * ClusterPoint in record order, runs a clustering scheme, and passes the labelled points to
 * BuildClusterGroups to bucket the records by label. The schemes are k-means with farthest-point
 * seeding, an adaptive k-means that adds centroids while a member exceeds a per-feature threshold,
 * and radius-based neighbour chaining. The distance function comes from the runtime type of the
 * options object through reflection, and the lookup is cached in a static dictionary. AssignPoints
 * writes Label, Distance, ComponentDistances and MatchedFeatures onto points for later steps to
 * read, so centroid members are cleared before each assignment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using App.Core;
using Clustering.Alignment;
using Clustering.Model;
using Contouring.Text;
using Diagnostics2;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using MathNet.Numerics.LinearAlgebra.Factorization;

namespace Clustering
{
    public static class ClusterExtensions
    {
        /// <summary>
        /// Caches, per options type, the method found by reflection. A type whose lookup found
        /// nothing is stored with null, so the search is not repeated and ResolveMetric keeps
        /// returning null for that type.
        /// </summary>
        private static Dictionary<Type, MethodInfo> metricMethodCache = new Dictionary<Type, MethodInfo>();

        /// <summary>
        /// Clusters records so that, feature by feature, every member stays within the matching
        /// threshold of its centroid. Each threshold is a split limit for ClusterRecordsAdaptive
        /// and, through its reciprocal, a weight of the distance. Returns the records grouped by
        /// label and one statistics list per centroid, or an empty pair when validation fails.
        /// </summary>
        public static Pair<List<List<IValued>>, List<List<ClusterGroup>>> ClusterRecordsWeighted(this List<IValued> records, List<string> featureNames, List<double> thresholds)
		{
			{
                // Any null record, or a null or empty list, ends the call with an empty pair
                // before the thresholds are checked.
                if (Cloner.IsNullOrEmpty(records, StringTable.GetString1(), StringTable.ClusterRecordsContext()) || records.Any(x => x == null))
                    return new Pair<List<List<IValued>>, List<List<ClusterGroup>>>();

                // Check the thresholds for error. Thresholds represent max distance.
                if (featureNames.Count != thresholds.Count)
                {
                    Logger.LogError(StringTable.FeatureThresholdCountMismatch());
                    return new Pair<List<List<IValued>>, List<List<ClusterGroup>>>();
                }

				List<ClusterPoint> points = new List<ClusterPoint>();
				foreach (IValued record in records)
				{
					// Each point holds one feature series per name, in featureNames order, so
					// feature i of every point lines up with thresholds[i].
					List<FeatureValues> list = featureNames.Select((string s) => SeriesFactory.SeriesFromSource(record, s)).ToList<FeatureValues>();
					points.Add(SeriesFactory.GroupFromNested(list));
				}
				// A larger threshold gives a smaller weight: thresholds [2, 0.5] give weights
				// [0.5, 2] and a convergence tolerance of 0.5 / 1000 = 0.0005. A non-positive
				// threshold reaches ClusterRecordsAdaptive, which logs it and returns the points
				// without centroids, so BuildClusterGroups then groups them by the labels they
				// already carry.
				Pair<List<ClusterPoint>, List<Centroid>> result = ClusterExtensions.ClusterRecordsAdaptive(points, thresholds, new WeightedEuclideanMetric
				{
					Weights = thresholds.Select((double d) => 1.0 / d).ToList<double>()
				}, thresholds.Min() / 1000.0);
                // Points were built in record order and the clustering keeps that order, which
                // lets BuildClusterGroups pair points[i] with records[i].
                return ClusterExtensions.BuildClusterGroups<IValued>(records, result.First, result.Second);
            }
        }
		/// <summary>
		/// Splits records into clusterCount k-means clusters. Without weights it uses
		/// KernelOptionsAlt, whose MeasureDistance overload here is the plain Euclidean distance.
		/// With weights, one per feature, it uses WeightedEuclideanMetric instead.
		/// </summary>
		public static Pair<List<List<IValued>>, List<List<ClusterGroup>>> ClusterRecordsByCount(this List<IValued> records, List<string> featureNames, int clusterCount, List<double> weights = null)
		{
			{
                if (Cloner.IsNullOrEmpty(records, StringTable.GetString1(), StringTable.ClusterRecordsContext()) || records.Any(x => x == null))
                    return new Pair<List<List<IValued>>, List<List<ClusterGroup>>>();

                List<ClusterPoint> points = new List<ClusterPoint>();

                // error check
                ConvergenceCriteria options;
                // Null or empty weights fall back to KernelOptionsAlt. A weight list of the wrong
                // length is logged and ends the call with an empty pair, so any weights used here
                // have exactly one entry per feature.
                if (weights == null || weights.Count == 0) { options = new KernelOptionsAlt(); }
                else
                {
                    if (weights.Count != featureNames.Count)
                    {
                        Logger.LogError(StringTable.WeightCountMismatch());
                        return new Pair<List<List<IValued>>, List<List<ClusterGroup>>>();
                    }
                    options = new WeightedEuclideanMetric { Weights = weights };
                }

                // for each record
                foreach (IValued record in records)
                {
                    // read the requested features of the record
                    List<FeatureValues> features = featureNames.Select((string s) => SeriesFactory.SeriesFromSource(record, s)).ToList<FeatureValues>();
                    points.Add(SeriesFactory.GroupFromNested(features));
                }

                // the smallest absolute feature value sets the tolerance
                double spacing = points.SelectMany(x => x.MatchedFeatures).SelectMany(x => x.Values).Min(x => Math.Abs(x));
                const int maxIterations = 1000;
                // The tolerance is a hundredth of the smallest absolute feature value: values {3,
                // -0.5, 2} give 0.5 and a tolerance of 0.005. A zero anywhere in the data makes
                // the tolerance zero, and the loop then stops only when the summed centroid
                // movement is exactly zero or the iteration cap is passed.
                Triple<List<ClusterPoint>, List<Centroid>, int> result = ClusterExtensions.RunKMeans(points, clusterCount, options, spacing / 100.0, maxIterations);

                return ClusterExtensions.BuildClusterGroups<IValued>(records, result.First, result.Second);
            }
        }
        /// <summary>
        /// One-feature form of the adaptive clustering. The radius is the only threshold, so a
        /// centroid splits whenever a member's distance on that feature exceeds it. It uses
        /// KernelOptions, whose MeasureDistance overload here sums absolute differences, and a
        /// tolerance of radius / 1000. Each cluster gets a single statistics entry through
        /// BuildClusterResults.
        /// </summary>
        public static Pair<List<List<IValued>>, List<ClusterGroup>> ClusterByFeatureRadius(this List<IValued> records, string featureName, double radius)
        {
            { 
                // error check
                if (Cloner.IsNullOrEmpty(records, StringTable.GetString1(), StringTable.ClusterByFeatureContext()) || records.Any(x => x == null))
                    return new Pair<List<List<IValued>>, List<ClusterGroup>>();

                // convert from records to points
                List<ClusterPoint> points = new List<ClusterPoint>();
                // Every point wraps just the one named feature, in record order.
                foreach (IValued record in records)
                    points.Add(SeriesFactory.GroupFromNested(new List<FeatureValues> { SeriesFactory.SeriesFromSource(record, featureName) }));

                // march the points
                Pair<List<ClusterPoint>, List<Centroid>> result = ClusterExtensions.ClusterRecordsAdaptive(points, new List<double> { radius }, new KernelOptions(), radius / 1000.0);

                // When ClusterRecordsAdaptive returns only the points, as it does for a radius
                // that is not positive, grouping falls back to the labels the points already
                // carry.
                return ClusterExtensions.BuildClusterResults(records, result.First, result.Second);
            }
        }
        /// <summary>
        /// Fixed-count k-means on a single feature with KernelOptions. The tolerance and iteration
        /// cap follow ClusterRecordsByCount: a hundredth of the smallest absolute value, and 1000
        /// iterations.
        /// </summary>
        public static Pair<List<List<IValued>>, List<ClusterGroup>> ClusterByFeatureCount(this List<IValued> records, string featureName, int clusterCount)
        {
            { 
                // error check
                if (Cloner.IsNullOrEmpty(records, StringTable.GetString1(), StringTable.ClusterByFeatureContext()) || records.Any(x => x == null))
                    return new Pair<List<List<IValued>>, List<ClusterGroup>>();

                // convert from records to points
                List<ClusterPoint> points = new List<ClusterPoint>();
                foreach (IValued record in records)
                    points.Add(SeriesFactory.GroupFromNested(new List<FeatureValues> { SeriesFactory.SeriesFromSource(record, featureName) }));

                // get ideal spacing
                double spacing = points.SelectMany(x => x.MatchedFeatures).SelectMany(x => x.Values).Min(x => Math.Abs(x));
                Triple<List<ClusterPoint>, List<Centroid>, int> result = ClusterExtensions.RunKMeans(points, clusterCount, new KernelOptions(), spacing / 100.0, 1000);

                return ClusterExtensions.BuildClusterResults(records, result.First, result.Second);
            }
        }
        /// <summary>
        /// Groups records whose one feature lies within spread of a neighbour, chaining through
        /// neighbours, so one cluster can span more than spread overall. No centroids exist here,
        /// so statistics come from the members of each label.
        /// </summary>
        public static Pair<List<List<IValued>>, List<ClusterGroup>> ClusterByFeatureSpread(this List<IValued> records, string featureName, double spread)
        {
            { 
                // error check
                if (Cloner.IsNullOrEmpty(records, StringTable.GetString1(), StringTable.ClusterByFeatureSpreadContext()) || records.Any(x => x == null))
                    return new Pair<List<List<IValued>>, List<ClusterGroup>>();

                // convert from records to points
                List<ClusterPoint> points = records.Select(x => SeriesFactory.SeriesFromSource(x, featureName)).Select(x => SeriesFactory.GroupFromNested(new List<FeatureValues> { x })).ToList<ClusterPoint>();

                // label the points
                List<ClusterPoint> labelled = ClusterExtensions.AssignClusterLabels(points, spread, new KernelOptionsAlt(), 1);

                // With a minimum size of one no point becomes noise. When labelling succeeds,
                // every point therefore has a positive label and the filtered list still matches
                // records one to one and in order, as BuildClusterGroups requires.
                return ClusterExtensions.BuildClusterResults(records, labelled, null);
            }
        }
        /// <summary>
        /// Density-style labelling. Points are taken in list order, and each unprocessed one seeds
        /// a cluster that grows through every point within radius of a member. Clusters smaller
        /// than minimumSize become noise (-1). Labels start at 1 and rise by one per accepted
        /// cluster. The code works on clones made by Cloner.ShallowClone and returns only those
        /// with a positive label.
        /// </summary>
        public static List<ClusterPoint> AssignClusterLabels(List<ClusterPoint> points, double radius, ConvergenceCriteria options, int minimumSize)
        {
            {
                // error check
                if (Cloner.IsNullOrEmpty(points, StringTable.GetString1(), StringTable.AssignClusterLabelsContext()) || points.Any(x => SeriesStatistics.CheckGroup(x, StringTable.GetString1(), StringTable.GetString1(), StringTable.AssignClusterLabelsContext())))
                    return new List<ClusterPoint>();

                // A negative radius is logged, and the input list comes back unchanged rather than
                // empty.
                if (radius < 0)
                {
                    Logger.LogError(StringTable.NegativeRadiusMessage());
                    return points;
                }

                // When SeriesStatistics.CheckMarker reports true for the options, the points are
                // returned as given, without labelling.
                if (SeriesStatistics.CheckMarker(options, StringTable.GetString1(), StringTable.GetString1(), StringTable.AssignClusterLabelsContext()))
                    return points;

                var metric = ClusterExtensions.ResolveMetric(options);
                if (metric == null)
                {
                    Logger.LogError(StringTable.MetricNotFoundMessage());
                    return points;
                }

                // Labels start at 0, meaning not yet assigned, before the loop hands out 1, 2, ...
                // or -1.
                points = points.Select(x => Cloner.ShallowClone(x)).ToList();
                points.ForEach(x => x.Label = 0);

                int label = 1;
                List<ClusterPoint> remaining = new List<ClusterPoint>(points);
                // Each pass removes the first remaining point, so the loop runs at most once per
                // point. Points that a cluster absorbs are filtered out after its expansion.
                while (remaining.Count != 0)
                {
                    ClusterPoint point = remaining[0];
                    remaining.RemoveAt(0);
                    // The seed is marked visited before the neighbour search. It has already left
                    // remaining, so it cannot appear among its own neighbours.
                    point.Visited = true;

                    // find the remaining points within the radius
                    FindNeighbors(remaining, point, radius, metric, out List<ClusterPoint> neighbors);

                    // an isolated point is noise when a larger cluster is required, otherwise a cluster of its own
                    if (neighbors.Count == 0)
                    {
                        if (minimumSize > 1)
                            point.Label = -1;
                        else
                        {
                            point.Label = label;
                            label++;
                        }
                    }
                    else
                    {
                        // The label advances only when ExpandCluster accepts the cluster. A
                        // rejected group is relabelled -1, and its number is reused by the next
                        // seed. Filtering remaining by Visited afterwards removes every point the
                        // expansion reached, including those marked as noise, so no later cluster
                        // can absorb them.
                        if (ExpandCluster(remaining, point, neighbors, metric, label, radius, minimumSize))
                            label++;

                        // the expanded points have been visited, so remove them from the remaining list
                        remaining = remaining.Where(x => x.Visited == false).ToList();
                    }
                }

                // Noise (-1) is dropped here, and the positive labels keep the clones' original
                // order.
                return points.Where(x => x.Label > 0).ToList();
            }
        }
        /// <summary>
        /// Grows a cluster breadth-first from seed. The neighbors list is extended while it is
        /// walked, so the loop also visits points found through earlier neighbours. Returns false
        /// and marks the seed and all reached points -1 when the group, seed included, has fewer
        /// than minimumSize points. Example: with minimumSize 4, a seed with two neighbours and
        /// nothing further gives 3 points, so all three become noise.
        /// </summary>
        private static bool ExpandCluster(List<ClusterPoint> remaining, ClusterPoint seed, List<ClusterPoint> neighbors, Func<ClusterItem, ClusterItem, Triple<double, List<FeatureValues>, List<double>>> metric, int label, double radius, int minimumSize)
        {
            seed.Label = label;

            // neighbors.Count is read on every pass, and neighbors is replaced by a longer list
            // when new points turn up. The walk therefore continues until no unvisited point
            // within radius of a member remains.
            for (int index = 0; index < neighbors.Count; index++)
            { 
                ClusterPoint neighbor = neighbors[index];

                if (neighbor.Visited == false)
                {
                    neighbor.Visited = true;
                    // The search covers only unvisited points of remaining, so points already
                    // examined are not found again.
                    FindNeighbors(remaining.Where(x => x.Visited == false), neighbor, radius, metric, out List<ClusterPoint> found);

                    // Union drops points already listed, so a point within radius of several
                    // members is added only once.
                    neighbors = neighbors.Union(found).ToList();
                }

                // Every reached point takes the label, including one already visited; this is how
                // the seed's direct neighbours get labelled.
                neighbor.Label = label;
            }

            // too few points for a cluster: mark them all as noise
            if (neighbors.Count + 1 < minimumSize)
            {
                // The size test counts the seed plus all reached points. Rejection relabels them
                // but leaves them visited.
                seed.Label = -1;
                neighbors.ForEach(x => x.Label = -1);

                return false;
            }

            return true;
        }
        private static void FindNeighbors(IEnumerable<ClusterPoint> candidates, ClusterPoint source, double radius, Func<ClusterItem, ClusterItem, Triple<double, List<FeatureValues>, List<double>>> metric, out List<ClusterPoint> neighbors)
        {
			// A candidate is a neighbour when the metric distance is at most radius, boundary
			// included: with radius 1, a point at distance exactly 1 is taken. Only First of the
			// metric result is used.
			neighbors = candidates.Where(x => metric.Invoke(source, x).First <= radius).ToList();
        }
		/// <summary>
		/// Euclidean distance over all features together. Squared differences of every component
		/// are summed across features and the root is taken once, while Third keeps each feature's
		/// own Euclidean length. Example: [(0,0),(1)] against [(3,4),(1)] gives per-feature lengths
		/// 5 and 0 and a First of 5. Second is the second item's features.
		/// </summary>
		public static Triple<double, List<FeatureValues>, List<double>> MeasureDistance(KernelOptionsAlt options, ClusterItem first, ClusterItem second)
		{
			{
                // error check
                if (options == null || first == null || second == null)
                {
                    Logger.LogError(StringTable.NullMetricInputMessage());
                    // Failures return double.MaxValue so the pair never wins a nearest-centroid
                    // comparison. For null input the lists are empty.
                    return new Triple<double, List<FeatureValues>, List<double>> { First = double.MaxValue, Second = new List<FeatureValues>(), Third = new List<double>() };
                }

                // initialize mutables
                double total = 0.0;
                List<FeatureValues> firstFeatures = first.Features;
                List<FeatureValues> secondFeatures = second.Features;
                List<double> distances = new List<double>();

                // check for legality
                if (firstFeatures.Count != secondFeatures.Count)
                {
                    Logger.LogError(StringTable.FeatureCountMismatchMessage());
                    // On a mismatch, Third is a list of zeros with one entry per feature of the
                    // first item.
                    return new Triple<double, List<FeatureValues>, List<double>> { First = double.MaxValue, Second = secondFeatures, Third = new double[firstFeatures.Count].ToList() };
                }

                // throw in a foreach to get the sum squared error
                for (int feature = 0; feature < firstFeatures.Count; feature++)
                {
                    if (firstFeatures[feature].Values.Count != secondFeatures[feature].Values.Count)
                    {
                        Logger.LogError(StringTable.DimensionMismatchMessage());
                        return new Triple<double, List<FeatureValues>, List<double>> { First = double.MaxValue, Second = secondFeatures, Third = new double[firstFeatures.Count].ToList() };
                    }

                    double sum = 0.0;
                    for (int component = 0; component < firstFeatures[feature].Values.Count; component++)
                    {
                        double difference = first.Features[feature].Values[component] - second.Features[feature].Values[component];
                        sum += difference * difference;
                    }
                    total += sum;
                    // The root is taken after adding to total, so total stays a sum of squares.
                    // The final root is therefore the overall distance, not the sum of per-feature
                    // lengths.
                    sum = Math.Sqrt(sum);
                    distances.Add(sum);
                }

                return new Triple<double, List<FeatureValues>, List<double>> { First = Math.Sqrt(total), Second = secondFeatures, Third = distances };
            }
        }
		/// <summary>
		/// Squared Euclidean distance. It uses the same loops as the KernelOptionsAlt overload but
		/// takes no square root, so [(0,0),(1)] against [(3,4),(1)] gives a First of 25 and a Third
		/// of [25, 0].
		/// </summary>
		public static Triple<double, List<FeatureValues>, List<double>> MeasureDistance(DefaultMetric options, ClusterItem first, ClusterItem second)
		{
			{
                // error check
                if (options == null || first == null || second == null)
                {
                    Logger.LogError(StringTable.NullMetricInputMessage());
                    return new Triple<double, List<FeatureValues>, List<double>> { First = double.MaxValue, Second = new List<FeatureValues>(), Third = new List<double>() };
                }

                // initialize mutables
                double total = 0.0;
                List<FeatureValues> firstFeatures = first.Features;
                List<FeatureValues> secondFeatures = second.Features;
                List<double> distances = new List<double>();

                // check for legality
                if (firstFeatures.Count != secondFeatures.Count)
                {
                    Logger.LogError(StringTable.FeatureCountMismatchMessage());
                    return new Triple<double, List<FeatureValues>, List<double>> { First = double.MaxValue, Second = secondFeatures, Third = new double[firstFeatures.Count].ToList() };
                }

                // throw in a foreach to get the sum squared error
                for (int feature = 0; feature < firstFeatures.Count; feature++)
                {
                    if (firstFeatures[feature].Values.Count != secondFeatures[feature].Values.Count)
                    {
                        Logger.LogError(StringTable.DimensionMismatchMessage());
                        return new Triple<double, List<FeatureValues>, List<double>> { First = double.MaxValue, Second = secondFeatures, Third = new double[firstFeatures.Count].ToList() };
                    }

                    double sum = 0.0;
                    for (int component = 0; component < firstFeatures[feature].Values.Count; component++)
                    {
                        double difference = first.Features[feature].Values[component] - second.Features[feature].Values[component];
                        sum += difference * difference;
                    }

                    // Per-feature entries are squared lengths, so any threshold compared with
                    // ComponentDistances under this metric works in squared units.
                    distances.Add(sum);
                    total += sum;
                }

                return new Triple<double, List<FeatureValues>, List<double>> { First = total, Second = secondFeatures, Third = distances };
            }
        }
		/// <summary>
		/// Manhattan distance. Absolute component differences are summed per feature into Third and
		/// over all features into First, so (0,0) against (3,4) gives 7.
		/// </summary>
		public static Triple<double, List<FeatureValues>, List<double>> MeasureDistance(KernelOptions options, ClusterItem first, ClusterItem second)
		{
			{
                // error check
                if (options == null || first == null || second == null)
                {
                    Logger.LogError(StringTable.NullMetricInputMessage());
                    return new Triple<double, List<FeatureValues>, List<double>> { First = double.MaxValue, Second = new List<FeatureValues>(), Third = new List<double>() };
                }

                // initialize mutables
                double total = 0.0;
                List<FeatureValues> firstFeatures = first.Features;
                List<FeatureValues> secondFeatures = second.Features;
                List<double> distances = new List<double>();

                // check for legality
                if (firstFeatures.Count != secondFeatures.Count)
                {
                    Logger.LogError(StringTable.FeatureCountMismatchMessage());
                    return new Triple<double, List<FeatureValues>, List<double>> { First = double.MaxValue, Second = secondFeatures, Third = new double[firstFeatures.Count].ToList() };
                }

                // sum the absolute differences
                for (int feature = 0; feature < firstFeatures.Count; feature++)
                {
                    if (firstFeatures[feature].Values.Count != secondFeatures[feature].Values.Count)
                    {
                        Logger.LogError(StringTable.DimensionMismatchMessage());
                        return new Triple<double, List<FeatureValues>, List<double>> { First = double.MaxValue, Second = secondFeatures, Third = new double[firstFeatures.Count].ToList()};
                    }

                    double sum = 0.0;
                    for (int component = 0; component < firstFeatures[feature].Values.Count;  component++)
                        sum += Math.Abs(first.Features[feature].Values[component] - second.Features[feature].Values[component]);

                    distances.Add(sum);
                    total += sum;
                }

                return new Triple<double, List<FeatureValues>, List<double>> { First = total,  Second = secondFeatures, Third = distances };
            }   
        }
		/// <summary>
		/// Weighted squared distance. Each feature's Euclidean length d is squared and multiplied
		/// by the weight with the same index, and First is the unrooted sum. Third holds the
		/// unweighted lengths, which IsWithinThresholds compares with thresholds. Example: lengths
		/// 5 and 1 with weights [0.5, 2] give 25 × 0.5 + 1 × 2 = 14.5.
		/// </summary>
		public static Triple<double, List<FeatureValues>, List<double>> MeasureDistance(WeightedEuclideanMetric options, ClusterItem first, ClusterItem second)
		{
			{
                // error check
                if (options == null || first == null || second == null)
                {
                    Logger.LogError(StringTable.NullMetricInputMessage());
                    return new Triple<double, List<FeatureValues>, List<double>> { First = double.MaxValue, Second = new List<FeatureValues>(), Third = new List<double>() };
                }

                // Weights are indexed by feature position, so the list needs at least one entry
                // per feature. A missing list is logged and returns MaxValue.
                List<double> weights = options?.Weights;

                // check for legality
                if (weights == null)
                {
                    Logger.LogError(StringTable.MissingWeightsMessage());
                    return new Triple<double, List<FeatureValues>, List<double>> { First = double.MaxValue, Second = new List<FeatureValues>(), Third = new List<double>() };
                }

                // initialize mutables
                double total = 0.0;
                List<FeatureValues> firstFeatures = first.Features;
                List<FeatureValues> secondFeatures = second.Features;
                List<double> distances = new List<double>();

                // check for legality
                if (firstFeatures.Count != secondFeatures.Count)
                {
                    Logger.LogError(StringTable.FeatureCountMismatchMessage());
                    return new Triple<double, List<FeatureValues>, List<double>> { First = double.MaxValue, Second = secondFeatures, Third = new double[firstFeatures.Count].ToList() };
                }

                // throw in a foreach to get the sum squared error
                for (int feature = 0; feature < firstFeatures.Count; feature++)
                {
                    if (firstFeatures[feature].Values.Count != secondFeatures[feature].Values.Count)
                    {
                        Logger.LogError(StringTable.DimensionMismatchMessage());
                        return new Triple<double, List<FeatureValues>, List<double>> { First = double.MaxValue, Second = secondFeatures, Third = new double[firstFeatures.Count].ToList() };
                    }

                    double distance = 0.0;
                    for (int component = 0; component < firstFeatures[feature].Values.Count; component++)
                    {
                        double difference = first.Features[feature].Values[component] - second.Features[feature].Values[component];
                        distance += difference * difference;
                    }
                    distance = Math.Sqrt(distance);
                    distances.Add(distance);
                    // d is squared again here because the root above was taken only for the Third
                    // entry.
                    total += (distance * distance) * weights[feature];
                }
                return new Triple<double, List<FeatureValues>, List<double>> { First = total, Second = secondFeatures, Third = distances };
            }
        }
		/// <summary>
		/// Rigid-alignment distance between two ordered sets of 3D points. The second set is
		/// rotated and translated onto the first, trying every cyclic renumbering and, when
		/// CheckReversed is set, the reversed order too. First is the smallest summed squared
		/// error, Second holds the fitted points of the second item, and Third has one entry: the
		/// largest point deviation of that best fit. options, first and second must not be null.
		/// </summary>
		public static Triple<double, List<FeatureValues>, List<double>> MeasureDistance(AlignmentMetric options, ClusterItem first, ClusterItem second)
        {
            { 
                List<FeatureValues> firstFeatures = first.Features;
                List<FeatureValues> secondFeatures = second.Features;
                int count = firstFeatures.Count;
                // Each feature must be a 3D point. Otherwise the distance is MaxValue, so this pair
                // never wins a nearest-centroid test, and Third holds one zero deviation.
                if (count == 0 || count != secondFeatures.Count || firstFeatures[0].Values.Count != 3)
                    return new Triple<double, List<FeatureValues>, List<double>> { First = double.MaxValue, Second = secondFeatures, Third = new double[1].ToList() };

                // collect the vectors of both items and their centroids
                double[] firstCenter = new double[3], secondCenter = new double[3];
                // The point values are copied into new vectors, so the shifting and reversing
                // below reorder only these lists and never the items' own features.
                List<DenseVector> secondVectors = new List<DenseVector>(count), firstVectors = new List<DenseVector>(count);
                for (int index = 0; index < count; index++)
                {
                    FeatureValues firstValues = firstFeatures[index], secondValues = secondFeatures[index];
                    secondVectors.Add((DenseVector)secondValues.Values.ToArray());
                    firstVectors.Add((DenseVector)firstValues.Values.ToArray());
                    firstCenter[0] += firstValues.Values[0];
                    firstCenter[1] += firstValues.Values[1];
                    firstCenter[2] += firstValues.Values[2];
                    secondCenter[0] += secondValues.Values[0];
                    secondCenter[1] += secondValues.Values[1];
                    secondCenter[2] += secondValues.Values[2];
                }
                // The centroids are plain averages. Reordering the points later does not change
                // them, so they are computed once for every ordering tried.
                for (int axis = 0; axis < 3; axis++)
                {
                    firstCenter[axis] /= count;
                    secondCenter[axis] /= count;
                }
                DenseVector firstCentroid = new DenseVector(firstCenter), secondCentroid = new DenseVector(secondCenter);

                // find the best rigid transformation over the cyclic orderings of the second item
                double bestError = double.MaxValue;
                List<FeatureValues> aligned = new List<FeatureValues>();
                List<DenseVector> bestPoints = new List<DenseVector>();
                List<double> maxDeviation = new double[1].ToList();
                // bestError, bestPoints and maxDeviation carry over into the second call, so the
                // reversed order replaces the forward result only when its error is strictly
                // lower.
                FindBestAlignment(firstVectors, firstCentroid, secondVectors, secondCentroid, count, ref bestError, bestPoints, ref maxDeviation);
                if (options.CheckReversed)
                {
                    // Reverse acts on the list as the first search left it, after count - 1
                    // shifts. Every cyclic shift is tried again, so all reversed orderings are
                    // still covered.
                    secondVectors.Reverse();
                    FindBestAlignment(firstVectors, firstCentroid, secondVectors, secondCentroid, count, ref bestError, bestPoints, ref maxDeviation);
                }
                // Second is built from the winning transformed points, in the order of the winning
                // shift.
                for (int index = 0; index < count; index++)
                    aligned.Add(new FeatureValues { Values = bestPoints[index].ToList() });

                return new Triple<double, List<FeatureValues>, List<double>> { First = bestError, Second = aligned, Third = maxDeviation };
            }
        }
        /// <summary>
        /// Kabsch-style rigid fit, repeated for each of the count cyclic orderings of movingPoints
        /// against fixedPoints. The best result is kept in the ref and list arguments. movingPoints
        /// is rotated in place, so after the call it stands count - 1 shifts from where it started.
        /// </summary>
        private static void FindBestAlignment(List<DenseVector> fixedPoints, DenseVector fixedCentroid, List<DenseVector> movingPoints, DenseVector movingCentroid, int count, ref double bestError, List<DenseVector> bestPoints, ref List<double> maxDeviation)
        {
            {
                // try each cyclic shift of the moving points
                for (int shift = 0; shift < count && shift > -1; shift++)
                {
                    // Shift 0 tests the order as given. Each later shift moves the last point to
                    // the front, so at shift k fixed point i is paired with moving point i - k,
                    // taken cyclically.
                    if (shift > 0) 
                        movingPoints.ShiftElements(1);
                    double error = 0.0;
                    List<double> errors = new List<double>();
                    List<DenseVector> transformed = new List<DenseVector>(count);
                    // Cross-covariance of the centred point pairs: each moving offset times the
                    // transposed fixed offset, summed into one 3×3 matrix.
                    DenseMatrix covariance = new DenseMatrix(3, 3);
                    for (int index = 0; index < count; index++)
                        covariance += (DenseMatrix)((movingPoints[index] - movingCentroid).OuterProduct(fixedPoints[index] - fixedCentroid));

                    Svd<double> svd = covariance.Svd();
                    // With covariance = U S Vᵀ, the rotation that best maps the centred moving
                    // points onto the centred fixed ones is V Uᵀ.
                    DenseMatrix v = (DenseMatrix)(svd.VT.Transpose()), uTransposed = (DenseMatrix)(svd.U.Transpose()), rotation = v * uTransposed;
                    // A negative determinant means V Uᵀ is a reflection. Flipping the sign of V's
                    // last column, which pairs with the smallest singular value, gives the nearest
                    // proper rotation.
                    if (rotation.Determinant() < 0)
                    {
                        v.SetColumn(2, v.Column(2) * -1.0);
                        rotation = v * uTransposed;
                    }
                    // The translation carries the rotated moving centroid onto the fixed centroid.
                    DenseVector translation = -rotation * movingCentroid + fixedCentroid;

                    for (int index = 0; index < count; index++)
                        transformed.Add(rotation * movingPoints[index] + translation);

                    // sum the squared errors of the transformed points against the fixed points
                    for (int index = 0; index < count; index++)
                    {
                        double squared = SquaredDistance(transformed[index], fixedPoints[index]);
                        error += squared;
                        errors.Add(squared);
                    }
                    // Only a strictly smaller error wins, so among equal errors the earliest
                    // ordering is kept. maxDeviation is the root of the largest single squared
                    // error, which is the distance of the worst-fitting point.
                    if (error < bestError)
                    {
                        bestError = error;
                        maxDeviation[0] = Math.Sqrt(errors.Max());

                        bestPoints.Clear();
                        for (int index = 0; index < count; index++)
                            bestPoints.Add(transformed[index]);
                    }
                }
            }
        }

		private static double SquaredDistance(DenseVector first, DenseVector second)
		{
			// Squared Euclidean distance over the first three components only.
			return ((first[0] - second[0]) * (first[0] - second[0])) + ((first[1] - second[1]) * (first[1] - second[1])) + ((first[2] - second[2]) * (first[2] - second[2]));
		}
		/// <summary>
		/// Shift elements a specified amount within the list.
		/// </summary>
		private static void ShiftElements<T>(this List<T> list, int amount)
        {
            // Rotates right by amount, one step at a time: [a, b, c] shifted by 1 becomes [c, a,
            // b]. The list must hold at least one element when amount is positive.
            for (int step = 0; step < amount; step++)
            {
                list.Insert(0, list[list.Count - 1]);
                list.RemoveAt(list.Count - 1);
            }
        }
        public static Func<ClusterItem, ClusterItem, Triple<double, List<FeatureValues>, List<double>>> ResolveMetric(this ConvergenceCriteria options)
        {
            // The cast to dynamic makes the generic argument of CreateMetricDelegate the runtime
            // type of options rather than ConvergenceCriteria. The cache and the reflection lookup
            // are therefore keyed by the concrete options class.
            return ClusterExtensions.CreateMetricDelegate((dynamic)options);
        }
        /// <summary>
        /// Looks on TOptions for a three-parameter method with the name given by
        /// StringTable.StringAt844() whose second and third parameters are ClusterItem. It binds
        /// that method as a static delegate that takes TOptions first and returns a closure
        /// supplying this options instance. Returns null when no such method exists.
        /// </summary>
        private static Func<ClusterItem, ClusterItem, Triple<double, List<FeatureValues>, List<double>>> CreateMetricDelegate<TOptions>(this TOptions options) where TOptions : ConvergenceCriteria
        {
            Type type = typeof(TOptions);
            MethodInfo method;
            if (!ClusterExtensions.metricMethodCache.TryGetValue(type, out method))
            {
                method = (from candidate in Cloner.GetMethodsByName(typeof(TOptions), StringTable.StringAt844())
                     where candidate.GetParameters().Length == 3 && candidate.GetParameters()[1].ParameterType == typeof(ClusterItem) && candidate.GetParameters()[2].ParameterType == typeof(ClusterItem)
                     select candidate).FirstOrDefault<MethodInfo>();
                // The result is cached even when it is null.
                ClusterExtensions.metricMethodCache[type] = method;
            }
            if (method == null)
                return null;

            // CreateDelegate without a target binds a static method, so the method's first
            // parameter must accept TOptions.
            Func<TOptions, ClusterItem, ClusterItem, Triple<double, List<FeatureValues>, List<double>>> metric = (Func<TOptions, ClusterItem, ClusterItem, Triple<double, List<FeatureValues>, List<double>>>)Delegate.CreateDelegate(typeof(Func<TOptions, ClusterItem, ClusterItem, Triple<double, List<FeatureValues>, List<double>>>), method);
            // The options instance is captured, so the returned delegate keeps using this object's
            // settings, such as its weights.
            return (ClusterItem first, ClusterItem second) => metric.Invoke(options, first, second);
        }
        /// <summary>
        /// Fixed-count k-means. It validates the inputs, resolves the metric, clones the points,
        /// seeds clusterCount centroids by farthest points, then iterates in
        /// RunKMeansFromCentroids. Third is the number of passes run, or -1 when an argument is
        /// rejected after the point checks. Invalid points give a triple of nulls and 0.
        /// </summary>
        public static Triple<List<ClusterPoint>, List<Centroid>, int> RunKMeans(List<ClusterPoint> points, int clusterCount, ConvergenceCriteria options, double tolerance = 0.0001, int maxIterations = 1000)
        {
            {
                // error check
                if (Cloner.IsNullOrEmpty(points, StringTable.GetString1(), StringTable.KMeansContext()) || points.Any(x => SeriesStatistics.CheckGroup(x, StringTable.GetString1(), StringTable.GetString1(), StringTable.KMeansContext())))
                    return new Triple<List<ClusterPoint>, List<Centroid>, int>();

                if (clusterCount < 1)
                {
                    Logger.LogError(StringTable.InvalidClusterCountMessage());
                    return new Triple<List<ClusterPoint>, List<Centroid>, int> { First = points, Third = -1 };
                }

                if (SeriesStatistics.CheckMarker(options, StringTable.GetString1(), StringTable.GetString1(), StringTable.KMeansContext()))
                    return new Triple<List<ClusterPoint>, List<Centroid>, int> { First = points, Third = -1 };

                var metric = ClusterExtensions.ResolveMetric(options);
                if (metric == null)
                {
                    Logger.LogError(StringTable.MetricNotFoundMessage());
                    return new Triple<List<ClusterPoint>, List<Centroid>, int> { First = points, Third = -1 };
                }

                // Seeding writes labels and distances onto the copies made by Cloner.DeepClone
                // rather than onto the list passed in.
                points = points.Select(x => Cloner.DeepClone(x)).ToList();
                List<Centroid> centroids = InitializeCentroids(points, clusterCount, metric);
                return ClusterExtensions.RunKMeansFromCentroids(points, centroids, options, tolerance, maxIterations);
            }
        }
        /// <summary>
        /// Runs assignment and mean-update passes from the given centroids until the summed
        /// centroid movement is within tolerance or the cap is passed. Points and centroids are
        /// both cloned first, so the same seed centroids can be passed in again.
        /// </summary>
        public static Triple<List<ClusterPoint>, List<Centroid>, int> RunKMeansFromCentroids(List<ClusterPoint> points, List<Centroid> centroids, ConvergenceCriteria options, double tolerance = 0.0001, int maxIterations = 1000)
		{
			{
                if (Cloner.IsNullOrEmpty(points, StringTable.GetString1(), StringTable.KMeansContext()) || points.Any(x => SeriesStatistics.CheckGroup(x, StringTable.GetString1(), StringTable.GetString1(), StringTable.KMeansContext())))
					return new Triple<List<ClusterPoint>, List<Centroid>, int>();

				if (tolerance < 0.0)
				{
                    Logger.LogError(StringTable.NegativeToleranceMessage());
					return new Triple<List<ClusterPoint>, List<Centroid>, int>
					{
						First = points,
						Third = -1
					};
				}
				if (maxIterations < 0)
				{
                    Logger.LogError(StringTable.NegativeIterationMessage());
					return new Triple<List<ClusterPoint>, List<Centroid>, int>
					{
						First = points,
						Third = -1
					};
				}
				if (SeriesStatistics.CheckMarker(options, StringTable.GetString1(), StringTable.GetString1(), StringTable.KMeansContext()))
				{
					return new Triple<List<ClusterPoint>, List<Centroid>, int>
					{
						First = points,
						Third = -1
					};
				}
				var metric = ClusterExtensions.ResolveMetric(options);
				if (metric == null)
				{
                    Logger.LogError(StringTable.MetricNotFoundMessage());
					return new Triple<List<ClusterPoint>, List<Centroid>, int>
					{
						First = points,
						Third = -1
					};
				}

                points = points.Select(x => Cloner.DeepClone(x)).ToList();
                List<Centroid> current = centroids.Select(x => Cloner.DeepClone(x)).ToList();
				int iteration = 0;
				// Each pass clears members first because AssignPoints only appends; without the
				// clear, a point would stay listed in the clusters of earlier passes. The do-while
				// runs at least once and at most maxIterations + 1 times. With maxIterations 0,
				// for example, the first pass sets iteration to 1, which already exceeds the cap.
				do
				{
					ClearMembers(current);
					AssignPoints(current, points, metric);
					UpdateCentroids(current);
					iteration++;
				} while (!HasConverged(current, metric, tolerance, iteration, maxIterations));
				// Third reports the passes run. First holds the cloned points with their final
				// labels, which are centroid indices starting at 0.
				return new Triple<List<ClusterPoint>, List<Centroid>, int>
				{
					First = points,
					Second = current,
					Third = iteration
				};
			}
		}
		/// <summary>
		/// Adaptive k-means. It starts from one centroid at the first point and runs a capped
		/// k-means. Then, for every centroid with a member beyond a per-feature threshold, it adds
		/// a new centroid at that centroid's worst member, and it repeats. It stops once no
		/// centroid exceeds its thresholds, or once there are more centroids than points.
		/// </summary>
		public static Pair<List<ClusterPoint>, List<Centroid>> ClusterRecordsAdaptive(List<ClusterPoint> points, List<double> thresholds, ConvergenceCriteria options, double tolerance = 0.0001)
		{
			{
                if (Cloner.IsNullOrEmpty(points, StringTable.GetString1(), StringTable.AdaptiveClusterContext()) || points.Any(x => SeriesStatistics.CheckGroup(x, StringTable.GetString1(), StringTable.GetString1(), StringTable.AdaptiveClusterContext())))
                    return new Pair<List<ClusterPoint>, List<Centroid>>();

                if (tolerance < 0.0)
				{
					Logger.LogError(StringTable.NegativeToleranceMessage());
					return new Pair<List<ClusterPoint>, List<Centroid>>
					{
						First = points
					};
				}
				if (SeriesStatistics.CheckMarker(options, StringTable.GetString1(), StringTable.GetString1(), StringTable.AdaptiveClusterContext()))
				{
					return new Pair<List<ClusterPoint>, List<Centroid>>
					{
						First = points
					};
				}
				if (Cloner.IsNullOrEmpty(thresholds, StringTable.GetString1(), StringTable.AdaptiveClusterContext()))
				{
					return new Pair<List<ClusterPoint>, List<Centroid>>
					{
						First = points
					};
				}

				// Thresholds are divisors in IsWithinThresholds and must be positive. Zero or
				// negative values are logged, and the points are returned without centroids.
				if (thresholds.Any(x => x <= 0))
				{
                    Logger.LogError(StringTable.NonPositiveThresholdMessage());
					return new Pair<List<ClusterPoint>, List<Centroid>>
					{
						First = points
					};
				}
				var metric = ClusterExtensions.ResolveMetric(options);
				if (metric == null)
				{
                    Logger.LogError(StringTable.MetricNotFoundMessage());
					return new Pair<List<ClusterPoint>, List<Centroid>>
					{
						First = points
					};
				}

                points = points.Select(x => Cloner.DeepClone(x)).ToList();
                // The first point seeds the only initial centroid, so the result depends on point
                // order.
                List<Centroid> centroids = new List<Centroid>
				{
					SeriesFactory.TableFromSource(points.First())
				};
				// Each inner k-means is capped at 15, which allows up to 16 passes, before the
				// thresholds are checked again.
				int maxIterations = 15;
				// The outer loop repeats while SplitOversizedClusters adds centroids and the
				// points at least equal the centroids in number. Example: three points keep
				// splitting while there are at most three centroids. Once a split makes four, the
				// loop ends, and the fourth centroid has not been through an assignment pass.
				do
				{
					int iteration = 0;
					do
					{
						ClearMembers(centroids);
						AssignPoints(centroids, points, metric);
						// FillEmptyCentroids runs before the update, so a centroid left empty by
						// assignment, such as one just added by a split, takes the point that lies
						// farthest from its own centroid.
						FillEmptyCentroids(centroids, points);
						UpdateCentroids(centroids);
						iteration++;
					} while (!HasConverged(centroids, metric, tolerance, iteration, maxIterations));
				} while (!SplitOversizedClusters(ref centroids, points, thresholds) && points.Count >= centroids.Count);
				return new Pair<List<ClusterPoint>, List<Centroid>>
				{
					First = points,
					Second = centroids
				};
			}
		}
		/// <summary>
		/// For each centroid with no members, moves in the point with the largest Distance to its
		/// nearest centroid, taking it out of the centroid indexed by its Label. Setting its
		/// Distance to 0 keeps the same point from being picked for the next empty centroid,
		/// provided another point has a positive distance.
		/// </summary>
		private static void FillEmptyCentroids(List<Centroid> centroids, List<ClusterPoint> points)
		{
			for (int index = 0; index < centroids.Count; index++)
			{
				if (centroids[index].Members.Count < 1)
				{
					double farthestDistance = double.MinValue;
                    ClusterPoint farthest = new ClusterPoint();
					foreach (ClusterPoint point in points)
					{
						if (point.Distance > farthestDistance)
						{
							farthest = point;
							farthestDistance = point.Distance;
						}
					}
                    // Label is the index that AssignPoints stored, so it names the centroid the
                    // point is leaving.
                    centroids[farthest.Label].Members.Remove(farthest);
					centroids[index].Members.Add(farthest);
					farthest.Distance = 0.0;
					farthest.Label = index;
				}
			}
		}
		/// <summary>
		/// Turns labelled points back into records. Records are bucketed by points[i].Label in
		/// ascending label order. Statistics come from each centroid or, when there are no
		/// centroids, from the points of each label. The record lists contain only labels that
		/// occur, while the centroid statistics have one entry per centroid, so the two line up
		/// index by index only when every centroid has members.
		/// </summary>
		public static Pair<List<List<TRecord>>, List<List<ClusterGroup>>> BuildClusterGroups<TRecord>(List<TRecord> records, List<ClusterPoint> points, List<Centroid> centroids = null) where TRecord : IValued
		{
            {
                if (records == null || points == null)
                    return new Pair<List<List<TRecord>>, List<List<ClusterGroup>>>();

                // Points must match records one to one and in the same order, since the pairing is
                // by index alone.
                if (records.Count != points.Count)
                {
                    Logger.LogError(StringTable.RecordPointCountMismatchMessage());
                    return new Pair<List<List<TRecord>>, List<List<ClusterGroup>>>();
                }

                // SortedDictionary orders the groups by label, so any negative label comes first
                // and k-means labels follow centroid order.
                SortedDictionary<int, List<TRecord>> recordsByLabel = new SortedDictionary<int, List<TRecord>>();
                for (int index = 0; index < records.Count; index++)
                {
                    int label = points[index].Label;
                    if (!recordsByLabel.ContainsKey(label))
                        recordsByLabel[label] = new List<TRecord>();

                    // Each record is stored as returned by SeriesExtensions.AddIndexIfSource,
                    // which receives the record's label.
                    recordsByLabel[label].Add(SeriesExtensions.AddIndexIfSource<TRecord>(records[index], label));
                }

                List<List<ClusterGroup>> groups = new List<List<ClusterGroup>>();
                if (centroids == null || centroids.Count == 0)
                {
                    SortedDictionary<int, List<ClusterPoint>> pointsByLabel = new SortedDictionary<int, List<ClusterPoint>>();
                    for (int index = 0; index < points.Count; index++)
                    {
                        int label = points[index].Label;
                        if (!pointsByLabel.ContainsKey(label))
                            pointsByLabel[label] = new List<ClusterPoint>();

                        pointsByLabel[label].Add(points[index]);
                    }

                    groups = pointsByLabel.Select(x => SeriesStatistics.ComputeGroupStatistics(x.Value)).ToList();
                }
                else
                    groups = centroids.Select(x => SeriesStatistics.ComputeStatistics(x)).ToList();

                return new Pair<List<List<TRecord>>, List<List<ClusterGroup>>>
                {
                    First = recordsByLabel.Select(x => x.Value.ToList()).ToList(),
                    Second = groups
                };
            }
        }
        public static Pair<List<List<TRecord>>, List<ClusterGroup>> BuildClusterResults<TRecord>(List<TRecord> records, List<ClusterPoint> points, List<Centroid> centroids = null) where TRecord : IValued
		{
			{
                Pair<List<List<TRecord>>, List<List<ClusterGroup>>> groups = ClusterExtensions.BuildClusterGroups(records, points, centroids);
                // Same grouping as BuildClusterGroups, but keeps only the first statistics entry
                // of each group, or null where a group's list is empty. Second stays null when the
                // grouping's Second is null.
                return new Pair<List<List<TRecord>>, List<ClusterGroup>>
                {
                    First = groups.First,
                    Second = groups.Second?.Select(x => x.FirstOrDefault()).ToList()
                };
            }
        }
        /// <summary>
        /// Checks every centroid in parallel and, for each one with a member beyond a threshold,
        /// appends a new centroid built from that worst member. Returns true when nothing was
        /// added. The list is changed in place. New centroids follow the order in which the
        /// parallel checks finish, so centroid indices can differ between runs.
        /// </summary>
        private static bool SplitOversizedClusters(ref List<Centroid> centroids, List<ClusterPoint> points, List<double> thresholds)
		{
			bool isValid = true;
			List<ClusterPoint> that = new List<ClusterPoint>();
			object thisLock = new object();

			Parallel.ForEach(centroids, delegate(Centroid centroid)
			{
				ClusterPoint key;
				// A failing centroid adds nothing when IsWithinThresholds names no worst member.
				if (!centroid.IsWithinThresholds(thresholds, out key) && key != null)
				{
					lock (thisLock)
					{
                        isValid = false;
						that.Add(key);
					}
				}
			});
            // Parallel.ForEach has returned by now, so every worker's update to isValid and the
            // collected points is complete.
            if (isValid)
                return true;

			foreach (ClusterPoint point in that)
			{
				Centroid value = SeriesFactory.TableFromSource(point);
				centroids.Add(value);
			}

			return false;
		}
		/// <summary>
		/// Returns true when every member's per-feature distance (ComponentDistances, from the last
		/// assignment) is at most the threshold with the same index. Otherwise worst is the member
		/// with the largest distance-to-threshold ratio over all features. Example: with thresholds
		/// [2, 0.5], a member at [1, 1] has ratios 0.5 and 2 and one at [3, 0.1] has 1.5 and 0.2,
		/// so the first member is worst.
		/// </summary>
		private static bool IsWithinThresholds(this Centroid centroid, List<double> thresholds, out ClusterPoint worst)
		{
			bool within = true;
			worst = null;
			
			int memberIndex;
			List<double> componentDistances;
			int component;
			// The first pass only decides whether any limit is exceeded, and it stops at the first
			// excess.
			for (memberIndex = 0; memberIndex < centroid.Members.Count; memberIndex++)
			{
				componentDistances = centroid.Members[memberIndex].ComponentDistances;
				for (component = 0; component < componentDistances.Count; component++)
				{
					if (thresholds[component] < componentDistances[component])
					{
						within = false;
						break;
					}
				}

				if (!within)
					break;
			}
			if (within)
				return true;

			// The second pass compares ratios rather than raw distances, so features with
			// different thresholds are weighed alike. On equal ratios the earlier member is kept.
			double worstRatio = double.MinValue;
			for (int index = 0; index < centroid.Members.Count; index++)
			{
				ClusterPoint member = centroid.Members[index];
				for (int position = 0; position < member.ComponentDistances.Count; position++)
				{
					double threshold = thresholds[position];
					// A zero threshold yields MinValue, so that feature never chooses the worst
					// member.
					double ratio = (threshold == 0.0) ? double.MinValue : (member.ComponentDistances[position] / threshold);
					if (ratio > worstRatio)
					{
						worstRatio = ratio;
						worst = member;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Reports convergence once the cap is passed, or when the metric distances between each
		/// centroid's current and previous positions add up to at most tolerance. Example:
		/// movements of 0.002 and 0.001 sum to 0.003, which is within a tolerance of 0.005.
		/// </summary>
		private static bool HasConverged(List<Centroid> centroids, Func<ClusterItem, ClusterItem, Triple<double, List<FeatureValues>, List<double>>> metric, double tolerance, int iteration, int maxIterations)
		{
			if (iteration > maxIterations) return true;
            double movement = 0d;

            // The previous features are wrapped in a ClusterPoint so they can be passed to the
            // metric. The centroid goes first, as in AssignPoints.
            foreach (Centroid centroid in centroids)
				movement += metric.Invoke(centroid, new ClusterPoint { MatchedFeatures = centroid.PreviousFeatures }).First;

            // converged when the centroids moved less than the tolerance in total
            return movement <= tolerance;
        }
        /// <summary>
        /// Centroids update in parallel, and each call writes only to its own centroid.
        /// </summary>
        private static void UpdateCentroids(List<Centroid> centroids) => System.Threading.Tasks.Parallel.ForEach(centroids, (Centroid x) => UpdateCentroid(x));
		private static void UpdateCentroid(Centroid centroid)
		{
			// The old position is saved before anything changes, and HasConverged measures
			// movement against it.
			centroid.PreviousFeatures = SeriesExtensions.CloneSeries(centroid.CurrentFeatures);

			List<FeatureValues> sums = new List<FeatureValues>();
			for (int feature = 0; feature < centroid.CurrentFeatures.Count; feature++)
				sums.Add(new FeatureValues { Name = centroid.CurrentFeatures[feature].Name, Values = new double[centroid.CurrentFeatures[feature].Values.Count].ToList() });

			// Members are summed through MatchedFeatures, which is the metric's Second from
			// assignment. With the alignment metric, the mean is therefore taken over each member
			// after it was fitted onto this centroid. Example: members (1,2) and (3,6) give sums
			// (4,8) and a mean of (2,4).
			foreach (ClusterPoint member in centroid.Members)
				for (int feature = 0; feature < member.MatchedFeatures.Count; feature++)
					for (int component = 0; component < member.MatchedFeatures[feature].Values.Count; component++)
						sums[feature].Values[component] += member.MatchedFeatures[feature].Values[component];

			// PreviousFeatures is already set, so an empty centroid ends with its previous and
			// current features holding the same values.
			int memberCount = centroid.Members.Count;
			// A centroid with no members keeps its position.
			if (memberCount == 0) return;
			for (int feature = 0; feature < sums.Count; feature++)
				for (int component = 0; component < sums[feature].Values.Count; component++)
					sums[feature].Values[component] /= memberCount;

			centroid.CurrentFeatures = sums;
		}
		/// <summary>
		/// Farthest-point seeding. The first point becomes the first centroid; each further
		/// centroid is the point farthest from its nearest existing centroid, and all points are
		/// reassigned after each addition so Distance stays current. Example on one axis with
		/// absolute differences: points 0, 1 and 10 give centroids at 0, then 10, then 1.
		/// </summary>
		private static List<Centroid> InitializeCentroids(List<ClusterPoint> points, int clusterCount, Func<ClusterItem, ClusterItem, Triple<double, List<FeatureValues>, List<double>>> metric)
		{
			List<Centroid> centroids = new List<Centroid>();
			// points[0] is read directly; the callers have already rejected an empty list.
			Centroid first = SeriesFactory.TableFromSource(points[0]);
			centroids.Add(first);
			AssignPoints(centroids, points, metric);

			// When every point is already at distance 0, the first point wins against MinValue. If
			// clusterCount exceeds the number of distinct points, duplicate centroids therefore
			// appear.
			for (int index = 1; index < clusterCount; index++)
			{
				double farthestDistance = double.MinValue;
                ClusterPoint farthest = null;
				foreach (ClusterPoint point in points)
				{
					if (point.Distance > farthestDistance)
					{
                        farthest = point;
						farthestDistance = point.Distance;
					}
				}
				Centroid value = SeriesFactory.TableFromSource(farthest);
				centroids.Add(value);

				// Members are cleared before reassigning because AssignPoints only appends.
				ClearMembers(centroids);
				AssignPoints(centroids, points, metric);
			}

			return centroids;
		}
		private static void ClearMembers(List<Centroid> centroids)
		{
			foreach (Centroid centroid in centroids)
				centroid.Members.Clear();
		}
		/// <summary>
		/// Assigns every point, in parallel, to the centroid with the smallest metric First. It
		/// records on the point the centroid index as Label, the distance, the per-feature
		/// distances from Third and the matched features from Second. Ties go to the lower centroid
		/// index, because only a strictly smaller distance replaces the current choice.
		/// </summary>
		private static void AssignPoints(List<Centroid> centroids, List<ClusterPoint> points, Func<ClusterItem, ClusterItem, Triple<double, List<FeatureValues>, List<double>>> metric)
		{
			object thisLock = new object();

			Parallel.ForEach(points, newKey =>
			{
				double vvGiven = double.MaxValue;
				List<FeatureValues> item = new List<FeatureValues>();
				Centroid qdGiven = null;
				for (int index = 0; index < centroids.Count; index++)
				{
					Centroid centroid = centroids[index];
					Triple<double, List<FeatureValues>, List<double>> result = metric.Invoke(centroid, newKey);
					if (result.First < vvGiven)
					{
						newKey.ComponentDistances = result.Third;
						newKey.Label = index;
						qdGiven = centroid;
						vvGiven = result.First;
						item = result.Second;
					}
				}

				newKey.MatchedFeatures = item;
				newKey.Distance = vvGiven;

				// Members lists are shared between workers, so additions are serialized, while
				// each point's own fields are written only by its own worker. Member order
				// therefore varies between runs.
				lock (thisLock)
				{
					qdGiven.Members.Add(newKey);
				}
			});
		}
	}
}
