namespace Annotations4
{
    /// <summary>
    /// Marker of the text records of a drawing (labels, label groups, text items, multi-line texts).
    /// </summary>
    public interface TextBase { }
}
