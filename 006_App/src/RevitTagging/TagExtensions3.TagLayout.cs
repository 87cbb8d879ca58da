using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using Fentetor.Data;
using App.Codes;
using App.ElementExport;
using App.Modes;
using App.Slots;
using App.Strings;
using CurveHelpers;
using ElementHelpers;
using ElementModel;
using GeometryModel;
using ItemOperations;
using KeyHelpers;
using LayoutModel;
using RequestModel;
using ScheduleModel;
using Sessions;
using SettingsModels;
using FilterElement = LayoutModel.FilterElement;
using static Fentetor.App;

namespace RevitTagging
{
    using Geometry = ItemOperations.Geometry;

    /// <summary>
    /// The layout steps of a tagging run over views.
    /// </summary>
    public static partial class TagExtensions3
    {
        private static Dictionary<string, SelectionFilterElement> selectionFilters;

        public static TagPlacement CreateTagLayout(this ClashSettings settings, List<ElementKey> keys, AlignConfig config, LayoutRules rules, List<Element> existingElements = null)
        {
            TagPlacement placement = BuildPlacement(settings, keys, rules, existingElements);
            if (placement == null)
                return null;

            Dictionary<string, List<TagEntry>> entriesByLabel = config.Rows.ToDictionary(
                row => row.Label,
                row => row.Entries.Where(entry => entry.TagText != null).ToList());
            config.Dimensions.ForEach(dimension => entriesByLabel[dimension.Label] = dimension.Entries);
            config.Leaders.ForEach(leader => entriesByLabel[leader.Label] = leader.Entries);

            selectionFilters = new FilteredElementCollector(cFe.Document)
                .OfClass(typeof(SelectionFilterElement))
                .GroupBy(e => e.Name)
                .Select(g => g.First())
                .ToDictionary(e => e.Name, e => e as SelectionFilterElement);

            ApplyEntryFilters(placement.GetBaseGroups(), settings, config, entriesByLabel);
            ApplyEntryFilters(placement.GetTypicalGroups(), settings, config, entriesByLabel);
            ApplyEntryFilters(placement.GetIndividualGroups(), settings, config, entriesByLabel);
            ApplyEntryFilters(placement.GetLeaderGroups(), settings, config, entriesByLabel);
            ApplyEntryFilters(placement.GetAuxiliaryGroups(), settings, config, entriesByLabel);
            ApplyEntryFilters(placement.GetExtraGroups(), settings, config, entriesByLabel);
            return placement;
        }

        private static void ApplyEntryFilters(this List<ElementCollection> groups, ClashSettings settings, AlignConfig config, Dictionary<string, List<TagEntry>> entriesByLabel)
        {
            foreach (ElementCollection group in groups)
            {
                string label = group.GetFilter().GetName();
                if (!entriesByLabel.TryGetValue(label, out List<TagEntry> entries))
                    continue;

                List<Element> matched = new List<Element>();
                foreach (Element element in group.GetElements())
                {
                    if (entries.All(entry => entry.Matches(element)))
                        matched.Add(element);
                }
                group.SetElements(matched);
            }
        }

        private static bool Matches(this TagEntry entry, Element element)
        {
            if (entry.Placement.MyEnum == EnumParameter.TagLinkedElements)
            {
                if (entry.TagText == TagLinkedElements.No.ToString())
                {
                    return !element.Document.IsLinked;
                }
            }
            else if (entry.Placement.Role == ParameterRole.SelectionSet)
            {
                if (selectionFilters.TryGetValue(entry.TagText, out SelectionFilterElement selectionFilter))
                {
                    return selectionFilter.GetElementIds().Contains(element.Id);
                }
            }
            return true;
        }

