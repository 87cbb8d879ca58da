using System.Collections.Generic;
using Autodesk.Revit.DB;
using App.Codes;

namespace ScheduleModel
{
    /// <summary>
    /// One element of a tagging run: the element to tag, as its
    /// <see cref="CenterBase"/>, and the links to the tags placed for it.
    /// </summary>
    public partial class TagElement
    {
        private CenterBase center;
        private List<ElementLink> links = new List<ElementLink>();

        public TagElement()
        {
        }

        public TagElement(CenterBase center)
        {
            this.center = center;
        }

        public CenterBase GetCenter() => center;

        /// <summary>The element as the review reads it (the same centre).</summary>
        public CenterBase GetSource() => center;

        public List<ElementLink> GetLinks() => links;
    }

    /// <summary>
    /// An element to tag as the engine sees it: the element (in the model, or in a link with its
    /// link instance) and the point in the view where its tag goes.
    /// </summary>
    public class CenterBase : SharedModels.ModelItem
    {
        private readonly Element element;
        private readonly RevitLinkInstance link;
        private readonly XYZ point;

        public CenterBase(Element element, XYZ point, RevitLinkInstance link = null)
        {
            this.element = element;
            this.point = point;
            this.link = link;
        }

        public Element GetElement() => element;

        public RevitLinkInstance GetLink() => link;

        public XYZ GetPoint() => point;

        private readonly List<ItemWrapper> tagTypes = new List<ItemWrapper>();

        /// <summary>The element's family as the review reads it: its family calls reach the element itself.</summary>
        public CenterBase GetFamily() => this;

        /// <summary>The tag types offered for the element (none until the run's settings add them).</summary>
        public List<ItemWrapper> GetTagTypes() => tagTypes;
    }

    /// <summary>An element of a run that one tag points at with several leaders.</summary>
    public partial class ItemRecord : TagElement
    {
        private readonly List<CenterBase> centers = new List<CenterBase>();

        public List<CenterBase> GetCenters() => centers;
    }

    /// <summary>An element of a run that stands for several planar pieces, tagged once.</summary>
    public partial class PlanarElement : TagElement
    {
        private readonly List<CenterBase> centers = new List<CenterBase>();

        public List<CenterBase> GetCenters() => centers;
    }

    /// <summary>The elements of one row of a run, tagged together.</summary>
    public partial class TagGroup
    {
        private List<TagElement> elements = new List<TagElement>();

        public List<TagElement> GetElements() => elements;

        public void SetElements(List<TagElement> value) => elements = value;
    }

    /// <summary>How requests are made: the callers' names, in order of first use (not in the source).</summary>
    public enum ItemMode
    {
        Typed = 0,
        Connected = 1,
        Offline = 2
    }

    /// <summary>
    /// How leaders end: free by default, attached to the element when all leaders are attached
    /// (the callers name that value both ways).
    /// </summary>
    public enum LeaderMode
    {
        Free = 0,
        AllLeadersAttached = 1,
        Attached = AllLeadersAttached
    }
}

namespace ScheduleModel
{
    using System.Collections.Generic;
    using GeometryModel;

    /// <summary>The side of its element a tag is attached at (the callers' names; None is the unset side).</summary>
    public enum AttachmentPoint
    {
        None = 0,
        Bottom = 1,
        Top,
        Side,
        Middle
    }

    public partial class TagElement
    {
        private CenterBase host;
        private AttachmentPoint side = AttachmentPoint.None;

        /// <summary>The element as its host kind (grouped, connected); the element itself when none is set.</summary>
        public CenterBase GetHost() => host ?? center;

        public void SetHost(CenterBase value) => host = value;

        public AttachmentPoint GetSide() => side;

        public void SetSide(AttachmentPoint value) => side = value;
    }

    public partial class TagElement
    {
        private ClashSet clashes;

        /// <summary>What the element's tag clashes with, keyed by the element.</summary>
        public ClashSet GetClashes() => clashes ?? (clashes = new ClashSet(KeyHelpers.ActiveViewAccessor.GetKey(this)));
    }

    /// <summary>
    /// The clashes of one tag: with other tags, elements, linked elements
    /// and annotations, under the key of the tagged element.
    /// </summary>
    public partial class ClashSet
    {
        private readonly ElementModel.ElementKey key;
        private readonly List<ClashItem> tagClashes = new List<ClashItem>();
        private readonly List<ClashItem> elementClashes = new List<ClashItem>();
        private readonly List<ClashItem> linkClashes = new List<ClashItem>();
        private readonly List<ClashItem> annotationClashes = new List<ClashItem>();

        public ClashSet(ElementModel.ElementKey key)
        {
            this.key = key;
        }

        public ElementModel.ElementKey GetKey() => key;

        public List<ClashItem> GetTagClashes() => tagClashes;

        public List<ClashItem> GetElementClashes() => elementClashes;

        public List<ClashItem> GetLinkClashes() => linkClashes;

        public List<ClashItem> GetAnnotationClashes() => annotationClashes;
    }

    /// <summary>One clash: the element (a tag, for tag clashes) that is clashed with.</summary>
    public partial class ClashItem
    {
        private readonly Autodesk.Revit.DB.ElementId elementId;

        /// <summary>A rule entry of a run's filter (no element).</summary>
        public ClashItem()
        {
        }

        public ClashItem(Autodesk.Revit.DB.ElementId elementId)
        {
            this.elementId = elementId;
        }

        public Autodesk.Revit.DB.ElementId GetElementId() => elementId;
    }

    /// <summary>An element tagged as a member of a group.</summary>
    public class GroupedElement : CenterBase
    {
        public GroupedElement(Autodesk.Revit.DB.Element element, Autodesk.Revit.DB.XYZ point, Autodesk.Revit.DB.RevitLinkInstance link = null) : base(element, point, link)
        {
        }
    }

    /// <summary>An element along a path (a run of connected elements), tagged along its path.</summary>
    public partial class ConnectedElement : CenterBase
    {
        private readonly GeometrySketch path;

        public ConnectedElement(Autodesk.Revit.DB.Element element, Autodesk.Revit.DB.XYZ point, GeometrySketch path, Autodesk.Revit.DB.RevitLinkInstance link = null) : base(element, point, link)
        {
            this.path = path;
        }

        public GeometrySketch GetPath() => path;
    }
}
