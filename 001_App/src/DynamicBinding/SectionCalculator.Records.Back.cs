using System;
using System.Collections.Generic;
using System.Linq;
using Annotations3;
using App.Curves;
using App.Geometry;
using App.Quoting;
using App.Ranges;
using App.Models3;
using App.Contracts3;
using Diagnostics;
using Geometry;
using Geometry.Sections;
using Ledger.Scaling;
using Mechanics;
using Resources;
using Geometry4;
namespace DynamicBinding
{
    public static partial class SectionCalculator
    {
        /// <summary>
        /// Builds a factor per member as (sum of components × load strength) / schedule Metric0.
        /// Labels and keys must all resolve, and any mismatch returns null for the whole call.
        /// </summary>
        public static List<ScalarFactors> ResolveMemberResults(List<LabeledRecord> members, List<DataRecord> records, List<IAnalysisBase> loads, Type keyType = null)
        {
            if (Cloner.IsNullOrEmpty(members, StringTable.Text010(), StringTable.MemberResultsName())
                || members.Any(item => DynamicBindingHelpers.Validate(item, StringTable.MemberResultsName(), StringTable.Text010()))
                || Cloner.IsNullOrEmpty(loads, StringTable.Text010(), StringTable.MemberResultsName())
                || loads.Any(item => DynamicBindingHelpers.Validate(item, StringTable.Text010(), StringTable.MemberResultsName()))
                || Cloner.IsNullOrEmpty(records, StringTable.Text010(), StringTable.MemberResultsName())
                || records.Any(item => DynamicBindingHelpers.Validate(item, StringTable.Text010(), StringTable.MemberResultsName())))
            {
                return null;
            }

            Dictionary<string, IAnalysisBase> loadsByName = loads.ToDictionary(item => item.Name);
            keyType = Cloner.ResolveKeyType((IEntity)records.First(), keyType);

            if (keyType == null) return null;

            // Record keys must be unique when converted to string, or ToDictionary throws. The
            // same applies to load names above.
            Dictionary<string, DataRecord> recordsByKey = records.ToDictionary(item => ((IValueHolder)item.Collection[keyType]).Value.ToString());

            List<ScalarFactors> result = new List<ScalarFactors>();

            foreach (LabeledRecord member in members)
            {
                if (loadsByName.TryGetValue(member.Label2, out IAnalysisBase load) && recordsByKey.TryGetValue(member.PrimaryKey.ToString(), out DataRecord record))
                {
                    if (DynamicBindingHelpers.Validate(record.Schedule, StringTable.Text010(), StringTable.MemberResultsName())) return null;

                    double metric = record.Schedule.Metric0;

                    double componentSum = SumComponents(member);

                    double strength = load.Strength;

                    double factor = componentSum * strength / metric;

                    result.Add(new ScalarFactors()
                    {
                        Factor = factor,
                        Source = load
                    });
                }
                else
                {
                    Logger.Error(StringTable.IdMismatchMessage());
                    return null;
                }
            }

            return result;
        }

