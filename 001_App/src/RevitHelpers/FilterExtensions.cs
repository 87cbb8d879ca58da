/*
 * Extension methods that turn filter-model objects into Revit element filters for a given
 * document, plus one that turns a section of data objects into a DataTable.
 * ToElementFilterOrDefault is the entry point: it dispatches on the rule's runtime type to one of
 * the ToElementFilter overloads. Each overload looks up names or ids against the document's
 * categories, worksets, views or selection, and combines the matches with LogicalOrFilter. A null
 * return means the input was unusable. Inputs that are valid but match nothing get
 * FilterFactory.CreateEmptyFilter, which lets no real element through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Windows;
using System.Runtime.CompilerServices;
using FilterModel;
using Analytics;
using Resources;
using Rules;
using Catalog;
using RevitExtensions;
using System.Data;
using static Diagnostics.Logger;
using DataObject = Catalog.DataObject;

namespace RevitHelpers
{
    public static class FilterExtensions
    {
        public static TableHolder ToDataTable(this ISection<DataObject> e)
        {
            if (e == null)
            {
                LogWarning(StringTable.Text2484());
                return null;
            }
            var l = new DataTable();
            // The row type is read from the first generic argument of the Items collection's
            // runtime type, so Items must be a generic collection.
            var h = e.Items.GetType().GetGenericArguments()[0];
            // Only readable properties without index parameters become columns; indexers would
            // need arguments to read.
            var j = h.GetProperties().Where(r => r.CanRead && r.GetMethod.GetParameters().Length == 0).ToList();
            foreach (var u in j)
            {
                var y = new System.Data.DataColumn();
                // Numeric and DateTime properties keep their own column type; every other
                // property, enums included, becomes a string column.
                if (u.PropertyType == typeof(double) || u.PropertyType == typeof(decimal) || u.PropertyType == typeof(int) || u.PropertyType == typeof(uint) || u.PropertyType == typeof(DateTime))
                    y.DataType = u.PropertyType;
                else
                    y.DataType = typeof(string);
                y.ColumnName = u.Name;
                l.Columns.Add(y);
            }
            foreach (var item in e.Items)
            {
                var t = l.NewRow();
                foreach (var u in j)
                {
                    var v = u.GetValue(item);
                    // Null property values are replaced with a fixed text from StringTable rather
                    // than written as DBNull.
                    if (v == null) v = StringTable.Text010();
                    t[u.Name] = v;
                }
                l.Rows.Add(t);
            }
            return new TableHolder
            {
                Description = e.Heading,
                Table = l
            };
        }
        public static ElementFilter ToElementFilterOrDefault(this FilterRule2 e, Document a)
        {
            if (e == null)
            {
                LogWarning(StringTable.Text2485());
                return null;
            }
            // Casting to dynamic makes overload resolution happen at run time on e's actual type.
            // The most specific ToElementFilter overload is chosen, and the private FilterRule2
            // overload at the end catches any type without one.
            return ToElementFilter((dynamic)e, a);
        }
        public static ElementFilter ToElementFilter(this ElementIdSet e, Document aj)
        {
            if (e?.Ids == null || aj == null)
                return null;
            // Only ids that exist as categories in this document are kept; unknown ids are dropped
            // silently.
            var filters = new HashSet<long>(aj.Settings.Categories.Cast<Category>().Select(c => c.Id.GetIntegerId()));
            var validFilters = e.Ids.Where(id => filters.Contains(id));
            var elementFilters = validFilters
                .Select(id => new ElementCategoryFilter(id.ToElementId()))
                .ToList<ElementFilter>();
            // If no id matched, the result is a filter that passes nothing, not null, so callers
            // can tell "no match" from "bad input".
            if (elementFilters.Count == 0)
                return FilterFactory.CreateEmptyFilter();
            else
                return new LogicalOrFilter(elementFilters);
        }
        public static ElementFilter ToElementFilter(this ElementNameSet e, Document ak)
        {
            if (e?.Names == null || ak == null)
                return null;
            // Category names are mapped to their integer ids. Categories with empty names are
            // skipped, so they can never be matched by name.
            var filterMapping = ak.Settings.Categories
                .Cast<Category>()
                .Where(c => !string.IsNullOrEmpty(c.Name))
                .ToDictionary(c => c.Name, c => c.Id.GetIntegerId());
            var validFilters = e.Names.Where(name => filterMapping.ContainsKey(name));
            var elementFilters = validFilters
                .Select(name => new ElementCategoryFilter(filterMapping[name].ToElementId()))
                .ToList<ElementFilter>();
            if (elementFilters.Count == 0)
                return FilterFactory.CreateEmptyFilter();
            else
                return new LogicalOrFilter(elementFilters);
        }
        public static ElementFilter ToElementFilter(this ElementIdFilter e, Document al)
        {
            if (e?.ElementIds == null || e.ElementIds.Count == 0)
                return null;
            // ExclusionFilter passes every element except the listed ids, so this rule removes
            // elements instead of selecting them.
            return new ExclusionFilter(e.ElementIds.Select(id => id.ToElementId()).ToList());
        }
        public static ElementFilter ToElementFilter(this ElementIdCollection e, Document am)
        {
            if (e?.ElementIds == null)
                return null;
            // An empty list matches nothing, while a null list returns null.
            if (e.ElementIds.Count == 0)
                return FilterFactory.CreateEmptyFilter();  
            return new ElementIdSetFilter(e.ElementIds.Select(id => id.ToElementId()).ToList());
        }
        public static ElementFilter ToElementFilter(this FlagOptions e, Document an)
        {
            if (e == null)
                return null;
            if (!e.IsEnabled && !e.IsHidden)
            {
                return FilterFactory.CreateEmptyFilter(); 
            }
            var filters = new List<ElementFilter>();
            // ElementIsElementTypeFilter(true) is inverted and passes instances. With false it
            // passes element types. With both flags set, the OR passes every element.
            if (e.IsEnabled) filters.Add(new ElementIsElementTypeFilter(true));
            if (e.IsHidden) filters.Add(new ElementIsElementTypeFilter(false));
            return new LogicalOrFilter(filters);
        }
        public static ElementFilter ToElementFilter(this FlagOption e, Document ao)
        {
            if (e == null || ao == null)
                return null;
            try
            {
                // The element ids come from the current UI selection of this document, not from
                // the rule itself.
                var a = new UIDocument(ao);
                var b = a?.Selection?.GetElementIds();
                if (b == null || b.Count == 0)
                {
                    return FilterFactory.CreateEmptyFilter(); 
                }
                if (e.IsVisible)
                {
                    // With IsVisible set, selected groups and assemblies are replaced by their
                    // members as well, recursively.
                    b = ao.ExpandGroupMembers(b);
                }
                return new ElementIdSetFilter(b);
            }
            catch
            {
                LogError(StringTable.Text2486());
                return null;
            }
        }
        public static ElementFilter ToElementFilter(this TypeSet e, Document ap)
        {
            if (e?.Types == null)
                return null;
            if (e.Types.Count == 0)
            {
                return FilterFactory.CreateEmptyFilter(); 
            }
            // typeof(Element) is removed. If it was the only entry, the result is null rather than
            // an empty filter.
            var validClassNames = e?.Types.Where(type => type != typeof(Element)).ToList();
            if (validClassNames.Count == 0)
                return null;
            // Each type goes through GetMappedBaseType before an ElementClassFilter is built for
            // it.
            validClassNames = validClassNames.Select(type => type.GetMappedBaseType()).ToList();
            return new LogicalOrFilter(
                validClassNames.Select(type => new ElementClassFilter(type)).ToList<ElementFilter>()
            );
        } 
        public static ElementFilter ToElementFilter(this StringSet e, Document aq)
        {
            if (e?.Categories == null || aq == null) return null;
            // A document without worksharing has no user worksets, so the filter matches nothing.
            if (!aq.IsWorkshared) return FilterFactory.CreateEmptyFilter(); 
            var worksets = new FilteredWorksetCollector(aq).OfKind(WorksetKind.UserWorkset).ToList();
            // Workset names are matched exactly against user worksets only. For example, "Shared"
            // matches only a user workset named "Shared".
            var filters = worksets
                .Where(ws => !string.IsNullOrEmpty(ws.Name))
                .ToDictionary(ws => ws.Name, ws => ws.Id.IntegerValue);
            var validFilters = e.Categories.Where(name => filters.ContainsKey(name));
            var elementFilters = validFilters
                .Select(name => new ElementWorksetFilter(new WorksetId(filters[name])))
                .ToList<ElementFilter>();
            if (elementFilters.Count == 0)
                return FilterFactory.CreateEmptyFilter(); 
            return new LogicalOrFilter(elementFilters);
        }
        public static ElementFilter ToElementFilter(this IntIdSet e, Document ar)
        {
            if (e?.IntIds == null || ar == null) return null;
            if (!ar.IsWorkshared) return FilterFactory.CreateEmptyFilter(); 
            var worksetIds = new FilteredWorksetCollector(ar)
                .OfKind(WorksetKind.UserWorkset)
                .Select(ws => ws.Id.IntegerValue)
                .ToHashSet();
            // Ids that are not user worksets in this document are dropped before filters are
            // built.
            var filters = e.IntIds
                .Where(worksetIds.Contains)
                .Select(id => new ElementWorksetFilter(new WorksetId(id)))
                .ToList<ElementFilter>();
            if (filters.Count == 0)
                return FilterFactory.CreateEmptyFilter(); 
            return new LogicalOrFilter(filters);
        }
        public static ElementFilter ToElementFilter(this IdSet e, Document ax)
        {
            // Linked documents get no filter at all.
            if (!(e?.Elements != null && ax != null) || ax.IsLinked)
                return null;
            if (e.Elements.Count == 0)
            {
                return FilterFactory.CreateEmptyFilter(); 
            }
            // Each id is used as a view id. An element passes if it is visible in any of the
            // listed views.
            return new LogicalOrFilter(e.Elements.Select(id => new VisibleInViewFilter(ax, id.ToElementId())).ToList<ElementFilter>());
        }
        /// <summary>
        /// Fallback for dynamic dispatch when no more specific overload exists: it logs the runtime
        /// type name and returns null.
        /// </summary>
        static ElementFilter ToElementFilter(this FilterRule2 e, Document dp)
        {
            LogWarning(StringTable.Text2487() + e.GetType().Name + StringTable.Text2488());
            return null;
        }
        static List<ElementId> ExpandGroupMembers(this Document doc, IEnumerable<ElementId> selectedIds)
        {
            // The result starts with every selected id, so groups and assemblies stay in it next
            // to their members.
            var result = selectedIds.ToList();
            foreach (var element in selectedIds.Select(id => doc.GetElement(id)))
            {
                if (element is Group group)
                    result.AddRange(doc.ExpandGroupMembers(group.GetMemberIds()));
                else if (element is AssemblyInstance assembly)
                    result.AddRange(doc.ExpandGroupMembers(assembly.GetMemberIds()));
            }
            return result;
        }
    }
}
