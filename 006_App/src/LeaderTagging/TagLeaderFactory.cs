/*
 * Builds TagLeader objects for tags in one view. Inside a transaction that is rolled back, each
 * usable tag gets a free leader collapsed onto its head, and the tag's size and box centre are
 * measured. The rollback discards those edits, keeping only the measured values. Afterwards, the
 * real tags give each leader its host points: per-reference midpoints, an elbow and an end. Null,
 * orphaned and pinned tags are skipped in every pass.
 */
using System.Collections.Generic;
using App.Strings;
using Autodesk.Revit.DB;
using TagExtensions;

namespace LeaderTagging
{
    internal static class TagLeaderFactory
    {
        public static List<TagLeader> BuildLeaders(Document document, List<IndependentTag> tags)
        {
            List<TagLeader> list = new List<TagLeader>();
            using (var transaction = new Transaction(document, StringTable.LazyString487()))
            {
                transaction.Start();
                // The first tag fixes the view, so the list must be non-empty; unsupported view
                // types throw.
                View view = IndependentTagExtensions.GetOwnerView(tags[0]);
                if (view is ViewPlan == false && view is ViewSection == false && view is ViewDrafting == false &&
                    view is View3D == false)
                    throw new AlignmentException(StringTable.LazyString488());
                Transform viewTransform = ViewTransformExtensions.GetViewTransform(view);
                foreach (IndependentTag independentTag in tags)
                {
                    if (independentTag == null || independentTag.IsOrphaned || independentTag.Pinned)
                        continue;
                    // Any usable tag from another view makes the whole call roll back and return
                    // an empty list.
                    if (IndependentTagExtensions.GetOwnerView(independentTag).Id != view.Id)
                    {
                        transaction.RollBack();
                        return new List<TagLeader>();
                    }

                    if (independentTag.HasLeader == false)
                    {
                        independentTag.HasLeader = true;
                        document.Regenerate();
                    }

                    // Each leader's end and elbow are collapsed onto the head before the box is
                    // measured after the regeneration below.
                    independentTag.LeaderEndCondition = LeaderEndCondition.Free;
                    foreach (Reference reference in independentTag.GetTaggedReferences())
                    {
                        independentTag.SetLeaderEnd(reference, independentTag.TagHeadPosition);
                        independentTag.SetLeaderElbow(reference, independentTag.TagHeadPosition);
                    }
                }

                document.Regenerate();
                foreach (IndependentTag independentTag2 in tags)
                {
                    if (independentTag2 == null || independentTag2.IsOrphaned || independentTag2.Pinned)
                        continue;
                    XYZ tagHeadPosition = null;
                    View primaryView = GetPrimaryView(independentTag2, view);
                    BoundingBoxXYZ boundingBoxXYZ = independentTag2.get_BoundingBox(view);
                    BoundingBoxXYZ boundingBoxXYZ2 = boundingBoxXYZ;
                    // When this view's right direction is not world X but its primary view's is,
                    // the size is taken from the primary view's box, falling back to this view's
                    // box if that returns null.
                    if (!view.RightDirection.IsAlmostEqualTo(XYZ.BasisX) && primaryView != null &&
                        primaryView.RightDirection.IsAlmostEqualTo(XYZ.BasisX))
                        boundingBoxXYZ2 = independentTag2.get_BoundingBox(primaryView) ?? boundingBoxXYZ;
                    if (boundingBoxXYZ != null)
                    {
                        // The local corners are read before the box is overwritten, because they
                        // are needed for the centre.
                        XYZ max = viewTransform.Inverse.OfPoint(boundingBoxXYZ.Max);
                        XYZ min = viewTransform.Inverse.OfPoint(boundingBoxXYZ.Min);
                        // The same box object is turned into a size box (Min at the origin, Max
                        // holding the extents); AnchorOffset and GetHandlePoints depend on this
                        // form.
                        boundingBoxXYZ.Max = boundingBoxXYZ2.Max - boundingBoxXYZ2.Min;
                        boundingBoxXYZ.Min = new XYZ();
                        // Offset from the head to the box centre in local coordinates, so the
                        // stored head becomes the box centre. Example: a local box from (0,0) to
                        // (4,2) with the head at (1,1) gives an offset of (1,0).
                        XYZ offset = (max + min) * 0.5 - viewTransform.Inverse.OfPoint(independentTag2.TagHeadPosition);
                        tagHeadPosition = independentTag2.TagHeadPosition + viewTransform.OfVector(offset);
                    }

                    // A tag with no box gets a null head and is passed over in the loop after the
                    // rollback.
                    list.Add(new TagLeader(independentTag2, viewTransform, boundingBoxXYZ, tagHeadPosition));
                }

                transaction.RollBack();
            }

            // Runs after the rollback, so the leader condition checked here is the tag's real one,
            // not the forced Free.
            foreach (TagLeader leader in list)
            {
                if (leader.HeadPosition != null)
                {
                    foreach (Reference reference2 in leader.Tag.GetTaggedReferences())
                    {
                        XYZ hostPoint = FindHostPoint(leader.Tag, reference2, leader.HeadPosition, true);
                        if (hostPoint != null)
                            leader.AddLeaderEnd(reference2, hostPoint);
                    }

                    leader.SetElbow(FindHostPoint(leader.Tag, leader.HeadPosition, true));
                    // An existing free leader keeps its current end; otherwise the head is
                    // projected onto the host curve, or the host box centre is used.
                    leader.SetLeaderEnd(leader.Tag.HasLeader && leader.Tag.LeaderEndCondition == LeaderEndCondition.Free
                        ? IndependentTagExtensions.GetLeaderEndPoint(leader.Tag)
                        : FindHostPoint(leader.Tag, leader.HeadPosition, false));
                }
            }

            return list;
        }