        public static TagBuckets BuildTagLayout(this TagPlacement placement, Document doc, LayoutRules rules, double minScale, ClashSettings settings)
        {
            GateChecks.Log(StringTable.LazyString384());
            List<BuiltInCategory> categories = settings.GetCategories();

            List<ElementCollection> typicalGroups = ActiveViewAccessor.CollectTypicalGroups(settings, new TagCollections(), null, categories, rules);
            List<ElementCollection> hostGroups = ActiveViewAccessor.SplitGroups(settings, new TagCollections(), null, rules).GetFirst();

            List<Element> typicalElements = typicalGroups.SelectMany(group => group.GetElements()).ToList();
            List<Element> hostElements = hostGroups.SelectMany(group => group.GetElements()).ToList();
            List<Element> leaderElements = placement.GetLeaderGroups().SelectMany(group => group.GetElements()).ToList();
            List<Element> allElements = typicalElements.Concat(hostElements).Concat(leaderElements).ToList();

            Dictionary<string, List<ElementId>> idsByDocument = allElements
                .GroupBy(element => element.Document.PathName)
                .ToDictionary(group => group.Key, group => group.Select(element => element.Id).ToList());
            Dictionary<string, List<ElementId>> leaderIdsByDocument = leaderElements
                .GroupBy(element => element.Document.PathName)
                .ToDictionary(group => group.Key, group => group.Select(element => element.Id).ToList());

            CategoryRule[] categoryRules = rules.GetCategoryRules().ToArray();
            List<long> includedCategories = categoryRules.Where(rule => rule.IsIncluded()).Select(rule => rule.GetCategoryId()).ToList();
            List<long> visibleCategories = categoryRules.Where(rule => rule.IsVisible()).Select(rule => rule.GetCategoryId()).ToList();

            List<Element> primaryElements = ActiveViewAccessor.CollectPrimary(doc, leaderElements, categories, settings, idsByDocument, rules).ToList();
            List<Element> secondaryElements = ActiveViewAccessor.CollectSecondary(doc, leaderElements, settings, idsByDocument, rules);
            List<Element> remainingElements = ActiveViewAccessor.CollectRemaining(doc, categories, settings, idsByDocument, rules, primaryElements, secondaryElements);

            long[] extraCategories = settings.GetExtraCategories().Select(category => (long)category).ToArray();
            includedCategories.AddRange(extraCategories);
            visibleCategories.AddRange(extraCategories);

            HashSet<long> placementCategories = ActiveViewAccessor.GetPlacementCategories(placement);
            includedCategories.AddRange(placementCategories);
            visibleCategories.AddRange(placementCategories);

            ActiveViewAccessor.NormalizeCategories(includedCategories);
            ActiveViewAccessor.NormalizeCategories(visibleCategories);

            BuiltInCategory additionalCategory = (BuiltInCategory)(-2000278);
            if (categories.Contains(additionalCategory))
            {
                includedCategories.Add((long)(int)additionalCategory);
                visibleCategories.Add((long)(int)additionalCategory);
            }

            LayoutRequest request = new LayoutRequest();
            request.SetSettings(settings);
            request.SetLeaderIds(leaderIdsByDocument);
            request.SetVisibleCategories(visibleCategories);
            request.SetIncludedCategories(includedCategories);
            request.SetCategories(categories);
            request.SetMinScale(minScale);

            List<ElementKey> keys = allElements.Select(element => ActiveViewAccessor.GetKey(element, settings)).ToList();
            return BuildTagLayout(request, primaryElements, secondaryElements, remainingElements, keys, settings, rules);
        }

        private static TagBuckets BuildTagLayout(this LayoutRequest request, List<Element> primaryElements, List<Element> secondaryElements, List<Element> remainingElements, List<ElementKey> keys, ClashSettings settings, LayoutRules rules)
        {
            Dictionary<ElementId, ElementRole> roles = new Dictionary<ElementId, ElementRole>();
            primaryElements.ForEach(element => roles[element.Id] = ElementRole.Primary);
            secondaryElements.ForEach(element => roles[element.Id] = ElementRole.Secondary);
            remainingElements.ForEach(element => roles[element.Id] = ElementRole.Other);

            List<Element> elements = new List<Element>(primaryElements).Concat(secondaryElements).Concat(remainingElements).ToList();
            TagBuckets buckets = ActiveViewAccessor.CreateBuckets(elements, request, keys, settings, roles);
            if (rules.IsCompact())
                ActiveViewAccessor.CompactBuckets(buckets, request);
            return buckets;
        }

