/*
 * Extension methods on IndependentTag. Leader end and elbow are read and written through the tag's
 * first tagged reference only. When the tag has no reference, the getters return null and the
 * setters do nothing.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace TagExtensions
{
    public static class IndependentTagExtensions
    {
        /// <summary>
        /// Returns the active view when the owner id matches it or its primary view. Otherwise it
        /// looks up the owner view in the document, giving null if that element is not a View.
        /// </summary>
        public static View GetOwnerView(this IndependentTag tag)
        {
            Document document = tag.Document;
            long ownerViewId = ElementHelpers.CurveProvider.GetIdValue(tag.OwnerViewId);
            return ElementHelpers.CurveProvider.GetIdValue(document.ActiveView.Id) == ownerViewId || ElementHelpers.CurveProvider.GetIdValue(document.ActiveView.GetPrimaryViewId()) == ownerViewId ? document.ActiveView : document.GetElement(tag.OwnerViewId) as View;
        }

        /// <summary>
        /// Returns false when the tag has no leader or no tagged reference.
        /// </summary>
        public static bool IsElbowedLeader(this IndependentTag tag)
        {
            if (!tag.HasLeader)
            {
                return false;
            }
            Reference reference = GetFirstTaggedReference(tag);
            return reference != null && tag.HasLeaderElbow(reference);
        }

        public static XYZ GetLeaderEndPoint(this IndependentTag tag)
        {
            Reference reference = GetFirstTaggedReference(tag);
            return reference != null ? tag.GetLeaderEnd(reference) : null;
        }

        public static XYZ GetLeaderElbowPoint(this IndependentTag tag)
        {
            Reference reference = GetFirstTaggedReference(tag);
            return reference != null ? tag.GetLeaderElbow(reference) : null;
        }

        public static void SetLeaderEndPoint(this IndependentTag tag, XYZ point)
        {
            Reference reference = GetFirstTaggedReference(tag);
            if (reference != null)
            {
                tag.SetLeaderEnd(reference, point);
            }
        }

        public static void SetLeaderElbowPoint(this IndependentTag tag, XYZ point)
        {
            Reference reference = GetFirstTaggedReference(tag);
            if (reference != null)
            {
                tag.SetLeaderElbow(reference, point);
            }
        }

        /// <summary>
        /// Orphaned tags return null. For a linked element, the element comes from the link
        /// document and linkTransform is set to the link instance's total transform. When that
        /// yields no element, the first local tagged element is returned.
        /// </summary>
        public static Element GetTaggedHostElement(this IndependentTag tag, out Transform linkTransform)
        {
            linkTransform = null;
            if (tag.IsOrphaned)
            {
                return null;
            }
            Element element = null;
            ICollection<LinkElementId> taggedElementIds = tag.GetTaggedElementIds();
            if (taggedElementIds != null && taggedElementIds.Count > 0)
            {
                LinkElementId linkElementId = taggedElementIds.First<LinkElementId>();
                // linkTransform is set whenever the link instance is found, even if the link
                // document is null. In that case the element still comes from the local fallback
                // below.
                if (linkElementId.LinkInstanceId != ElementId.InvalidElementId && tag.Document.GetElement(linkElementId.LinkInstanceId) is RevitLinkInstance revitLinkInstance)
                {
                    Document linkDocument = revitLinkInstance.GetLinkDocument();
                    element = ((linkDocument != null) ? linkDocument.GetElement(linkElementId.LinkedElementId) : null);
                    linkTransform = revitLinkInstance.GetTotalTransform();
                }
            }
            return element ?? tag.GetTaggedLocalElements().FirstOrDefault<Element>();
        }

        private static Reference GetFirstTaggedReference(IndependentTag tag)
        {
            IList<Reference> taggedReferences = tag.GetTaggedReferences();
            return taggedReferences == null ? null : taggedReferences.FirstOrDefault<Reference>();
        }
    }
}
