using Geometry;

namespace Diagram.Model
{
    /// <summary>
    /// A node's leader under the names the route builders (Routing .8-.11) read it by: the bend
    /// (Intersection, where the ray from the anchor meets the tag's direction) is the leader elbow
    /// (Extent); the leg from the bend to the tag is the second segment (Connector) with its box
    /// (Marker, as the collision test pairs them); Vertices are the outline's periods (Links).
    /// EndPoint, where the leg meets the outline, is held by no other member.
    /// </summary>
    public partial class Frame2
    {
        public virtual Vector3D Intersection { get => Extent; set => Extent = value; }
        public virtual LineSegment Leg { get => Connector; set => Connector = value; }
        public virtual BoundingBox LegBounds { get => Marker; set => Marker = value; }
        public virtual System.Collections.Generic.List<LineSegment> Vertices { get => Links; set => Links = value; }
        public virtual Vector3D EndPoint { get; set; }
    }
}