        private static TagPlacement BuildPlacement(this ClashSettings settings, List<ElementKey> keys, LayoutRules rules, List<Element> existingElements = null)
        {
            GateChecks.Log(StringTable.LazyString385());
            int stepCount = 7;
            if (GateChecks.ShouldAbort(StringTable.LazyString385(), 1, stepCount))
                return null;

            TagCollections collections = settings.GetTagCollections();
            List<BuiltInCategory> categories = settings.GetCategories();
            List<ElementCollection> verticalGroups = ActiveViewAccessor.CollectVerticalGroups(settings, collections, keys, rules);
            if (GateChecks.ShouldAbort(StringTable.LazyString385(), 2, stepCount))
                return null;

            List<ElementCollection> typicalGroups = ActiveViewAccessor.CollectTypicalGroups(settings, collections, keys, categories, rules);
            if (GateChecks.ShouldAbort(StringTable.LazyString385(), 3, stepCount))
                return null;

            GridPair<List<ElementCollection>, List<ElementCollection>> splitGroups = ActiveViewAccessor.SplitGroups(settings, collections, keys, rules);
            if (GateChecks.ShouldAbort(StringTable.LazyString385(), 4, stepCount))
                return null;

            List<ElementCollection> hostGroups = splitGroups.GetFirst();
            AddMirroredItems(hostGroups);
            GateChecks.Log(StringTable.LazyString386());
            List<ElementCollection> candidateGroups = splitGroups.GetSecond();
            candidateGroups = ActiveViewAccessor.FilterGroups(candidateGroups, settings);
            if (GateChecks.ShouldAbort(StringTable.LazyString385(), 5, stepCount))
                return null;

            TagGrouping grouping = GroupElements(typicalGroups, candidateGroups, collections, settings, rules);
            if (GateChecks.ShouldAbort(StringTable.LazyString385(), 6, stepCount))
                return null;

            if (existingElements != null)
            {
                int existingCount = CountExistingTags(existingElements, rules, typicalGroups, settings);
                int plannedCount = CountPlannedTags(grouping, rules);
                if (plannedCount != existingCount)
                {
                    foreach (LayoutMode mode in new[] { LayoutMode.Compact, LayoutMode.Spread })
                    {
                        LayoutRules alternativeRules = ListExtensions.Clone(rules);
                        alternativeRules.SetMode(mode);
                        TagGrouping alternativeGrouping = GroupElements(typicalGroups, candidateGroups, collections, settings, alternativeRules);
                        if (CountPlannedTags(alternativeGrouping, alternativeRules) == existingCount)
                        {
                            grouping = alternativeGrouping;
                            break;
                        }
                    }
                }
            }

            TagPlacement placement = new TagPlacement();
            placement.SetTypicalGroups(grouping.GetTypicalGroups());
            placement.SetIndividualGroups(grouping.GetIndividualGroups());
            placement.SetLeaderGroups(grouping.GetLeaderGroups());
            placement.SetHostGroups(hostGroups);
            placement.SetVerticalGroups(verticalGroups);
            return placement;
        }

        private static int CountExistingTags(List<Element> existingElements, LayoutRules rules, List<ElementCollection> groups, ClashSettings settings)
        {
            List<ElementKey> keys = groups.SelectMany(group => group.GetElements().Select(element => ActiveViewAccessor.GetKey(element, settings))).ToList();
            List<IndependentTag> tags = new List<IndependentTag>();
            foreach (Element element in existingElements)
            {
                if (element is IndependentTag tag)
                {
                    List<ElementKey> hostKeys = ActiveViewAccessor.GetHostKeys(tag);
                    if (hostKeys.Intersect(keys).Any())
                        tags.Add(tag);
                }
            }
            return tags.Count;
        }

        private static int CountPlannedTags(this TagGrouping grouping, LayoutRules rules)
        {
            int count = grouping.GetTypicalGroups().Sum(group => group.GetElements().Count);
            count += grouping.GetIndividualGroups().Count;
            bool isMultileader = ModelRegistry.Instance.Primary.Catalog.GroupStyle == LeaderGroupStyle.Multileader;
            if (isMultileader)
                count += grouping.GetLeaderGroups().Count;
            else
                count += grouping.GetLeaderGroups().Sum(group => group.GetElements().Count);
            return count;
        }

