namespace ShapeSpecs
{
    /// <summary>
    /// A shape specification as the design checks read it: the bar thickness and the bend radius
    /// (Width) that the minimum-width rule and the rounded load are worked out from. Each
    /// specification maps these two onto its own values.
    /// </summary>
    public interface BaseTrackSpec
    {
        double Thickness { get; }
        double Width { get; }
    }
}
