namespace App.Ranges
{
    /// <summary>
    /// A marker of the records that hold a list of members (Node); nothing reads a member of it.
    /// </summary>
    public interface IMemberList<T>
    {
    }

    /// <summary>
    /// A marker of ExtentNode, CompositeNode and PairedNode.
    /// </summary>
    public interface IRanged
    {
    }

    /// <summary>
    /// A marker of BaseNode.
    /// </summary>
    public interface IBaseNode
    {
    }
}
