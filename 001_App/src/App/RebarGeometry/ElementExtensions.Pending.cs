// Members of ElementExtensions.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Diagram.Model;
using ElementTagExport;
using Geometry;
using Geometry5;
using Resources;
using RevitExtensions;
using Routing;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {

        public static List<Element> FilterElementsByLinkScope(this List<Element> elements, BundleContext bundle, List<Element> sameDocumentElements, List<ElementKey2> keys, App.Settings.SettingsBase settingsBase, Dictionary<ElementKey2, Block2> blocks)
        {
            var holder = new ContextHolder2();
            holder.Settings = bundle;
            var geometrySettings = settingsBase as App.Settings.GeometrySettings;
            var result = new List<Element>();
            List<Element> candidates = FilterElementsByEntry(elements, holder.Settings, geometrySettings, blocks);
            var byDocument = candidates.GroupBy(element => element.Document.PathName).ToList();

            foreach (var documentGroup in byDocument)
            {
                var matcher = new DocumentElementMatcher();
                matcher.Holder = holder;
                matcher.Document = documentGroup.First().Document;
                var ids = new List<ElementId>();
                // Split by kind: non-curve elements pass straight into ids, while MEP curves are
                // re-collected group by group through CollectMepCurveIds.
                var byKind = documentGroup.GroupBy(element => element is MEPCurve).ToList();
                var mepCurves = byKind.Where(group => group.Key).SelectMany(group => group.Cast<MEPCurve>()).ToList();
                var others = byKind.Where(group => !group.Key).SelectMany(group => group).ToList();
                ids.AddRange(others.Select(element => element.Id));

                List<List<ElementId>> curveGroups;
                matcher.Holder.Settings.CurveGroupsByPath.TryGetValue(matcher.Document.PathName, out curveGroups);
                // A document with no curve groups is skipped entirely. Its non-curve elements,
                // already gathered into ids, are dropped from this pass and can only come back
                // through the candidate loop below.
                if (curveGroups == null) continue;

                var mepCurveIds = mepCurves.Select(curve => curve.Id).ToList();
                var sameDocumentIds = sameDocumentElements.Where(matcher.IsInSameDocument).Select(element => element.Id).ToList();
                var keyIds = keys != null
                    ? keys.Where(matcher.MatchesDocumentKey).Select(key => key.Id).ToList()
                    : null;
                foreach (List<ElementId> curveGroup in curveGroups)
                {
                    ids.AddRange(CollectMepCurveIds(curveGroup, matcher.Document, mepCurveIds, keyIds, sameDocumentIds, matcher.Holder.Settings, geometrySettings));
                }
                result.AddRange(ids.Distinct().Select(matcher.GetDocumentElement));
            }

            foreach (Element candidate in candidates)
            {
                long id = candidate.Id.GetIntegerId();
                // Candidates are checked against the values of the view's element link map by
                // integer id. Elements not referenced there are skipped entirely.
                if (!GeometryExtensions.ContainsInAnyValue(holder.Settings.ViewContext.ElementLinks, id)) continue;

                var category = (BuiltInCategory)candidate.Category.Id.GetIntegerId();
                if (CategoryPresets.OpeningCategories.Contains(category))
                {
                    var locationCurve = candidate.Location as LocationCurve;
                    // Opening-category elements with a location curve are dropped when
                    // IsCurveExcluded reports true for the view context with a value of 15.
                    if (locationCurve != null && IsCurveExcluded(locationCurve.Curve, (Diagram.Model.Table)holder.Settings.ViewContext, 15d))
                    {
                        continue;
                    }
                }

                var mepCurve = candidate as MEPCurve;
                if (mepCurve != null)
                {
                    MEPSystem system = mepCurve.MEPSystem;
                    // Curves with no system, or whose system has no bounding box in the active
                    // view, are kept here. Curves whose system is visible are not added by this
                    // pass.
                    if (system == null || system.get_BoundingBox(holder.Settings.ViewContext.ActiveView) == null) result.Add(candidate);
                }
                else result.Add(candidate);
            }

            // Elements can be added twice, once by the per-document curve-group pass and again by
            // the candidate pass. Dedupe by ElementId and keep the first, so the curve-group
            // result wins. Ids are only unique within one document, so two linked files that share
            // an id collapse to one element.
            return result.GroupBy(element => element.Id).Select(group => group.First()).ToList();
        }

        public static ModelGroups BuildCache(this ChangeSets changes, Document document, App.Settings.ExportOptions options, double scale, IExportSettings settings)
        {
            var mapper = new ElementMapper();
            mapper.Context = settings;

            var categories = mapper.Context.IncludedCategories;
            // Host groups contribute their PendingElements, linked groups their Elements, and the
            // change-set errors their Elements. All three are merged into allElements below.
            var groups = CollectGroups(mapper.Context, new TagLists(), null, categories, options);
            var linkedGroups = CollectLinkedElements(mapper.Context, new TagLists(), null, options).Groups;

            var groupElements =
                groups.SelectMany(group => group.PendingElements).ToList();
            var linkedElements =
                linkedGroups.SelectMany(group => group.Elements).ToList();
            var errorElements =
                changes.Errors.SelectMany(group => group.Elements).ToList();
            var allElements = groupElements.Concat(linkedElements).Concat(errorElements).ToList();

            // Ids are grouped by document path, so the host and each linked file get their own id
            // lists. An element found in several sources is listed once per occurrence.
            var idsByPath = allElements.GroupBy
                (element => element.Document.PathName).ToDictionary
                (group => group.Key, group => group.Select(element => element.Id).ToList());
            var errorIdsByPath = errorElements.GroupBy
                (element => element.Document.PathName).ToDictionary
                (group => group.Key, group => group.Select(element => element.Id).ToList());

            List<Element> schedulable = CollectSchedulableElements(document, errorElements, categories, mapper.Context, idsByPath, options).ToList();
            var bounded = CollectBoundedElements(document, errorElements, mapper.Context, idsByPath, options);
            List<Element> categoryElements = CollectCategoryElements
                                     (document, categories, mapper.Context, idsByPath, options, schedulable, bounded);
            ElementTagExport.ExportOptions[] filters = options.Filters.ToArray();
            List<long> enabledIds = filters.Where(filter => filter.IsEnabled)
                .Select(filter => filter.CategoryId).ToList();

            List<long> hiddenIds = filters.Where(filter => !filter.IsEnabled)
                .Select(filter => filter.CategoryId).ToList();

            long[] excluded =
                mapper.Context.ExcludedCategories.Select(category => (long)category)
                                      .ToArray();
            // Excluded categories and enabled tag ids are appended to both lists, so they count as
            // enabled and as hidden at the same time.
            enabledIds.AddRange(excluded);
            hiddenIds.AddRange(excluded);

            HashSet<long> lampIds = changes.GetEnabledElementIds();

            enabledIds.AddRange(lampIds);
            hiddenIds.AddRange(lampIds);
            // This runs after the excluded and tag ids are added, so a pairing source that comes
            // from those additions also gets its partner.
            AddPairedCategoryId(enabledIds);
            AddPairedCategoryId(hiddenIds);

            // This category id is added to both lists only when it is in the included categories.
            var extraCategory = (BuiltInCategory)(-2000278);
            if (
                categories.Contains(extraCategory))
            {
                enabledIds.Add((long)extraCategory);
                hiddenIds.Add((long)extraCategory);
            }

            var cache = new ExportCache
            {
                Settings = mapper.Context
                , ErrorIdsByPath = errorIdsByPath
                , HiddenCategoryIds = hiddenIds
                , EnabledCategoryIds = enabledIds
                , Categories = categories
                , Scale = scale
            };

            var keys = allElements.Select(mapper.MapElementWithContext).ToList();

            return
                cache.BuildCache(schedulable, bounded, categoryElements, keys, mapper.Context);
        }
        public static List<Element> FilterElements(this List<Element> elements, IExportSettings settings, List<Element> sameDocumentElements, List<ElementKey2> keys, App.Settings.SettingsBase settingsBase, Dictionary<ElementKey2, Block2> blocks)
        {
            var bundle = settings as BundleContext;
            if (bundle != null) return FilterElementsByLinkScope(elements, bundle, sameDocumentElements, keys, settingsBase, blocks);
            return elements;
        }

}
}
