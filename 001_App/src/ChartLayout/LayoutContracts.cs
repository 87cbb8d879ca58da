namespace ChartLayout
{
    /// <summary>
    /// Marker of the page layouts (size and margins) a chart is drawn on.
    /// </summary>
    public interface IPageLayout { }

    /// <summary>
    /// A layer of a chart drawing (chart options with their series styles and page); rendering
    /// dispatches on the run-time type (ColorMapExtensions.RenderLayer).
    /// </summary>
    public interface ChartElementLayer { }
}
