/*
 * Small helpers that build filter-model sets from a document's link instances or from a list of
 * ids, plus the Revit filter that the filter builders use to mean "matches nothing".
 */
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using RevitExtensions;
using FilterModel;

namespace RevitHelpers
{
    public static class FilterFactory
    {
        public static IdFilter ToLinkSet(this Document a)
        {
            return new IdFilter()
            {
                Ids = new HashSet<long>(
                RevitExtensions2.GetLinkInstances(a)
                .Select(link => link.Id.GetIntegerId()))
            };
        }
        public static DisplayOptions ToIdSet(this List<long> a)
        {
            // A list holding only -1 gives an EmptyRecord instead of an IdFilter.
            if (a.Count == 1 && a[0] == -1L)
                return new EmptyRecord();
            else
            {
                // Otherwise -1 is removed from the ids and its presence sets IsInclusive. For
                // example, [-1, 5, 7] gives IsInclusive true and Ids {5, 7}.
                var Ds = a.Where(id => id != -1L).ToHashSet();
                var containsCurrent = a.Any(id => id == -1L);
                return new IdFilter()
                {
                    IsInclusive = containsCurrent,
                    Ids = Ds
                };
            }
        }
        public static ElementIdSetFilter CreateEmptyFilter()
        {
            // Holds only InvalidElementId, so no real element passes.
            return new ElementIdSetFilter(new List<ElementId>() { ElementId.InvalidElementId });
        }  
    }

   

}