        /// <summary>
        /// Returns the view itself when it has no primary view or when the id does not resolve to a
        /// View.
        /// </summary>
        private static View GetPrimaryView(IndependentTag tag, View view)
        {
            ElementId elementId = view.GetPrimaryViewId();
            if (elementId == ElementId.InvalidElementId)
                return view;
            var primaryView = tag.Document.GetElement(elementId) as View;
            if (primaryView != null)
                return primaryView;
            return view;
        }

        private static XYZ FindHostPoint(IndependentTag tag, XYZ point, bool midpoint)
        {
            Element element = IndependentTagExtensions.GetTaggedHostElement(tag, out Transform transform);
            return FindHostPoint(element, transform, IndependentTagExtensions.GetOwnerView(tag), point, midpoint);
        }

        /// <summary>
        /// A linked reference is resolved in the link document, and the link's total transform maps
        /// its geometry into host coordinates; a missing link gives a null element and so a null
        /// result.
        /// </summary>
        private static XYZ FindHostPoint(IndependentTag tag, Reference reference, XYZ point, bool midpoint)
        {
            Element element;
            Transform transform = null;
            if (reference.LinkedElementId != ElementId.InvalidElementId)
            {
                var revitLinkInstance = tag.Document.GetElement(reference.ElementId) as RevitLinkInstance;
                element = revitLinkInstance?.GetLinkDocument()?.GetElement(reference.LinkedElementId);
                transform = revitLinkInstance?.GetTotalTransform();
            }
            else
            {
                element = tag.Document.GetElement(reference.ElementId);
            }

            return FindHostPoint(element, transform, IndependentTagExtensions.GetOwnerView(tag), point, midpoint);
        }

        /// <summary>
        /// A curve host gives either its midpoint or the projection of point onto it; any other
        /// host gives the centre of its box in the view, moved by transform when one is given. The
        /// result is null for a null element, a null box or a failed projection.
        /// </summary>
        private static XYZ FindHostPoint(Element element, Transform transform, View view, XYZ point, bool midpoint)
        {
            XYZ result = null;
            if (element != null)
            {
                if (element.Location is LocationCurve locationCurve)
                {
                    Curve curve = locationCurve.Curve;
                    if (transform != null)
                        curve = curve.CreateTransformed(transform);
                    if (midpoint)
                    {
                        // The parameter is normalised, so 0.5 is the midpoint of the curve
                        // whatever its parameter range.
                        result = curve.Evaluate(0.5, true);
                    }
                    else
                    {
                        IntersectionResult intersectionResult = curve.Project(point);
                        if (intersectionResult != null)
                            result = intersectionResult.XYZPoint;
                    }
                }
                else
                {
                    BoundingBoxXYZ boundingBoxXYZ = element.get_BoundingBox(view);
                    if (boundingBoxXYZ == null)
                        return null;
                    result = (boundingBoxXYZ.Min + boundingBoxXYZ.Max) * 0.5;
                    if (transform != null)
                        result = transform.OfPoint(result);
                }
            }

            return result;
        }
    }
}
