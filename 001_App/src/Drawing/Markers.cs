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
    /// Written from its one user, ElementNode.Style (no implementer is named anywhere).
    /// DynamicBinding passes it where an App.Portfolio.IPositionSource is taken, Geometry4 where an
    /// ILevelSource is: it extends both.
    /// </summary>
    public interface StyleKind : App.Portfolio.IPositionSource, App.Portfolio.ILevelSource
    {
    }

    /// <summary>
    /// Written from its one user, Placement.Anchor (no implementer is named anywhere). As with
    /// StyleKind, DynamicBinding passes it as an ILevelSource and Geometry4 as an IPositionSource:
    /// it extends both.
    /// </summary>
    public interface AnchorKind : App.Portfolio.IPositionSource, App.Portfolio.ILevelSource
    {
    }
}
