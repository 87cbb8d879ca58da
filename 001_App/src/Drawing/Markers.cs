namespace Drawing
{
    /// <summary>
    /// Written from its implementers (GroupNode, ElementGroup name it in their base lists): a
    /// marker of the container nodes.
    /// </summary>
    public interface IContainerNode
    {
    }
}
