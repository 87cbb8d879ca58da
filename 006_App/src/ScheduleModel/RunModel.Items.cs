using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using ElementModel;

namespace ScheduleModel
{
    // The run items of a tagging run over views.

    public partial class TagElement : Utilities.ModelItem
    {
        private TagElement parent;
        private readonly List<TagElement> children = new List<TagElement>();

        /// <summary>The item the run keeps as it is: a single element's own centre (groups have none).</summary>
        public CenterBase GetPrimary() => this is ItemRecord ? null : GetCenter();

        /// <summary>The items a group stands for; a single element stands for itself.</summary>
        public List<TagElement> GetMembers() => children.Any() ? children : new List<TagElement> { this };

        /// <summary>The record of the item's placed tag (null before it is placed).</summary>
        public TagRecord GetPlacement() => GetLinks().OfType<App.Codes.ElementLink>().Select(link => link.Target).FirstOrDefault(record => record != null);

        /// <summary>The item as the layout moves it (the item itself).</summary>
        public TagElement GetPolylines() => this;

        /// <summary>A copy of the item for a layout, with its own clash set and no links.</summary>
        public TagElement MoveToZero()
        {
            TagElement copy = (TagElement)MemberwiseClone();
            copy.links = new List<App.Codes.ElementLink>(links);
            copy.clashes = null;
            return copy;
        }

        /// <summary>The first attachment of the type.</summary>
        public T FindChild<T>(string name) where T : class => GetLinks().OfType<T>().FirstOrDefault();

        /// <summary>The item's references to other tags: the tags its tag clashes with.</summary>
        public TagReferences GetReferenceList() => new TagReferences(GetClashes().GetTagClashes());

        /// <summary>The group the item belongs to (null for an item of its own).</summary>
        public TagElement GetParent() => parent;

        /// <summary>The items of a group (folded into its value when it has no group of its own).</summary>
        public List<TagElement> GetChildren() => children;

        public void AddChild(TagElement child)
        {
            child.parent = this;
            children.Add(child);
        }

        public override string GetDiagnosticCategorySignature() => GetCenter()?.GetElement()?.Category?.Id.Value.ToString() ?? string.Empty;
    }

    /// <summary>A run item's references to other tags.</summary>
    public class TagReferences
    {
        private readonly List<ClashItem> leaderRefs;

        public TagReferences(List<ClashItem> leaderRefs)
        {
            this.leaderRefs = leaderRefs;
        }

        public List<ClashItem> GetLeaderRefs() => leaderRefs;
    }

    public partial class ItemRecord
    {
        private TagKind kind = TagKind.Attached;

        public TagKind GetKind() => kind;

        public void SetKind(TagKind value) => kind = value;

        /// <summary>The number of leaders of the one tag.</summary>
        public double CountLeaders() => GetCenters().Count;
    }

    public partial class PlanarElement
    {
        /// <summary>The number of pieces the one tag stands for.</summary>
        public double CountPieces() => GetCenters().Count;
    }

    public partial class ClashSet
    {

        // The four clash counts the run's fitness weighs.
        public double CountTagClashes() => GetTagClashes().Count;

        public double CountElementClashes() => GetElementClashes().Count;

        public double CountLinkClashes() => GetLinkClashes().Count;

        public double CountAnnotationClashes() => GetAnnotationClashes().Count;
    }

    /// <summary>The scale of the view an element is tagged in (its model length per paper length).</summary>
    public partial class ScaleSource
    {
        private readonly double scale = 1;

        public ScaleSource()
        {
        }

        public ScaleSource(double scale)
        {
            this.scale = scale;
        }

        public double GetScale() => scale;
    }

    public partial class ExclusionRule
    {
        private double offset;
        private bool cropActive;
        private readonly Dictionary<long, List<long>> hostMap = new Dictionary<long, List<long>>();
        private readonly List<GeometryModel.Candidate> outline = new List<GeometryModel.Candidate>();

        public double GetOffset() => offset;

        public void SetOffset(double value) => offset = value;

        public bool IsCropActive() => cropActive;

        public void SetCropActive(bool value) => cropActive = value;

        /// <summary>The ids of the elements each host element hosts (none unless added).</summary>
        public Dictionary<long, List<long>> GetHostMap() => hostMap;

        /// <summary>The outline points of the run's elements, when the run records one (none unless added).</summary>
        public List<GeometryModel.Candidate> GetOutline() => outline;
    }

    /// <summary>The context of a run over a view: its settings, item sources, references to existing tags and the items' planned heads.</summary>
    public partial class ItemContext
    {
        private ClashSettings settings;
        private List<ElementSource> sources = new List<ElementSource>();
        private List<ReferenceBase> references = new List<ReferenceBase>();
        private Dictionary<TagElement, XYZ> heads = new Dictionary<TagElement, XYZ>();
        private readonly List<RuleEntry> rules = new List<RuleEntry>();
        private readonly List<ExclusionEntry> exclusions = new List<ExclusionEntry>();
        private readonly List<ConditionEntry> conditions = new List<ConditionEntry>();
        private readonly List<List<TagElement>> fixedItems = new List<List<TagElement>>();

        public ItemContext()
        {
        }

        public ItemContext(ClashSettings settings, List<ElementSource> sources)
        {
            this.settings = settings;
            this.sources = sources;
        }

        public ClashSettings GetSettings() => settings;

        public List<TagElement> GetItems() => sources.SelectMany(source => source.Items).ToList();

        public ItemContext GetScope() => this;

        public ExclusionRule GetTransformContext() => settings?.GetContext();

        public Dictionary<TagElement, XYZ> GetHeads() => heads;

        public void SetHeads(Dictionary<TagElement, XYZ> value) => heads = value;

        public List<RuleEntry> GetRules() => rules;

        public List<ExclusionEntry> GetExclusions() => exclusions;

        public List<ConditionEntry> GetConditions() => conditions;

        public List<ElementSource> GetSources() => sources;

        public List<ReferenceBase> GetReferences() => references;

        public void SetReferences(List<ReferenceBase> value) => references = value;

        /// <summary>Items the run keeps in place (none unless added).</summary>
        public List<List<TagElement>> GetFixedItems() => fixedItems;
    }
}
