namespace LabelContent
{
    /// <summary>The content a context label shows.</summary>
    public class ContentBlock : ModelBase, IIdentified { }
}
