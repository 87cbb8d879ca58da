namespace x63c4e55ac700c68e
{
    /// <summary>The font of a title.</summary>
    public class FontInfo : ModelBase, IIdentified { }

    public enum TextAlignment
    {
        Zq
    }
}
