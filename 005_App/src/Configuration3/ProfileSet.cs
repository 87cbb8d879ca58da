/*
 * Bundles a fixed set of named sub-objects, each of its own type, into one IItem record, so a
 * ProfileSet can sit in ItemList.Items next to ConfigOptions. Every property is a virtual
 * pass-through to a private field that is created with new when the ProfileSet is constructed, so
 * a fresh instance has no null members and no sub-object shared with another instance. Setters
 * accept any value, including null or an object already held elsewhere, and replace the whole
 * sub-object rather than copying into it.
 */
using Newtonsoft.Json;
using App.Data;
using Geometry;
using Core;

namespace Configuration3
{
    public class ProfileSet : RecordBase, IItem, IDescribable
    {
        /// <summary>
        /// Assigning Header, Footer or Margins swaps the reference, so code still holding the
        /// previous object keeps seeing the old one, not the new.
        /// </summary>
        public virtual FilterPair Header
        {
            get => header;
            set => header = value;
        }
        public virtual SourceBundle Footer
        {
            get => footer;
            set => footer = value;
        }
        public virtual ScopedFilter Margins
        {
            get => margins;
            set => margins = value;
        }

        /// <summary>
        /// Reading Padding or Borders returns the live stored instance, so changes made through the
        /// returned object change this ProfileSet directly.
        /// </summary>
        public virtual LabelBundle Padding
        {
            get => padding;
            set => padding = value;
        }
        public virtual SelectionBundle Borders
        {
            get => borders;
            set => borders = value;
        }

        /// <summary>
        /// Each slot-typed property from here to Layout is independent: replacing one leaves the
        /// others untouched, and nothing ties their values together.
        /// </summary>
        public virtual QueuedSlot Shadow
        {
            get => shadow;
            set => shadow = value;
        }
        public virtual BeaconSlot Highlight
        {
            get => highlight;
            set => highlight = value;
        }

        public virtual DraftSlot Tooltip
        {
            get => tooltip;
            set => tooltip = value;
        }
        public virtual TagSlot Legend
        {
            get => legend;
            set => legend = value;
        }

        public virtual AnchorSlot Axis
        {
            get => axis;
            set => axis = value;
        }
        public virtual TertiarySlot Grid
        {
            get => grid;
            set => grid = value;
        }

        public virtual BadgeSlot Scale
        {
            get => scale;
            set => scale = value;
        }
        public virtual FallbackSlot Label
        {
            get => label;
            set => label = value;
        }

        public virtual MarkerSlot Marker
        {
            get => marker;
            set => marker = value;
        }
        public virtual ArchiveSlot Series
        {
            get => series;
            set => series = value;
        }
        public virtual RibbonSlot Background
        {
            get => background;
            set => background = value;
        }
        public virtual PendingSlot Foreground
        {
            get => foreground;
            set => foreground = value;
        }
        public virtual CursorSlot Ruler
        {
            get => ruler;
            set => ruler = value;
        }
        public virtual BackupSlot Theme
        {
            get => theme;
            set => theme = value;
        }

        /// <summary>
        /// Assigning null to Margin2 or Layout is allowed and only fails later, where a caller
        /// dereferences the member.
        /// </summary>
        public virtual OwnerSlot Margin2
        {
            get => margin2;
            set => margin2 = value;
        }
        public virtual SecondaryFilterSlot Layout
        {
            get => layout;
            set => layout = value;
        }


        /// <summary>
        /// Each initializer runs for every new ProfileSet before the RecordBase constructor runs,
        /// so even code in that constructor finds these members already created.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private FilterPair header = new FilterPair();
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private SourceBundle footer = new SourceBundle();
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private ScopedFilter margins = new ScopedFilter();

        /// <summary>
        /// The attribute hides these fields from debugger variable windows, so a debugger shows
        /// their values only through the public properties above.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private LabelBundle padding
            = new LabelBundle();
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private SelectionBundle borders
            = new SelectionBundle();
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private QueuedSlot shadow
            = new QueuedSlot();
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private BeaconSlot highlight
            = new BeaconSlot();
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private DraftSlot tooltip
            = new DraftSlot();
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private TagSlot legend
            = new TagSlot();
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private AnchorSlot axis
            = new AnchorSlot();
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private TertiarySlot grid
            = new TertiarySlot();
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private BadgeSlot scale
            = new BadgeSlot();
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private FallbackSlot label
            = new FallbackSlot();
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private MarkerSlot marker
            = new MarkerSlot();
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private ArchiveSlot series
            = new ArchiveSlot();
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private RibbonSlot background
            = new RibbonSlot();
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private PendingSlot foreground
            = new PendingSlot();
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private CursorSlot ruler
            = new CursorSlot();
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private BackupSlot theme
            = new BackupSlot();
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private OwnerSlot margin2
            = new OwnerSlot();
        /// <summary>
        /// Field initializers run in textual order, so this SecondaryFilterSlot is constructed
        /// after every other sub-object listed above.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private SecondaryFilterSlot layout
            = new SecondaryFilterSlot();

    }
}
