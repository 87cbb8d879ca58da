// An element checked against one rule of a criteria set, and the filter that matches nothing.
using Autodesk.Revit.DB;
using System.Collections.Generic;
using FilterRules;

namespace ElementFiltering
{
    public static partial class UnitHelper
    {
        /// <summary>Whether the element passes the rule; null when the rule gives no host filter.</summary>
        public static bool? Passes(Element element, IFilterCondition rule)
            => element == null ? null : rule?.ToElementFilter(element.Document)?.PassesFilter(element);
    }

    public static class FilterDefaults
    {
        /// <summary>A filter no element passes (the invalid id only).</summary>
        public static ElementFilter MatchNothing() => new ElementIdSetFilter(new List<ElementId> { ElementId.InvalidElementId });
    }
}
