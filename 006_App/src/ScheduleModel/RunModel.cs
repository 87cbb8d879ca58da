using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using ElementModel;

namespace ScheduleModel
{
    // The run model of a tagging run over views (TagExtensions2.TagViews/.TagRun/.11,
    // TagExtensions3.TagLayout, TagExtensions5.Tagging): each element to tag is one run item, tagged at its point; the run's
    // obstacles are the other elements of the view. Enum names are the callers'; their order is
    // arbitrary.

    /// <summary>The elements of a run's row, with the group's id and label (the run tags one batch per view).</summary>
    public class TagBatch : TagGroup
    {
        private long groupId;
        private string label;

        public void SetGroupId(long value) => groupId = value;

        public void SetLabel(string value) => label = value;

        public long GetGroupId() => groupId;

        public string GetLabel() => label;
    }

    /// <summary>The elements of the view a run works around (its obstacles), by role, with the run's rule lists.</summary>
    public partial class TagBuckets
    {
        private List<Element> elements = new List<Element>();
        private Dictionary<ElementId, ElementRole> roles = new Dictionary<ElementId, ElementRole>();
        private List<ClashItem> items = new List<ClashItem>();
        private List<ConditionEntry> conditions = new List<ConditionEntry>();
        private List<ExclusionEntry> exclusions = new List<ExclusionEntry>();
        private List<RuleEntry> rules = new List<RuleEntry>();

        public TagBuckets()
        {
        }

        public TagBuckets(List<Element> elements, Dictionary<ElementId, ElementRole> roles)
        {
            this.elements = elements;
            this.roles = roles;
        }

        public List<Element> GetElements() => elements;

        public void SetElements(List<Element> value) => elements = value;

        public Dictionary<ElementId, ElementRole> GetRoles() => roles;

        public void SetItems(List<ClashItem> value) => items = value;

        public void SetConditionEntries(List<ConditionEntry> value) => conditions = value;

        public void SetExclusionEntries(List<ExclusionEntry> value) => exclusions = value;

        public void SetRuleEntries(List<RuleEntry> value) => rules = value;

        public List<ClashItem> GetItems() => items;

        public List<ConditionEntry> GetConditions() => conditions;

        public List<ExclusionEntry> GetExclusions() => exclusions;

        public List<RuleEntry> GetRules() => rules;
    }

    /// <summary>The role of an obstacle element of a run.</summary>
    public enum ElementRole
    {
        Primary = 0,
        Secondary = 1,
        Other = 2
    }

    /// <summary>How a run lays its tags out (0-2 are the group codes the commands pass; the names are the callers').</summary>
    public enum LayoutMode
    {
        Default = 0,
        Compact = 1,
        Spread = 2
    }

    /// <summary>The kind of a multi-host tag (the callers' names).</summary>
    public enum TagKind
    {
        Attached = 0,
        Detached = 1,
        MultiCategory = 2,
        Start,
        Above,
        Below,
        End,
        Both,
        BothStart,
        BothEnd,
        Inline,
        AnyModelDirection,
        Horizontal
    }

    /// <summary>An axis of a point.</summary>
    public enum PointAxis
    {
        X = 0,
        Y = 1,
        Z = 2
    }

    /// <summary>The tag offset of a run in model length: the view's paper offset times its scale.</summary>
    public partial class TagOffsets
    {
        private readonly double offset;

        public TagOffsets(double offset)
        {
            this.offset = offset;
        }

        public double GetOffset() => offset;
    }

    /// <summary>The keys a run tags and the keys whose elements are tagged already (left out).</summary>
    public partial class TagBounds
    {
        private readonly List<ElementKey> keys;
        private readonly List<ElementKey> taggedKeys;

        public TagBounds(List<ElementKey> keys, List<ElementKey> taggedKeys)
        {
            this.keys = keys;
            this.taggedKeys = taggedKeys;
        }

        public List<ElementKey> GetKeys() => keys;

        public List<ElementKey> GetTaggedKeys() => taggedKeys;
    }

    /// <summary>The run items of one collection of elements (one setting row).</summary>
    public partial class ElementSource
    {
        public List<TagElement> Items { get; set; } = new List<TagElement>();

        public LayoutModel.FilterElement Filter { get; set; }
    }

    /// <summary>A view's state a run changes and puts back: its crop box and whether the crop was on.</summary>
    public class TagRestore
    {
        /// <summary>The view state as part 007's tagging steps save it.</summary>
        public TaggingSteps.SavedViewState State { get; set; }

        public BoundingBoxXYZ CropBox { get; set; }

        public bool CropActive { get; set; }
    }

