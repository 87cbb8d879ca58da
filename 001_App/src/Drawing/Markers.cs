namespace Drawing
{
    /// <summary>
    /// A marker of the container nodes (GroupNode, ElementGroup).
    /// </summary>
    public interface IContainerNode
    {
    }
}
