using Geometry;

namespace Diagram.Model
{
    /// <summary>
    /// EndPoint, where a node's leader leg meets the outline (Routing .8-.11), is held by no other member.
    /// </summary>
    public partial class Frame2
    {
        public virtual Vector3D EndPoint { get; set; }
    }
}
