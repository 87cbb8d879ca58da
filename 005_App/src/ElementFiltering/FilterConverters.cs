/*
 * Turns query results into a DataTable wrapped in a TableSource, and turns filter condition
 * objects into Revit ElementFilter instances. ToElementFilter picks one of the CreateFilter
 * overloads at run time from the condition's concrete type. A type with no specific overload falls
 * to the private IFilterCondition overload, which logs and returns null. Most overloads return
 * null when their input is missing, and FilterDefaults.MatchNothing() when the input is present
 * but nothing in it can be matched. Several overloads build one filter per item and join them with
 * LogicalOrFilter. The ToggleRule overload reads the current UI selection and can widen it through
 * the recursive ExpandGroupMembers.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using App.Queries;
using App.Strings;
using AssemblyHooks;
using Analytics2;
using FilterRules;
using RevitExtensions;

namespace ElementFiltering
{
    public static class FilterConverters
    {
        /// <summary>
        /// Builds one column per readable, parameterless property of the item type and one row per
        /// item, then pairs the table with the results' Description. A null results object is
        /// logged and gives null.
        /// </summary>
        public static TableSource ToDataTable(this IQueryResults<ElementInfo> results)
        {
            if (results == null)
            {
                Logger.Error(StringTable.NullResultsMessage());
                return null;
            }

            var table = new DataTable();
            // The item type comes from the first generic argument of the Items collection's
            // run-time type, so that type must be a generic type such as List<ElementInfo>.
            var itemType = results.Items.GetType().GetGenericArguments()[0];            
            // The parameter count check leaves out indexers, whose getters take arguments.
            var properties = itemType.GetProperties().Where(i => i.CanRead && i.GetMethod.GetParameters().Length == 0).ToList();

            foreach (var i in properties)
            {
                var column = new DataColumn();

                // Only double, decimal, int, uint and DateTime keep their own column type. All
                // other types, including long, bool and nullable value types, get string columns.
                if (i.PropertyType == typeof(double) || i.PropertyType == typeof(decimal) ||
                    i.PropertyType == typeof(int) || i.PropertyType == typeof(uint) || 
                    i.PropertyType == typeof(DateTime))
                {
                    column.DataType = i.PropertyType;
                }
                else { column.DataType = typeof(string); }

                column.ColumnName = i.Name;
                table.Columns.Add(column);
            }

            foreach (var item in results.Items)
            {
                var row = table.NewRow();

                foreach (var j in properties)
                {
                    var value = j.GetValue(item);

                    // The listed value types can't be null, so a null here always comes from a
                    // property with a string column, which then holds the empty-text string
                    // instead of DBNull.
                    if (value == null) value = StringTable.GetEmptyText();
                    row[j.Name] = value;
                }

                table.Rows.Add(row);
            }

            var source = new TableSource
            {
                Description = results.Description,
                Table = table
            };

            return source;
        }

        /// <summary>
        /// Entry point for any condition. A null condition is logged and gives null, because
        /// dynamic dispatch on null would have no type to bind.
        /// </summary>
        public static Autodesk.Revit.DB.ElementFilter ToElementFilter(this IFilterCondition condition, Autodesk.Revit.DB.Document document)
        {
            if (condition == null)
            {
                Logger.Error(StringTable.NullConditionMessage());
                return null;
            }

            // The dynamic cast makes overload resolution happen at run time against the concrete
            // condition type. Types without their own overload bind to the private
            // IFilterCondition fallback.
            return CreateFilter((dynamic)condition, document);
        }

        /// <summary>
        /// Treats Ids as category ids and keeps only those that match a category in the document's
        /// settings. The result matches elements in those categories, plus Family elements whose
        /// FamilyCategoryId is one of them.
        /// </summary>
        public static Autodesk.Revit.DB.ElementFilter CreateFilter(this IdSetFilter condition, Autodesk.Revit.DB.Document document)
        {
            if (condition?.Ids == null || document == null)
            {
                return null;
            }

            var categoryIds = new HashSet<long>(
                document.Settings.Categories.Cast<Autodesk.Revit.DB.Category>().Select(c => c.Id.ToLongId())
            );

            var matchedIds = condition.Ids
                .Where(id => categoryIds.Contains(id))
                .Select(ElementBuilders.ToElementId)
                .ToList();

            // For example, with Ids {A, B} where only A is a known category id, one
            // ElementCategoryFilter is built. If neither is known, the method returns
            // match-nothing rather than null.
            if (matchedIds.Count == 0)
            {
                return FilterDefaults.MatchNothing();
            }

            var filters = matchedIds
                .Select(id => new Autodesk.Revit.DB.ElementCategoryFilter(id))
                .ToList<Autodesk.Revit.DB.ElementFilter>();

            // matchedIds is a List, so each family's category check is a linear scan over the
            // matched ids.
            var families = new FilteredElementCollector(document)
                .OfClass(typeof(Autodesk.Revit.DB.Family))
                .Cast<Autodesk.Revit.DB.Family>()
                .Where(family => matchedIds.Contains(family.FamilyCategoryId))
                .ToList();

            if (families.Count > 0)
            {
                var familyFilter = new ElementIdSetFilter(families.Select(family => family.Id).ToList());
                filters.Add(familyFilter);
            }

            return new LogicalOrFilter(filters);
        }

        /// <summary>
        /// Same shape as the IdSetFilter overload, but it matches categories by name. The lookup
        /// uses the dictionary's default, case-sensitive comparer. ToDictionary throws if two
        /// categories share a name.
        /// </summary>
        public static Autodesk.Revit.DB.ElementFilter CreateFilter(this NameSetFilter condition, Autodesk.Revit.DB.Document document)
        {
            if (condition?.Names == null || document == null)
            {
                return null;
            }

            var categoriesByName = document.Settings.Categories.Cast<Autodesk.Revit.DB.Category>()
                .Where(c => !string.IsNullOrEmpty(c.Name))
                .ToDictionary(c => c.Name, c => c.Id.ToLongId());

            var matchedIds = condition.Names
                .Where(name => categoriesByName.ContainsKey(name))
                .Select(name => ElementBuilders.ToElementId(categoriesByName[name]))
                .ToList();

            if (matchedIds.Count == 0)
            {
                return FilterDefaults.MatchNothing();
            }

            var filters = matchedIds
                .Select(id => new Autodesk.Revit.DB.ElementCategoryFilter(id))
                .ToList<Autodesk.Revit.DB.ElementFilter>();

            var families = new FilteredElementCollector(document)
                .OfClass(typeof(Autodesk.Revit.DB.Family))
                .Cast<Autodesk.Revit.DB.Family>()
                .Where(family => matchedIds.Contains(family.FamilyCategoryId))
                .ToList();

            if (families.Count > 0)
            {
                var familyFilter = new ElementIdSetFilter(families.Select(family => family.Id).ToList());
                filters.Add(familyFilter);
            }

            return new LogicalOrFilter(filters);
        }

        /// <summary>
        /// A null or empty id set gives null (no filter). Otherwise the ExclusionFilter matches
        /// every element whose id is not in the set.
        /// </summary>
        public static Autodesk.Revit.DB.ElementFilter CreateFilter(this IdSetRule condition, Autodesk.Revit.DB.Document document)
        {
            if (condition?.Ids == null || condition.Ids.Count == 0)
            {
                return null;
            }

            return new ExclusionFilter(condition.Ids.Select(ElementBuilders.ToElementId).ToList());
        }

        /// <summary>
        /// Unlike IdSetRule, an empty set here gives match-nothing, and only the listed ids match.
        /// </summary>
        public static Autodesk.Revit.DB.ElementFilter CreateFilter(this IdSetExclusion condition, Autodesk.Revit.DB.Document document)
        {
            if (condition?.Ids == null)
            {
                return null;
            }

            if (condition.Ids.Count == 0)
            {
                return FilterDefaults.MatchNothing();
            }

            return new ElementIdSetFilter(condition.Ids.Select(ElementBuilders.ToElementId).ToList());
        }

        /// <summary>
        /// Each flag selects one group of elements, and the result is the union of the selected
        /// groups. IsVisible selects elements that are neither element types nor Family objects,
        /// IsLocked selects element types, and IsHidden selects Family objects.
        /// </summary>
        public static Autodesk.Revit.DB.ElementFilter CreateFilter(this FlagRule rule, Autodesk.Revit.DB.Document document)
        {
            if (rule == null)
            {
                return null;
            }

            if (!rule.IsVisible && !rule.IsHidden && !rule.IsLocked)
            {
                return FilterDefaults.MatchNothing();
            }

            // Visible only: elements that are neither element types nor Family objects.
            if (rule.IsVisible && !rule.IsLocked && !rule.IsHidden)
            {
                return new LogicalAndFilter(
                    new ElementIsElementTypeFilter(inverted: true),
                    new ElementClassFilter(typeof(Family), inverted: true)
                );
            }

            if (!rule.IsVisible && rule.IsLocked && !rule.IsHidden)
            {
                return new ElementIsElementTypeFilter(inverted: false);
            }

            if (!rule.IsVisible && !rule.IsLocked && rule.IsHidden)
            {
                return new ElementClassFilter(typeof(Family));
            }

            // Visible plus locked: instances and element types, which means everything except
            // Family objects.
            if (rule.IsVisible && rule.IsLocked && !rule.IsHidden)
            {
                return new ElementClassFilter(typeof(Family), inverted: true);
            }

            // Visible plus hidden: instances and Family objects, which means everything that is
            // not an element type.
            if (rule.IsVisible && !rule.IsLocked && rule.IsHidden)
            {
                return new ElementIsElementTypeFilter(inverted: true);
            }

            if (!rule.IsVisible && rule.IsLocked && rule.IsHidden)
            {
                return new LogicalOrFilter(
                    new ElementIsElementTypeFilter(inverted: false),
                    new ElementClassFilter(typeof(Family))
                );
            }

            // Reached only when all three flags are set. OR-ing a filter with its inverse matches
            // every element.
            return new LogicalOrFilter(
                new ElementIsElementTypeFilter(inverted: false),
                new ElementIsElementTypeFilter(inverted: true)
            );
        }

        /// <summary>
        /// Uses the ids currently selected in the UI. When IsActive is set, members of selected
        /// groups and assemblies are added. An empty selection gives match-nothing, and any
        /// exception is logged as a warning and gives null.
        /// </summary>
        public static Autodesk.Revit.DB.ElementFilter CreateFilter(this ToggleRule rule, Autodesk.Revit.DB.Document document)
        {
            if (rule == null || document == null)
            {
                return null;
            }

            try
            {
                // A UIDocument built over the DB document gives access to its current Selection.
                var uiDocument = new Autodesk.Revit.UI.UIDocument(document);
                var selectedIds = uiDocument?.Selection?.GetElementIds();

                if (selectedIds != null && selectedIds.Count > 0)
                {
                    if (rule.IsActive) selectedIds = ExpandGroupMembers(document, selectedIds);

                    return new ElementIdSetFilter(selectedIds);
                }

                return FilterDefaults.MatchNothing();
            }
            catch
            {
                Logger.Warning(StringTable.SelectionFailedMessage());
                return null;
            }
        }

        /// <summary>
        /// Matches elements of any listed class after Element itself is removed. A set holding only
        /// Element gives null (no filter), not match-nothing.
        /// </summary>
        public static Autodesk.Revit.DB.ElementFilter CreateFilter(this TypeSetFilter condition, Autodesk.Revit.DB.Document document)
        {
            if (condition?.Types == null)
            {
                return null;
            }

            if (condition.Types.Count == 0)
            {
                return FilterDefaults.MatchNothing();
            }

            var types = condition?.Types
                .Where(t => t != typeof(Autodesk.Revit.DB.Element))
                .ToList();

            if (types.Count == 0)
            {
                return null;
            }

            // Mapping runs after the Element check, so a type that maps to Element is not removed.
            // Two types that map to the same base class give duplicate class filters.
            types = types.Select(RevitExtensions.ElementExtensions.GetMappedBaseType)
                .ToList();

            var filters = types
                .Select(t => new ElementClassFilter(t))
                .ToList<Autodesk.Revit.DB.ElementFilter>();

            return new LogicalOrFilter(filters);
        }

        /// <summary>
        /// Treats Names as user workset names. A document without worksharing gives match-nothing.
        /// Unknown names are skipped, and ToDictionary throws if two user worksets share a name.
        /// </summary>
        public static Autodesk.Revit.DB.ElementFilter CreateFilter(this NameSetRule rule, Autodesk.Revit.DB.Document document)
        {
            if (rule?.Names == null || document == null)
            {
                return null;
            }

            if (!document.IsWorkshared)
            {
                return FilterDefaults.MatchNothing();
            }

            var worksets = new FilteredWorksetCollector(document).OfKind(WorksetKind.UserWorkset).ToList();

            var worksetIdsByName = worksets
                .Where(w => !string.IsNullOrEmpty(w.Name))
                .ToDictionary(w => w.Name, w => w.Id.IntegerValue);

            var filters = rule.Names
                .Where(name => worksetIdsByName.ContainsKey(name))
                .Select(name => new ElementWorksetFilter(new WorksetId(worksetIdsByName[name])))
                .ToList<Autodesk.Revit.DB.ElementFilter>();

            if (filters.Count == 0)
            {
                return FilterDefaults.MatchNothing();
            }

            return new LogicalOrFilter(filters);
        }

        /// <summary>
        /// Same as the name-based workset overload, but with integer ids. For example, with Numbers
        /// {5, 9} where only user workset 5 exists, one ElementWorksetFilter is built.
        /// </summary>
        public static Autodesk.Revit.DB.ElementFilter CreateFilter(this IntSetFilter condition, Autodesk.Revit.DB.Document document)
        {
            if (condition?.Numbers == null || document == null)
            {
                return null;
            }

            if (!document.IsWorkshared)
            {
                return FilterDefaults.MatchNothing();
            }

            var worksetIds = new FilteredWorksetCollector(document)
                .OfKind(WorksetKind.UserWorkset)
                .Select(w => w.Id.IntegerValue)
                .ToHashSet();

            var filters = condition.Numbers
                .Where(id => worksetIds.Contains(id))
                .Select(id => new ElementWorksetFilter(new WorksetId(id)))
                .ToList<Autodesk.Revit.DB.ElementFilter>();

            if (filters.Count == 0)
            {
                return FilterDefaults.MatchNothing();
            }

            return new LogicalOrFilter(filters);
        }

        /// <summary>
        /// Treats each id as a view id and matches elements visible in any of those views. Linked
        /// documents give null.
        /// </summary>
        public static Autodesk.Revit.DB.ElementFilter CreateFilter(this LongSetRule rule, Autodesk.Revit.DB.Document document)
        {
            if (rule?.Ids == null || document == null || document.IsLinked)
            {
                return null;
            }

            if (rule.Ids.Count == 0)
            {
                return FilterDefaults.MatchNothing();
            }

            return new LogicalOrFilter(
                rule.Ids.Select(vid => new VisibleInViewFilter(document, ElementBuilders.ToElementId(vid))).ToList<Autodesk.Revit.DB.ElementFilter>()
            );
        }

        /// <summary>
        /// Builds an outline from Source's Min and Max. When IsEnabled is set, only elements whose
        /// bounding box lies inside the outline match. Otherwise elements that intersect it also
        /// match.
        /// </summary>
        public static Autodesk.Revit.DB.ElementFilter CreateFilter(this ElementFilter2 condition, Autodesk.Revit.DB.Document document)
        {
            var outline = new Outline(ElementBuilders.ToXyz(condition.Source.Min), ElementBuilders.ToXyz(condition.Source.Max));

            if (condition.IsEnabled)
            {
                return new BoundingBoxIsInsideFilter(outline);
            }
            else
            {
                var intersectsFilter = new BoundingBoxIntersectsFilter(outline);
                var insideFilter = new BoundingBoxIsInsideFilter(outline);

                return new LogicalOrFilter(new List<Autodesk.Revit.DB.ElementFilter> { intersectsFilter, insideFilter });
            }
        }

        /// <summary>
        /// Fallback for condition types without a specific overload. It logs the type name between
        /// the prefix and suffix strings and returns null.
        /// </summary>
        private static Autodesk.Revit.DB.ElementFilter CreateFilter(this IFilterCondition condition, Autodesk.Revit.DB.Document document)
        {
            Logger.Error(StringTable.UnsupportedConditionPrefix() + condition.GetType().Name + StringTable.UnsupportedConditionSuffix());
            return null;
        }

        /// <summary>
        /// Returns the input ids followed by the members of every Group or AssemblyInstance among
        /// them, recursing into nested groups and assemblies. For example, selecting group G with
        /// members A and group H, where H contains B, gives [G, A, H, B]. The list can hold
        /// duplicates.
        /// </summary>
        private static List<Autodesk.Revit.DB.ElementId> ExpandGroupMembers(this Autodesk.Revit.DB.Document document, IEnumerable<Autodesk.Revit.DB.ElementId> ids)
        {
            var result = ids.ToList();
            // The elements are fetched lazily during the loop. An id that GetElement cannot
            // resolve gives null, which neither type test matches, so the id stays in the result
            // without any members added.
            var elements = ids.Select(id => document.GetElement(id));

            foreach (var element in elements)
            {
                if (element is Autodesk.Revit.DB.Group group)
                {
                    result.AddRange(document.ExpandGroupMembers(group.GetMemberIds()));
                }
                else if (element is Autodesk.Revit.DB.AssemblyInstance assembly)
                {
                    result.AddRange(document.ExpandGroupMembers(assembly.GetMemberIds()));
                }
            }

            return result;
        }
    }
}
