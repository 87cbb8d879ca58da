using Geometry;

namespace Diagram.Model
{
    /// <summary>
    /// IsPointBlocked (Routing .11) tests a point against the node's box and outline, then against
    /// its two segments behind SegmentBounds: the collision test of GeometryExtensionsCost.cs gates
    /// the same two segments (Edge, Connector) by Focus.
    /// </summary>
    public partial class Frame2
    {
        public virtual BoundingBox SegmentBounds { get => Focus; set => Focus = value; }
        public virtual LineSegment BaseSegment { get => Edge; set => Edge = value; }
        public virtual LineSegment SecondarySegment { get => Connector; set => Connector = value; }
    }
}
