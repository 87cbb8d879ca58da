using Geometry;

namespace Diagram.Model
{
    public partial class Frame2
    {
        /// <summary>Where a node's leader leg meets the outline (set and read by the Routing route builders).</summary>
        public virtual Vector3D EndPoint { get; set; }

        // The point GenerateSegments measures from; no member or call sets one, so the axis
        // midpoint it falls back to is used.
        public virtual Vector3D Midpoint { get; set; }
    }
}
