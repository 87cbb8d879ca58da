/*
 * Groups records into clusters by the distance between their sample series. Each public Cluster*
 * extension turns every record into a TrackData with one series per label. It then runs k-means
 * with farthest-point seeding, a threshold-driven variant that keeps splitting off the worst
 * member, or a neighbour-expansion partition. The labelled points go to BuildClusters, which
 * groups the records by SelectedIndex and adds statistics. GetDistanceFunction picks the distance
 * at run time from the options object's type and caches each lookup in a static dictionary.
 * AssignPoints stores each point's best total, entries and per-entry distances as Weight, Entries2
 * and Samples, which the later steps read.
 */
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using App.Tracks;
using App.Contracts3;
using Diagnostics;
using Resources;
using Configuration;

namespace SeriesAnalysis
{
    public static class ConformerClusterer
    {
        /// <summary>
        /// Maps a runtime option type to the method CreateDistanceFunction found for it. A null is
        /// stored as well when nothing matches, so the reflection search runs only once per type
        /// and GetDistanceFunction keeps returning null for that type.
        /// </summary>
        private static Dictionary<Type, MethodInfo> distanceMethodCache = new Dictionary<Type, MethodInfo>();

        /// <summary>
        /// Correlate the points between data set based on the most similar data set order then reorder all the points to be based on that ordering
        /// </summary>
        public static PairHolder<List<List<IRecord>>, List<List<MeasurementSet>>> Cluster(this List<IRecord> hosts, List<string> labels, List<double> weights)
        {
            // A null or empty list, or any null record, ends here with an empty holder. Labels and
            // weights must have the same count, because each weight belongs to the label at the
            // same position.
            if (Cloner.IsNullOrEmpty(hosts, StringTable.Text010(), StringTable.ClusterMethodName()) || hosts.Any(k => k == null))
                return new PairHolder<List<List<IRecord>>, List<List<MeasurementSet>>>();
            if (labels.Count != weights.Count)
            {
                Logger.LogError("Hosts and labels and weights need to be the same length.");
                return new PairHolder<List<List<IRecord>>, List<List<MeasurementSet>>>();
            }

            // Each host becomes one TrackData with one series per label, in label order, so entry
            // k of every point lines up with weights[k].
            List<TrackData> points = new List<TrackData>();
            foreach (var host in hosts)
            {
                var source = labels.Select(a => SeriesFactory.ToSeries(host, a)).ToList();
                points.Add(SeriesFactory.ToSample(source));
            }
            // Each weight is used twice. It goes in as the per-entry limit that IsWithinThresholds
            // checks, and its reciprocal goes into Values, e.g. 0.5 for a weight of 2. The
            // tolerance is a thousandth of the smallest weight, e.g. 0.002 when the smallest is 2.
            // A zero weight gives an infinite reciprocal here and is then rejected by
            // ClusterWeighted's positive-threshold check.
            var pair = ClusterWeighted(points, weights, new SampleSet { Values = weights.Select(a => 1.0/a).ToList() }, weights.Min()/1000);
            // pair.First holds the clustered copies in the same order as hosts, which
            // BuildClusters relies on to pair each record with its point.
            return BuildClusters(hosts, pair.First, pair.Second);
        }

        /// <summary>
        /// Correlate the points between data set based on the most similar data set order then reorder all the points to be based on that ordering
        /// </summary>
        public static PairHolder<List<List<IRecord>>, List<List<MeasurementSet>>> Cluster(this List<IRecord> hosts, List<string> labels, int clusterCount, List<double> weights = null)
        {
            if (Cloner.IsNullOrEmpty(hosts, StringTable.Text010(), StringTable.ClusterMethodName()) || hosts.Any(l => l == null))
                return new PairHolder<List<List<IRecord>>, List<List<MeasurementSet>>>();
            List<TrackData> points = new List<TrackData>();
            IClusterOptions method;
            // With no weights a WriterState options object is used. Otherwise a SampleSet carries
            // the weights, so their count must match the labels, as they are indexed by entry.
            if (weights == null || weights.Count==0)
                method = new WriterState();
            else
            {
                if (weights.Count != labels.Count)
                {
                    Logger.LogError("Hosts and labels and weights need to be the same length.");
                    return new PairHolder<List<List<IRecord>>, List<List<MeasurementSet>>>();
                }
                method = new SampleSet
                {
                    Values = weights
                };
            }
            foreach (var host in hosts)
            {
                var source = labels.Select(a => SeriesFactory.ToSeries(host, a)).ToList();
                points.Add(SeriesFactory.ToSample(source));
            }
            // The tolerance is a hundredth of the smallest absolute sample over all points, e.g.
            // 0.05 when the smallest is 5. A zero sample makes it zero, so the loop ends only when
            // the centroids stop moving exactly or the pass cap is reached. At least one sample
            // must exist, since Min throws on an empty sequence.
            var minDist = points.SelectMany(a=>a.Entries2.SelectMany(b=>b.Samples.Select(Math.Abs))).Min();
            var result = ClusterKMeans(points, clusterCount, method, minDist/100, 1000);
            return BuildClusters(hosts, result.First, result.Second);
        }

        /// <summary>
        /// Correlate the points between data set based on the provided data set order then reorder all the points to be based on that ordering
        /// </summary>
        public static PairHolder<List<List<IRecord>>, List<MeasurementSet>> ClusterByProperty(this List<IRecord> hosts, string label, double threshold )
        {
            if (Cloner.IsNullOrEmpty(hosts, StringTable.Text010(), StringTable.ClusterByPropertyMethodName()) || hosts.Any(a => a == null))
                return new PairHolder<List<List<IRecord>>, List<MeasurementSet>>();

            // Each host contributes a point with a single entry for the one label, so the single
            // threshold below is compared only with that entry's distance.
            var source = hosts.Select(a => SeriesFactory.ToSeries(a, label)).ToList();
            var points = source.Select(a => SeriesFactory.ToSample(new List<SeriesRecord> { a })).ToList();

            // The tolerance is a thousandth of the threshold, e.g. 0.01 for a threshold of 10. The
            // result carries its groups, so BuildClusters computes statistics per group rather
            // than per index.
            var result = ClusterWeighted(points, new List<double>{threshold}, new SessionState(), threshold/1000);
            return BuildClusterResults(hosts, result.First, result.Second);
        }

