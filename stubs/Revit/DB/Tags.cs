// Stand-in for the host's annotation tags (Autodesk.Revit.DB): independent tags with a head, leaders
// per tagged reference (end, elbow, end condition), tagged elements in the host document or in a link,
// drafting views and link instances. The host's regeneration is not rebuilt: a leader keeps the points
// that were set.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum LeaderEndCondition { Attached = 0, Free = 1, None = 2 }

    public enum TagOrientation { Horizontal = 0, Vertical = 1, AnyModelDirection = 2 }

    public class LinkElementId
    {
        public LinkElementId(ElementId hostElementId) { HostElementId = hostElementId; }
        public LinkElementId(ElementId linkInstanceId, ElementId linkedElementId) { LinkInstanceId = linkInstanceId; LinkedElementId = linkedElementId; }
        public ElementId HostElementId { get; } = ElementId.InvalidElementId;
        public ElementId LinkInstanceId { get; } = ElementId.InvalidElementId;
        public ElementId LinkedElementId { get; } = ElementId.InvalidElementId;
    }

    public class RevitLinkInstance : Instance
    {
        public RevitLinkInstance(Document document, Document linkDocument, Transform transform) : base(document)
        {
            LinkDocument = linkDocument; Transform = transform ?? Transform.Identity;
        }

        public Document LinkDocument { get; set; }
        public Transform Transform { get; set; }
        public Document GetLinkDocument() => LinkDocument;
        public override Transform GetTotalTransform() => Transform;
    }

    public class ViewDrafting : View
    {
        public ViewDrafting(Document document) : base(document) { ViewType = ViewType.DraftingView; }
    }

    /// <summary>
    /// A tag whose head sits at TagHeadPosition, with one leader per tagged reference. The head's
    /// extent (HeadWidth x HeadHeight in model units, along the owner view's right and up directions)
    /// stands in for the host's text measurement; the bounding box covers the head and its leaders.
    /// </summary>
    public partial class IndependentTag : Element
    {
        private class Leader
        {
            public XYZ End;
            public XYZ Elbow;
        }

        private readonly List<Reference> references = new List<Reference>();
        private readonly Dictionary<Reference, Leader> leaders = new Dictionary<Reference, Leader>();
        private LeaderEndCondition leaderEndCondition = LeaderEndCondition.Attached;

        /// <summary>Builds a tag of the given elements (in this document, or references into a link) owned by a view.</summary>
        public IndependentTag(Document document, View ownerView, XYZ headPosition, params Reference[] taggedReferences) : base(document)
        {
            OwnerViewId = ownerView.Id;
            TagHeadPosition = headPosition;
            Location = new TagHeadLocation(() => TagHeadPosition, point => TagHeadPosition = point);
            foreach (Reference reference in taggedReferences)
            {
                references.Add(reference);
                leaders[reference] = new Leader();
            }
        }

        public XYZ TagHeadPosition { get; set; }
        public double HeadWidth { get; set; } = 1.0;
        public double HeadHeight { get; set; } = 0.5;
        public bool HasLeader { get; set; }
        public bool MultiLeader => references.Count > 1;
        public string TagText { get; set; } = string.Empty;

        public LeaderEndCondition LeaderEndCondition
        {
            get => leaderEndCondition;
            set
            {
                if (!HasLeader) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The tag has no leader.");
                // Letting go of an attached leader leaves its end where the element held it.
                if (leaderEndCondition == LeaderEndCondition.Attached && value == LeaderEndCondition.Free)
                    foreach (Reference reference in references)
                        leaders[reference].End = leaders[reference].End ?? AttachedPoint(reference);
                leaderEndCondition = value;
            }
        }

        public bool IsOrphaned => references.Count == 0 || references.Any(r => ResolveElement(r) == null);

        public IList<Reference> GetTaggedReferences() => references.ToList();

        /// <summary>Tags more elements with the one tag (a leader each).</summary>
        public void AddReferences(IList<Reference> taggedReferences)
        {
            foreach (Reference reference in taggedReferences)
            {
                references.Add(reference);
                leaders[reference] = new Leader();
            }
        }

        /// <summary>Lets the tag go of some of its elements (their leaders go with them).</summary>
        public void RemoveReferences(IList<Reference> taggedReferences)
        {
            foreach (Reference reference in taggedReferences)
            {
                references.Remove(reference);
                leaders.Remove(reference);
            }
        }

        /// <summary>Whether the leaders of a multi-reference tag share one elbow.</summary>
        public bool MergeElbows { get; set; }

        public ICollection<LinkElementId> GetTaggedElementIds() => references
            .Select(r => r.LinkedElementId != ElementId.InvalidElementId ? new LinkElementId(r.ElementId, r.LinkedElementId) : new LinkElementId(r.ElementId))
            .ToList();

        public ICollection<Element> GetTaggedLocalElements() => references
            .Where(r => r.LinkedElementId == ElementId.InvalidElementId)
            .Select(r => Document.GetElement(r.ElementId)).Where(e => e != null).ToList();

        /// <summary>The single-reference view of the tag (older API generation): its first tagged element.</summary>
        public LinkElementId TaggedElementId => GetTaggedElementIds().FirstOrDefault() ?? new LinkElementId(ElementId.InvalidElementId);
        public Element GetTaggedLocalElement() => GetTaggedLocalElements().FirstOrDefault();
        public Reference GetTaggedReference() => references.FirstOrDefault();

        /// <summary>The free end of the first leader (only while the end condition is Free).</summary>
        public XYZ LeaderEnd
        {
            get => GetLeaderEnd(references[0]);
            set => SetLeaderEnd(references[0], value);
        }

        /// <summary>Creates a tag of the reference in the view, with its head at the point and the type as its type.</summary>
        public static IndependentTag Create(Document document, ElementId tagTypeId, ElementId ownerViewId, Reference reference, bool addLeader, TagOrientation orientation, XYZ point)
        {
            var view = document.GetElement(ownerViewId) as View ?? throw new Autodesk.Revit.Exceptions.ArgumentException("The owner view is not a view of the document.");
            if (!document.IsModifiable) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document is not modifiable.");
            var tag = document.AddElement(new IndependentTag(document, view, point, reference) { HasLeader = addLeader, TypeId = tagTypeId });
            tag.Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_MultiCategoryTags);
            // The label shows the tagged element's name (the stand-in has no tag family labels).
            tag.TagText = tag.GetTaggedLocalElement()?.Name ?? string.Empty;
            return tag;
        }

        public bool CanLeaderEndConditionBeAssigned(LeaderEndCondition condition) => HasLeader;

        public XYZ GetLeaderEnd(Reference reference)
        {
            Leader leader = LeaderOf(reference);
            if (leaderEndCondition != LeaderEndCondition.Free)
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The leader end can be read only while the leader end condition is Free.");
            return leader.End ?? AttachedPoint(reference);
        }

        public void SetLeaderEnd(Reference reference, XYZ point)
        {
            Leader leader = LeaderOf(reference);
            if (leaderEndCondition != LeaderEndCondition.Free)
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The leader end can be set only while the leader end condition is Free.");
            leader.End = point;
        }

        public bool HasLeaderElbow(Reference reference) => LeaderOf(reference).Elbow != null;

        public XYZ GetLeaderElbow(Reference reference)
        {
            Leader leader = LeaderOf(reference);
            if (leader.Elbow == null) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The leader has no elbow.");
            return leader.Elbow;
        }

        public void SetLeaderElbow(Reference reference, XYZ point) => LeaderOf(reference).Elbow = point;

        public override BoundingBoxXYZ get_BoundingBox(View view)
        {
            View owner = Document.GetElement(OwnerViewId) as View ?? view;
            XYZ right = (owner?.RightDirection ?? XYZ.BasisX) * (HeadWidth * 0.5);
            XYZ up = (owner?.UpDirection ?? XYZ.BasisY) * (HeadHeight * 0.5);
            var points = new List<XYZ> { TagHeadPosition + right + up, TagHeadPosition + right - up, TagHeadPosition - right + up, TagHeadPosition - right - up };
            if (HasLeader)
                foreach (Reference reference in references)
                {
                    Leader leader = leaders[reference];
                    points.Add(leaderEndCondition == LeaderEndCondition.Free ? leader.End ?? AttachedPoint(reference) : AttachedPoint(reference));
                    if (leader.Elbow != null) points.Add(leader.Elbow);
                }
            points.RemoveAll(p => p == null);
            return new BoundingBoxXYZ
            {
                Min = new XYZ(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z)),
                Max = new XYZ(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z)),
            };
        }

        private Leader LeaderOf(Reference reference)
        {
            Reference own = references.FirstOrDefault(r => r == reference || (r.ElementId == reference.ElementId && r.LinkedElementId == reference.LinkedElementId));
            if (own == null) throw new Autodesk.Revit.Exceptions.ArgumentException("The reference is not tagged by this tag.");
            if (!HasLeader) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The tag has no leader.");
            return leaders[own];
        }

        private Element ResolveElement(Reference reference)
        {
            if (reference.LinkedElementId == ElementId.InvalidElementId) return Document.GetElement(reference.ElementId);
            return (Document.GetElement(reference.ElementId) as RevitLinkInstance)?.GetLinkDocument()?.GetElement(reference.LinkedElementId);
        }

        /// <summary>Where an attached leader meets its element: the location point, the curve's middle, or the box centre.</summary>
        private XYZ AttachedPoint(Reference reference)
        {
            Element element = ResolveElement(reference);
            Transform transform = reference.LinkedElementId == ElementId.InvalidElementId ? null : (Document.GetElement(reference.ElementId) as RevitLinkInstance)?.GetTotalTransform();
            XYZ point = null;
            switch (element?.Location)
            {
                case LocationPoint lp: point = lp.Point; break;
                case LocationCurve lc: point = lc.Curve.Evaluate(0.5, true); break;
                default:
                    BoundingBoxXYZ box = element?.get_BoundingBox(null);
                    if (box != null) point = (box.Min + box.Max) * 0.5;
                    break;
            }
            return point == null || transform == null ? point : transform.OfPoint(point);
        }
    }
}