        /// <summary>
        /// Splits the lookup set into one interpolated section per record along a single chain.
        /// Every lookup value must have the same Kind, the records must form one continuous chain,
        /// and they must already be in chain order, otherwise null is returned.
        /// </summary>
        private static List<IndexedLookupSet> ResolveGroups(List<DataRecord> records, IndexedLookupSet lookupSet)
        {
            if (lookupSet.Lookup.Values.Any(x => x.Kind != lookupSet.Lookup.Values.First().Kind))
            {
                Logger.Error(StringTable.MixedKindsMessage());
                return null;
            }

            List<LineSegment> segments = records.Select(item => DynamicBindingHelpers.GetEndpointPair(item)).ToList();

            List<Polyline> contourInter = GeometryExtensions.MergeChains(segments, 1e-06);

            if (GeometryExtensions.MergeChains(segments, 1e-06).Count > 1)
            {
                Logger.Error(StringTable.NotSingleChainMessage());
                return null;
            }

            Polyline contour = contourInter[0];

            List<Vector3D> midpoints = segments.Select(item => GeometryExtensions3.PointAtParameter(item, 0.5)).ToList();

            List<Vector3D> orderedMidpoints = GeometryExtensions.ChainAlongShape(midpoints, contour, 1e-06, 1e-06);

            // Midpoints reordered along the chain must match the input order exactly. Results are
            // later matched to records by index.
            if (!midpoints.SequenceEqual(orderedMidpoints))
            {
                Logger.Error(StringTable.OrderMismatchMessage());
                return null;
            }

            List<double> variations = new List<double>(lookupSet.Lookup.Keys);

            List<IndexedLookupSet> result = new List<IndexedLookupSet>();

            foreach (DataRecord record in records)
            {
                double X1 = GeometryExtensions3.ProjectOntoPolygon(contour, record.PrimaryKey.Source, 1e-06);
                double X2 = GeometryExtensions3.ProjectOntoPolygon(contour, record.SecondaryKey.Source, 1e-06);

                List<double> variations_part = new List<double>(variations);

                // Each record's end parameters are merged into the lookup keys, so the record's
                // span appears as a contiguous run in the sorted list.
                if (!variations_part.Contains(X1)) variations_part.Add(X1);
                if (!variations_part.Contains(X2)) variations_part.Add(X2);
                variations_part.Sort();

                int index0 = variations_part.IndexOf(X1);
                int index1 = variations_part.IndexOf(X2);

                List<INodeInfo> extremes = new List<INodeInfo>();
                List<double> xPoints = new List<double>();
                List<int> storeys_of_partition = GetStoreyIndices(lookupSet, variations_part);
                for (int i = index0; i < index1 + 1; i++)
                {
                    double current_point = variations_part[i];
                    INodeInfo current_extreme;

                    // Keys 0 and 1 are looked up directly. Other key values are looked up when
                    // present and interpolated otherwise.
                    if (current_point == 0)
                    {
                        lookupSet.Lookup.TryGetValue(0, out current_extreme);
                    }
                    else if (current_point == 1)
                    {
                        lookupSet.Lookup.TryGetValue(1, out current_extreme);
                    }
                    else if (lookupSet.Lookup.ContainsKey(current_point))
                    {
                        lookupSet.Lookup.TryGetValue(current_point, out current_extreme);
                    }
                    else
                    {
                        INodeInfo Ra0, Ra1;
                        // The neighbour may itself be the record's other inserted end, which has
                        // no lookup entry. In that case the search steps one further to reach a
                        // real key.
                        double X0 = variations_part[i - 1];
                        lookupSet.Lookup.TryGetValue(X0, out Ra0);
                        if (Ra0 == null)
                        {
                            lookupSet.Lookup.TryGetValue(variations_part[i - 2], out Ra0);
                            X0 = variations_part[i - 2];
                        }
                        double X21 = variations_part[i + 1];
                        lookupSet.Lookup.TryGetValue(X21, out Ra1);
                        if (Ra1 == null)
                        {
                            lookupSet.Lookup.TryGetValue(variations_part[i + 2], out Ra1);
                            X21 = variations_part[i + 2];
                        }

                        // a is the linear position between the bracketing keys. For example, with
                        // X0 = 0.2, X21 = 0.6 and the point at 0.3, a = 0.25.
                        double a = (current_point - X0) / (X21 - X0);

                        int cur_store = Math.Min(i, storeys_of_partition.Count - 1);
                        int cur_store_idx = storeys_of_partition[cur_store];
                        current_extreme = ProfileExtensions.BlendDynamic(Ra0, Ra1, a, cur_store_idx, 0, 1);
                    }

                    extremes.Add(current_extreme);
                    xPoints.Add(current_point);
                }

                // A span covering one interval, or ending at index 1, keeps a single storey index.
                // Otherwise one index per interval is kept.
                if (index1 == 1 || index1 - index0 == 1) result.Add(SectionFactory.CreateInterpolatedSection(xPoints, extremes, storeys_of_partition.GetRange(index0, 1)));

                else result.Add(SectionFactory.CreateInterpolatedSection(xPoints, extremes, storeys_of_partition.GetRange(index0, index1 - index0)));
            }

            return result;
        }

            /// <summary>
        /// Deep-clones the records and assigns each a schedule. When the result is not partitioned,
        /// every record shares the original schedule. Otherwise the i-th record gets a partition
        /// named with suffix i.
        /// </summary>
        public static List<DataRecord> ResolveGroups(List<DataRecord> records, IAnalysisRecord schedule)
        {
            if (records.Any(item => DynamicBindingHelpers.Validate(item, StringTable.Text010(), StringTable.ResolveGroupsName()))
                || DynamicBindingHelpers.Validate((IAnalysisMetrics)schedule, StringTable.Text010(), StringTable.ResolveGroupsName()))
                return null;

            List<DataRecord> result = Cloner.DeepClone<List<DataRecord>>(records);

            if (!(schedule.Result is IndexedLookupSet))
            {
                Logger.Error(StringTable.NotPartitionedMessage());

                foreach (DataRecord record in result)
                {
                    record.Schedule = schedule;
                }
            }
            else
            {
                List<IndexedLookupSet> partitions = ResolveGroups(records, schedule.Result as IndexedLookupSet);

                if (partitions == null) return null;

                List<IAnalysisRecord> schedules = partitions.Select(partition => ModelFactory.CreateSectionByKind(partition, schedule.Baseline, StringTable.Text010())).ToList();

                for (int i = 0; i < schedules.Count; i++)
                {
                    schedules[i].Name = schedule.Name + StringTable.IndexSeparator() + i.ToString();
                    result[i].Schedule = schedules[i];
                }
            }

            return result;
        }
    }
}