        /// <summary>
        /// Correlate the points between data set based on the provided data set order then reorder all the points to be based on that ordering
        /// </summary>
        public static PairHolder<List<List<IRecord>>, List<MeasurementSet>> ClusterByProperty(this List<IRecord> hosts, string label, int clusterCount)
        {
            if (Cloner.IsNullOrEmpty(hosts, StringTable.Text010(), StringTable.ClusterByPropertyMethodName()) || hosts.Any(a => a == null))
                return new PairHolder<List<List<IRecord>>, List<MeasurementSet>>();

            var source = hosts.Select(a => SeriesFactory.ToSeries(a, label)).ToList();
            var points = source.Select(a => SeriesFactory.ToSample(new List<SeriesRecord> { a })).ToList();
            // Same tolerance rule as the multi-label k-means overload: a hundredth of the smallest
            // absolute sample.
            var minDist = points.SelectMany(a => a.Entries2.SelectMany(b => b.Samples.Select(Math.Abs))).Min();
            var result = ClusterKMeans(points, clusterCount, new SessionState(), minDist/100, 1000);
            return BuildClusterResults(hosts, result.First, result.Second);
        }

        /// <summary>
        /// Correlate the points between data set based on the provided data set order then reorder all the points to be based on that ordering
        /// </summary>
        public static PairHolder<List<List<IRecord>>, List<MeasurementSet>> ClusterByFeatureSet(this List<IRecord> hosts, string label, double maxDistance)
        {
            if (Cloner.IsNullOrEmpty(hosts, StringTable.Text010(), StringTable.ClusterByFeatureSetMethodName()) || hosts.Any(a => a == null))
                return new PairHolder<List<List<IRecord>>, List<MeasurementSet>>();

            var source = hosts.Select(a => SeriesFactory.ToSeries(a, label)).ToList();
            var points = source.Select(a => SeriesFactory.ToSample(new List<SeriesRecord> { a })).ToList();
            // A minimum of one point per cluster means no point is marked as noise, so every point
            // comes back with a positive index and the list keeps the host count BuildClusters
            // checks. Null groups make the statistics come from the points grouped by index.
            var result = PartitionClusters(points, maxDistance, new WriterState(), 1);
            return BuildClusterResults(hosts, result, null);
        }

        /// <summary>
        /// Correlate the points between data set based on the provided data set order then reorder all the points to be based on that ordering
        /// </summary>
        public static List<TrackData> PartitionClusters(List<TrackData> points, double maxDistance, IClusterOptions method, int minPoints)
        {
            // Invalid input returns an empty list. A negative distance, an options object failing
            // validation, or a type without a distance method returns the caller's own list as
            // given.
            if (Cloner.IsNullOrEmpty(points, StringTable.Text010(), StringTable.PartitionClustersMethodName())
                || points.Any(a => StatsExtensions.Validate(a, StringTable.Text010(), StringTable.Text010(), StringTable.PartitionClustersMethodName())))
                return new List<TrackData>();

            if (maxDistance < 0) { Logger.LogError("optimization cannot have a negative maximum error"); return points ; }

            if (StatsExtensions.Validate(method, StringTable.Text010(), StringTable.Text010(), StringTable.PartitionClustersMethodName()))
                return points;

            var function = GetDistanceFunction(method);
            if (function == null)
            {
                Logger.LogError("optimization method cannot be null");
                return points;
            }

            // Indices are set on the copies from Cloner.ShallowClone. Every index starts at 0 (not
            // yet assigned), -1 marks noise, and values from 1 up are cluster numbers. IsEnabled
            // serves as the visited flag.
            points = points.Select(a => Cloner.ShallowClone(a)).ToList();
            points.ForEach(a=>a.SelectedIndex = 0);

            // count is the next cluster number and advances only when a cluster is accepted, so
            // numbers stay consecutive even when candidates are discarded as noise.
            int count = 1;
            List<TrackData> remainder = new List<TrackData>(points);
            while (remainder.Count != 0)
            {
                TrackData top = remainder[0];
                remainder.RemoveAt(0);

                top.IsEnabled = true;

                FindNeighbours(remainder, top, maxDistance, function, out List<TrackData> closest);

                // A point with no neighbours is noise when clusters need more than one point, and
                // otherwise forms a cluster of its own. Example: with minPoints 1, three isolated
                // points get 1, 2 and 3.
                if (closest.Count == 0)
                {
                    if (minPoints > 1)
                        top.SelectedIndex = -1;
                    else
                    {
                        top.SelectedIndex = count;
                        count++;
                    }
                }
                else
                {
                    bool progressed = ExpandCluster(remainder, top, closest, function, count, maxDistance, minPoints);
                    if (progressed) count++;
                    // Expansion marks every point it reached, so dropping visited points here
                    // keeps them from becoming new seeds. Points of a rejected cluster stay at -1
                    // and are not retried.
                    remainder = remainder.Where(a => !a.IsEnabled).ToList();
                }
            }
            // Only points with a cluster number are returned, in input order, so noise drops out
            // and the list can be shorter than the input.
            return points.Where(a=>a.SelectedIndex >0).ToList();

        }

