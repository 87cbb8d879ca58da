/*
 * Collects Revit elements for export and splits them into groups keyed by the settings rule that
 * matched each element. CollectGroups builds one category filter and walks the documents in view,
 * and CollectFromDocument groups each document's export elements by their matched rule.
 * PartitionElements merges primary and secondary groups into one element-to-settings map. It
 * routes elements through Partition and PartitionByCategory into bundled lists, filtered clusters
 * and loose elements, then returns them as a ChangeLog. Each element's bucket depends on the
 * segments of its rule's source-key render: a "Height" segment on a section marks its category, a
 * "Belowground" segment marks filtering, and instance-parameter segments mark bundling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using App.Contracts3;
using App.Settings;
using Configuration2;
using Diagram.Model;
using ElementTagExport;
using Routing;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {

        /// <summary>
        /// Elements with no entry in elementMap are dropped. The rest are grouped by their settings
        /// object under its default equality, so elements sharing one rule land in one
        /// ElementGroup, in order of first appearance.
        /// </summary>
        public static List<ElementGroup> GroupByKey(this List<Autodesk.Revit.DB.Element> elements, Dictionary<Autodesk.Revit.DB.Element, App.Settings.SettingsBase> elementMap)
        {
            var mapped = elements.Where(element => elementMap.ContainsKey(element)).ToArray();
            var pairs = new List<(App.Settings.SettingsBase settings, Autodesk.Revit.DB.Element element)>();
            foreach (var element in mapped)
            {
                var settings = elementMap[element];
                pairs.Add((settings, element));
            }
            var groups = pairs.GroupBy(pair => pair.settings, pair => pair.element).Select(grouping =>
            {
                var key = grouping.Key;
                var groupElements = grouping.ToList();
                return new ElementGroup
                {
                    Elements = groupElements,
                    Settings = key
                };
            }).ToList();
            return groups;
        }
        /// <summary>
        /// Each inner list is grouped on its own, so the same rule can yield several groups. For
        /// example, [[a,b],[c]] with a and c on rule S1 and b on S2 gives (S1,[a]), (S2,[b]) and
        /// (S1,[c]). The map is indexed directly, so every element must have an entry or a
        /// KeyNotFoundException is thrown.
        /// </summary>
        public static List<ElementGroup> GroupNestedByKey(this List<List<Autodesk.Revit.DB.Element>> elementLists, Dictionary<Autodesk.Revit.DB.Element, App.Settings.SettingsBase> elementMap, bool convert)
        {
            var groups = new List<ElementGroup>();
            foreach (var elements in elementLists)
            {
                var pairs = new List<(App.Settings.SettingsBase settings, Autodesk.Revit.DB.Element element)>();
                foreach (var element in elements)
                {
                    var settings = elementMap[element];
                    pairs.Add((settings, element));
                }
                var groupings = pairs.GroupBy(pair => pair.settings, pair => pair.element).ToArray();

                foreach (var grouping in groupings)
                {
                    var key = grouping.Key;
                    if (convert)
                        key = key.ConvertDynamic();
                    groups.Add(new ElementGroup
                    {
                        Elements = grouping.ToList(),
                        Settings = key
                    });
                }
            }
            return groups;
        }










        /// <summary>
        /// Only sections whose Detail.IsEnabled is true and whose render has entries contribute
        /// their Detail.RuleId. An element is kept when its own Id.Value equals one of those ids.
        /// Elements that appear in several groups are kept once per group.
        /// </summary>
        public static List<Autodesk.Revit.DB.Element> GetElementsNotExcluded(this List<ElementGroup> groups, IExportSettings exportSettings, App.Settings.ExportOptions options)
        {
            var idScope = new
            {
                CategoryIds = new List<long>()
            };
            foreach (var section in options.Sections)
            {
                var rendering = section.GetSourceKey().Render;
                if (section.Detail.IsEnabled == true)
                {
                    if (rendering.HasEntries())
                    {
                        idScope.CategoryIds.Add(section.Detail.RuleId);
                    }
                }
            }

            var elements = groups.SelectMany(group => group.Elements).Where(element => idScope.CategoryIds.Contains(element.Id.Value)).ToList();
            return elements;
        }
        /// <summary>
        /// True when any render segment of the group's rule is named "Belowground".
        /// PartitionByCategory uses this to send such elements to clustering instead of leaving
        /// them loose.
        /// </summary>
        public static bool HasFilters(this ElementGroup group)
        {
            var segments = GetSourceKey(group.Settings).Render.Segments;
            return segments.Any(reading => reading.Name == "Belowground");
        }
        public static bool HasFilters(this App.Settings.SettingsBase settings)
        {
            var segments = GetSourceKey(settings).Render.Segments;
            return segments.Any(reading => reading.Name == "Belowground");
        }
        /// <summary>
        /// True when any render segment counts as an instance parameter according to DelegateCache.
        /// PartitionByCategory checks this before HasFilters, so an element that passes both tests
        /// is treated as a bundling candidate.
        /// </summary>
        public static bool IsExcludedType(this App.Settings.SettingsBase settings)
        {
            var segments = GetSourceKey(settings).Render.Segments;
            return segments.Any(reading => DelegateCache.Instance.IsInstanceParameter(reading));
        }
        /// <summary>
        /// The split happens in three steps. Elements in "Height" section categories are sorted
        /// into bundle candidates, filtered elements or loose elements. Bundle candidates are
        /// bundled, and filtered elements are clustered. Lists with at least two members survive,
        /// and each single leftover falls back to filtered or loose.
        /// </summary>
        public static ElementGroups PartitionByCategory(this List<Autodesk.Revit.DB.Element> elements, BundleContext bundle, App.Settings.ExportOptions options, Dictionary<Autodesk.Revit.DB.Element, App.Settings.SettingsBase> elementMap)
        {
            var categoryScope = new
            {
                Categories = options.Sections.Where(section => section.GetSourceKey().Render.Segments.Any(reading => reading.Name == "Height")).Select(section => section.Target.Category).ToArray(),
            };

            var bundleCandidates = new List<Autodesk.Revit.DB.Element>();
            var filteredElements = new List<Autodesk.Revit.DB.Element>();
            var looseElements = new List<Autodesk.Revit.DB.Element>();

            // An element with a null Category goes to the false branch, so it ends up loose. The
            // category id is cast to BuiltInCategory and compared against the Height-section
            // categories.
            foreach (var grouping in elements.GroupBy(element => element.Category != null && categoryScope.Categories.Contains((BuiltInCategory)element.Category.Id.Value)))
            {
                var inCategories = grouping.Key;
                var groupElements = grouping.ToList();

                if (inCategories)
                {
                    foreach (var element in groupElements)
                    {
                        // Inside the Height categories, an element without a map entry is skipped
                        // and reaches no bucket. Elements outside those categories become loose
                        // whether or not they are mapped.
                        if (elementMap.TryGetValue(element, out var settings))
                        {
                            if (settings.IsExcludedType())
                                bundleCandidates.Add(element);
                            else if (settings.HasFilters())
                                filteredElements.Add(element);
                            else
                                looseElements.Add(element);
                        }
                    }
                }
                else
                {
                    looseElements.AddRange(groupElements);
                }
            }

            // Its First holds the bundled lists and its Second holds the candidates left over.
            // When it returns null, the bundle candidates are added to no bucket.
            var bundled = GroupElementsForBundling(bundleCandidates, bundle, options, elementMap);

            var elementGroupList = new List<List<Autodesk.Revit.DB.Element>>();
            if (bundled != null)
            {
                var bundledLists = bundled.First;
                foreach (var bundledList in bundledLists)
                {
                    // A bundle needs at least two members to stay a bundle. For example, [a,b] is
                    // kept whole, [c] is rerouted, and [] is ignored.
                    if (bundledList.Count == 0)
                        continue;
                    else if (bundledList.Count > 1)
                        elementGroupList.Add(bundledList);
                    else
                    {
                        var single = bundledList[0];

                        // A lone bundled element is sent on to clustering if its rule has a
                        // "Belowground" segment. Otherwise it becomes loose.
                        if (elementMap.TryGetValue(single, out var singleSettings))
                        {
                            if (singleSettings.HasFilters())
                            {
                                filteredElements.Add(single);
                                continue;
                            }
                        }

                        looseElements.Add(single);
                    }
                }

                var remaining = bundled.Second;
                foreach (var element in remaining)
                {
                    if (elementMap.TryGetValue(element, out var remainingSettings))
                    {
                        if (remainingSettings.HasFilters())
                        {
                            filteredElements.Add(element);
                            continue;
                        }
                    }

                    looseElements.Add(element);
                }
            }

            var batches = new List<List<Autodesk.Revit.DB.Element>>();
            // Clusters are built only after all rerouting above, so rerouted singles can still
            // join a cluster. A cluster with one member is not batched and becomes loose.
            var clusters = ClusterElementsByGroup(filteredElements, bundle, options, elementMap, false);
            foreach (var cluster in clusters)
            {
                if (cluster.Count == 0)
                    continue;
                else if (cluster.Count > 1)
                    batches.Add(cluster);
                else
                    looseElements.Add(cluster[0]);
            }
            
            return new ElementGroups { ElementGroupList = elementGroupList, ElementGroupBatches = batches, LooseElements = looseElements };
        }

        /// <summary>
        /// Primary elements are taken in full. Secondary elements are narrowed by
        /// GetElementsNotExcluded, and when both sets are empty an empty ChangeLog is returned.
        /// </summary>
        public static ChangeLog PartitionElements(this List<ElementGroup> primaryGroups, List<ElementGroup> secondaryGroups, TagLists tagLists, IExportSettings exportSettings, App.Settings.ExportOptions options)
        {
            var context = new
            {
                Context = exportSettings,
                Document = exportSettings.Document
            };

            var primaryElements = primaryGroups.SelectMany(group => group.Elements).ToList();
            var secondaryElements = GetElementsNotExcluded(secondaryGroups, context.Context, options);

            if (!primaryElements.Any() && !secondaryElements.Any())
                return new ChangeLog();

            // Primary groups are added first and only the first entry for an element is kept. So
            // an element found in both sets keeps its primary settings, and within each set the
            // earliest group wins.
            var elementMap = new Dictionary<Autodesk.Revit.DB.Element, App.Settings.SettingsBase>();
            primaryGroups.ForEach(group =>
            {
                group.Elements.ForEach(element =>
                    {
                        var groupSettings = group.Settings;
                        if (!elementMap.ContainsKey(element))
                            elementMap.Add(element, groupSettings);
                    });
            });
            secondaryGroups.ForEach(group =>
            {
                group.Elements.ForEach(element =>
                {
                    var groupSettings = group.Settings;
                    if (!elementMap.ContainsKey(element))
                        elementMap.Add(element, groupSettings);
                });
            });

            // Elements already recorded in the tag lists are partitioned together with the primary
            // elements. This lets their bundles be compared with the recorded groups below.
            var recordElements = tagLists.Entries.SelectMany(record => record.Groups.SelectMany(group => group.Elements)).ToList();

            // Secondary elements always have a map entry here because they come from
            // secondaryGroups. Only those whose render has entries are clustered, and each
            // cluster's groups are converted to form the tertiaries.
            var withEntries = secondaryElements.Where(element => GetSourceKey(elementMap[element]).Render.HasEntries()).ToList();
            var clusters = ClusterElementsByGroup(withEntries, context.Context, options, elementMap, true);
            var tertiaries = clusters.GroupNestedByKey(elementMap, true);

            var partitioned = new
            {
                Elements = (new Func<List<Autodesk.Revit.DB.Element>>(() =>
                {
                    var combined = primaryElements.Concat(recordElements).ToList();
                    return combined;
                })).Invoke(),
            }.Elements.Partition(context.Context, options, elementMap);


            // A bundled list counts as matched when some tag-list record has a group with exactly
            // the same set of element ids, ignoring order. For example, ids {5,7} match a group
            // [7,5] but not [5,7,9]. Only unmatched lists become secondaries.
            var unmatched = new List<List<Autodesk.Revit.DB.Element>>();
            foreach (var elements in partitioned.ElementGroupList)
            {
                var keyScope = new
                {
                    Keys = elements.Select(element => new ElementKey2 { ElementIdValue = element.Id.Value }).ToHashSet()
                };
                var match = tagLists.Entries.Where(record => record.Groups.Any(group => keyScope.Keys.SetEquals(group.Elements.Select(groupElement => new ElementKey2 { ElementIdValue = groupElement.Id.Value }).ToHashSet()))).FirstOrDefault();

                if (match == null)
                    unmatched.Add(elements);
            }

            // Secondaries keep their rules unconverted. Batches are converted and appended after
            // the tertiaries that came from secondary clusters.
            var secondaries = unmatched.GroupNestedByKey(elementMap, false);
            var batches = partitioned.ElementGroupBatches.GroupNestedByKey(elementMap, true);
            tertiaries.AddRange(batches);

            // Loose elements are grouped by rule, and any loose element without a map entry is
            // dropped here.
            var primaries = partitioned.LooseElements.GroupByKey(elementMap);

            return new ChangeLog { Primaries = primaries, Tertiaries = tertiaries, Secondaries = secondaries };
        }
        public static ElementGroups Partition(this List<Autodesk.Revit.DB.Element> elements, IExportSettings exportSettings, App.Settings.ExportOptions options, Dictionary<Autodesk.Revit.DB.Element, App.Settings.SettingsBase> elementMap)
        {
            // Category partitioning happens only when the export settings are a BundleContext.
            // Otherwise every element is returned as loose.
            var bundle = exportSettings as BundleContext;

            if (bundle != null)
                return elements.PartitionByCategory(bundle, options, elementMap);
            else
                return new ElementGroups { LooseElements = elements };
        }
        public static List<ElementGroup> CollectGroups(this IExportSettings exportSettings, TagLists tagLists, List<ElementKey2> keys, List<Autodesk.Revit.DB.BuiltInCategory> additionalCategories, App.Settings.ExportOptions options)
        {
            var scope = new
            {
                Context = exportSettings,
                Included = GetPrimaryCategories(exportSettings),
                Excluded = GetAlternateCategories(exportSettings),
            };

            // Height-section categories are removed from the filter unless they are also alternate
            // categories, so alternate categories always stay. Except also removes duplicates. For
            // example, included {A,B}, excluded {C} and height {B,C} leave {C,A}.
            var heightCategories = options.Sections.Where(section => section.GetSourceKey().Render.Segments.Any(reading => reading.Name == "Height")).Select(section => section.Target.Category).Where(category => !scope.Excluded.Contains(category)).ToList();
            var filterCategories = options.Filters.Select(filterOption => filterOption.Category).ToList();
            var categories = scope.Excluded.Concat(scope.Included).Concat(additionalCategories).Concat(filterCategories).Except(heightCategories).ToList();

            // This category is appended after Except, so it stays in the filter even if a Height
            // section targets it.
            categories.Add((Autodesk.Revit.DB.BuiltInCategory)(-2001352));

            Autodesk.Revit.DB.ElementFilter filter = null;
            // The category filters are combined with LogicalOrFilter, so an element passes when
            // it matches any one of the categories.
            var filters = categories.Select(category => new Autodesk.Revit.DB.ElementCategoryFilter(category)).Cast<Autodesk.Revit.DB.ElementFilter>().ToList();
            // Because of the Add above, the list is never empty here, so filter is always set.
            if (filters.Any())
                filter = new Autodesk.Revit.DB.LogicalOrFilter(filters);

            var groups = new List<ElementGroup>();
            foreach (var document in GetLinkedDocumentsInView(scope.Context.Document, scope.Context))
            {
                var documentScope = new
                {
                    Holder = scope,
                    Document = document
                };

                // When options.IsVisible is false, linked documents are skipped and only
                // non-linked documents are collected.
                if (documentScope.Document.IsLinked)  // links
                {
                    if (!options.IsVisible)
                        continue;
                }

                // When keys is null, elementIds stays null. Otherwise only keys with LinkId -1 are
                // used, and the same id list is passed for every document, linked ones included.
                var elementIds = keys?.Where(key => key.LinkId == -1).Select(key => new Autodesk.Revit.DB.ElementId(key.ElementIdValue)).ToList();
                groups.AddRange(documentScope.Document.CollectFromDocument(elementIds, filter, tagLists, documentScope.Holder.Context, options));
            }

            return groups;
        }
        /// <summary>
        /// Elements whose matched rule is null are skipped. The rest are bucketed by rule in a
        /// dictionary, so elements with equal settings share one group, and the buckets are then
        /// turned into ElementGroups.
        /// </summary>
        public static List<ElementGroup> CollectFromDocument(this Autodesk.Revit.DB.Document document, List<Autodesk.Revit.DB.ElementId> elementIds, Autodesk.Revit.DB.ElementFilter filter, TagLists tagLists, IExportSettings exportSettings, App.Settings.ExportOptions options)
        {
            var grouped = new Dictionary<App.Settings.SettingsBase, List<Autodesk.Revit.DB.Element>>();
            foreach (var element in GetExportElements(document, elementIds, filter, tagLists, exportSettings, options))
            {
                var settings = GetMatchedRule(exportSettings, element);
                if (settings == null)
                    continue;

                grouped.AddToListDictionary(settings, element);
            }
            return grouped.ToGroupList();
        }
    }
}
