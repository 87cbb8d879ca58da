// Members of ElementExtensions: the ids of a parameter rule (GetElementIds(NoteProfile), .ElementIds) and
// the tests and closure of
// GetElementIdsByRule/GroupElementsByFilter (.IdFilters) and DelegateCache.GetGroupElements (.Delegates).
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using App.Graph;
using Options;
using Preferences;
using Shared.Codes;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// The elements and types of the scope that pass the parameter rule (Evaluate with the same
        /// mode and config), collected as GetElementIdsByRule collects them; null without a document
        /// or rule, empty for an empty scope.
        /// </summary>
        static List<ElementId> GetFilteredElementIds(this Document doc, NoteProfile node, CodeB code, ConfigRoot config = null, IEnumerable<ElementId> ids = null)
        {
            if (doc == null || node == null) return null;
            if (ids != null && !ids.Any()) return new List<ElementId>();
            var fec = ids == null ? new FilteredElementCollector(doc) : new FilteredElementCollector(doc, ids.ToList());
            return fec.WherePasses(new LogicalOrFilter(new ElementIsElementTypeFilter(), new ElementIsElementTypeFilter(inverted: true)))
                .Where(x => Evaluate(x, node, code, config)).Select(x => x.Id).ToList();
        }

        /// <summary>A tag set of the rule's key (as MetadataExtensions.GetNameSet reads the plain ones).</summary>
        static bool IsFirstKindMatch(string key, App.Records.IRecord entry) => entry.Code == key && entry.GetType() == typeof(App.Records.TagSet);

        /// <summary>A named tag set of the rule's key (GetNameSet with its flag set).</summary>
        static bool IsSecondKindMatch(string key, App.Records.IRecord entry) => entry.Code == key && entry.GetType() == typeof(App.Records.NamedTagSet);

        /// <summary>Carries a group of GroupElementsByFilter into the filter of its elements.</summary>
        private sealed class GroupKeyMatcher
        {
            public KeyValuePair<FilterItem, List<Element>> GroupEntry;

            /// <summary>An element of the group that passes the group's rule (as Evaluate reads a ResourceHolder's).</summary>
            internal bool MatchesGroupKey(Element element) => App.Conditions.ObjectExtensions.EvaluateCondition(element, GroupEntry.Key).GetValueOrDefault();
        }
    }
}