        /// <summary>
        /// Grows a cluster from top breadth-first: closest is extended while being walked, so the
        /// loop also visits neighbours of neighbours until no unvisited point within maxDistance of
        /// a member is left. Every point reached gets the group number. If the cluster, top
        /// included, has fewer than minPoints members, all of it is reset to -1 and false is
        /// returned. Example: minPoints 4 with top and two neighbours totals 3, so all three become
        /// noise.
        /// </summary>
        private static bool ExpandCluster(List<TrackData> remainder, TrackData top, List<TrackData> closest, Func<IEntryList, IEntryList, TripleHolder<double, List<SeriesRecord>, List<double>>> function, int group, double maxDistance, int minPoints)
        {
            top.SelectedIndex = group;
            for (int c = 0; c < closest.Count; c++)
            {
                if (!closest[c].IsEnabled)
                {
                    closest[c].IsEnabled = true;
                    // Only unvisited points are searched, so a point already claimed is not found
                    // again. Union drops entries equal to ones already in closest, so each point
                    // is walked once.
                    remainder.Where(a => !a.IsEnabled).FindNeighbours(closest[c], maxDistance, function, out List<TrackData> newClosest);
                    closest = closest.Union(newClosest).ToList();
                }

                closest[c].SelectedIndex = group;
            }

            if (closest.Count + 1 < minPoints)
            {
                top.SelectedIndex = -1;
                closest.ForEach(a => a.SelectedIndex = -1);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A point is a neighbour when the total distance from center to it is at most maxDistance;
        /// the bound is inclusive. The out list is new, so the caller may grow it.
        /// </summary>
        private static void FindNeighbours(this IEnumerable<TrackData> points, TrackData center, double maxDistance, Func<IEntryList, IEntryList, TripleHolder<double, List<SeriesRecord>, List<double>>> function, out List<TrackData> closest)
        {
            closest = points.Where(a => function(center, a).First <= maxDistance).ToList();
        }

        /// <summary>
        /// Euclidean distance entry by entry. Each per-entry value is the square root of that
        /// entry's summed squared differences, and the total is the square root of all squares
        /// together, not the sum of the per-entry values. Example: differences (3, 4) and (12) give
        /// per-entry 5 and 12 and a total of sqrt(25 + 144) = 13. Bad input yields a total of
        /// double.MaxValue, which loses every strict less-than comparison.
        /// </summary>
        public static TripleHolder<double, List<SeriesRecord>, List<double>> ComputeDistance(WriterState method, IEntryList reference, IEntryList candidate)
        {
            if (method == null || reference == null || candidate == null)
            {
                Logger.LogError("bestFitCalculation inputs is null");
                return new TripleHolder<double, List<SeriesRecord>, List<double>>
                {
                    First = double.MaxValue,
                    Second = new List<SeriesRecord>(),
                    Third = new List<double>()
                };
            }
            double T = 0;
            var oP = reference.Entries;
            var nP = candidate.Entries;
            List<double> distances = new List<double>();

            // On an entry-count or sample-count mismatch, the per-entry list is all zeros, one per
            // reference entry, and the candidate's entries are still returned.
            if (oP.Count != nP.Count)
            {
                Logger.LogError("old and new points must have the same number of point sets (counting label vertices)");
                return new TripleHolder<double, List<SeriesRecord>, List<double>> { First = double.MaxValue, Second = nP, Third = oP.Select(a => 0.0).ToList() };
            }

            for (int k = 0; k < oP.Count; k++)
            {
                if (oP[k].Samples.Count != nP[k].Samples.Count)
                {
                    Logger.LogError("each vertex of points must have the vertices in every dimension (e.g. 3 for 3 dimensions))");
                    return new TripleHolder<double, List<SeriesRecord>, List<double>> { First = double.MaxValue, Second = nP, Third = oP.Select(a => 0.0).ToList() };
                }

                double temp = 0;
                for (int l = 0; l < oP[k].Samples.Count; l++)
                {
                    var v = reference.Entries[k].Samples[l] - candidate.Entries[k].Samples[l];
                    temp += v * v;
                }

                T += temp;
                temp = Math.Sqrt(temp);
                distances.Add(temp);
            }

            return new TripleHolder<double, List<SeriesRecord>, List<double>> { First = Math.Sqrt(T), Second = nP, Third = distances };
        }

        /// <summary>
        /// Same checks as the Euclidean overload but with no square roots: each per-entry value is
        /// the sum of squared differences and the total is their sum. Example: differences (3, 4)
        /// and (12) give 25, 144 and 169.
        /// </summary>
        public static TripleHolder<double, List<SeriesRecord>, List<double>> ComputeDistance(ReaderState method, IEntryList reference, IEntryList candidate)
        {
            if (method == null || reference == null || candidate == null)
            {
                Logger.LogError("bestFitCalculation inputs is null");
                return new TripleHolder<double, List<SeriesRecord>, List<double>>
                {
                    First = double.MaxValue,
                    Second = new List<SeriesRecord>(),
                    Third = new List<double>()
                };
            }
            double T = 0;
            var oP = reference.Entries;
            var nP = candidate.Entries;
            List<double> distances = new List<double>();

            if (oP.Count != nP.Count)
            {
                Logger.LogError("old and new points must have the same number of point sets (counting label vertices)");
                return new TripleHolder<double, List<SeriesRecord>, List<double>> { First = double.MaxValue, Second = nP, Third = oP.Select(a => 0.0).ToList() };
            }

            for (int k = 0; k < oP.Count; k++)
            {
                if (oP[k].Samples.Count != nP[k].Samples.Count)
                {
                    Logger.LogError("each vertex of points must have the vertices in every dimension (e.g. 3 for 3 dimensions))");
                    return new TripleHolder<double, List<SeriesRecord>, List<double>> { First = double.MaxValue, Second = nP, Third = oP.Select(a => 0.0).ToList() };
                }

                double temp = 0;
                for (int l = 0; l < oP[k].Samples.Count; l++)
                {
                    var v = reference.Entries[k].Samples[l] - candidate.Entries[k].Samples[l];
                    temp += v * v;
                }
                distances.Add(temp);
                T += temp;
            }

            return new TripleHolder<double, List<SeriesRecord>, List<double>> { First = T, Second = nP, Third = distances };
        }

        /// <summary>
        /// Manhattan form: each per-entry value is the sum of absolute differences, and the total
        /// adds them. Example: differences (3, -4) and (12) give 7, 12 and 19.
        /// </summary>
        public static TripleHolder<double, List<SeriesRecord>, List<double>> ComputeDistance(SessionState method, IEntryList reference, IEntryList candidate)
        {
            if (method == null || reference == null || candidate == null)
            {
                Logger.LogError("bestFitCalculation inputs is null");
                return new TripleHolder<double, List<SeriesRecord>, List<double>>
                {
                    First = double.MaxValue,
                    Second = new List<SeriesRecord>(),
                    Third = new List<double>()
                };
            }
            double T = 0;
            var oP = reference.Entries;
            var nP = candidate.Entries;
            List<double> distances = new List<double>();

            if (oP.Count != nP.Count)
            {
                Logger.LogError("old and new points must have the same number of point sets (counting label vertices)");
                return new TripleHolder<double, List<SeriesRecord>, List<double>> { First = double.MaxValue, Second = nP, Third = oP.Select(a => 0.0).ToList() };
            }

            for (int k = 0; k < oP.Count; k++)
            {
                if (oP[k].Samples.Count != nP[k].Samples.Count) 
                {
                    Logger.LogError("each vertex of points must have the vertices in every dimension (e.g. 3 for 3 dimensions))");
                    return new TripleHolder<double, List<SeriesRecord>, List<double>> { First = double.MaxValue, Second = nP, Third = oP.Select(a => 0.0).ToList() };
                }

                double temp = 0;
                for (int l = 0; l < oP[k].Samples.Count; l++)
                {
                    temp += Math.Abs(reference.Entries[k].Samples[l]-candidate.Entries[k].Samples[l]);
                }
                distances.Add(temp);
                T += temp;
            }

            return new TripleHolder<double, List<SeriesRecord>, List<double>> { First = T, Second = nP, Third = distances };
        }

        /// <summary>
        /// Weighted squared distance. Per-entry values are Euclidean, and the total adds each one
        /// squared times Values at the same entry index. Example: per-entry 5 and 12 with Values
        /// 0.5 and 1 give 12.5 + 144 = 156.5. Values needs at least one element per entry.
        /// </summary>
        public static TripleHolder<double, List<SeriesRecord>, List<double>> ComputeDistance(SampleSet method, IEntryList reference, IEntryList candidate)
        {
            if (method == null || reference == null || candidate == null)
            {
                Logger.LogError("bestFitCalculation inputs is null");
                return new TripleHolder<double, List<SeriesRecord>, List<double>>
                {
                    First = double.MaxValue,
                    Second = new List<SeriesRecord>(),
                    Third = new List<double>()
                };
            }
            var weights = method.Values;
            if (weights == null )
            {
                Logger.LogError("bestFitCalculation inputs does not have weights");
                return new TripleHolder<double, List<SeriesRecord>, List<double>> { First = double.MaxValue, Second = new List<SeriesRecord>(), Third = new List<double>() };
            }

            double T = 0;
            var oP = reference.Entries;
            var nP = candidate.Entries;
            List<double> distances = new List<double>();

            if (oP.Count != nP.Count)
            {
                Logger.LogError("old and new points must have the same number of point sets (counting label vertices)");
                return new TripleHolder<double, List<SeriesRecord>, List<double>> { First = double.MaxValue, Second = nP, Third = oP.Select(a => 0.0).ToList() };
            }

            for (int k = 0; k < oP.Count; k++)
            {
                if (oP[k].Samples.Count != nP[k].Samples.Count) 
                {
                    Logger.LogError("each vertex of points must have the vertices in every dimension (e.g. 3 for 3 dimensions))");
                    return new TripleHolder<double, List<SeriesRecord>, List<double>> { First = double.MaxValue, Second = nP, Third = oP.Select(a => 0.0).ToList() };
                }

                double temp = 0;
                for (int l = 0; l < oP[k].Samples.Count; l++)
                {
                    var v = reference.Entries[k].Samples[l] - candidate.Entries[k].Samples[l];
                    temp += v * v;
                }
                temp = Math.Sqrt(temp);
                distances.Add(temp);
                T += temp * temp * weights[k];
            }

            return new TripleHolder<double, List<SeriesRecord>, List<double>> { First = T, Second = nP, Third = distances };
        }

        /// <summary>
        /// Rigid three-dimensional fit: the candidate points are rotated and translated onto the
        /// reference points, and the total is the summed squared distance after the best fit. Entry
        /// counts must be equal and non-zero, and only the first entry is checked for three
        /// samples; any other input returns an unpopulated holder.
        /// </summary>
        public static TripleHolder<double, List<SeriesRecord>, List<double>> ComputeDistance(ValidationOptions method, IEntryList reference, IEntryList candidate)
        {
            var oP = reference.Entries;
            var nP = candidate.Entries;

            int num = oP.Count;
            if (num == 0 || num != nP.Count || oP[0].Samples.Count != 3)
            {
                return new TripleHolder<double, List<SeriesRecord>, List<double>>();
            }

            //Find the centroid for A and B
            var centroidA = new double[3];
            var centroidB = new double[3];
            List<DenseVector> A = new List<DenseVector>(num);
            List<DenseVector> B = new List<DenseVector>(num);

            for (int i = 0; i < num; i++)
            {
                SeriesRecord temp1 = oP[i];
                SeriesRecord temp2 = nP[i];
                // A holds the candidate vectors and B the reference vectors, while centroidA sums
                // the reference and centroidB the candidate. The call below therefore pairs B with
                // cA and A with cB, so each list travels with its own centroid.
                A.Add((DenseVector)temp2.Samples.ToArray());
                B.Add((DenseVector)temp1.Samples.ToArray());
                centroidA[0] += temp1.Samples[0];
                centroidA[1] += temp1.Samples[1];
                centroidA[2] += temp1.Samples[2];
                centroidB[0] += temp2.Samples[0];
                centroidB[1] += temp2.Samples[1];
                centroidB[2] += temp2.Samples[2];
            }
            for (int i = 0; i < 3; i++)
            {
                centroidA[i] /= num;
                centroidB[i] /= num;
            }
            var cA = new DenseVector(centroidA);
            var cB = new DenseVector(centroidB);
            double error = double.MaxValue;
            List<SeriesRecord> result = new List<SeriesRecord>();
            List<DenseVector> results = new List<DenseVector>();
            List<double> individualErrors = new List<double>{0};
            // first, assume the sets are in the same order
            FindBestRotation(B, cA, A, cB, num, ref error, results, ref individualErrors);          
            // When IsEnabled is set, the candidate order is reversed and every cyclic shift is
            // tried again, so a set listed in the opposite direction can still match. error and
            // results keep the best fit across both passes. The first pass leaves A shifted, which
            // does not matter because the second pass visits all shifts of the reversed list.
            if(method.IsEnabled)
            {
                A.Reverse();
                FindBestRotation(B, cA, A, cB, num, ref error, results, ref individualErrors);
            }

            // results holds the transformed candidate points of the best fit, in the paired order,
            // and these become the returned entries. The per-entry list holds one value: the
            // largest point deviation of that fit.
            for(int i = 0; i<num; i++)
            {
                result.Add(new SeriesRecord { Samples = results[i].ToList() });
            }

            return new TripleHolder<double, List<SeriesRecord>, List<double>> { First = error, Second = result, Third = individualErrors };
        }

        /// <summary>
        /// Tries every cyclic ordering of the source points and keeps the rigid transformation with the smallest error.
        /// </summary>
        /// <param name="individualErrors">Only the first element needs to be set as ref in this function. The rest are outs since they are interior to the loop</param>
        private static void FindBestRotation(List<DenseVector> targets, DenseVector targetCentroid, List<DenseVector> sources, DenseVector sourceCentroid, int count, ref double bestError, List<DenseVector> results, ref List<double> individualErrors)
        {
            // Each pass shifts sources one step in place, last element to the front, so on pass p,
            // source d is the element that started at index (d - p) mod count. The caller's list
            // is left in its last shifted state. Example: [a, b, c] is tried as [a, b, c], [c, a,
            // b] and [b, c, a].
            for (int p = 0; p < count; p++)
            {
                if (p > 0)
                    sources.Rotate(1);

                double error = 0;
                List<double> individualError = new List<double>();
                List<DenseVector> P = new List<DenseVector>(count);
                // H is the cross-covariance of the centred pairs, the sum of (source -
                // sourceCentroid) times (target - targetCentroid) transposed. Its SVD yields the
                // rotation that best maps sources onto targets in the least-squares sense (the
                // Kabsch method).
                DenseMatrix H = new DenseMatrix(3, 3);
                for (int d = 0; d < count; d++)
                {
                    H += (DenseMatrix)((sources[d] - sourceCentroid).OuterProduct(targets[d] - targetCentroid));
                }

                var SVD = H.Svd();
                var V = (DenseMatrix)SVD.VT.Transpose();
                var UT = (DenseMatrix)SVD.U.Transpose();
                // With H = U S Vᵀ, the rotation is R = V Uᵀ, so VT is transposed back to V first.
                var R = V * UT;

                // Account for reflection
                if (R.Determinant() < 0)
                {
                    // A negative determinant means R is a reflection. Negating V's third column
                    // and rebuilding R turns it into a proper rotation.
                    V.SetColumn(2, -V.Column(2));
                    R = V * UT;
                }

                // Compute translation
                var T = -R * sourceCentroid + targetCentroid;

                // The translation moves the rotated source centroid onto the target centroid, so P
                // holds every source point mapped into the target frame.
                for (int d = 0; d < count; d++)
                {
                    P.Add(R * sources[d] + T);
                }

                for (int d = 0; d < count; d++)
                {
                    double temp = SquaredDistance(P[d], targets[d]);
                    error += temp;
                    individualError.Add(temp);
                }

                // The strict comparison keeps the earliest shift on ties. bestError is shared with
                // the caller across both passes, so the reversed pass replaces results only when
                // strictly better. individualErrors[0] becomes the largest single point distance,
                // e.g. squared deviations 1, 4 and 9 give 3.
                if (error < bestError)
                {
                    bestError = error;

                    individualErrors[0] = Math.Sqrt(individualError.Max());
                    // save the list
                    results.Clear();
                    for (int d = 0; d < count; d++)
                    {
                        results.Add(P[d]);
                    }
                }
            }
        }

        /// <summary>
        /// Uses only the first three components, matching the three-sample check made before
        /// alignment.
        /// </summary>
        private static double SquaredDistance(DenseVector first, DenseVector second)
        {
            return (first[0] - second[0]) * (first[0] - second[0]) + (first[1] - second[1]) * (first[1] - second[1]) + (first[2] - second[2]) * (first[2] - second[2]);
        }

        /// <summary>
        /// Moves the last element to the front once per step, so [a, b, c] rotated by 1 becomes [c,
        /// a, b]. The list is changed in place and must not be empty when steps is positive.
        /// </summary>
        private static void Rotate<T>(this List<T> list, int steps)
        {
            for(int j = 0; j<steps; j++)
            {
                list.Insert(0, list[list.Count - 1]);
                list.RemoveAt(list.Count - 1);
            }
        }

        /// <summary>
        /// Finds the best fit function based on the provided configuration
        /// </summary>
        public static Func<IEntryList,IEntryList, TripleHolder<double, List<SeriesRecord>, List<double>>> GetDistanceFunction(this IClusterOptions method)
        {
            // The dynamic cast makes the runtime bind CreateDistanceFunction with T as the
            // object's concrete type, so the lookup and cache key use that type instead of
            // IClusterOptions.
            return CreateDistanceFunction((dynamic)method);
        }

        private static Func<IEntryList, IEntryList, TripleHolder<double, List<SeriesRecord>, List<double>>> CreateDistanceFunction<T>(this T method) where T : IClusterOptions
        {
            Type type = typeof(T);
            MethodInfo invokedMethod;

            // The method is searched on T itself by a fixed name from StringTable, keeping the
            // first candidate with three parameters whose second and third are IEntryList.
            if (!distanceMethodCache.TryGetValue(type, out invokedMethod))
            {
               invokedMethod = Cloner.GetMethodsByName(typeof(T), StringTable.CachedString895()).FirstOrDefault(a =>
                {
                    var parameters = a.GetParameters();
                    if (parameters.Length != 3) return false;
                    if (parameters[1].ParameterType != typeof(IEntryList)) return false;
                    if (parameters[2].ParameterType != typeof(IEntryList)) return false;
                    return true;
                });
                distanceMethodCache[type] = invokedMethod;
            }

            if (invokedMethod == null) return null;

            // Binding without a target needs a static method with parameters (T, IEntryList,
            // IEntryList) and the result triple as return type; otherwise CreateDelegate throws.
            // The options object is then captured as the first argument, so callers pass only the
            // two points.
            var typedFunc = (Func<T, IEntryList, IEntryList, TripleHolder<double, List<SeriesRecord>, List<double>>>)Delegate.CreateDelegate(
                typeof(Func<T, IEntryList, IEntryList, TripleHolder<double, List<SeriesRecord>, List<double>>>),
                invokedMethod);

            Func<IEntryList, IEntryList, TripleHolder<double, List<SeriesRecord>, List<double>>> func = (x, y) => typedFunc(method, x, y);

            return func;
        }

        /// <summary>
        /// Seeds clusterCount groups by farthest-point selection, then runs the iterative overload.
        /// An empty or invalid point list returns an unpopulated holder, and later failures return
        /// the points with Third = -1. On success, Third is the number of passes made.
        /// </summary>
        public static TripleHolder<List<TrackData>, List<TrackGroup>, int> ClusterKMeans(List<TrackData> points, int clusterCount, IClusterOptions method, double tolerance = 0.0001, int maxIterations = 1000)
        {
            if (Cloner.IsNullOrEmpty(points, StringTable.Text010(), StringTable.ClusterKMeansMethodName())
                || points.Any(a => StatsExtensions.Validate(a, StringTable.Text010(), StringTable.Text010(), StringTable.ClusterKMeansMethodName())))
                return new TripleHolder<List<TrackData>, List<TrackGroup>, int>();

            if (clusterCount < 1)
            {
                Logger.LogError(StringTable.InvalidClusterCountMessage());
                return new TripleHolder<List<TrackData>, List<TrackGroup>, int> { First = points, Third = -1 };
            }

            if (StatsExtensions.Validate(method, StringTable.Text010(), StringTable.Text010(), StringTable.ClusterKMeansMethodName()))
                return new TripleHolder<List<TrackData>, List<TrackGroup>, int> { First = points, Third = -1 };

            var function = GetDistanceFunction(method);
            if (function == null)
            {
                Logger.LogError("optimization method cannot be null");
                return new TripleHolder<List<TrackData>, List<TrackGroup>, int> { First = points, Third = -1 };
            }

            // The overload below validates and deep-copies again, so the copies used for seeding
            // are not the ones returned; their group memberships are cleared before the first
            // pass.
            points = points.Select(a => Cloner.DeepClone(a)).ToList();
            List<TrackGroup> groups = InitializeGroups(points, clusterCount, function);
            return ClusterKMeans(points, groups, method, tolerance, maxIterations);
        }

        /// <summary>
        /// Lloyd-style iteration from the given groups. Each pass empties the member lists, assigns
        /// every point to its nearest centroid, and moves each centroid to its members' mean. It
        /// stops once HasConverged's total is at most tolerance, or after maxIterations + 1 passes.
        /// The caller's points and groups are deep-copied first.
        /// </summary>
        public static TripleHolder<List<TrackData>, List<TrackGroup>, int> ClusterKMeans(List<TrackData> points, List<TrackGroup> groups, IClusterOptions method, double tolerance = 0.0001, int maxIterations = 1000)
        {
            if (Cloner.IsNullOrEmpty(points, StringTable.Text010(), StringTable.ClusterKMeansMethodName())
                || points.Any(a => StatsExtensions.Validate(a, StringTable.Text010(), StringTable.Text010(), StringTable.ClusterKMeansMethodName())))
                return new TripleHolder<List<TrackData>, List<TrackGroup>, int>();

            if (tolerance < 0)
            {
                Logger.LogError(StringTable.NegativeToleranceMessage());
                return new TripleHolder<List<TrackData>, List<TrackGroup>, int> { First = points, Third = -1 };
            }

            if (maxIterations < 0)
            {
                Logger.LogError(StringTable.NegativeIterationsMessage());
                return new TripleHolder<List<TrackData>, List<TrackGroup>, int> { First = points, Third = -1 };
            }

            if (StatsExtensions.Validate(method, StringTable.Text010(), StringTable.Text010(), StringTable.ClusterKMeansMethodName()))
                return new TripleHolder<List<TrackData>, List<TrackGroup>, int> { First = points, Third = -1 };

            var function = GetDistanceFunction(method);
            if (function == null)
            {
                Logger.LogError("optimization method cannot be null");
                return new TripleHolder<List<TrackData>, List<TrackGroup>, int> { First = points, Third = -1 };
            }

            points = points.Select(a => Cloner.DeepClone(a)).ToList();
            List<TrackGroup> clusters = groups.Select(a => Cloner.DeepClone(a)).ToList();
            int iteration = 0;
            do
            {
                ClearGroups(clusters);
                AssignPoints(clusters, points, function);
                RecomputeCentroids(clusters);
                iteration++;
            } while (!HasConverged(clusters, function, tolerance, iteration, maxIterations));

            return new TripleHolder<List<TrackData>, List<TrackGroup>, int> { First = points, Second = clusters, Third = iteration };
        }

        /// <summary>
        /// Starts with one group seeded from the first point and adds groups until every member's
        /// per-entry distances are within thresholds. Each round runs k-means passes, giving any
        /// empty group the farthest point. SplitOutliers then seeds a new group from the worst
        /// member of each group that breaks a threshold. Rounds stop when no group breaks a
        /// threshold or when groups outnumber points.
        /// </summary>
        public static PairHolder<List<TrackData>, List<TrackGroup>> ClusterWeighted(List<TrackData> points, List<double> thresholds, IClusterOptions method, double tolerance = 0.0001)
        {
            if (Cloner.IsNullOrEmpty(points, StringTable.Text010(), StringTable.ClusterWeightedMethodName())
                || points.Any(a => StatsExtensions.Validate(a, StringTable.Text010(), StringTable.Text010(), StringTable.ClusterWeightedMethodName())))
                return new PairHolder<List<TrackData>, List<TrackGroup>>();

            if (tolerance < 0)
            {
                Logger.LogError(StringTable.NegativeToleranceMessage());
                return new PairHolder<List<TrackData>, List<TrackGroup>> { First = points };
            }

            if (StatsExtensions.Validate(method, StringTable.Text010(), StringTable.Text010(), StringTable.ClusterWeightedMethodName()))
                return new PairHolder<List<TrackData>, List<TrackGroup>> { First = points };

            if (Cloner.IsNullOrEmpty(thresholds, StringTable.Text010(), StringTable.ClusterWeightedMethodName()))
                return new PairHolder<List<TrackData>, List<TrackGroup>> { First = points };

            // Thresholds must be positive, which keeps the ratios in IsWithinThresholds finite and
            // guarantees each violating group yields an outlier.
            if (thresholds.Any(a => a <= 0))
            {
                Logger.LogError(StringTable.NonPositiveThresholdMessage());
                return new PairHolder<List<TrackData>, List<TrackGroup>> { First = points };
            }

            var function = GetDistanceFunction(method);
            if (function == null)
            {
                Logger.LogError("optimization method cannot be null");
                return new PairHolder<List<TrackData>, List<TrackGroup>> { First = points };
            }

            points = points.Select(a => Cloner.DeepClone(a)).ToList();
            List<TrackGroup> groups = new List<TrackGroup> { SeriesFactory.ToDataset(points.First()) };
            // A cap of 15 allows at most 16 passes per round, since HasConverged stops only once
            // the count exceeds the cap.
            int maxIterations = 15;
            bool repeat;
            do
            {
                int iteration = 0;
                do
                {
                    ClearGroups(groups);
                    AssignPoints(groups, points, function);
                    FillEmptyGroups(groups, points);
                    RecomputeCentroids(groups);
                    iteration++;
                } while (!HasConverged(groups, function, tolerance, iteration, maxIterations));
                repeat = !SplitOutliers(ref groups, points, thresholds) && !(points.Count < groups.Count);
            } while (repeat);

            return new PairHolder<List<TrackData>, List<TrackGroup>> { First = points, Second = groups };
        }

        /// <summary>
        /// Sums, over all groups, the distance between the group and a TrackData built from the
        /// centroid copy saved in Extras2 before the last recompute. Converged means a total of at
        /// most tolerance, or iteration past maxIterations. Example: 0.004 and 0.003 against
        /// tolerance 0.01 total 0.007, so iteration stops.
        /// </summary>
        private static bool HasConverged(List<TrackGroup> groups, Func<IEntryList, IEntryList, TripleHolder<double, List<SeriesRecord>, List<double>>> function, double tolerance, int iteration, int maxIterations)
        {
            if (iteration > maxIterations) return true;
            //Check the tolerances
            double SRT = 0;
            foreach (var points in groups)
            {
                TripleHolder<double, List<SeriesRecord>, List<double>> corAndList = function(points, new TrackData() { Entries2 = points.Extras2 });
                SRT += corAndList.First;
            }

            if (SRT > tolerance) return false;
            return true;
        }

        /// <summary>
        /// Groups are recomputed in parallel; each call writes only to its own group.
        /// </summary>
        private static void RecomputeCentroids(List<TrackGroup> groups)  {
            Parallel.ForEach(groups, a => RecomputeCentroid(a));
        }

        /// <summary>
        /// Saves the current centroid in Extras2 before replacing it, even for an empty group,
        /// because HasConverged compares against that copy. The new centroid keeps each entry's
        /// SeriesName and size from the old one. Members are added by index, so no member may have
        /// more entries or samples than the centroid.
        /// </summary>
        private static void RecomputeCentroid(TrackGroup group)
        {
            group.Extras2 = SeriesExtensions.CloneSeries(group.Nodes);
            List<SeriesRecord> points = new List<SeriesRecord>();
            for (int i = 0; i < group.Nodes.Count; i++)
            {
                points.Add(new SeriesRecord { SeriesName = group.Nodes[i].SeriesName, Samples = new double[group.Nodes[i].Samples.Count].ToList() });
            }
            foreach (var item in group.Groups)
            {
                for (int j = 0; j < item.Entries2.Count; j++)
                {
                    for (int k = 0; k < item.Entries2[j].Samples.Count; k++)
                    {
                        points[j].Samples[k] += item.Entries2[j].Samples[k];
                    }
                }
            }
            // The divisor is the member count. Example: two members with samples 2 and 4 give a
            // centroid sample of 3. A group with no members keeps its centroid.
            int l = group.Groups.Count;
            if (l == 0) return;
            for (int j = 0; j < points.Count; j++)
            {
                for (int k = 0; k < points[j].Samples.Count; k++)
                {
                    points[j].Samples[k] /= l;
                }
            }
            group.Nodes = points;
        }

        /// <summary>
        /// Initial setup of clusters based on the most distant data points first come first serve.
        /// <br />Assign the first data point of a data set to group 1. 
        /// <br />Select the farthest data point from those previously chosen as new seeds and assign each one beginning with the second seed as groups 2, …, k.
        /// </summary>
        private static List<TrackGroup> InitializeGroups(List<TrackData> points, int clusterCount, Func<IEntryList,IEntryList, TripleHolder<double, List<SeriesRecord>, List<double>>> function)
        {
            List<TrackGroup> groups = new List<TrackGroup>();
            //first come first serve assignment
            TrackGroup group = SeriesFactory.ToDataset(points[0]);
            groups.Add(group);

            // Assigning against the lone seed sets each point's Weight to its distance from it.
            // Each later seed is the point with the largest Weight, ties going to the earliest
            // point.
            AssignPoints(groups, points, function);
            //Add amount of groups correspond to the size of the set of clusters
            for (int c = 1; c < clusterCount; c++)
            {
                TrackData top = null;
                double check = double.MinValue;
                foreach (TrackData point in points)
                {
                    if (point.Weight > check)
                    {
                        top = point;
                        check = point.Weight;
                    }
                }
                TrackGroup newGroup = SeriesFactory.ToDataset(top);
                groups.Add(newGroup);

                // Reassigning after each new seed updates every Weight to the distance to the
                // nearest seed so far, which the next search relies on.
                ClearGroups(groups);
                AssignPoints(groups, points, function);
            }

            return groups;
        }

        /// <summary>
        /// Removes the assigned points from every group.
        /// </summary>
        private static void ClearGroups(List<TrackGroup> groups)
        {
            // Centroids in Nodes are kept and only membership is emptied, so a pass never sees
            // members left over from the previous one.
            foreach (var group in groups)
            {
                group.Groups.Clear();
            }
        }

        /// <summary>
        /// Points are processed in parallel. Each is compared with every group as the reference and
        /// goes to the strictly smallest total, ties going to the lower index. The winner's
        /// per-entry distances replace Samples, its returned entries replace Entries2, its total
        /// becomes Weight, and the group index becomes SelectedIndex. RecomputeCentroid,
        /// IsWithinThresholds, FillEmptyGroups and InitializeGroups read these fields.
        /// </summary>
        private static void AssignPoints(List<TrackGroup> groups, List<TrackData> points, Func<IEntryList, IEntryList, TripleHolder<double, List<SeriesRecord>, List<double>>> function)
        {
            object thebigLOCQ = new object();
            Parallel.ForEach(points, sS =>
            {
                double SRT2 = double.MaxValue;
                List<SeriesRecord> Hello = new List<SeriesRecord>();
                TrackGroup z1 = null;
                for (int zH = 0; zH < groups.Count; zH++)
                {
                    var group = groups[zH];
                    var corList = function(group, sS);
                    if (corList.First < SRT2)
                    {
                        sS.Samples = corList.Third;
                        sS.SelectedIndex = zH;
                        z1 = group;
                        SRT2 = corList.First;
                        Hello = corList.Second;
                    }
                }
                sS.Entries2 = Hello;
                sS.Weight = SRT2;
                // Only the shared member lists need the lock, since every other write goes to the
                // point this iteration owns. Member order inside a group depends on thread
                // scheduling.
                lock (thebigLOCQ)
                {
                    z1.Groups.Add(sS);
                }
            });
        }

        /// <summary>
        /// Checks groups in parallel and collects one outlier from each group with a member over a
        /// threshold; each outlier seeds a new group appended to groups. The outlier stays in its
        /// old member list until the next pass clears and reassigns. Returns true when no group
        /// broke a threshold. The order of new groups depends on thread scheduling.
        /// </summary>
        private static bool SplitOutliers(ref List<TrackGroup> groups, List<TrackData> points, List<double> thresholds)
        {
            List<TrackData> outliers = new List<TrackData>();
            object syncRoot = new object();
            bool unchanged = true;

            Parallel.ForEach(groups, group =>
            {
                if (!group.IsWithinThresholds(thresholds, out TrackData outlier))
                {
                    if (outlier != null)
                    {
                        lock (syncRoot)
                        {
                            unchanged = false;
                            outliers.Add(outlier);
                        }
                    }
                }
            });

            if (unchanged) return true;

            foreach (var outlier in outliers)
            {
                var gather = SeriesFactory.ToDataset(outlier);
                groups.Add(gather);
            }

            return false;
        }

        /// <summary>
        /// The first loop stops at the first member with a per-entry distance above the threshold
        /// at the same index. Only then does the second loop pick, over all members and entries,
        /// the largest ratio of distance to threshold. Example: thresholds [2, 10] with members [3,
        /// 5] and [1, 25] give ratios 1.5, 0.5 and 0.5, 2.5, so the second member is the outlier.
        /// thresholds needs an element for every per-entry distance.
        /// </summary>
        private static bool IsWithinThresholds(this TrackGroup group, List<double> thresholds, out TrackData outlier)
        {
            var variable = true;
            outlier = null;
            double SRT = double.MinValue;
            for (int c = 0; c < group.Groups.Count; c++)
            {
                var values = group.Groups[c].Samples;

                for (int q = 0; q < values.Count; q++)
                {
                    if (thresholds[q] < values[q])
                    {
                        variable = false;
                        break;
                    }
                }

                if (!variable)
                {
                    break;
                }
            }

            if (variable)
            {
                return true;
            }

            for (int c = 0; c < group.Groups.Count; c++)
            {
                TrackData d = group.Groups[c];
                for (int l1 = 0; l1 < d.Samples.Count; l1++)
                {
                    double n = thresholds[l1];
                    // A zero threshold gives double.MinValue, so that entry is never picked.
                    double t = n == 0 ? double.MinValue : d.Samples[l1] / n;
                    if (t > SRT)
                    {
                        SRT = t;
                        outlier = d;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Each empty group takes the point with the largest Weight (its distance to its assigned
        /// centroid), removed from the group its SelectedIndex names, which must be a valid index
        /// as set by AssignPoints. Resetting Weight to 0 puts that point at the bottom of later
        /// searches in this call, so another empty group takes a different point unless all
        /// remaining weights are zero too.
        /// </summary>
        private static void FillEmptyGroups(List<TrackGroup> groups, List<TrackData> points)
        {
            for (int j = 0; j < groups.Count; j++)
            {
                if (groups[j].Groups.Count < 1)
                {
                    double newDiff = double.MinValue;
                    TrackData newPoint = new TrackData();

                    foreach (var item in points)
                    {
                        if (item.Weight > newDiff)
                        {
                            newPoint = item;
                            newDiff = item.Weight;
                        }
                    }

                    TrackGroup oldPointGroup = groups[newPoint.SelectedIndex];
                    oldPointGroup.Groups.Remove(newPoint);
                    groups[j].Groups.Add(newPoint);
                    newPoint.Weight = 0;
                    newPoint.SelectedIndex = j;
                }
            }
        }

        /// <summary>
        /// hosts and points must line up by position, because point c's SelectedIndex decides the
        /// cluster of host c. The SortedDictionary orders clusters by ascending index, so -1 noise,
        /// if present, comes first. Statistics come from groups when given, one per group in list
        /// order, including groups with no members; otherwise from the points sharing each index,
        /// in the same ascending order.
        /// </summary>
        public static PairHolder<List<List<T>>, List<List<MeasurementSet>>> BuildClusters<T>(List<T> hosts, List<TrackData> points, List<TrackGroup> groups = null) where T : IRecord
        {
            if (hosts == null || points == null) return new PairHolder<List<List<T>>, List<List<MeasurementSet>>>(); 
            if (hosts.Count != points.Count)
            {
                Logger.LogError("the points must be the same set so they were clustered to");
                return new PairHolder<List<List<T>>, List<List<MeasurementSet>>>();
            }

            var matchList = new SortedDictionary<int, List<T>>();
            for (int c = 0; c < hosts.Count; c++)
            {
                int num = points[c].SelectedIndex;
                if (!matchList.ContainsKey(num))
                    matchList[num] = new List<T>();
                matchList[num].Add(SeriesExtensions.AttachIndexIfContainer(hosts[c], num));

            }

            List<List<MeasurementSet>> vertexList = new List<List<MeasurementSet>>();
            if (groups == null || groups.Count == 0)
            {
                SortedDictionary<int, List<TrackData>> pointsOrg = new SortedDictionary<int, List<TrackData>>();

                for (int c = 0; c < points.Count; c++)
                {
                    int num = points[c].SelectedIndex;
                    if (!pointsOrg.ContainsKey(num))
                        pointsOrg[num] = new List<TrackData>();
                    pointsOrg[num].Add(points[c]);
                }
                vertexList = pointsOrg.Select(a => StatsExtensions.ComputeStats(a.Value)).ToList();
            }
            else
            {
                vertexList = groups.Select(a => StatsExtensions.ComputeStats(a)).ToList();
            }

            return new PairHolder<List<List<T>>, List<List<MeasurementSet>>> { First = matchList.Select(kvp => kvp.Value.ToList()).ToList(), Second = vertexList };
        }

        public static PairHolder<List<List<T>>, List<MeasurementSet>> BuildClusterResults<T>(List<T> hosts, List<TrackData> points, List<TrackGroup> groups = null) where T : IRecord
        {
            var matchList = BuildClusters(hosts, points, groups);
            // Keeps only the first MeasurementSet of each cluster's statistics, or null for an
            // empty one. Second stays null when BuildClusters produced none.
            return new PairHolder<List<List<T>>, List<MeasurementSet>> { First = matchList.First, Second = matchList.Second?.Select(a => a.FirstOrDefault()).ToList() };
        }
    }
}
