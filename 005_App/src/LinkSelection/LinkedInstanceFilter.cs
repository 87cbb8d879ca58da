/*
 * Restricts interactive picking to elements inside a chosen set of Revit link instances that also
 * match a FilterCriteria. AllowElement stores the link instance under test in currentLink, and
 * AllowReference reads that field to find the element in the link's document and check it. The
 * pick methods pass this filter to Selection and map each returned reference back to the element
 * in the linked document.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using Geometry;
using App.Lookups;
using RevitExtensions;

namespace LinkSelection
{
    public class LinkedInstanceFilter : FilterBase, ISelectionFilter
    {
        private readonly FilterContext filterContext;
        private readonly HashSet<long> linkIds;
        /// <summary>
        /// Shared by the two filter callbacks, so AllowReference relies on AllowElement having run
        /// first for the same link.
        /// </summary>
        private RevitLinkInstance currentLink;
        public FilterContext Context => filterContext;

        public LinkedInstanceFilter(IEnumerable<RevitLinkInstance> b, FilterCriteria c)
        {
            linkIds = new HashSet<long>(b.Select(a => a.Id.ToLongId()));
            filterContext = new FilterContext { ElementSettings = new IdSetFilter() { AllowedIds = linkIds }, Criteria = c };
        }

        public bool AllowElement(Element b)
        {
            currentLink = b as RevitLinkInstance;
            return currentLink != null && (linkIds == null || linkIds.Contains(currentLink.Id.ToLongId()));
        }

        public bool AllowReference(Reference b, XYZ c)
        {
            // With no link recorded, every reference is accepted.
            if (currentLink != null)
            {
                var _LinkDoc = currentLink.GetLinkDocument();
                var _LinkElem = _LinkDoc?.GetElement(b.LinkedElementId);
                return _LinkElem != null && Context.Criteria.Matches(_LinkElem);
            }

            return true;
        }

        public Element PickLinkedElement(Autodesk.Revit.UI.UIDocument b, string c)
        {
            var _Ref = c != null ? b.Selection.PickObject(ObjectType.LinkedElement, this, c) : b.Selection.PickObject(ObjectType.LinkedElement, this);
            return _Ref != null ? ((RevitLinkInstance)b.Document.GetElement(_Ref.ElementId)).GetLinkDocument().GetElement(_Ref.LinkedElementId) : null;
        }

        public List<Element> PickLinkedElements(Autodesk.Revit.UI.UIDocument b, string c)
        {
            var _Refs = c != null ? b.Selection.PickObjects(ObjectType.LinkedElement, this, c) : b.Selection.PickObjects(ObjectType.LinkedElement, this);
            // ElementId names the link instance in the host document and LinkedElementId names the
            // element inside that link's document; a null result becomes an empty list.
            return _Refs != null ? _Refs.Select(a => ((RevitLinkInstance)b.Document.GetElement(a.ElementId)).GetLinkDocument().GetElement(a.LinkedElementId)).ToList() : new List<Element>();
        }
    }
}
