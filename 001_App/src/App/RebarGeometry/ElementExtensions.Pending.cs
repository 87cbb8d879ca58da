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

}
}
