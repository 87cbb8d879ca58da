// Members of ElementExtensions.5.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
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

        public static List<ElementGroup> CollectGroups(this IExportSettings exportSettings, TagLists tagLists, List<ElementKey2> keys, List<Autodesk.Revit.DB.BuiltInCategory> additionalCategories, App.Settings.ExportOptions options)
        {
            var scope = new
            {
                Context = exportSettings,
                Included = GetPrimaryCategories(exportSettings),
                Excluded = GetAlternateCategories(exportSettings),
            };

            // Categories of sections with a "Height" segment are removed from the query, unless
            // they are in the alternate set. Alternate categories remain even when they have
            // height sections.
            var heightCategories = options.Sections.Where(section => section.Rendering.Segments.Any(reading => reading.Name == "Height")).Select(section => section.Source.Category).Where(category => !scope.Excluded.Contains(category)).ToList();
            var filterCategories = options.Filters.Select(filterOption => filterOption.Category).ToList();
            var categories = scope.Excluded.Concat(scope.Included).Concat(additionalCategories).Concat(filterCategories).Except(heightCategories).ToList();

            // A fixed built-in category is always added to the query, whatever the options say.
            categories.Add((Autodesk.Revit.DB.BuiltInCategory)(-2001352));

            Autodesk.Revit.DB.ElementFilter filter = null;
            // The category filters are combined with LogicalAndFilter, so an element must pass
            // every category filter at once.
            var filters = categories.Select(category => new Autodesk.Revit.DB.ElementCategoryFilter(category)).Cast<Autodesk.Revit.DB.ElementFilter>().ToList();
            if (filters.Any())
                filter = new Autodesk.Revit.DB.LogicalAndFilter(filters);

            var groups = new List<ElementGroup>();
            foreach (var document in GetLinkedDocumentsInView(scope.Context.Document, scope.Context))
            {
                var documentScope = new
                {
                    Holder = scope,
                    Document = document
                };

                // Linked documents are skipped whenever options.IsVisible is false. The host
                // document is always queried.
                if (documentScope.Document.IsLinked)  // links
                {
                    if (!options.IsVisible)
                        continue;
                }

                // Only keys without a link instance are passed on, so ids from linked elements
                // never narrow the query. When keys is null, elementIds is null as well.
                var elementIds = keys?.Where(key => key.Id.LinkInstanceId == Autodesk.Revit.DB.ElementId.InvalidElementId).Select(key => key.Id).ToList();
                groups.AddRange(documentScope.Document.CollectFromDocument(elementIds, filter, tagLists, documentScope.Holder.Context, options));
            }

            return groups;
        }
        /// <summary>
        /// Elements for which no settings are found are skipped. The rest are grouped by their
        /// settings object, one group per distinct settings.
        /// </summary>
        public static List<ElementGroup> CollectFromDocument(this Autodesk.Revit.DB.Document document, List<Autodesk.Revit.DB.ElementId> elementIds, Autodesk.Revit.DB.ElementFilter filter, TagLists tagLists, IExportSettings exportSettings, App.Settings.ExportOptions options)
        {
            var grouped = new Dictionary<App.Settings.SettingsBase, List<Autodesk.Revit.DB.Element>>();
            foreach (var element in QueryElements(document, elementIds, filter, tagLists, exportSettings, options))
            {
                var settings = GetSettingsForElement(exportSettings, element);
                if (settings == null)
                    continue;

                grouped.AddToListDictionary(settings, element);
            }
            return grouped.ToGroupList();
        }
}
}
