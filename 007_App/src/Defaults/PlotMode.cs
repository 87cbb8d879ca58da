namespace Defaults
{
    /// <summary>How a plot is drawn; PlotDefaults starts with Default.</summary>
    public enum PlotMode { Default }

    /// <summary>The colours of a plot, one per PlotDefaults.</summary>
    public class ColorPalette : ModelBase { }
}
