// Members of ElementExtensions that no file holds, written from their callers (round 22, guess):
// for FilterElementsByLinkScope (ElementExtensions.cs) the elements that have a tag entry in their
// block and the MEP curve ids each system path gives back; for the closure ElementIdFilter (.17)
// the test of one id of such a path.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Diagram.Model;
using ElementTagExport;
using RevitExtensions;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// The elements whose block (by their key) holds at least one entry, as GroupElementsByNetwork
        /// keeps only elements with a non-empty block; the others have no tag to place.
        /// </summary>
        private static List<Element> FilterElementsByEntry(List<Element> elements, BundleContext settings, App.Settings.GeometrySettings geometrySettings, Dictionary<ElementKey2, Block2> blocks)
        {
            return elements.Where(element => blocks.TryGetValue(ToIdPair(element, settings), out var block)
                                             && block != null && block.Items.Any()).ToList();
        }

        /// <summary>
        /// The ids of one system path (a curve group of the document) that are among the document's
        /// candidate MEP curves and pass IsEligibleForSizing, less those whose integer id is one of
        /// the excluded keys (none when that list is null); a path without a candidate gives none.
        /// </summary>
        private static List<ElementId> CollectMepCurveIds(List<ElementId> curveGroup, Document document, List<ElementId> mepCurveIds, List<long> keyIds, List<ElementId> sameDocumentIds, BundleContext settings, App.Settings.GeometrySettings geometrySettings)
        {
            var filter = new ElementIdFilter
            {
                AllowedIds = curveGroup,
                Document = document,
                FirstIds = mepCurveIds,
                SecondIds = sameDocumentIds,
                Options = settings
            };
            if (!mepCurveIds.Any(filter.IsAllowedId)) return new List<ElementId>();
            return curveGroup.Where(filter.PassesIdFilter)
                .Where(id => keyIds == null || !keyIds.Contains(id.GetIntegerId())).ToList();
        }

        /// <summary>
        /// An id of the path (allowed ids) is eligible when it is one of the candidate curves (first
        /// ids), not one of the same-document ids (second ids), and an MEP curve of the document.
        /// </summary>
        private static bool IsEligibleForSizing(ElementId id, Document document, List<ElementId> firstIds, List<ElementId> secondIds, List<ElementId> allowedIds, ElementCategoryInfo options)
        {
            if (!allowedIds.Contains(id) || !firstIds.Contains(id)) return false;
            if (secondIds.Contains(id)) return false;
            return document.GetElement(id) is MEPCurve;
        }
    }
}
