/*
 * Collects the elements to tag from the host and linked documents, sorts them into rule-keyed
 * groups, and clusters elements by direction, offset and overlap. GroupSpaces runs the pipeline in
 * a fixed order, advancing a five-step progress tracker after each stage: gather tag sources,
 * collect groups, collect linked elements, group panels, then partition. CollectLinkedElements
 * sends each element that passes its filters to a primary or a secondary dictionary keyed by its
 * matched rule. GroupElementsRecursive separates window-category elements, buckets them by
 * direction, merges neighbours at the top level only, then splits long from short curves and
 * recurses up to batchSize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.ExtensibleStorage;

using ElementTagExport;
using Geometry5;
using App.Settings;
using UnitConversions;
using App.Geometry;
using Geometry;
using RevitExtensions;
using Diagram.Model;
using Routing;
using App.Contracts3;
using Resources;
using ExportOptions = App.Settings.ExportOptions;
using GeometryExtensions = Routing.GeometryExtensions;
using LineSegment = Geometry.LineSegment;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// Room tags become ids with no link part. A space tag gets a link id only when its space's
        /// document is linked and that document's PathName is a key in LinksByName. Otherwise the
        /// link id stays null.
        /// </summary>
        public static List<LinkElementId> ToLinkElementIds(this IExportSettings settings, TagLists tagLists)
        {
            var ids = tagLists.RoomTags.Select(x => new LinkElementId(x.Id)).ToList();
            foreach (var spaceTag in tagLists.SpaceTags)
            {
                ElementId linkId = null;
                var document = spaceTag.Space.Document;
                if (document.IsLinked && settings.LinksByName.TryGetValue(document.PathName, out var link)) linkId = link.Id;
                ids.Add(new LinkElementId(linkId, spaceTag.Space.Id));
            }
            return ids;
        }

        /// <summary>
        /// Each element in a group builds a candidate list of itself plus every other element of
        /// the same group that lies within Smoothing across its direction and overlaps it by at
        /// least half the shorter length. Lists the comparer treats as equal are then dropped. The
        /// output can still hold lists that share elements.
        /// </summary>
        public static List<List<Element>> MergeAdjacentGroups(this List<List<Element>> groups, BundleContext context, ExportOptions options, GeometrySettings geometry)
        {
            // Every element must have a LocationCurve whose curve is a Line. Each segment is
            // rebased once into the profile's Left frame, so the inner loop only does lookups.
            var segments = new Dictionary<ElementId, LineSegment>();
            foreach (var group in groups) foreach (var element in group)
                {
                    segments[element.Id] = GeometryExtensions2.RebaseSegment(ElementConverters.ToLineSegment((element.Location as LocationCurve).Curve as Line), context.Profile.Left);
                }
            var result = new List<List<Element>>();
            var maxDistance = geometry.Payload.Render.Smoothing;
            // Stores the most recent match for each element and is kept across groups. An element
            // matched earlier is then accepted again without the geometry test.
            var partners = new Dictionary<ElementId, ElementId>();
            foreach (var group in groups)
            {
                var candidates = new List<List<Element>>();
                foreach (var first in group)
                {
                    var matched = new List<Element> { first };
                    foreach (var second in group)
                    {
                        if (first == second) continue;
                        if ((partners.TryGetValue(first.Id, out var firstPartner) && firstPartner == second.Id) || (partners.TryGetValue(second.Id, out var secondPartner) && secondPartner == first.Id))
                        {
                            matched.Add(second);
                            continue;
                        }
                        var firstSegment = segments[first.Id];
                        var secondSegment = segments[second.Id];
                        // Crossing the segment's unit direction with the profile's Border gives a
                        // normal lying across the segment. Measuring between the start points
                        // along this normal gives the sideways offset. For example, a Smoothing of
                        // 0.5 accepts an offset of 0.3.
                        var normal = GeometryExtensions3.Cross(GeometryExtensions3.UnitEdgeVector(firstSegment, 0.000001), context.Profile.Border);
                        var distance = GeometryExtensions3.DistanceAlong(firstSegment.First, secondSegment.First, normal);
                        if (distance > maxDistance)
                        {
                            continue;
                        }
                        var plane = new Pose() 
                        { 
                            Location = firstSegment.First,
                            Normal = normal
                        };
                        // The second segment is rebased onto a plane through the first segment's
                        // start, so both segments can be compared in one frame.
                        var projected = GeometryExtensions2.RebaseSegment(secondSegment, plane);
                        var overlap = GeometryExtensions.ComputeProjectionOverlap(new List<LineSegment>() { firstSegment, projected }, 0.000001);
                        if(overlap == 0d)
                        {
                            continue;
                        }
                        // Half the shorter length. For lengths 4 and 2 the minimum is 1, so an
                        // overlap of 0.8 is rejected and 1.2 is kept.
                        var minOverlap = Math.Min(GeometryExtensions3.SegmentLength(firstSegment), GeometryExtensions3.SegmentLength(secondSegment)) / 2d;
                        if (overlap < minOverlap)
                        {
                            continue;
                        }
                        matched.Add(second);
                        partners[first.Id] = second.Id;
                        partners[second.Id] = first.Id;
                    }
                    candidates.Add(matched);
                }
                var distinct = candidates.Distinct(new ElementListComparer()).ToList();
                result.AddRange(distinct);
            }
            return result;
        }

        /// <summary>
        /// Elements come back as singles with no groups in two cases: none of the source's render
        /// segments is a room parameter, or settings and source are not a BundleContext and
        /// GeometrySettings.
        /// </summary>
        public static PairHolder<List<Element>, List<List<Element>>> GroupElementsByProximity(this List<Element> elements, IExportSettings settings, SettingsBase source, ExportOptions options)
        {
            if (!GetSourceKey(source).Render.Segments.Any(x => DelegateCache.Instance.IsRoomParameter(x))) return new PairHolder<List<Element>, List<List<Element>>>() { First = elements, Second = new List<List<Element>>() };
            if (settings is BundleContext context && source is GeometrySettings geometry)
            {
                return elements.GroupElementsRecursive(context, geometry, options);
            }
            return new PairHolder<List<Element>, List<List<Element>>>() { First = elements, Second = new List<List<Element>>() };
        }
        /// <summary>
        /// First holds elements left ungrouped and Second holds groups. Grouping is disabled by a
        /// Width of -1 and stops after depth reaches batchSize.
        /// </summary>
        public static PairHolder<List<Element>, List<List<Element>>> GroupElementsRecursive(this List<Element> elements, BundleContext context, GeometrySettings geometry, ExportOptions options, int depth = 0)
        {
            var singles = new List<Element>();
            var candidates = new List<Element>();
            foreach (var element in elements)
            {
                // Only elements whose category is in WindowCategories are grouping candidates.
                // Every other element is returned as a single.
                if (CategoryPresets.WindowCategories.Contains((BuiltInCategory)(int)element.Category.Id.GetIntegerId())) candidates.Add(element);
                else singles.Add(element);
            }
            var groups = new List<List<Element>>();
            var result = new PairHolder<List<Element>, List<List<Element>>>() { First = singles, Second = groups };
            if (candidates == null || !candidates.Any()) return result;
            if (geometry.Payload.Render.Width == -1)
            {
                singles.AddRange(candidates);
                return result;
            }
            // Directions within the comparer's angular tolerance share a bucket, so nearly
            // parallel elements are grouped together.
            var comparer = new SegmentComparer(DoubleUnitExtensions.ConvertAngle5To14(1));
            IEnumerable<IGrouping<Vector3, Element>> byDirection = candidates.GroupBy(x => context.GetDirection(x), comparer);
            var directionGroups = byDirection.Select(x => x.ToList()).ToList();
            List<List<Element>> merged;
            // Merging and shared-group consolidation run only on the first call. Recursive calls
            // regroup by direction alone.
            if(depth == 0)
            {
                merged = directionGroups.MergeAdjacentGroups(context, options, geometry);
                PathExtensions.MergeSharedGroups(merged);
            }
            else
            {
                merged = directionGroups;
            }
            // long curve needs to separate
            var pairs = new List<List<Element>>();
            foreach (var group in merged)
            {
                if (group.Count == 1)
                {
                    singles.Add(group.First() as MEPCurve);
                }
                else
                {
                    // Elements are sorted by weight, and the threshold is one third of the largest
                    // weight. For weights 9, 4 and 2 the threshold is 3, so the elements weighing
                    // 9 and 4 count as long and the one weighing 2 as short.
                    var weighted = group.Select(PathExtensions.ToWeightedElement).OrderBy(x => x.Second).ToArray();
                    var threshold = weighted.Last().Second / 3d;
                    var longCurves = weighted.Where(x => x.Second >= threshold).Select(x => x.First).ToList();
                    var shortCurves = group.Except(longCurves).ToList();
                    // Only the short curves are paired. The matched pairs in First become final
                    // groups, and the leftovers in Second are regrouped or returned as singles.
                    var subset = FindBestPointPairSubset(shortCurves, context, 0.5, 0.000001, 0.000001);
                    pairs.AddRange(subset.First);
                    // At the depth limit, leftovers and long curves stop recursing and are all
                    // returned as singles.
                    if (depth >= batchSize)
                    {
                        singles.AddRange(subset.Second);
                        singles.AddRange(longCurves);
                    }
                    else
                    {
                        // Each half recurses at depth + 1, and its singles and groups are added to
                        // this level's lists.
                        var shortResult = subset.Second.GroupElementsRecursive(context, geometry, options, depth + 1);
                        singles.AddRange(shortResult.First);
                        groups.AddRange(shortResult.Second);
                        var longResult = longCurves.GroupElementsRecursive(context, geometry, options, depth + 1);
                        singles.AddRange(longResult.First);
                        groups.AddRange(longResult.Second);
                    }
                }
            }
            // Point pairs are appended after the groups found by recursion.
            groups.AddRange(pairs);
            return new PairHolder<List<Element>, List<List<Element>>>() { First = singles, Second = groups };
        }
        /// <summary>
        /// Each enabled section whose MaxRetries is not zero and whose render segments include a
        /// parameter-bound one adds its detail's MaxAgeTicks. Duplicates are kept.
        /// </summary>
        public static List<long> GetEligibleElementIds(this ExportOptions options)
        {
            var ids = new List<long>();
            foreach(var section in options.Sections)
            {
                var detail = section.Detail;
                if (!detail.IsEnabled || detail.MaxRetries == 0) continue;
                var render = GetSourceKey(section).Render;
                if (render.Segments.Any(x => DelegateCache.Instance.IsParameterBound(x))) ids.Add(detail.MaxAgeTicks);
            }
            return ids;
        }
        /// <summary>
        /// Elements that are not aligned go to First. Aligned openings go to Second only if they
        /// have a non-default schedule kind and are either in Families or inside the profile box.
        /// Both results are grouped by matched rule.
        /// </summary>
        public static PairHolder<List<ElementGroup>, List<ElementGroup>> CollectLinkedElements(this IExportSettings settings, TagLists tagLists, List<ElementKey2> keys, ExportOptions options)
        {
            Table profile = settings.Profile;
            List<long> eligibleIds = options.GetEligibleElementIds();
            Dictionary<SettingsBase, List<Element>> primary = new Dictionary<SettingsBase, List<Element>>();
            Dictionary<SettingsBase, List<Element>> secondary = new Dictionary<SettingsBase, List<Element>>();
            List<BuiltInCategory> categories = settings.GetAlternateCategories();
            LogicalOrFilter categoryFilter = null;
            var filters = categories.Select(x => new ElementCategoryFilter(x)).Cast<ElementFilter>().ToList();
            // With no alternate categories, no category filter is applied.
            if (filters.Any()) categoryFilter = new LogicalOrFilter(filters);
            foreach (Document document in settings.Document.GetLinkedDocumentsInView(settings))
            {
                // Linked documents are skipped entirely unless options.IsVisible is set.
                if (document.IsLinked && !options.IsVisible) continue;
                // A key is collected unless it already has a tag, and RetagKeys puts an
                // already-tagged key back in. A null keys list yields null ids.
                var ids = keys?.Where(x => !settings.ExistingTags.ContainsKey(x) || options.RetagKeys.Contains(x)).Select(x => new ElementId(x.ElementIdValue)).ToList();
                FilteredElementCollector collector = document.GetFilteredCollector(ids, settings);
                // A document whose collector is null is skipped.
                if (collector == null) continue;
                if (categoryFilter != null) collector.WherePasses(categoryFilter);
                collector = collector.WherePasses(document, options);
                List<ElementId> excludedIds = tagLists.ElementIds;
                if (excludedIds.Any()) collector.Excluding(excludedIds);
                // If the path is not in TransformsByName, transform keeps its default value and
                // the box filter is still built from it.
                settings.TransformsByName.TryGetValue(document.PathName, out var transform);
                BoundingBoxIntersectsFilter boxFilter = settings.Profile.CreateBoxFilter(transform);
                List<Element> elements = collector.ToList();
                // Runs on the whole element list before the per-element pass.
                ViewTagExtensions.ProcessMepCurvesByDocument(settings, elements);
                foreach (Element element in elements)
                {
                    Polyline curves = element.GetElementCurves(settings);
                    if (curves == null) continue;
                    // Host elements need a bounding box in the profile view. Elements from linked
                    // documents are not checked.
                    if (!document.IsLinked && element.get_BoundingBox(settings.Profile.View) == null) continue;
                    bool isAligned = false;
                    if (CategoryPresets.OpeningCategories.Contains((BuiltInCategory)(int)element.Category.Id.GetIntegerId()))
                    {
                        // Only a single-segment curve, with exactly two corners, is tested for
                        // being parallel to the profile with a tolerance argument of 15.
                        if (curves.Corners.Count == 2)
                        {
                            var segment = GeometryExtensions3.ToPeriods(curves).First();
                            isAligned = IsParallelTo(segment, profile, 15);
                            // An aligned opening is dropped when its category's integer id is not
                            // among the eligible ids.
                            if (isAligned && !eligibleIds.Contains(element.Category.Id.GetIntegerId())) continue;
                        }
                    }
                    SettingsBase source = GetMatchedRule(settings, element);
                    // An element with no matching rule is never collected.
                    if (source == null) continue;
                    if (!isAligned)
                    {
                        PathExtensions.AddToListDictionary(primary, source, element);
                    }
                    else
                    {
                        ElementKey2 key = element.ToIdPair(settings);
                        // An aligned element with no schedule entry, or with the default kind, is
                        // dropped.
                        if (settings.ScheduleByElement.TryGetValue(key, out var kind))
                        {
                            if (kind != default(SharedKindC))
                            {
                                if (settings.Families.Contains(key) || boxFilter.PassesFilter(element)) PathExtensions.AddToListDictionary(secondary, source, element);
                            }
                        }
                    }
                }
            }
            return new PairHolder<List<ElementGroup>, List<ElementGroup>>() { First = primary.ToGroupList(), Second = secondary.ToGroupList() };
        }
        /// <summary>
        /// The tracker is started with five steps, and Update is called once after each of the five
        /// stages before Stop.
        /// </summary>
        public static ChangeSets GroupSpaces(this IExportSettings settings, List<ElementKey2> keys, ExportOptions options)
        {
            ProgressTracker progress = RevitApplication.Current.TransactionGuard;
            progress.Start(StringTable.ProgressTitle(), 5, StringTable.ProgressMessage());
            TagLists tagLists = settings.Options;
            List<BuiltInCategory> categories = settings.IncludedCategories;
            // Tag sources are gathered first and returned unchanged as Tags.
            List<ElementGroup> tagSources = settings.GatherTagSources(tagLists, keys, options);
            progress.Update(null);
            List<ElementGroup> groups = settings.CollectGroups(tagLists, keys, categories, options);
            progress.Update(null);
            var linked = settings.CollectLinkedElements(tagLists, keys, options);
            progress.Update(null);
            var primary = linked.First;
            var panels = linked.Second;
            // Only the secondary aligned elements are regrouped into panels. The primary list goes
            // straight out as Notes.
            panels = GroupElementsInPanels(panels, settings);
            progress.Update(null);
            // The three lists of the resulting log become Outputs, Warnings and Errors.
            ChangeLog log = PartitionElements(groups, panels, tagLists, settings, options);
            progress.Update(null);

            progress.Stop();
            return new ChangeSets()
            {
                Outputs = log.Primaries,
                Warnings = log.Secondaries,
                Errors = log.Tertiaries,
                Notes = primary,
                Tags = tagSources
            };
        }
    }
}
