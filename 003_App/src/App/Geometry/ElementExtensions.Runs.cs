/*
 * Works out which MEP curve elements in parallel runs are redundant and strips them from linked
 * element groups or from a split batch. BuildMinimumWidthMap gives each category its smallest
 * minimum width. CollectSplitIds walks every run in context.RunIdsByDocument and returns the ids
 * to drop, keeping one curve per cluster. It picks one of three strategies: chunking at break ids,
 * clustering by run order, or clustering by width with SelectBalancedCurve. The two public entry
 * points differ only in whether they pass run order, then remove the returned ids from their own
 * structures.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using PathPlanning;
using x3979ec1f79721d6e;
using x49477a8d420d3da1;
using x4e905feb18d0542b;
using Model;
using RevitHelpers;

namespace App.Geometry
{
    public static partial class ElementExtensions
    {
        public static List<(LinkInstanceKey, List<Element>)> FilterLinkedElementGroups(this List<(LinkInstanceKey, List<Element>)> groups, ExtractionContext context, List<ElementGroup> elementGroups)
        {
            List<ElementId> splitIds;
            // Passing no ordered runs sends CollectSplitIds down the width-clustering path for
            // runs without break ids.
            Dictionary<ElementId, Double> minimumWidths = BuildMinimumWidthMap(elementGroups);
            var elementIds = groups.SelectMany(group => group.Item2.Select(element => element.Id)).Distinct().ToList();
            splitIds = CollectSplitIds(elementIds, minimumWidths, context, null);
            var result = new List<(LinkInstanceKey, List<Element>)>();
            foreach ((LinkInstanceKey, List<Element>) group in groups)
            {
                LinkInstanceKey key = group.Item1;
                List<Element> elements = group.Item2;
                // A group whose elements are all split still appears in the result, with an empty
                // list, so the output keeps one entry per input group.
                List<Element> remaining = elements.Where(element => !splitIds.Contains(element.Id)).ToList();
                result.Add((key, remaining));
            }

            return result;
        }

        public static List<ElementId> CollectSplitIds(List<ElementId> candidateIds, Dictionary<ElementId, Double> minimumWidths, ExtractionContext context, List<List<ElementCacheKey>> orderedRuns = null)
        {
            Dictionary<ElementCacheKey, Int32> runIndexByKey = null;
            Int32 runCount = 0;
            // Each cache key maps to the first run that lists it, so with runs sorted shortest
            // first, a key shared by several runs belongs to its shortest run.
            if (orderedRuns != null)
            {
                runIndexByKey = new Dictionary<ElementCacheKey, Int32>();
                for (Int32 runIndex = 0; runIndex < orderedRuns.Count; runIndex++)
                {
                    foreach (ElementCacheKey key in orderedRuns[runIndex]) if (!runIndexByKey.ContainsKey(key)) runIndexByKey[key] = runIndex;
                }

                runCount = orderedRuns.Count;
            }

            var splitIds = new List<ElementId>();
            List<ElementId> breakIds = context.Options.SplitElementIds;
            foreach (KeyValuePair<String, List<List<ElementId>>> documentRuns in context.RunIdsByDocument)
            {
                foreach (List<ElementId> runIds in documentRuns.Value)
                {
                    var sharedIds = runIds.Intersect(candidateIds).ToList();
                    // A run sharing zero or one id with the candidates has nothing to thin out.
                    if (sharedIds.Count <= 1) continue;
                    Document runDocument = context.Document;
                    // Run keys naming a known link instance are resolved in that link's document,
                    // and all other keys in the host document.
                    if (context.LinkInstances.TryGetValue(documentRuns.Key, out RevitLinkInstance linkInstance)) runDocument = linkInstance.GetLinkDocument();
                    var curves = sharedIds.Select(id => runDocument.GetElement(id)).OfType<MEPCurve>().Where(curve => curve != null).ToList();
                    if (curves.Count == 0) continue;
                    // The threshold comes from the category of the first curve only, so a run is
                    // judged as one category; a category with no width entry leaves the run
                    // untouched.
                    if (minimumWidths.TryGetValue(curves.First().Category?.Id, out Double minimumWidth))
                    {
                        var runBreakIds = breakIds.Intersect(runIds).ToList();
                        // Runs holding any id from Options.SplitElementIds are cut into chunks at
                        // those ids and thinned chunk by chunk.
                        if (runBreakIds.Any())
                        {
                            splitIds.AddRange(CollectRunIdsWithinLimit(curves, runIds, runBreakIds, context, minimumWidth));
                        }
                        else if (runIndexByKey != null)
                        {
                            List<List<MEPCurve>> clusters = GroupCurvesByRun(curves, minimumWidth, context, runIndexByKey, runCount);
                            foreach (List<MEPCurve> cluster in clusters)
                            {
                                if (cluster.Count <= 1) continue;
                                // In run-order mode the first curve of each cluster is kept and
                                // every other curve is returned for removal.
                                MEPCurve keptCurve = cluster.First();
                                splitIds.AddRange(cluster.Select(curve => curve.Id).Where(id => id != keptCurve.Id));
                            }
                        }
                        else
                        {
                            // For example, a minimum width of 0.8 gives 0.2, so a cluster keeps
                            // its widest curve only if that curve reaches 0.2.
                            Double balanceLimit = minimumWidth / 4.0;
                            List<List<MEPCurve>> clusters = GroupCurvesByWidth(curves, minimumWidth, context);
                            foreach (List<MEPCurve> cluster in clusters)
                            {
                                if (cluster.Count <= 1) continue;
                                Element keptElement = cluster.SelectBalancedCurve(balanceLimit, context);
                                splitIds.AddRange(cluster.Select(curve => curve.Id).Where(id => id != keptElement.Id));
                            }
                        }
                    }
                }
            }

            return splitIds;
        }


        public static void TrimCoveredRuns(this SplitBatch batch, ExtractionContext context, List<ElementGroup> elementGroups)
        {
            Dictionary<ElementId, Double> minimumWidths = BuildMinimumWidthMap(elementGroups);
            // Segments without a cache key are left out, and ids are made distinct so each element
            // is tested once per run.
            var candidateIds = batch.Groups.SelectMany(group => group.Runs).SelectMany(run => run).Select(segment => GetCacheKey(segment)).Where(key => key != null).Select(key => GeometryConverter.ToElementId(key.ElementIdValue)).Distinct().ToList();
            if (!candidateIds.Any()) return;
            // Sorting by segment count puts shorter runs first, so shared keys map to the shortest
            // run in CollectSplitIds; single-key runs are dropped as they have nothing to cluster.
            var orderedRuns = batch.Groups.SelectMany(group => group.Runs).OrderBy(run => run.Count).Select(run => run.Select(segment => GetCacheKey(segment)).Where(key => key != null).ToList()).Where(keys => keys.Count > 1).ToList();
            List<ElementId> splitIds = CollectSplitIds(candidateIds, minimumWidths, context, orderedRuns);
            if (!splitIds.Any()) return;
            // Every loop counts down so RemoveAt never shifts an index that is still to be
            // visited.
            for (Int32 groupIndex = batch.Groups.Count - 1; groupIndex >= 0; groupIndex--)
            {
                RunGroup group = batch.Groups[groupIndex];
                for (Int32 runIndex = group.Runs.Count - 1; runIndex >= 0; runIndex--)
                {
                    List<RunSegment> run = group.Runs[runIndex];
                    for (Int32 segmentIndex = run.Count - 1; segmentIndex >= 0; segmentIndex--)
                    {
                        ElementCacheKey key = GetCacheKey(run[segmentIndex]);
                        // Keys with negative ElementIdValue are never removed.
                        if (key != null && key.ElementIdValue >= 0 && splitIds.Contains(GeometryConverter.ToElementId(key.ElementIdValue))) run.RemoveAt(segmentIndex);
                    }

                    if (run.Count == 0)
                    {
                        group.Runs.RemoveAt(runIndex);
                    }
                    else if (run.Count == 1)
                    {
                        batch.RemainingRuns.Add(new RemainingRun
                        {
                            Segments = run,
                            Source = group.Source
                        });
                        group.Runs.RemoveAt(runIndex);
                    }
                }

                if (!group.Runs.Any()) batch.Groups.RemoveAt(groupIndex);
            }
        }


        public static List<ElementId> CollectRunIdsWithinLimit(List<MEPCurve> curves, List<ElementId> runIds, List<ElementId> breakIds, ExtractionContext context, Double widthLimit)
        {
            // All chunk ids are looked up in the first curve's document, so every curve is
            // expected to come from that one document.
            Document document = curves.FirstOrDefault().Document;
            if (document == null) return new List<ElementId>();
            // Break ids are compared by IntegerValue, sorted ascending, before
            // CollectionUtils.SplitAtValues cuts the run order at them.
            List<Int32> breakValues = breakIds.Select(id => id.IntegerValue).OrderBy(value => value).ToList();
            List<List<ElementId>> chunks = CollectionUtils.SplitAtValues(runIds, breakValues);
            var result = new List<ElementId>();
            Int32 chunkIndex = 0;
            while (chunkIndex < chunks.Count)
            {
                List<ElementId> chunk = chunks[chunkIndex];
                List<MEPCurve> chunkCurves = chunk.Select(id => document.GetElement(id)).Where(element => element is MEPCurve).Cast<MEPCurve>().ToList();
                if (chunkCurves.Count > 0)
                {
                    Double totalWidth = chunkCurves.Sum(curve => GetLengthParameter(curve, context, true));
                    // A chunk whose summed widths fit the limit is returned whole, non-curve ids
                    // included; for example, widths 0.3 and 0.4 against a limit of 1.0 sum to 0.7,
                    // so every id in the chunk is dropped.
                    if (totalWidth <= widthLimit)
                    {
                        result.AddRange(chunk);
                    }
                    else
                    {
                        // Wider chunks are split into clusters, and each cluster keeps one
                        // balanced curve while the rest are returned.
                        List<List<MEPCurve>> clusters = SplitCurvesByWidth(chunkCurves, widthLimit, context);
                        foreach (List<MEPCurve> cluster in clusters)
                        {
                            Double balanceLimit = widthLimit / 4.0;
                            Element keptElement = cluster.SelectBalancedCurve(balanceLimit, context);
                            result.AddRange(cluster.Select(curve => curve.Id).Where(id => id != keptElement.Id));
                        }
                    }
                }

                chunkIndex++;
            }

            return result;
        }

        /// <summary>
        /// Groups whose Settings are not GroupingOptions are skipped. When several groups share a
        /// category, the smallest width wins: 0.5 and 0.3 give 0.3.
        /// </summary>
        public static Dictionary<ElementId, Double> BuildMinimumWidthMap(this List<ElementGroup> groups)
        {
            var minimumWidths = new Dictionary<ElementId, Double>();
            foreach (ElementGroup group in groups)
            {
                GroupingOptions options = group.Settings as GroupingOptions;
                if (options == null) continue;
                Double width = options.MinimumWidth;
                ElementId categoryId = GeometryConverter.ToElementId(options.Category.Id);
                if (minimumWidths.TryGetValue(categoryId, out Double currentWidth))
                {
                    if (width < currentWidth) minimumWidths[categoryId] = width;
                }
                else
                {
                    minimumWidths.Add(categoryId, width);
                }
            }

            return minimumWidths;
        }


        /// <summary>
        /// Curves are ranked widest first by GetLengthParameter. If the widest reaches the
        /// threshold it is returned. Otherwise the result is the curve at index Count / 2 - 1 of
        /// that ranking, the narrowest of the wider half. For widths 0.4, 0.3, 0.2 and 0.1 below
        /// the threshold, the halves are [0.3, 0.4] and [0.2, 0.1], so 0.3 is chosen.
        /// </summary>
        public static Element SelectBalancedCurve(this List<MEPCurve> curves, Double threshold, ExtractionContext context)
        {
            MEPCurve selected = null;
            var ordered = curves.OrderByDescending(curve => GetLengthParameter(curve, context, true)).ToList();
            Double largest = GetLengthParameter(ordered.First(), context, true);
            if (largest >= threshold)
            {
                selected = ordered.First();
            }
            else
            {
                var firstHalf = ordered.Take(ordered.Count / 2).Reverse().ToList();
                var secondHalf = ordered.Skip(ordered.Count / 2).ToList();
                Int32 pairCount = Math.Min(firstHalf.Count, secondHalf.Count);
                var pairs = new List<MEPCurve[]>();
                for (Int32 pairIndex = 0; pairIndex < pairCount; pairIndex++)
                {
                    MEPCurve first = firstHalf[pairIndex];
                    MEPCurve second = secondHalf[pairIndex];
                    pairs.Add(new[]
                    {
                        first,
                        second
                    });
                }

                // Curves left over from the odd half are appended after the pairs. With one curve
                // the pairs are empty, so that lone curve is chosen.
                var interleaved = pairs.SelectMany(pair => pair).Concat(secondHalf.Skip(firstHalf.Count())).ToList();
                selected = interleaved.First();
            }

            return selected;
        }

        public static List<String> GetRootLinkTypeNames(this Document document)
        {
            var instancesByPath = new Dictionary<String, List<ElementId>>();
            foreach (RevitLinkInstance linkInstance in new FilteredElementCollector(document).OfClass(typeof(RevitLinkInstance)))
            {
                // Instances whose link document is not loaded are ignored.
                if (linkInstance.GetLinkDocument() == null) continue;
                var linkType = document.GetElement(linkInstance.GetTypeId()) as RevitLinkType;
                // Only link types with no parent are kept, so nested links inside other links are
                // skipped.
                if (linkType.GetParentId() != ElementId.InvalidElementId)
                {
                    continue;
                }

                String path = document.GetElement(linkInstance.GetTypeId()).get_Parameter(BuiltInParameter.RVT_LINK_FILE_PATH)
                    .AsString();
                if (!instancesByPath.ContainsKey(path))
                {
                    instancesByPath[path] = new List<ElementId>();
                }

                instancesByPath[path].Add(linkInstance.Id);
            }

            // Paths are returned once each, however many instances share a link file.
            List<String> paths = instancesByPath.Where(entry => entry.Value.Count > 0).Select(entry => entry.Key).ToList();
            return paths;
        }
    }
}
