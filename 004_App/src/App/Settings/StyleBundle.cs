using System.Diagnostics;

namespace App.Settings
{
    /// <summary>
    /// Each style slot starts with its own new instance, so a fresh bundle never returns null from
    /// a getter and two bundles never share a default style object.
    /// </summary>
    public class StyleBundle : x6a2cd1f8a574f009.ModelBase, IItem, x6a2cd1f8a574f009.IIdentified
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private x0c6f92b83bd026e3.PanelStyle _panel = new x0c6f92b83bd026e3.PanelStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private x0c6f92b83bd026e3.BorderStyle _border = new x0c6f92b83bd026e3.BorderStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private x0c6f92b83bd026e3.FontStyle _font = new x0c6f92b83bd026e3.FontStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private x0c6f92b83bd026e3.BackgroundStyle _background = new x0c6f92b83bd026e3.BackgroundStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private x0c6f92b83bd026e3.ForegroundStyle _foreground = new x0c6f92b83bd026e3.ForegroundStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private x0c6f92b83bd026e3.MarginStyle _margin = new x0c6f92b83bd026e3.MarginStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private x0c6f92b83bd026e3.HeaderStyle _header = new x0c6f92b83bd026e3.HeaderStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private x0c6f92b83bd026e3.FooterStyle _footer = new x0c6f92b83bd026e3.FooterStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private x0c6f92b83bd026e3.ToolbarStyle _toolbar = new x0c6f92b83bd026e3.ToolbarStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private x0c6f92b83bd026e3.SidebarStyle _sidebar = new x0c6f92b83bd026e3.SidebarStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private x0c6f92b83bd026e3.LegendStyle _legend = new x0c6f92b83bd026e3.LegendStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private x0c6f92b83bd026e3.CaptionStyle _caption = new x0c6f92b83bd026e3.CaptionStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private x0c6f92b83bd026e3.GutterStyle _gutter = new x0c6f92b83bd026e3.GutterStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private x0c6f92b83bd026e3.RibbonStyle _ribbon = new x0c6f92b83bd026e3.RibbonStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private x0c6f92b83bd026e3.TooltipStyle _tooltip = new x0c6f92b83bd026e3.TooltipStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private x0c6f92b83bd026e3.ShadowStyle _shadow = new x0c6f92b83bd026e3.ShadowStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private x0c6f92b83bd026e3.HighlightStyle _highlight = new x0c6f92b83bd026e3.HighlightStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private x0c6f92b83bd026e3.DividerStyle _divider = new x0c6f92b83bd026e3.DividerStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private x0c6f92b83bd026e3.CursorStyle _cursor = new x0c6f92b83bd026e3.CursorStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private x0c6f92b83bd026e3.FrameStyle _frame = new x0c6f92b83bd026e3.FrameStyle();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private x0c6f92b83bd026e3.OverlayStyle _overlay = new x0c6f92b83bd026e3.OverlayStyle();

        /// <summary>
        /// The setters store the given reference without copying it. Assigning one style object to
        /// two bundles makes later edits to that object show in both, and assigning null removes
        /// the default that the field initialiser supplied.
        /// </summary>
        public virtual x0c6f92b83bd026e3.PanelStyle Panel
        {
            get => _panel;
            set => _panel = value;
        }

        public virtual x0c6f92b83bd026e3.BorderStyle Border
        {
            get => _border;
            set => _border = value;
        }

        public virtual x0c6f92b83bd026e3.FontStyle Font
        {
            get => _font;
            set => _font = value;
        }

        public virtual x0c6f92b83bd026e3.BackgroundStyle Background
        {
            get => _background;
            set => _background = value;
        }

        public virtual x0c6f92b83bd026e3.ForegroundStyle Foreground
        {
            get => _foreground;
            set => _foreground = value;
        }

        public virtual x0c6f92b83bd026e3.MarginStyle Margin
        {
            get => _margin;
            set => _margin = value;
        }

        public virtual x0c6f92b83bd026e3.HeaderStyle Header
        {
            get => _header;
            set => _header = value;
        }

        public virtual x0c6f92b83bd026e3.FooterStyle Footer
        {
            get => _footer;
            set => _footer = value;
        }

        public virtual x0c6f92b83bd026e3.ToolbarStyle Toolbar
        {
            get => _toolbar;
            set => _toolbar = value;
        }

        public virtual x0c6f92b83bd026e3.SidebarStyle Sidebar
        {
            get => _sidebar;
            set => _sidebar = value;
        }

        public virtual x0c6f92b83bd026e3.LegendStyle Legend
        {
            get => _legend;
            set => _legend = value;
        }

        public virtual x0c6f92b83bd026e3.CaptionStyle Caption
        {
            get => _caption;
            set => _caption = value;
        }

        public virtual x0c6f92b83bd026e3.GutterStyle Gutter
        {
            get => _gutter;
            set => _gutter = value;
        }

        public virtual x0c6f92b83bd026e3.RibbonStyle Ribbon
        {
            get => _ribbon;
            set => _ribbon = value;
        }

        public virtual x0c6f92b83bd026e3.TooltipStyle Tooltip
        {
            get => _tooltip;
            set => _tooltip = value;
        }

        public virtual x0c6f92b83bd026e3.ShadowStyle Shadow
        {
            get => _shadow;
            set => _shadow = value;
        }

        public virtual x0c6f92b83bd026e3.HighlightStyle Highlight
        {
            get => _highlight;
            set => _highlight = value;
        }

        public virtual x0c6f92b83bd026e3.DividerStyle Divider
        {
            get => _divider;
            set => _divider = value;
        }

        public virtual x0c6f92b83bd026e3.CursorStyle Cursor
        {
            get => _cursor;
            set => _cursor = value;
        }

        public virtual x0c6f92b83bd026e3.FrameStyle Frame
        {
            get => _frame;
            set => _frame = value;
        }

        public virtual x0c6f92b83bd026e3.OverlayStyle Overlay
        {
            get => _overlay;
            set => _overlay = value;
        }
    }
}
