using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace RevitElementFilters
{
    /// <summary>
    /// Provides some useful Revit API methods
    /// </summary>
    public static class RevitLinkExtensions
    {
        /// <summary>
        /// Collects the ids of the Revit link instances in the document.
        /// </summary>
        public static LinkSelectionResult GetLinkInstanceIds(this Document document)
            => new LinkSelectionResult { LinkInstanceIds = new HashSet<int>(CategoryHelper.GetLinkInstances(document).Select(link => link.Id.IntegerValue)) };

        /// <summary>
        /// Builds a link selection from link instance ids, where -1 stands for the host document.
        /// </summary>
        public static LinkSelection ToLinkSelection(this List<int> ids)
        {
            // A single -1 means only the host document, which yields NoLinkSelection; an empty
            // list or any other mix yields an explicit LinkSelectionResult. For example, [-1, 42]
            // gives IncludesHostDocument = true with LinkInstanceIds {42}.
            if (ids.Count > 1 || ids.Count == 0 || ids.Count == 1 && ids[0] != -1)
            {
                // -1 is the host marker, not a link instance id, so it is kept out of the id set
                // and reported through IncludesHostDocument instead.
                var value = ids.Where(id => id != -1).ToHashSet();
                var containsAppHostDoc = ids.Any(id => id == -1);

                return new LinkSelectionResult { IncludesHostDocument = containsAppHostDoc, LinkInstanceIds = value };
            }

            return new NoLinkSelection();
        }

        /// <summary>
        /// Returns a filter that matches no element.
        /// </summary>
        public static ElementIdSetFilter EmptyFilter()
        => new ElementIdSetFilter(new List<ElementId> { ElementId.InvalidElementId });
    }
}
