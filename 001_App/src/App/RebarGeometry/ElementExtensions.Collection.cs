/*
 * Gathers Revit elements for tag export from the host document and the linked documents that
 * GetLinkedDocumentsInView returns, in three ways: by explicit category, by alternate categories
 * bounded by the view region, and by schedulable model categories left after exclusions. Each
 * collector narrows per document with a category filter, then drops elements outside the per-path
 * allowed ids (linked and not compressed), elements already in the existing list, and, for the
 * host, elements with no box in the active view. AddDependentElements folds in members of existing
 * and extra elements. Each collector removes repeats by document path and ElementId before
 * returning.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {




        /// <summary>
        /// Checks source against six settings subtypes in order and returns the Payload of the
        /// first match; any other type, or a null source, yields null.
        /// </summary>
        public static global::Configuration2.OptionsBase GetSourceKey(this App.Settings.SettingsBase source) { if (source is App.Settings.ElementOptions elementOptions) return elementOptions.Payload; if (source is App.Settings.ScaledSettings scaledSettings) return scaledSettings.Payload; if (source is App.Settings.TypedSettings typedSettings) return typedSettings.Payload; if (source is App.Settings.NamedOptions namedOptions) return namedOptions.Payload; if (source is App.Settings.GeometrySettings geometrySettings) return geometrySettings.Payload; if (source is App.Settings.DefaultSettings defaultSettings) return defaultSettings.Payload; return null; }

        public static List<Element> CollectCategoryElements(this Document document, List<BuiltInCategory> categories, ElementTagExport.IExportSettings settings, Dictionary<string, List<ElementId>> allowedIdsByPath, App.Settings.ExportOptions options, List<Element> existing, List<Element> extra)
        {
            // With no categories the method returns an empty list before filtering, so filter
            // below is never left null.
            var result = new List<Element>(); if (categories.Count == 0) return result;
            var categoryFilters = ((categories.Select(category => new ElementCategoryFilter(category)).Cast<ElementFilter>()))
                .ToList();
            // A single category filter is used as is; two or more are combined so an element
            // passes if it is in any category.
            ElementFilter filter = null; if (categoryFilters.Count == 1) filter = categoryFilters[0]; else if (categoryFilters.Count > 1) filter = new LogicalOrFilter(categoryFilters);
            // In-place families are skipped only when the options are editable; the active view id
            // is read from the active graphical view of a UIDocument built over the document.
            var documents = GetLinkedDocumentsInView(document, settings); var skipInPlace = options.IsEditable; var activeViewId = RevitExtensions.ElementExtensions.GetIntegerId(((Element)new UIDocument(document).ActiveGraphicalView).Id);
            foreach (var linkedDocument in documents)
            {
                // A document with no valid entry in LinksByName is looked up under -1 in
                // ElementIdsByLink.
                var linkId = -1L; RevitLinkInstance link; if (settings.LinksByName.TryGetValue(linkedDocument.PathName, out link)) if (link != null && ((Element)link).IsValidObject) linkId = RevitExtensions.ElementExtensions.GetIntegerId(((Element)link).Id);
                // Documents with no id list in the profile are skipped entirely; an empty id list
                // means the whole document is collected.
                List<long> ids; if (!settings.Profile.ElementIdsByLink.TryGetValue(linkId, out ids)) continue; var elementIds = ids.Select(id => RevitExtensions.ElementConverters.ToElementId(id)).ToList();
                var collector = elementIds.Any() ? new FilteredElementCollector(linkedDocument, elementIds) : new FilteredElementCollector(linkedDocument);
                var existingIds = existing.Where(element => element.Document.PathName == linkedDocument.PathName).Select(element => element.Id).ToList();
                // allowedIds stays null for the host or when compressed, and then no id
                // restriction applies.
                List<ElementId> allowedIds = null; if (linkedDocument.IsLinked && !options.IsCompressed) allowedIdsByPath.TryGetValue(linkedDocument.PathName, out allowedIds);
                foreach (var element in collector.WherePasses(filter))
                {
                    if (allowedIds != null && !allowedIds.Contains(element.Id)) continue; if (existingIds.Contains(element.Id)) continue; if (skipInPlace && element is FamilyInstance instance && IsInPlaceFamily(instance)) continue;
                    // Elements of category -2000278 are dropped when their id plus one equals the
                    // active view id, e.g. element 500 is skipped while view 501 is active.
                    if (RevitExtensions.ElementExtensions.GetIntegerId(element.Category.Id) == -2000278) { var viewId = RevitExtensions.ElementExtensions.GetIntegerId(element.Id) + 1; if (viewId == activeViewId) continue; }
                    result.Add(element);
                }
            }
            // Members of existing and extra elements are appended here; they may already be in
            // result, which the grouping below handles.
            AddDependentElements(result, existing, extra, settings);
            // Dependent members from several sources can repeat. Only the first element per
            // document and ElementId is kept, in insertion order.
            return result.GroupBy(element => new { element.Document.PathName, element.Id }).Select(group => group.First()).ToList();
        }
        /// <summary>
        /// For each existing or extra element, resolves its member ids in that element's own
        /// document and appends the members whose ElementKey2 is not among the keys of existing and
        /// extra elements. Members are not checked against result itself.
        /// </summary>
        public static void AddDependentElements(this List<Element> result, List<Element> existing, List<Element> extra, ElementTagExport.IExportSettings settings)
        {
            // Keys are built once so each member is tested against the same set; the test relies
            // on ElementKey2 equality.
            var elements = existing.Concat(extra).ToArray(); var keys = elements.Select(element => new ElementTagExport.ElementKey2(element, settings)).ToList();
            foreach (var element in elements)
            {
                var memberIds = GetMemberIds(element); if (!memberIds.Any()) continue; var members = memberIds.Select(id => element.Document.GetElement(id)).ToArray(); members = members.Where(member => !keys.Contains(new ElementTagExport.ElementKey2(member, settings))).ToArray(); result.AddRange(members);
            }
        }
        public static List<Element> CollectBoundedElements(this Document document, List<Element> existing, ElementTagExport.IExportSettings settings, Dictionary<string, List<ElementId>> allowedIdsByPath, App.Settings.ExportOptions options)
        {
            var result = new List<Element>();
            // Enabled section details give category ids, cast to BuiltInCategory.
            var sectionCategories = options.Sections.Where(section => section.Detail.IsEnabled).Select(section => (BuiltInCategory)(int)section.Detail.CategoryId).ToArray();
            var filterCategories = options.Filters.Select(entry => entry.Category).ToArray();
            // Only alternate categories named by an enabled section or a filter entry are
            // collected.
            var categories = GetAlternateCategories(settings).Where(category => sectionCategories.Contains(category) || filterCategories.Contains(category)).ToList();
            if (!categories.Any()) return new List<Element>();
            var categoryFilters = categories.Select(category => (ElementFilter)new ElementCategoryFilter(category)).ToList();
            // categories is non-empty here, so filter is always set.
            ElementFilter filter = null; if (categoryFilters.Count == 1) filter = categoryFilters[0]; else filter = new LogicalOrFilter(categoryFilters);
            var view = settings.Document.GetElement(RevitExtensions.ElementConverters.ToElementId(settings.Profile.ActiveViewId)) as View;
            foreach (var linkedDocument in GetLinkedDocumentsInView(document, settings))
            {
                // A document without a collector is skipped; the collector's filter calls narrow
                // it in place.
                var collector = GetFilteredCollector(linkedDocument, null, settings); if (collector == null) continue; collector.WhereElementIsNotElementType().WherePasses(filter);
                var existingIds = existing.Where(element => element.Document.PathName == linkedDocument.PathName).Select(element => element.Id).ToList();
                // Excluding is only called with ids present, since Revit rejects an empty set. A
                // document missing from allowedIdsByPath gets an empty list, so when linked and
                // not compressed none of its elements pass.
                if (existingIds.Any()) collector.Excluding(existingIds); if (!allowedIdsByPath.TryGetValue(linkedDocument.PathName, out var allowedIds)) allowedIds = new List<ElementId>();
                foreach (var element in collector)
                {
                    // Host elements need a bounding box in the profile's active view; linked ones
                    // skip this test.
                    if (linkedDocument.IsLinked && !options.IsCompressed && !allowedIds.Contains(element.Id)) continue; if (!linkedDocument.IsLinked && element.get_BoundingBox(settings.Profile.ActiveView) == null) continue;
                    // A wire is kept only if one corner of the quad built from its box in the view
                    // lies in the profile region; a wire with no box there is dropped.
                    if (element is Wire) { var box = element.get_BoundingBox(view); if (box == null) continue; var corners = BuildFaceQuad(RevitExtensions.ElementConverters.XyzToPointData(box.Min), RevitExtensions.ElementConverters.XyzToPointData(box.Max), settings.Profile); if (corners.Any(corner => settings.Profile.IsInRegion(corner))) result.Add(element); } else { result.Add(element); }
                }
            }
            return result.GroupBy(element => new { element.Document.PathName, element.Id }).Select(group => group.First()).ToList();
        }
        public static List<Element> CollectSchedulableElements(this Document document, List<Element> existing, List<BuiltInCategory> categories, ElementTagExport.IExportSettings settings, Dictionary<string, List<ElementId>> allowedIdsByPath, App.Settings.ExportOptions options)
        {
            var modelCategories = GetAlternateCategories(settings);
            var annotationCategories = GetPrimaryCategories(settings);
            // Section categories outside the model and annotation lists; they are later removed
            // from the exclusions so they stay collectable.
            var sectionCategories = options.Sections.Where(section => section.Detail.IsEnabled).Select(section => (BuiltInCategory)section.Detail.CategoryCode).Where(category => !modelCategories.Contains(category) && !annotationCategories.Contains(category)).ToList();
            // Collects every document category that allows bound parameters.
            var boundCategories = new List<BuiltInCategory>(); foreach (Category category in settings.Document.Settings.Categories) if (category.AllowsBoundParameters) boundCategories.Add((BuiltInCategory)(int)RevitExtensions.ElementExtensions.GetIntegerId(category.Id)); var filterCategories = options.Filters.Select(entry => entry.Category).ToList();
            // Bound categories that no filter entry names are excluded from collection.
            var unfilteredCategories = boundCategories.Except(filterCategories).ToList();
            // Each excluded category becomes an inverted category filter and they are ANDed, so an
            // element passes only if its category is in none. With exclusions {A, B}, an A element
            // fails; with none, filter stays null and no category test applies.
            var excludedCategories = modelCategories.Concat(annotationCategories).Concat(categories).Concat(unfilteredCategories).Except(sectionCategories).ToList(); var categoryFilters = excludedCategories.Select(category => ((ElementFilter)new ElementCategoryFilter(category, true))).ToList(); ElementFilter filter = null; if (categoryFilters.Count == 1) filter = categoryFilters[0]; else if (categoryFilters.Count > 1) filter = new LogicalAndFilter(categoryFilters);
            var skipInPlace = options.IsEditable;
            var result = new List<Element>();
            foreach (var linkedDocument in GetLinkedDocumentsInView(document, settings))
            {
                // Applies the WherePasses overload for this document, then the exclusion filter
                // only when one exists.
                var collector = GetFilteredCollector(linkedDocument, null, settings); if (collector == null) continue; WherePasses(collector.WhereElementIsNotElementType(), linkedDocument); if (filter != null) collector.WherePasses(filter);
                List<ElementId> allowedIds = null; if (linkedDocument.IsLinked && !options.IsCompressed) allowedIdsByPath.TryGetValue(linkedDocument.PathName, out allowedIds);
                var found = new List<Element>(); var elements = collector.ToElements();
                foreach (var element in elements)
                {
                    // Same allowed-id and in-place rules as category collection.
                    if (allowedIds != null && !allowedIds.Contains(element.Id)) continue; var instance = element as FamilyInstance; if (skipInPlace && instance != null && IsInPlaceFamily(instance)) continue;
                    // Only elements whose category is visible, takes subcategories and bound
                    // parameters, and is a model category count; a null category drops the
                    // element.
                    var category = element.Category; if (category != null && category.IsVisibleInUI && category.CanAddSubcategory && category.AllowsBoundParameters && category.CategoryType == CategoryType.Model)
                    {
                        if (instance != null)
                        {
                            // A family instance is replaced by its nested component ids resolved
                            // in this document; the instance itself is not added.
                            var nestedIds = GetNestedComponentIds(instance);
                            found.AddRange(nestedIds.Select(id => linkedDocument.GetElement(id)));
                            continue;
                        }
                        if (element is Autodesk.Revit.DB.Architecture.Railing railing)
                        {
                            // A railing contributes its hand rails instead of itself.
                            var handRailIds = railing.GetHandRails();
                            found.AddRange(handRailIds.Select(id => linkedDocument.GetElement(id)));
                            continue;
                        }
                        found.Add(element);
                    }
                }
                // Existing elements are added for every document, so they repeat until the
                // grouping below.
                found.AddRange(existing);
                // In the host document every found element, existing ones included, must have a
                // box in the active view.
                if (!linkedDocument.IsLinked) found = found.Where(element => element.get_BoundingBox(settings.Profile.ActiveView) != null).ToList();
                result.AddRange(found);
            }
            // Keeps the first element per document path and ElementId, in insertion order.
            return result.GroupBy(element => new { element.Document.PathName, element.Id }).Select(group => group.First()).ToList();
        }
    }
}
