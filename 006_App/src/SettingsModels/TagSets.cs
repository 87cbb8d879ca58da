/*
 * Holds the settings objects for tag alignment, shaped for JSON with Newtonsoft.Json. TagSetBase
 * carries the flags and the TagEntry list shared by row, dimension and leader sets, and each of
 * those subclasses adds one options object. AlignConfig gathers the three set lists with layout
 * rules, offsets and behaviour defaults, and HostOptions holds host settings. Field initializers
 * give the defaults that stand when loaded JSON lacks a property, while Category and TagSymbolId
 * are filled at run time instead of being saved.
 */
namespace SettingsModels
{
    /// <summary>
    /// One tag in a set, kept as plain values: a long id, its text, a placement kind and a
    /// CoordinatePoint; nothing is validated when a value is set.
    /// </summary>
    public class TagEntry
    {
        /// <summary>
        /// Never hides the backing field in the debugger so only the property shows; the same
        /// attribute repeats on every backing field below.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private long tagId;
        public long TagId
        {
            get => tagId;
            set => tagId = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string tagText;
        public string TagText
        {
            get => tagText;
            set => tagText = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private App.ElementExport.PlacementKind placement;
        public App.ElementExport.PlacementKind Placement
        {
            get => placement;
            set => placement = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private CoordinatePoint position;
        public CoordinatePoint Position
        {
            get => position;
            set => position = value;
        }
    }

    /// <summary>
    /// A tag set for leaders whose leader style starts as a new LeaderStyleOptions, so reads do not
    /// meet null unless null is assigned.
    /// </summary>
    public class AlignmentSettings : TagSetBase
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private LeaderStyleOptions leaderStyle = new LeaderStyleOptions();
        public LeaderStyleOptions LeaderStyle
        {
            get => leaderStyle;
            set => leaderStyle = value;
        }
    }

    /// <summary>
    /// Base for row, dimension and leader sets: flags, a label and the ordered Entries list. All
    /// flags start false, Label starts null, and Entries starts empty.
    /// </summary>
    public class TagSetBase
    {
        // The default tag type of a category that the start dialog reads from the active view
        // (StartTagSession; not saved with the settings).
        [Newtonsoft.Json.JsonIgnore]
        public Autodesk.Revit.DB.BuiltInCategory Category { get; set; }
        /// <summary>
        /// Also left out of JSON; ElementId is a class, so after loading this stays null until code
        /// sets it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Autodesk.Revit.DB.ElementId TagSymbolId { get; set; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isLocked;
        public bool IsLocked
        {
            get => isLocked;
            set => isLocked = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isVisible;
        public bool IsVisible
        {
            get => isVisible;
            set => isVisible = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string label;
        public string Label
        {
            get => label;
            set => label = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isSelected;
        public bool IsSelected
        {
            get => isSelected;
            set => isSelected = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isHidden;
        public bool IsHidden
        {
            get => isHidden;
            set => isHidden = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isPinned;
        public bool IsPinned
        {
            get => isPinned;
            set => isPinned = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isGrouped;
        public bool IsGrouped
        {
            get => isGrouped;
            set => isGrouped = value;
        }
        /// <summary>
        /// Starts empty rather than null; Newtonsoft by default adds loaded items into this
        /// existing list, and the setter can still replace it, even with null.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<TagEntry> entries = new System.Collections.Generic.List<TagEntry>();
        public System.Collections.Generic.List<TagEntry> Entries
        {
            get => entries;
            set => entries = value;
        }
    }

    /// <summary>
    /// A tag set for dimensions, carrying one DimensionFormat created with each instance.
    /// </summary>
    public class DimensionSettings : TagSetBase
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private DimensionFormat dimension = new DimensionFormat();
        public DimensionFormat Dimension
        {
            get => dimension;
            set => dimension = value;
        }
    }

    public partial class AlignConfig
    {
        /// <summary>
        /// Layout rules start as a fresh object, one per config instance.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private LayoutRules layout = new LayoutRules();
        public LayoutRules Layout
        {
            get => layout;
            set => layout = value;
        }

        /// <summary>
        /// The three lists split tag sets by kind into rows, dimensions and leaders, and all start
        /// empty.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<RowSettings> rows = new System.Collections.Generic.List<RowSettings>();
        public System.Collections.Generic.List<RowSettings> Rows
        {
            get => rows;
            set => rows = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<DimensionSettings> dimensions = new System.Collections.Generic.List<DimensionSettings>();
        public System.Collections.Generic.List<DimensionSettings> Dimensions
        {
            get => dimensions;
            set => dimensions = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<AlignmentSettings> leaders = new System.Collections.Generic.List<AlignmentSettings>();
        public System.Collections.Generic.List<AlignmentSettings> Leaders
        {
            get => leaders;
            set => leaders = value;
        }
        /// <summary>
        /// Offsets keyed by string with long values; reading a missing key through the indexer
        /// throws KeyNotFoundException, while TryGetValue returns false.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.Dictionary<string, long> offsets = new System.Collections.Generic.Dictionary<string, long>();
        public System.Collections.Generic.Dictionary<string, long> Offsets
        {
            get => offsets;
            set => offsets = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int maxPerRow = 20;
        public int MaxPerRow
        {
            get => maxPerRow;
            set => maxPerRow = value;
        }
        /// <summary>
        /// Defaults to 3, also without any range check.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int minGroupSize = 3;
        public int MinGroupSize
        {
            get => minGroupSize;
            set => minGroupSize = value;
        }
        /// <summary>
        /// The behaviour flags start as: SnapToTags off, ShowGuides on, AllowReflow off, KeepOrder
        /// on and KeepSpacing on; these values stand whenever loaded JSON omits a flag.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool snapToTags = false;
        public bool SnapToTags
        {
            get => snapToTags;
            set => snapToTags = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool showGuides = true;
        public bool ShowGuides
        {
            get => showGuides;
            set => showGuides = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool allowReflow = false;
        public bool AllowReflow
        {
            get => allowReflow;
            set => allowReflow = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool keepOrder = true;
        public bool KeepOrder
        {
            get => keepOrder;
            set => keepOrder = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool keepSpacing = true;
        public bool KeepSpacing
        {
            get => keepSpacing;
            set => keepSpacing = value;
        }
        /// <summary>
        /// Group style starts as Multileader.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Fentetor.Data.LeaderGroupStyle groupStyle = Fentetor.Data.LeaderGroupStyle.Multileader;
        public Fentetor.Data.LeaderGroupStyle GroupStyle
        {
            get => groupStyle;
            set => groupStyle = value;
        }
    }

    /// <summary>
    /// A tag set for rows with its own RowLayout options, created with each instance.
    /// </summary>
    public class RowSettings : TagSetBase
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private RowLayout rowOptions = new RowLayout();
        public RowLayout RowOptions
        {
            get => rowOptions;
            set => rowOptions = value;
        }
    }

    public partial class HostOptions
    {
        /// <summary>
        /// Host options start with the host not shown, Room as the container type and auto sizing
        /// on.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool showHost = false;
        public bool ShowHost
        {
            get => showHost;
            set => showHost = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Fentetor.Data.HostContainerType containerType = Fentetor.Data.HostContainerType.Room;
        public Fentetor.Data.HostContainerType ContainerType
        {
            get => containerType;
            set => containerType = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool autoSize = true;
        public bool AutoSize
        {
            get => autoSize;
            set => autoSize = value;
        }
        /// <summary>
        /// Host element ids kept as long values in an initially empty list; duplicates are not
        /// filtered.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<long> hostIds = new System.Collections.Generic.List<long>();
        public System.Collections.Generic.List<long> HostIds
        {
            get => hostIds;
            set => hostIds = value;
        }
    }
}
