// Members of ElementExtensions.4.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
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

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        public static PairHolder<List<ElementGroup>, List<ElementGroup>> CollectLinkedElements(this IExportSettings settings, TagLists tagLists, List<ElementKey2> keys, ExportOptions options)
        {
            Table profile = settings.Profile;
            List<long> eligibleIds = options.GetEligibleElementIds();
            Dictionary<SettingsBase, List<Element>> primary = new Dictionary<SettingsBase, List<Element>>();
            Dictionary<SettingsBase, List<Element>> secondary = new Dictionary<SettingsBase, List<Element>>();
            List<BuiltInCategory> categories = settings.GetAlternateCategories();
            LogicalOrFilter categoryFilter = null;
            var filters = categories.Select(x => new ElementCategoryFilter(x)).Cast<ElementFilter>().ToList();
            if (filters.Any()) categoryFilter = new LogicalOrFilter(filters);
            foreach (Document document in settings.Document.GetLinkedDocumentsInView(settings))
            {
                // Linked documents are skipped unless the options ask for visible elements.
                if (document.IsLinked && !options.IsVisible) continue;
                // Keys that already have a tag are left out unless they are marked for retagging,
                // and when keys is null ids stays null.
                var ids = keys?.Where(x => !settings.ExistingTags.ContainsKey(x) || options.RetagKeys.Contains(x)).Select(x => x.Id).ToList();
                FilteredElementCollector collector = document.GetFilteredCollector(ids, settings);
                if (collector == null) continue;
                if (categoryFilter != null) collector.WherePasses(categoryFilter);
                collector = collector.ApplyVisibilityFilters(document, options);
                List<ElementId> excludedIds = tagLists.ElementIds;
                if (excludedIds.Any()) collector.Excluding(excludedIds);
                settings.TransformsByName.TryGetValue(document.PathName, out var transform);
                BoundingBoxIntersectsFilter boxFilter = settings.Profile.CreateBoxFilter(transform);
                List<Element> elements = collector.ToList();
                ViewTagExtensions.ProcessMepCurvesByDocument(settings, elements);
                foreach (Element element in elements)
                {
                    Polyline curves = element.GetElementCurves(settings);
                    if (curves == null) continue;
                    // Only host elements must have a bounding box in the view, because linked
                    // elements are not checked against it.
                    if (!document.IsLinked && element.get_BoundingBox(settings.Profile.View) == null) continue;
                    bool isAligned = false;
                    if (CategoryPresets.OpeningCategories.Contains((BuiltInCategory)(int)element.Category.Id.GetIntegerId()))
                    {
                        // Only two-corner outlines, which are single straight segments, are tested
                        // for alignment with the view within a tolerance of 15.
                        if (curves.Corners.Count == 2)
                        {
                            var segment = GeometryExtensions3.ToPeriods(curves).First();
                            isAligned = IsAlignedWithView(segment, profile, 15);
                            // An aligned opening is kept only when its category id is in the
                            // eligible list.
                            if (isAligned && !eligibleIds.Contains(element.Category.Id.GetIntegerId())) continue;
                        }
                    }
                    SettingsBase source = GetElementSettings(settings, element);
                    if (source == null) continue;
                    if (!isAligned)
                    {
                        PathExtensions.AddToListDictionary(primary, source, element);
                    }
                    else
                    {
                        ElementKey2 key = element.ToIdPair(settings);
                        if (settings.ScheduleByElement.TryGetValue(key, out var kind))
                        {
                            if (kind != default(SharedKindC))
                            {
                                // An aligned element with a schedule kind other than the default
                                // is kept when it is a listed family or falls inside the profile's
                                // box.
                                if (settings.Families.Contains(key) || boxFilter.PassesFilter(element)) PathExtensions.AddToListDictionary(secondary, source, element);
                            }
                        }
                    }
                }
            }
            return new PairHolder<List<ElementGroup>, List<ElementGroup>>() { First = primary.ToGroupList(), Second = secondary.ToGroupList() };
        }
        public static ChangeSets GroupSpaces(this IExportSettings settings, List<ElementKey2> keys, ExportOptions options)
        {
            ProgressTracker progress = RevitApplication.Current.Progress;
            // The progress count of 5 matches the five Update calls below, so the steps must stay
            // in step with it.
            progress.Start(StringTable.ProgressTitle(), 5, StringTable.ProgressMessage());
            TagLists tagLists = settings.Options;
            List<BuiltInCategory> categories = settings.IncludedCategories;
            List<ElementGroup> tagSources = settings.GatherTagSources(tagLists, keys, options);
            progress.Update(null);
            List<ElementGroup> groups = settings.CollectGroups(tagLists, keys, categories, options);
            progress.Update(null);
            var linked = settings.CollectLinkedElements(tagLists, keys, options);
            progress.Update(null);
            var primary = linked.First;
            var panels = linked.Second;
            // Only the aligned panel elements are regrouped, and the primary elements are passed
            // through as notes.
            panels = GroupElementsInPanels(panels, settings);
            progress.Update(null);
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
