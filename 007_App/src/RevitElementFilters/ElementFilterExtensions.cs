/*
 * Turns filter specification objects into Revit ElementFilter instances, and turns a row source
 * into a DataTable. ToElementFilter casts the spec to dynamic, so its runtime type picks the
 * matching CreateFilter overload; the private FilterSpec overload takes any spec type that has no
 * overload of its own. The public overloads return null for a missing spec or list, and
 * RevitLinkExtensions.EmptyFilter when nothing can match, which keeps "no filter" and "match
 * nothing" as separate results. The selection filter uses ExpandGroupMembers to add group and
 * assembly members recursively.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using App.Resources;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitElementFactory;

namespace RevitElementFilters
{
    public static  class ElementFilterExtensions
    {
        /// <summary>
        /// Builds one column per readable property of the item type and one row per item, and
        /// returns the table with the source's Name; a null source is logged and gives null.
        /// </summary>
        public static TableExportResult ToDataTable(this RowSource<RowItem> source)
        {
            if (source == null)
            {
                Logger.Warn(StringTable.CachedString2464());
                return null;
            }
            var table = new DataTable();
            // The item type comes from the first generic argument of the Items collection's
            // runtime type, so Items must be a generic collection whose first type argument is the
            // row type.
            var itemType = source.Items.GetType().GetGenericArguments()[0];
            // Properties with index parameters are excluded because GetValue(item) below passes no
            // index arguments.
            var properties = itemType.GetProperties().Where(property => property.CanRead && property.GetMethod.GetParameters().Length == 0).ToList();
            foreach (var property in properties)
            {
                var column = new DataColumn();
                // Only double, decimal, int, uint and DateTime keep their own column type; every
                // other property type, including nullable and enum types, gets a string column.
                if (property.PropertyType == typeof(double) ||
                    property.PropertyType == typeof(decimal) ||
                    property.PropertyType == typeof(int) ||
                    property.PropertyType == typeof(uint) ||
                    property.PropertyType == typeof(DateTime))
                {
                    column.DataType = property.PropertyType;
                }
                else
                {
                    column.DataType = typeof(string);
                }
                column.ColumnName = property.Name;
                table.Columns.Add(column);
            }
            foreach (var item in source.Items)
            {
                var row = table.NewRow();
                foreach (var property in properties)
                {
                    var value = property.GetValue(item);
                    // A null property value is replaced with a fixed StringTable entry instead of
                    // being stored as null.
                    if (value == null)
                    {
                        value = StringTable.TextEntry10();
                    }
                    row[property.Name] = value;
                }
                table.Rows.Add(row);
            }
            return new TableExportResult
            {
                Name = source.Name,
                Table = table
            };
        }
        public static ElementFilter ToElementFilter(this FilterSpec spec, Document document)
        {
            if (spec == null)
            {
                Logger.Warn(StringTable.CachedString2465());
                return null;
            }
            // With dynamic dispatch, a CategoryIdsFilterSpec reaches the CategoryIdsFilterSpec
            // overload, while a spec type with no overload falls back to the private FilterSpec
            // version, which logs its type name and returns null.
            return CreateFilter((dynamic)spec, document);
        }
        public static ElementFilter CreateFilter(this CategoryIdsFilterSpec spec, Document document)
        {
            if (spec?.CategoryIds == null || (object)document == null)
            {
                return null;
            }
            // Ids that are not categories of this document are dropped; for example, spec ids {5,
            // 7} where only 5 is a category give one ElementCategoryFilter for 5.
            var categoryIds = new HashSet<int>(document.Settings.Categories.Cast<Category>().Select(category => category.Id.IntegerValue));
            // The filters are combined with OR, so an element matches if it is in any of the kept
            // categories.
            var filters = spec.CategoryIds.Where(categoryIds.Contains).Select(id => new ElementCategoryFilter(new ElementId(id)) as ElementFilter)
                .ToList();
            if (filters.Count == 0)
            {
                return RevitLinkExtensions.EmptyFilter();
            }
            return new LogicalOrFilter(filters);
        }
        public static ElementFilter CreateFilter(this CategoryNamesFilterSpec spec, Document document)
        {
            if (spec?.CategoryNames == null || (object)document == null)
            {
                return null;
            }
            // ToDictionary needs distinct names, and a repeated category name throws
            // ArgumentException; categories with empty names are skipped before this step.
            var categoryIdsByName = document.Settings.Categories.Cast<Category>().Where(category => !string.IsNullOrEmpty(category.Name)).ToDictionary(category => category.Name, category => category.Id.IntegerValue);
            var filters = spec.CategoryNames.Where(categoryIdsByName.ContainsKey).Select(name => new ElementCategoryFilter(new ElementId(categoryIdsByName[name])) as ElementFilter)
                .ToList();
            if (filters.Count == 0)
            {
                return RevitLinkExtensions.EmptyFilter();
            }
            return new LogicalOrFilter(filters);
        }
        public static ElementFilter CreateFilter(this ExclusionIdsFilterSpec spec, Document document)
        {
            // An empty exclusion list gives null rather than the empty filter, because excluding
            // nothing is the same as applying no filter.
            if (spec?.ExcludedIds == null || spec.ExcludedIds.Count == 0)
            {
                return null;
            }
            // ExclusionFilter matches every element whose id is not in the list.
            return new ExclusionFilter(spec.ExcludedIds.Select(id => new ElementId(id)).ToList());
        }
        public static ElementFilter CreateFilter(this ElementIdSetFilterSpec spec, Document document)
        {
            if (spec?.ElementIds == null)
            {
                return null;
            }
            // An explicit empty id set means no element should match, unlike a null set, which
            // gives no filter.
            if (spec.ElementIds.Count == 0)
            {
                return RevitLinkExtensions.EmptyFilter();
            }
            return new ElementIdSetFilter(spec.ElementIds.Select(id => new ElementId(id)).ToList());
        }
        public static ElementFilter CreateFilter(this ElementTypeFilterSpec spec, Document document)
        {
            if (spec == null)
            {
                return null;
            }
            // With both flags off nothing can match, so the empty filter is returned.
            if (!spec.IncludeTypes && !spec.IncludeInstances)
            {
                return RevitLinkExtensions.EmptyFilter();
            }
            var filters = new List<ElementFilter>();
            if (spec.IncludeTypes)
            {
                // An ElementIsElementTypeFilter with inverted false matches element types, and
                // with true it matches non-type elements; OR-ing both gives all elements.
                filters.Add(new ElementIsElementTypeFilter(false));
            }
            if (spec.IncludeInstances)
            {
                filters.Add(new ElementIsElementTypeFilter(true));
            }
            return new LogicalOrFilter(filters);
        }
        public static ElementFilter CreateFilter(this SelectionFilterSpec spec, Document document)
        {
            if (spec == null || (object)document == null)
            {
                return null;
            }
            try
            {
                // The selection is read from a UIDocument wrapping this document, and any
                // exception from this block is logged and turned into null.
                var uIDocument = new UIDocument(document);
                var selectedIds = uIDocument?.Selection?.GetElementIds() as ICollection<ElementId>;
                if (selectedIds != null && selectedIds.Count != 0)
                {
                    // With expansion on, the selection is replaced by the list from
                    // ExpandGroupMembers, so members of selected groups and assemblies match as
                    // well.
                    if (spec.ExpandGroupsAndAssemblies)
                    {
                        selectedIds = document.ExpandGroupMembers(selectedIds);
                    }
                    return new ElementIdSetFilter(selectedIds);
                }
                // An empty selection gives the empty filter, so nothing matches.
                return RevitLinkExtensions.EmptyFilter();
            }
            catch
            {
                Logger.Error(StringTable.CachedString2466());
                return null;
            }
        }
        public static ElementFilter CreateFilter(this ClassFilterSpec spec, Document document)
        {
            if (spec?.Classes == null)
            {
                return null;
            }
            if (spec.Classes.Count == 0)
            {
                return RevitLinkExtensions.EmptyFilter();
            }
            // Element is removed from the class list because it is the base class of all elements;
            // a list holding only Element gives null (no filter), not the empty filter.
            var classes = spec?.Classes.Where(type => type != typeof(Element)).ToList();
            if (classes.Count == 0)
            {
                return null;
            }
            // Each class is mapped through GetFilterableType before an ElementClassFilter is built
            // for it.
            classes = classes.Select(DocumentGeometryExtensions.GetFilterableType).ToList();
            return new LogicalOrFilter(classes.Select(type => new ElementClassFilter(type) as ElementFilter).ToList());
        }
        public static ElementFilter CreateFilter(this WorksetNamesFilterSpec spec, Document document)
        {
            if (spec?.WorksetNames == null || (object)document == null)
            {
                return null;
            }
            // A document without worksharing has no user worksets to match, so the empty filter is
            // returned.
            if (!document.IsWorkshared)
            {
                return RevitLinkExtensions.EmptyFilter();
            }
            var allUserWorksets = new FilteredWorksetCollector(document).OfKind(WorksetKind.UserWorkset).ToList();
            // Workset names are resolved only among user worksets; a repeated name throws in
            // ToDictionary, and unknown names are skipped.
            var worksetIdsByName = allUserWorksets.Where(workset => !string.IsNullOrEmpty(workset.Name)).ToDictionary(workset => workset.Name, workset => workset.Id.IntegerValue);
            var filters = spec.WorksetNames.Where(worksetIdsByName.ContainsKey).Select(name => new ElementWorksetFilter(new WorksetId(worksetIdsByName[name])) as ElementFilter).ToList();
            if (filters.Count == 0)
            {
                return RevitLinkExtensions.EmptyFilter();
            }
            return new LogicalOrFilter(filters);
        }
        public static ElementFilter CreateFilter(this WorksetIdsFilterSpec spec, Document document)
        {
            if (spec?.WorksetIds == null || (object)document == null)
            {
                return null;
            }
            if (!document.IsWorkshared)
            {
                return RevitLinkExtensions.EmptyFilter();
            }
            var allUserWorksets = new FilteredWorksetCollector(document).OfKind(WorksetKind.UserWorkset).ToList();
            // Requested ids that do not belong to a user workset of this document are dropped
            // before the filters are built.
            var worksetIds = new HashSet<int>(allUserWorksets.Select(workset => workset.Id.IntegerValue));
            var filters = spec.WorksetIds.Where(worksetIds.Contains)
                .Select(id => new ElementWorksetFilter(new WorksetId(id)) as ElementFilter).ToList();
            if (filters.Count == 0)
            {
                return RevitLinkExtensions.EmptyFilter();
            }
            return new LogicalOrFilter(filters);
        }
        public static ElementFilter CreateFilter(this VisibleInViewFilterSpec spec, Document document)
        {
            if (spec?.ViewIds == null)
            {
                return null;
            }
            var viewDocument = document;
            // Linked documents give null, so the view filter is applied only to a host document.
            if (viewDocument == null || viewDocument.IsLinked)
            {
                return null;
            }
            if (spec.ViewIds.Count == 0)
            {
                return RevitLinkExtensions.EmptyFilter();
            }
            // An element matches if it is visible in any of the listed views.
            return new LogicalOrFilter(spec.ViewIds.Select(id => new VisibleInViewFilter(viewDocument, new ElementId(id)) as ElementFilter).ToList());
        }
        /// <summary>
        /// This is the fallback for the dynamic call in ToElementFilter; it is private, so callers
        /// reach it only through that method.
        /// </summary>
        private static ElementFilter CreateFilter(this FilterSpec spec, Document document)
        {
            Logger.Warn(StringTable.CachedString2467() + spec.GetType().Name + StringTable.CachedString2468());
            return null;
        }
        private static List<ElementId> ExpandGroupMembers(this Document document, IEnumerable<ElementId> elementIds)
        {
            // The result starts with every input id, so groups and assemblies stay in the list
            // next to their members.
            var result = elementIds.ToList();
            // GetElement returns null for an id it cannot resolve; the type checks below fail for
            // null, so such ids are kept but not expanded.
            foreach (var element in elementIds.Select(document.GetElement))
            {
                if (element is Group group)
                {
                    // The recursion also expands nested groups: selecting group G with members {A,
                    // B}, where B is a group holding C, gives [G, A, B, C].
                    result.AddRange(document.ExpandGroupMembers(group.GetMemberIds()));
                    continue;
                }
                if (element is AssemblyInstance assembly)
                {
                    result.AddRange(document.ExpandGroupMembers(assembly.GetMemberIds()));
                    continue;
                }
            }
            return result;
        }
    }
}
