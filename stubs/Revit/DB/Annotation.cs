// Stand-in for the host's API (Autodesk.Revit.DB): room, space and area tags, text notes and filled
// regions, each a view-specific element of its owner view.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    /// <summary>A tag of a spatial element (room, space, area) with its head and leader end.</summary>
    public class SpatialElementTag : Element
    {
        public SpatialElementTag(Document document, View ownerView, XYZ headPosition) : base(document)
        {
            OwnerViewId = ownerView.Id;
            TagHeadPosition = headPosition;
            Location = new TagHeadLocation(() => TagHeadPosition, point => TagHeadPosition = point);
        }

        public XYZ TagHeadPosition { get; set; }
        public bool HasLeader { get; set; }
        public XYZ LeaderEnd { get; set; }
        public bool HasElbow { get; set; }
        public XYZ LeaderElbow { get; set; }
        public virtual bool IsOrphaned => true;
        /// <summary>The text the tag shows.</summary>
        public string TagText { get; set; } = string.Empty;
        /// <summary>The view the tag is in.</summary>
        public View View => Document.GetElement(OwnerViewId) as View;
        /// <summary>Whether the tag tags an element of a linked model.</summary>
        public virtual bool IsTaggingLink => false;
    }

    public class AreaTag : SpatialElementTag
    {
        public AreaTag(Document document, View ownerView, XYZ headPosition, Area area) : base(document, ownerView, headPosition) { Area = area; }
        public Area Area { get; }
        public override bool IsOrphaned => Area == null || !Area.IsValidObject;
    }

    public class Area : SpatialElement
    {
        public Area(Document document) : base(document) { }
        public AreaScheme AreaScheme { get; set; }
    }

    public class TextNote : Element
    {
        public TextNote(Document document, View ownerView, XYZ coord, string text) : base(document)
        {
            OwnerViewId = ownerView.Id;
            Coord = coord;
            Text = text;
        }

        public XYZ Coord { get; set; }
        public string Text { get; set; }
        public XYZ BaseDirection { get; set; } = XYZ.BasisX;
        public XYZ UpDirection { get; set; } = XYZ.BasisY;
        /// <summary>The text box size on paper (feet).</summary>
        public double Width { get; set; }
        public double Height { get; set; }
        public HorizontalTextAlignment HorizontalAlignment { get; set; }
        public VerticalTextAlignment VerticalAlignment { get; set; }
        public IList<Leader> Leaders { get; } = new List<Leader>();
        public IList<Leader> GetLeaders() => Leaders;
    }

    /// <summary>A text note's leader: where it starts at the note (Anchor), bends (Elbow) and ends.</summary>
    public class Leader
    {
        public XYZ Anchor { get; set; }
        public XYZ Elbow { get; set; }
        public XYZ End { get; set; }
    }

    public class FilledRegionType : ElementType
    {
        public FilledRegionType(Document document) : base(document) { }
        public bool IsMasking { get; set; }
        public ElementId ForegroundPatternId { get; set; } = ElementId.InvalidElementId;
        public ElementId BackgroundPatternId { get; set; } = ElementId.InvalidElementId;
    }

    public partial class FilledRegion : Element
    {
        public FilledRegion(Document document) : base(document) { }
        public bool IsMasking { get; set; }
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    /// <summary>A room tag: the room it tags, in this document or through a link.</summary>
    public class RoomTag : SpatialElementTag
    {
        public RoomTag(Document document, View ownerView, XYZ headPosition, LinkElementId taggedRoomId) : base(document, ownerView, headPosition) { TaggedRoomId = taggedRoomId; }
        public LinkElementId TaggedRoomId { get; }
        public ElementId TaggedLocalRoomId => TaggedRoomId.LinkInstanceId == ElementId.InvalidElementId ? TaggedRoomId.HostElementId : ElementId.InvalidElementId;
        public Room Room => Document.GetElement(TaggedLocalRoomId) as Room;
        public override bool IsOrphaned => TaggedRoomId.LinkInstanceId == ElementId.InvalidElementId && Room == null;
        public override bool IsTaggingLink => TaggedRoomId.LinkInstanceId != ElementId.InvalidElementId;
    }

    public class RoomTagType : FamilySymbol
    {
        public RoomTagType(Document document) : base(document) { }
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public class SpaceTag : SpatialElementTag
    {
        public SpaceTag(Document document, View ownerView, XYZ headPosition, Space space) : base(document, ownerView, headPosition) { Space = space; }
        public Space Space { get; }
        public override bool IsOrphaned => Space == null || !Space.IsValidObject;
    }

    public class SpaceTagType : FamilySymbol
    {
        public SpaceTagType(Document document) : base(document) { }
    }
}

namespace Autodesk.Revit.DB.Visual
{
    /// <summary>A rendering asset of a material (the tagging code imports this namespace and uses none of it).</summary>
    public class Asset
    {
        public string Name { get; set; }
    }
}
