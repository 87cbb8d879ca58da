namespace Styling
{
    /// <summary>
    /// What an arrow head can be drawn from (ChartExtensions.BuildArrow dispatches on the run-time
    /// type; ScaleSettings draws one, other styles none).
    /// </summary>
    public interface ArrowTarget { }

    /// <summary>
    /// Marker of the style records (scale settings, label and title styles); a title's Style.
    /// </summary>
    public interface IStyle : ArrowTarget { }

    /// <summary>
    /// What a chart series is drawn with (ColorMapExtensions.RenderWithBinder dispatches on the
    /// run-time type: label styles plot their series, other kinds nothing).
    /// </summary>
    public interface SeriesBase { }

    /// <summary>
    /// Marker of the label and title styles a chart's series are drawn with.
    /// </summary>
    public interface ILabelStyle : SeriesBase { }
}
