namespace x291e7885325914ce
{
    /// <summary>The content a context label shows.</summary>
    public class ContentBlock : ModelBase, IIdentified { }
}
