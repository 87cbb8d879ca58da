namespace App.Series
{
    /// <summary>How a series line is drawn.</summary>
    public enum LineStyle
    {
        Default,
        Solid,
        Dashed
    }

    /// <summary>How a table series is filled.</summary>
    public enum FillStyle
    {
        Default
    }
}
