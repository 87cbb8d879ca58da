/*
 * Groups twenty-one style objects, one per area of a layout such as panel, border, toolbar or
 * tooltip, into a single item that can sit in an IItem list. Each field gets a fresh instance from
 * its initializer, so a new bundle starts with no null style and no two bundles share a style
 * object by default. The properties hand out and take those objects by reference: reading Font and
 * changing it alters this bundle, while assigning a new Font replaces the whole object.
 */
using System.Diagnostics;

namespace App.Settings
{
    public class StyleBundle : ModelBases.ModelBase, IItem, ModelBases.IIdentified
    {
        /// <summary>
        /// The debugger attribute hides each backing field so the inspector lists only the public
        /// properties rather than every style twice.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BundleStyles.PanelStyle _panel = new BundleStyles.PanelStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BundleStyles.BorderStyle _border = new BundleStyles.BorderStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BundleStyles.FontStyle _font = new BundleStyles.FontStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BundleStyles.BackgroundStyle _background = new BundleStyles.BackgroundStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BundleStyles.ForegroundStyle _foreground = new BundleStyles.ForegroundStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BundleStyles.MarginStyle _margin = new BundleStyles.MarginStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BundleStyles.HeaderStyle _header = new BundleStyles.HeaderStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BundleStyles.FooterStyle _footer = new BundleStyles.FooterStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BundleStyles.ToolbarStyle _toolbar = new BundleStyles.ToolbarStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BundleStyles.SidebarStyle _sidebar = new BundleStyles.SidebarStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BundleStyles.LegendStyle _legend = new BundleStyles.LegendStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BundleStyles.CaptionStyle _caption = new BundleStyles.CaptionStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BundleStyles.GutterStyle _gutter = new BundleStyles.GutterStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BundleStyles.RibbonStyle _ribbon = new BundleStyles.RibbonStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BundleStyles.TooltipStyle _tooltip = new BundleStyles.TooltipStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BundleStyles.ShadowStyle _shadow = new BundleStyles.ShadowStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BundleStyles.HighlightStyle _highlight = new BundleStyles.HighlightStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BundleStyles.DividerStyle _divider = new BundleStyles.DividerStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BundleStyles.CursorStyle _cursor = new BundleStyles.CursorStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BundleStyles.FrameStyle _frame = new BundleStyles.FrameStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BundleStyles.OverlayStyle _overlay = new BundleStyles.OverlayStyle();

        /// <summary>
        /// Setters assign without a null check, so after Panel is set to null the getter returns
        /// null and callers must guard for it.
        /// </summary>
        public virtual BundleStyles.PanelStyle Panel
        {
            get => _panel;
            set => _panel = value;
        }

        public virtual BundleStyles.BorderStyle Border
        {
            get => _border;
            set => _border = value;
        }

        /// <summary>
        /// Assigning one FontStyle to two bundles makes them share it; a later change made through
        /// either bundle then appears in both.
        /// </summary>
        public virtual BundleStyles.FontStyle Font
        {
            get => _font;
            set => _font = value;
        }

        public virtual BundleStyles.BackgroundStyle Background
        {
            get => _background;
            set => _background = value;
        }

        public virtual BundleStyles.ForegroundStyle Foreground
        {
            get => _foreground;
            set => _foreground = value;
        }

        public virtual BundleStyles.MarginStyle Margin
        {
            get => _margin;
            set => _margin = value;
        }

        /// <summary>
        /// Header and Footer start as separate objects, so editing one leaves the other alone
        /// unless both were set to the same instance.
        /// </summary>
        public virtual BundleStyles.HeaderStyle Header
        {
            get => _header;
            set => _header = value;
        }

        public virtual BundleStyles.FooterStyle Footer
        {
            get => _footer;
            set => _footer = value;
        }

        public virtual BundleStyles.ToolbarStyle Toolbar
        {
            get => _toolbar;
            set => _toolbar = value;
        }

        public virtual BundleStyles.SidebarStyle Sidebar
        {
            get => _sidebar;
            set => _sidebar = value;
        }

        public virtual BundleStyles.LegendStyle Legend
        {
            get => _legend;
            set => _legend = value;
        }

        public virtual BundleStyles.CaptionStyle Caption
        {
            get => _caption;
            set => _caption = value;
        }

        public virtual BundleStyles.GutterStyle Gutter
        {
            get => _gutter;
            set => _gutter = value;
        }

        public virtual BundleStyles.RibbonStyle Ribbon
        {
            get => _ribbon;
            set => _ribbon = value;
        }

        /// <summary>
        /// Virtual, like every property here, so a subclass may override Tooltip to compute or
        /// redirect the value instead of reading the backing field.
        /// </summary>
        public virtual BundleStyles.TooltipStyle Tooltip
        {
            get => _tooltip;
            set => _tooltip = value;
        }

        public virtual BundleStyles.ShadowStyle Shadow
        {
            get => _shadow;
            set => _shadow = value;
        }

        public virtual BundleStyles.HighlightStyle Highlight
        {
            get => _highlight;
            set => _highlight = value;
        }

        public virtual BundleStyles.DividerStyle Divider
        {
            get => _divider;
            set => _divider = value;
        }

        public virtual BundleStyles.CursorStyle Cursor
        {
            get => _cursor;
            set => _cursor = value;
        }

        public virtual BundleStyles.FrameStyle Frame
        {
            get => _frame;
            set => _frame = value;
        }

        /// <summary>
        /// Overlay follows the same pattern as the rest: the getter returns the stored reference as
        /// is, and the setter overwrites it without copying the incoming object.
        /// </summary>
        public virtual BundleStyles.OverlayStyle Overlay
        {
            get => _overlay;
            set => _overlay = value;
        }
    }
}
