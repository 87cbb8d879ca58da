namespace Drawing.Styles
{
    /// <summary>Marker of a stroke style.</summary>
    public interface IStroke { }

    /// <summary>Marker of a text style.</summary>
    public interface ITextStyle { }
}
