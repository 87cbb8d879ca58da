/*
 * Computes per-position statistics over repeated measurements after checking the data for null
 * parts. Each ComputeStats runs Validate first and returns an empty list if it reports a problem.
 * It then builds one MeasurementSet per series by walking every measurement and, inside it, every
 * value position, tracking maximum, minimum, the value of largest magnitude and a root-mean-square
 * deviation. The Validate overloads return true when something is null and log through LogNull,
 * passing the caller's name along so nested checks report the outer method. GetIndex reads the
 * Priority of a PrioritizedItem found on an entity.
 */
using Diagnostics;
using Geometry;
using App.Contracts3;
using App.Tracks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace SeriesAnalysis
{
    public static class StatsExtensions
    {
        /// <summary>
        /// The group's Nodes are the reference series and each entry of Groups is one measurement;
        /// every measurement must hold at least as many series as Nodes, each at least as long as
        /// the matching node.
        /// </summary>
        public static List<MeasurementSet> ComputeStats(this TrackGroup group)
        {
            if (group.Validate(Resources.StringTable.Text010(), Resources.StringTable.Text010(), Resources.StringTable.ComputeStatsCaller()))
                return new List<MeasurementSet>();

            //2-计算标准差
            var result = new List<MeasurementSet>();

            for (int nodeIndex = 0; nodeIndex < group.Nodes.Count; nodeIndex++)
            {
                var stats = new MeasurementSet()
                {
                    Label = group.Nodes[nodeIndex].SeriesName,
                    MinValues = group.Nodes[nodeIndex].Samples
                };

                //初始化
                List<double> maxValues = new List<double>(group.Nodes[nodeIndex].Samples);
                // These running lists and maxValues start from the node's own samples, so the node
                // takes part in the extremes, while deviations start at zero.
                List<double> minValues = new List<double>(group.Nodes[nodeIndex].Samples);
                List<double> extremeValues = new List<double>(group.Nodes[nodeIndex].Samples);
                List<double> deviations = new double[group.Nodes[nodeIndex].Samples.Count].ToList();

                //单个标识符的逐个参数
                foreach (var measurement in group.Groups) //多次测量
                {
                    for (int paramIndex = 0; paramIndex < group.Nodes[nodeIndex].Samples.Count; paramIndex++) //每个参数
                    {
                        //计算标准差
                        double value = measurement.Entries2[nodeIndex].Samples[paramIndex];
                        maxValues[paramIndex] = Math.Max(maxValues[paramIndex], value);
                        minValues[paramIndex] = Math.Min(minValues[paramIndex], value);
                        // Ties keep the earlier value; a seed of 2 followed by a measurement of -5
                        // becomes -5, keeping the sign.
                        if (Math.Abs(value) > Math.Abs(extremeValues[paramIndex]))
                            extremeValues[paramIndex] = value;
                        // Each measurement is compared against the node's own sample value, not
                        // against an average of the measurements.
                        deviations[paramIndex] += Math.Pow(value - stats.MinValues[paramIndex], 2);
                    }
                }

                // Dividing by the measurement count: node value 5 with measurements 3 and 7 gives
                // sqrt((4 + 4) / 2) = 2, with maximum 7 and minimum 3; with no measurements each
                // entry is 0/0, which is NaN.
                deviations = deviations.Select(deviation => Math.Sqrt(deviation / group.Groups.Count)).ToList();

                stats.MaxValues = maxValues;
                stats.MeanValues = minValues;
                stats.StdDevValues = extremeValues;
                stats.Weights = deviations;

                result.Add(stats);
            }

            return result;
        }

        /// <summary>
        /// Each TrackData is one measurement holding parallel series, and series at the same index
        /// across samples are combined under the first sample's names. An empty list comes back
        /// when Cloner.IsNullOrEmpty rejects the list or any sample fails Validate; the || skips
        /// the Any on a rejected list.
        /// </summary>
        public static List<MeasurementSet> ComputeStats(this List<TrackData> samples)
        {
            //1-检查
            if (Cloner.IsNullOrEmpty(samples, Resources.StringTable.Text010(), Resources.StringTable.ComputeStatsCaller()) || samples.Any(item => item.Validate(Resources.StringTable.Text010(), Resources.StringTable.Text010(), Resources.StringTable.ComputeStatsCaller())))
                return new List<MeasurementSet>();

            // Only series counts are compared; lengths come from samples[0], so every other
            // sample's series must be at least as long as the first's.
            if (!samples.All(item => item.Entries2.Count == samples[0].Entries2.Count))
            {
                Logger.Log(Resources.StringTable.SeriesCountMismatchMessage());
                return new List<MeasurementSet>();
            }

            //2-计算标准差
            List<MeasurementSet> result = new List<MeasurementSet>();
            var count = samples.Count;
            for (int seriesIndex = 0; seriesIndex < samples[0].Entries2.Count; seriesIndex++)
            {
                var stats = new MeasurementSet()
                {
                    Label = samples[0].Entries2[seriesIndex].SeriesName
                };

                //初始化
                var sums = new double[samples[0].Entries2[seriesIndex].Samples.Count].ToList();

                foreach (var sample in samples)
                {
                    for (int paramIndex = 0; paramIndex < samples[0].Entries2[seriesIndex].Samples.Count; paramIndex++)
                    {
                        //求和
                        sums[paramIndex] += sample.Entries2[seriesIndex].Samples[paramIndex];
                    }
                }

                // Means must be complete before the second pass, because each deviation is taken
                // from them.
                var means = sums.Select(sum => sum / count).ToList();

                //初始化
                List<double> maxValues = new List<double>(samples[0].Entries2[seriesIndex].Samples);
                // Seeding from the first sample means it is compared with itself once, which
                // leaves the extremes unchanged.
                List<double> minValues = new List<double>(samples[0].Entries2[seriesIndex].Samples);
                List<double> extremeValues = new List<double>(samples[0].Entries2[seriesIndex].Samples);
                List<double> deviations = new double[samples[0].Entries2[seriesIndex].Samples.Count].ToList();

                foreach (var sample in samples) //多次测量
                {
                    for (int paramIndex = 0; paramIndex < samples[0].Entries2[seriesIndex].Samples.Count; paramIndex++) //每个参数
                    {
                        //计算标准差
                        double value = sample.Entries2[seriesIndex].Samples[paramIndex];
                        maxValues[paramIndex] = Math.Max(maxValues[paramIndex], value);
                        minValues[paramIndex] = Math.Min(minValues[paramIndex], value);
                        if (Math.Abs(value) > Math.Abs(extremeValues[paramIndex]))
                            extremeValues[paramIndex] = value;
                        deviations[paramIndex] += Math.Pow(value - means[paramIndex], 2);
                    }
                }

                // Two samples holding 2 and 4 at one position: sum 6, mean 3, squared deviations 1
                // + 1, sqrt(2 / 2) = 1; maximum 4, minimum 2, largest magnitude 4.
                deviations = deviations.Select(deviation => Math.Sqrt(deviation / count)).ToList();

                stats.MaxValues = maxValues;
                stats.MeanValues = minValues;
                stats.StdDevValues = extremeValues;
                stats.Weights = deviations;
                stats.MinValues = means;

                result.Add(stats);
            }

            return result;
        }

        /// <summary>
        /// Returns -1 when the entity is null or Cloner.FindAttribute finds no PrioritizedItem,
        /// otherwise the stored Priority.
        /// </summary>
        public static int GetIndex(this IEntity entity)
        {
            if (entity == null) return -1;

            var item = Cloner.FindAttribute<PrioritizedItem>(entity, null);

            if (item == null) return -1;

            return item.Priority;
        }

        /// <summary>
        /// True means a null was found, in the sample, its series list or any series; Any stops at
        /// the first failing series, so only that one is logged.
        /// </summary>
        public static bool Validate(this TrackData sample, string context = "", string owner = "", [CallerMemberName] string methodName = "Method")
        {
            if (sample == null)
            {
                LogNull(methodName, Resources.StringTable.SampleLabel(), owner, context);

                return true;
            }

            if (sample.Entries2 == null)
            {
                LogNull(methodName, Resources.StringTable.SampleLabel(), Resources.StringTable.SamplesMemberLabel(), owner, context);

                return true;
            }

            // Passing methodName on keeps the outer caller's name in the nested log instead of
            // this method's, with SampleLabel as the series' owner.
            if (sample.Entries2.Any(series => series.Validate(context, Resources.StringTable.SampleLabel(), methodName)))
                return true;

            return false;
        }

        public static bool Validate(this SeriesRecord series, string context = "", string owner = "", [CallerMemberName] string methodName = "Method")
        {
            if (series == null)
            {
                LogNull(methodName, Resources.StringTable.SeriesLabel(), owner, context);

                return true;
            }

            if (series.Samples == null)
            {
                LogNull(methodName, Resources.StringTable.SeriesLabel(), Resources.StringTable.SamplesMemberLabel(), owner, context);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks the group, its Nodes, each node and then each measurement in Groups, stopping at
        /// the first null found.
        /// </summary>
        public static bool Validate(this TrackGroup group, string context = "", string owner = "", [CallerMemberName] string methodName = "Method")
        {
            if (group == null)
            {
                LogNull(methodName, Resources.StringTable.GroupLabel(), owner, context);

                return true;
            }

            if (group.Nodes == null)
            {
                LogNull(methodName, Resources.StringTable.GroupLabel(), Resources.StringTable.SamplesMemberLabel(), owner, context);

                return true;
            }

            if (group.Nodes.Any(series => series.Validate(context, Resources.StringTable.GroupLabel(), methodName)))
                return true;

            if (group.Groups.Any(sample => sample.Validate(context, Resources.StringTable.GroupLabel(), methodName)))
                return true;

            return false;
        }

        public static bool Validate(this IClusterOptions options, string context = "", string owner = "", [CallerMemberName] string methodName = "Method")
        {
            if (options == null)
            {
                LogNull(methodName, Resources.StringTable.OptionsLabel(), owner, context);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds the message for a null object from string-table pieces, ending with context; the
        /// owner part is added only when owner has non-whitespace text.
        /// </summary>
        static void LogNull(string methodName, string typeLabel, string owner, string context)
        {
            if (string.IsNullOrWhiteSpace(owner))
                Logger.Log(Resources.StringTable.Text383() + methodName + Resources.StringTable.TypeSeparator() + typeLabel + Resources.StringTable.NullSuffix() + context);
            else
                Logger.Log(Resources.StringTable.Text383() + methodName + Resources.StringTable.TypeSeparator() + typeLabel + Resources.StringTable.OwnerSeparator() + owner + Resources.StringTable.NullSuffix() + context);
        }

        /// <summary>
        /// Like the overload above, but names the null member and the type holding it, as for a
        /// series whose Samples list is null.
        /// </summary>
        static void LogNull(string methodName, string typeLabel, string memberLabel, string owner, string context)
        {
            if (string.IsNullOrWhiteSpace(owner))
                Logger.Log(Resources.StringTable.Text383() + methodName + Resources.StringTable.MemberSeparator() + memberLabel + Resources.StringTable.OfSeparator() + typeLabel + Resources.StringTable.NullSuffix() + context);
            else
                Logger.Log(Resources.StringTable.Text383() + methodName + Resources.StringTable.MemberSeparator() + memberLabel + Resources.StringTable.OwnerSeparator() + typeLabel + Resources.StringTable.OwnerSuffix() + owner + Resources.StringTable.NullSuffix() + context);
        }
    }
}