        private static void AddMirroredItems(this List<ElementCollection> groups)
        {
            foreach (ElementCollection group in groups)
            {
                TagRequest request = ActiveViewAccessor.GetRequest(group.GetFilter()).GetTagRequest();
                List<TagGroupItem> items = request.GetItems();
                TagGroupItem startItem = items.FirstOrDefault(item => item.GetCategoryKey() == CategoryKey.Start);
                TagGroupItem endItem = items.FirstOrDefault(item => item.GetCategoryKey() == CategoryKey.End);

                if (startItem != null && endItem == null)
                {
                    TagGroupItem copy = ListExtensions.Clone(startItem);
                    copy.SetCategoryKey(CategoryKey.End);
                    items.Add(copy);
                }
                else if (endItem != null && startItem == null)
                {
                    TagGroupItem copy = ListExtensions.Clone(endItem);
                    copy.SetCategoryKey(CategoryKey.Start);
                    items.Add(copy);
                }

                TagGroupItem bothItem = items.FirstOrDefault(item => item.GetCategoryKey() == CategoryKey.Both);
                if (bothItem != null)
                {
                    TagGroupItem startCopy = ListExtensions.Clone(bothItem);
                    TagGroupItem endCopy = ListExtensions.Clone(bothItem);
                    startCopy.SetCategoryKey(CategoryKey.BothStart);
                    endCopy.SetCategoryKey(CategoryKey.BothEnd);
                    items.Remove(bothItem);
                    items.Add(startCopy);
                    items.Add(endCopy);
                }
            }
        }

        private static TagGrouping GroupElements(this List<ElementCollection> typicalGroups, List<ElementCollection> candidateGroups, TagCollections collections, ClashSettings settings, LayoutRules rules)
        {
            List<Element> typicalElements = typicalGroups.SelectMany(group => group.GetElements()).ToList();
            List<Element> candidates = ActiveViewAccessor.GetCandidateElements(candidateGroups, settings, rules);
            if (!typicalElements.Any() && !candidates.Any())
                return new TagGrouping();

            Dictionary<Element, FilterElement> filters = new Dictionary<Element, FilterElement>();
            typicalGroups.ForEach(group => group.GetElements().ForEach(element => filters[element] = group.GetFilter()));
            candidateGroups.ForEach(group => group.GetElements().ForEach(element => filters[element] = group.GetFilter()));

            List<Element> hostedCandidates = candidates
                .Where(element => settings.GetContext().GetHostMap().Any(pair => pair.Value.Contains(CurveProvider.GetIdValue(element.Id))))
                .ToList();
            List<List<Element>> clusters = ActiveViewAccessor.ClusterElements(hostedCandidates, settings, rules, filters, true);
            List<ElementCollection> leaderGroups = ActiveViewAccessor.ToCollections(clusters, filters, true);
            TagClusters typicalClusters = ActiveViewAccessor.ClusterTypical(typicalElements.ToList(), settings, rules, filters);

            List<List<Element>> freeClusters = new List<List<Element>>();
            foreach (List<Element> cluster in typicalClusters.GetFreeClusters())
            {
                HashSet<ElementKey> clusterKeys = cluster.Select(element => ActiveViewAccessor.GetKey(element, settings)).ToHashSet();
                TagRecord existingRecord = collections.GetRecords().FirstOrDefault(record => record.GetHostKeys().Intersect(clusterKeys).Any());
                if (existingRecord == null)
                    freeClusters.Add(cluster);
            }

            List<ElementCollection> individualGroups = ActiveViewAccessor.ToCollections(freeClusters, filters, false);
            List<ElementCollection> linkedGroups = ActiveViewAccessor.ToCollections(typicalClusters.GetLinkedClusters(), filters, true);
            leaderGroups.AddRange(linkedGroups);
            List<ElementCollection> typicalResult = ActiveViewAccessor.ToTypicalCollections(typicalClusters.GetTypicalClusters(), filters);

            TagGrouping grouping = new TagGrouping();
            grouping.SetTypicalGroups(typicalResult);
            grouping.SetLeaderGroups(leaderGroups);
            grouping.SetIndividualGroups(individualGroups);
            return grouping;
        }

        public static KeyBuilder CreateTagContext(this LayoutRules rules, Document doc, View view)
        {
            TagSettings settings = new TagSettings();
            GateChecks.Log(StringTable.LazyString387());
            ActiveViewAccessor.Initialize(settings, rules, doc, view);
            return settings;
        }