    /// <summary>The base of the references a run finds (the records of the view's existing tags).</summary>
    public class ReferenceBase
    {
    }

    /// <summary>The groups a run forms from its context: the multi-host groups and the items by host.</summary>
    public class GroupResult
    {
        private readonly List<List<ItemRecord>> groups;
        private readonly Dictionary<CenterBase, List<ItemRecord>> map;

        public GroupResult(List<List<ItemRecord>> groups, Dictionary<CenterBase, List<ItemRecord>> map)
        {
            this.groups = groups;
            this.map = map;
        }

        public List<List<ItemRecord>> GetGroups() => groups;

        public Dictionary<CenterBase, List<ItemRecord>> GetMap() => map;
    }

    /// <summary>The planar pieces and the clashing items a run finds in its context.</summary>
    public class CollisionResult
    {
        private readonly List<List<PlanarElement>> planar;
        private readonly List<List<TagElement>> clashing;

        public CollisionResult(List<List<PlanarElement>> planar, List<List<TagElement>> clashing)
        {
            this.planar = planar;
            this.clashing = clashing;
        }

        public List<List<PlanarElement>> GetPlanar() => planar;

        public List<List<TagElement>> GetClashing() => clashing;
    }

    /// <summary>The groups of a run's elements: typical groups, single elements, and leader groups.</summary>
    public class TagGrouping
    {
        private List<ElementCollection> typical = new List<ElementCollection>();
        private List<ElementCollection> individual = new List<ElementCollection>();
        private List<ElementCollection> leader = new List<ElementCollection>();

        public List<ElementCollection> GetTypicalGroups() => typical;

        public void SetTypicalGroups(List<ElementCollection> value) => typical = value;

        public List<ElementCollection> GetIndividualGroups() => individual;

        public void SetIndividualGroups(List<ElementCollection> value) => individual = value;

        public List<ElementCollection> GetLeaderGroups() => leader;

        public void SetLeaderGroups(List<ElementCollection> value) => leader = value;
    }

    /// <summary>The clusters of typical elements: free ones (tagged alone), linked ones and typical groups.</summary>
    public class TagClusters
    {
        private readonly List<List<Element>> free;
        private readonly List<List<Element>> linked;
        private readonly List<List<Element>> typical;

        public TagClusters(List<List<Element>> free, List<List<Element>> linked, List<List<Element>> typical)
        {
            this.free = free;
            this.linked = linked;
            this.typical = typical;
        }

        public List<List<Element>> GetFreeClusters() => free;

        public List<List<Element>> GetLinkedClusters() => linked;

        public List<List<Element>> GetTypicalClusters() => typical;
    }

    /// <summary>What a run asks of the view: its settings, categories, leader element ids and smallest scale.</summary>
    public class LayoutRequest
    {
        private ClashSettings settings;
        private Dictionary<string, List<ElementId>> leaderIds = new Dictionary<string, List<ElementId>>();
        private List<long> visibleCategories = new List<long>();
        private List<long> includedCategories = new List<long>();
        private List<BuiltInCategory> categories = new List<BuiltInCategory>();
        private double minScale;

        public void SetSettings(ClashSettings value) => settings = value;

        public ClashSettings GetSettings() => settings;

        public void SetLeaderIds(Dictionary<string, List<ElementId>> value) => leaderIds = value;

        public void SetVisibleCategories(List<long> value) => visibleCategories = value;

        public List<long> GetVisibleCategories() => visibleCategories;

        public void SetIncludedCategories(List<long> value) => includedCategories = value;

        public List<long> GetIncludedCategories() => includedCategories;

        public void SetCategories(List<BuiltInCategory> value) => categories = value;

        public void SetMinScale(double value) => minScale = value;

        public double GetMinScale() => minScale;
    }

    /// <summary>Whether a category's elements are tagged and whether they are obstacles of a run.</summary>
    public class CategoryRule
    {
        private readonly long categoryId;
        private readonly bool included;
        private readonly bool visible;

        public CategoryRule(long categoryId, bool included, bool visible)
        {
            this.categoryId = categoryId;
            this.included = included;
            this.visible = visible;
        }

        public long GetCategoryId() => categoryId;

        public bool IsIncluded() => included;

        public bool IsVisible() => visible;
    }

    /// <summary>An element of a run that stands for a solid (counted by its volume).</summary>
    public partial class SolidElement : TagElement
    {
        public double CountSolids() => 0d;
    }

    /// <summary>A run item's head position and box, as the run captures it.</summary>
    public class TagSnapshot
    {
        public XYZ Head { get; set; }
    }
}
