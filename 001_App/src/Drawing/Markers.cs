namespace Drawing
{
    /// <summary>
    /// Written from its implementers (GroupNode, ElementGroup name it in their base lists): a
    /// marker of the container nodes.
    /// </summary>
    public interface IContainerNode
    {
    }

    /// <summary>
    /// Written from its one user, ElementNode.Style (no implementer is named anywhere). Callers
    /// disagree on what it stands for: DynamicBinding passes it where an
    /// App.Portfolio.IPositionSource is taken, Geometry4 where an ILevelSource is; so it stays a
    /// marker and those callers stay out.
    /// </summary>
    public interface StyleKind
    {
    }

    /// <summary>
    /// Written from its one user, Placement.Anchor (no implementer is named anywhere). As with
    /// StyleKind, DynamicBinding passes it as an ILevelSource and Geometry4 as an IPositionSource.
    /// </summary>
    public interface AnchorKind
    {
    }
}