        public static ElementLink GetLeaderData(this TagElement tagElement)
        {
            return ListExtensions.ConvertTo<ElementLink>(tagElement, null);
        }

        public static LayoutRules BuildTagStyleMap(this AlignConfig config, int mode, View view)
        {
            if (mode == 0 || mode == 1 || mode == 2)
                config.Layout.SetMode((LayoutMode)mode);

            LayoutRules rules = ActiveViewAccessor.CreateRules(config.Layout, 0.001);
            Document doc = cFe.Document;
            ClashHelpers.PrepareFilters(rules.GetFilters(), doc, view);

            Dictionary<string, TagSetBase> setsByLabel = config.Rows.Cast<TagSetBase>()
                .Concat(config.Dimensions)
                .Concat(config.Leaders)
                .ToDictionary(tagSet => tagSet.Label, tagSet => tagSet);

            Dictionary<string, List<TagEntry>> entriesByLabel = config.Rows.ToDictionary(
                row => row.Label,
                row => row.Entries.Where(entry => entry.TagText != null).ToList());
            config.Dimensions.ForEach(dimension => entriesByLabel[dimension.Label] = dimension.Entries);
            config.Leaders.ForEach(leader => entriesByLabel[leader.Label] = leader.Entries);

            foreach (FilterElement filter in rules.GetFilters())
            {
                if (!setsByLabel.TryGetValue(filter.GetName(), out TagSetBase tagSet))
                    continue;

                if (entriesByLabel.TryGetValue(filter.GetName(), out List<TagEntry> entries))
                {
                    List<string> filterNames = entries
                        .Where(entry => entry.Placement.Role == ParameterRole.RevitFilter)
                        .Select(entry => entry.TagText)
                        .ToList();
                    filter.GetCategoryInfo().SetFilterNames(filterNames);
                }

                TagRequest request = ActiveViewAccessor.GetRequest(filter).GetTagRequest();
                if (!tagSet.IsLocked || mode == 4)
                    request.SetTolerance(0.001);

                if (request.GetAngle() == 0d)
                    request.SetAngleSnap(0d);
                else if (request.GetAngle() == 90d)
                    request.SetAngleSnap(90d);
                else
                    request.SetAngleSnap(-1d);

                List<TagGroupItem> items = request.GetItems();
                TagGroupItem startItem = items.FirstOrDefault(item => item.GetCategoryKey() == CategoryKey.Start);
                if (startItem == null)
                    continue;

                if (tagSet.IsSelected)
                {
                    TagGroupItem aboveItem = items.FirstOrDefault(item => item.GetCategoryKey() == CategoryKey.Above);
                    if (aboveItem == null)
                    {
                        aboveItem = ListExtensions.Clone(startItem);
                        aboveItem.SetCategoryKey(CategoryKey.Above);
                        items.Add(aboveItem);
                    }
                }
                if (request.HasBelowPosition())
                {
                    TagGroupItem belowItem = items.FirstOrDefault(item => item.GetCategoryKey() == CategoryKey.Below);
                    if (belowItem == null)
                    {
                        belowItem = ListExtensions.Clone(startItem);
                        belowItem.SetCategoryKey(CategoryKey.Below);
                        items.Add(belowItem);
                    }
                }
                if (request.HasEndPosition())
                {
                    TagGroupItem endItem = items.FirstOrDefault(item => item.GetCategoryKey() == CategoryKey.End);
                    if (endItem == null)
                    {
                        endItem = ListExtensions.Clone(startItem);
                        endItem.SetCategoryKey(CategoryKey.End);
                        items.Add(endItem);
                    }
                }
                if (!tagSet.IsHidden)
                {
                    for (int i = 0; i < items.Count; i++)
                    {
                        if (items[i].GetCategoryKey() == CategoryKey.Start)
                            items.RemoveAt(i);
                    }
                }
            }

            rules.GetRequest().SetContext(DetermineDomainMode());
            return rules;
        }

        public static ElementId GetLinkedElementId(this TagElement tagElement)
        {
            ElementLink elementLink = ListExtensions.ConvertTo<ElementLink>(tagElement, null);
            return elementLink == null ? null : elementLink.TargetId;
        }
        public static int GetLeaderCount(this TagElement tagElement) => tagElement.GetReferenceList().GetLeaderRefs().Count;
    }
}
