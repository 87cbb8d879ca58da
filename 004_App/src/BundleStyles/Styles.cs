namespace BundleStyles
{
    // The styles of a style bundle.
    public class BackgroundStyle : ModelBase, IIdentified { }
    public class BorderStyle : ModelBase, IIdentified { }
    public class CaptionStyle : ModelBase, IIdentified { }
    public class CursorStyle : ModelBase, IIdentified { }
    public class DividerStyle : ModelBase, IIdentified { }
    public class FontStyle : ModelBase, IIdentified { }
    public class FooterStyle : ModelBase, IIdentified { }
    public class ForegroundStyle : ModelBase, IIdentified { }
    public class FrameStyle : ModelBase, IIdentified { }
    public class GutterStyle : ModelBase, IIdentified { }
    public class HeaderStyle : ModelBase, IIdentified { }
    public class HighlightStyle : ModelBase, IIdentified { }
    public class LegendStyle : ModelBase, IIdentified { }
    public class MarginStyle : ModelBase, IIdentified { }
    public class OverlayStyle : ModelBase, IIdentified { }
    public class PanelStyle : ModelBase, IIdentified { }
    public class RibbonStyle : ModelBase, IIdentified { }
    public class ShadowStyle : ModelBase, IIdentified { }
    public class SidebarStyle : ModelBase, IIdentified { }
    public class ToolbarStyle : ModelBase, IIdentified { }
    public class TooltipStyle : ModelBase, IIdentified { }
}
