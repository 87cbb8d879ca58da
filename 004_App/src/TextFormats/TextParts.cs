namespace TextFormats
{
    /// <summary>The font of a title.</summary>
    public class FontInfo : ModelBase, IIdentified { }

    public enum TextAlignment
    {
        Zq
    }
}
