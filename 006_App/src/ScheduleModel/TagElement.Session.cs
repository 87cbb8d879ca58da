using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using CurveHelpers;
using ElementHelpers;
using GeometryModel;

namespace ScheduleModel
{
    // The review's tag models of existing tags: members and types that
    // TagExtensions4.CreateTagModel/BuildTagLookup and the review's leader directions
    // (TagExtensions2.4/2.5, TagExtensions3.FlipLeaderSide) use. A run element (CenterBase) is a model
    // item: CreateTagModel makes a solid tag model for one that is neither grouped nor connected.

    public partial class TagElement
    {
        private TagSession session;

        /// <summary>The tag's geometry (a new empty one until it is set).</summary>
        public TagSession GetSession() => session ?? (session = new TagSession());

        public void SetSession(TagSession value) => session = value;

        /// <summary>The element the tag model is built for (its centre).</summary>
        public CenterBase GetPrimaryItem() => center;

        public void SetPrimaryItem(CenterBase value) => center = value;

        /// <summary>The element's plan geometry: its anchor, centre and path direction.</summary>
        public ElementGeometry GetGeometry() => new ElementGeometry(center);

        /// <summary>A copy of the model with its own geometry (the element and links are shared).</summary>
        public T DeepCopy<T>() where T : TagElement
        {
            TagElement copy = ItemOperations.ListExtensions.Clone(this);
            copy.session = session?.Copy();
            return (T)copy;
        }
    }

    /// <summary>
    /// The plan geometry of a tagged element: its point (anchor), the middle of its path for an
    /// element along a path (centre, else the point), and the direction of a straight path (null
    /// for other elements).
    /// </summary>
    public class ElementGeometry
    {
        private readonly CenterBase element;

        public ElementGeometry(CenterBase element)
        {
            this.element = element;
        }

        private List<Candidate> PathPoints() => (element as ConnectedElement)?.GetPath()?.GetPoints() ?? new List<Candidate>();

        public Candidate GetAnchor() => element?.GetPoint() == null ? null : VectorConverter.ToCandidate(element.GetPoint());

        public Candidate GetCenter() => PathPoints().Any() ? CurveMeasures.GetCentroid(PathPoints()) : GetAnchor();

        public DirectionInfo GetDirection()
        {
            List<Candidate> points = PathPoints();
            if (points.Count < 2) return null;
            DirectionInfo along = points.Last() - points.First();
            return along.GetLength() == 0 ? null : CurveTransforms.Normalize(along);
        }

        /// <summary>The length of the element's path (zero without one).</summary>
        public double GetLength() => (element as ConnectedElement)?.GetPath()?.GetLength() ?? 0;
    }

    public partial class ItemRecord
    {
        public void SetItems(List<CenterBase> items)
        {
            GetCenters().Clear();
            GetCenters().AddRange(items);
        }

    }

    public partial class PlanarElement
    {
        private LeaderAttachment leaderAttachment;

        public void SetItems(List<CenterBase> items)
        {
            GetCenters().Clear();
            GetCenters().AddRange(items);
        }

        /// <summary>How the leader is attached (free: the tag's leader end is kept).</summary>
        public void SetPlacement(LeaderAttachment value) => leaderAttachment = value;

        public LeaderAttachment GetLeaderAttachment() => leaderAttachment;
    }

    public partial class SolidElement
    {
        private LeaderSide leaderSide;

        public void SetPlacement(LeaderSide value) => leaderSide = value;

        public LeaderSide GetLeaderSide() => leaderSide;
    }

    /// <summary>The side of a solid's tag its leader leaves from (the callers' names, in order of first use).</summary>
    public enum LeaderSide
    {
        Below = 0,
        Above,
        Opposite,
        Right,
        Left
    }

    /// <summary>How a planar element's leader is attached (the callers name only Free).</summary>
    public enum LeaderAttachment
    {
        None = 0,
        Free
    }

    /// <summary>A set of runs of connected elements (each run tagged as one group).</summary>
    public partial class ConnectionSet
    {
        private readonly List<List<ConnectedElement>> groups = new List<List<ConnectedElement>>();

        public List<List<ConnectedElement>> GetGroups() => groups;
    }

    public partial class ItemContext
    {
        private readonly List<ConnectionSet> connectionSets = new List<ConnectionSet>();
        private readonly List<App.Codes.ElementGroup> elementGroups = new List<App.Codes.ElementGroup>();
        private readonly List<App.Codes.ElementGroup> nestedSets = new List<App.Codes.ElementGroup>();

        /// <summary>The runs of connected elements that are tagged as groups (none unless added).</summary>
        public List<ConnectionSet> GetConnectionSets() => connectionSets;

        /// <summary>The groups of grouped elements (none unless added).</summary>
        public List<App.Codes.ElementGroup> GetElementGroups() => elementGroups;

        /// <summary>Groups inside groups (none unless added).</summary>
        public List<App.Codes.ElementGroup> GetNestedSets() => nestedSets;

        /// <summary>The sources whose elements are members of groups.</summary>
        public List<ElementSource> GetGroupedSources() => GetSources().Where(source => source.GetItems().Any() && source.GetItems().All(item => item is GroupedElement)).ToList();

        /// <summary>The sources whose elements lie along paths.</summary>
        public List<ElementSource> GetConnectedSources() => GetSources().Where(source => source.GetItems().Any() && source.GetItems().All(item => item is ConnectedElement)).ToList();

        /// <summary>The other sources (single model elements).</summary>
        public List<ElementSource> GetModelSources() => GetSources().Except(GetGroupedSources()).Except(GetConnectedSources()).ToList();
    }

    public partial class ElementSource
    {
        /// <summary>The elements of the source's run items.</summary>
        public List<CenterBase> GetItems() => Items.Select(item => item.GetCenter()).Where(item => item != null).ToList();
    }

    public partial class ExportTransformContext
    {
        /// <summary>The leader direction of the review's forward arrangement: the view's right direction (X without a view).</summary>
        public DirectionInfo GetForwardDirection() => GetView() == null ? new DirectionInfo(1, 0, 0) : VectorConverter.ToDirection(GetView().RightDirection);

        /// <summary>The opposite of <see cref="GetForwardDirection"/>.</summary>
        public DirectionInfo GetReverseDirection() => -GetForwardDirection();
    }
}

namespace ScheduleModel
{
    public partial class ScaleSource
    {
        private readonly System.Collections.Generic.List<ItemWrapper> wrappers = new System.Collections.Generic.List<ItemWrapper>();

        /// <summary>The tag types offered for an element under this override (none unless added).</summary>
        public System.Collections.Generic.List<ItemWrapper> GetWrappers() => wrappers;
    }
}
