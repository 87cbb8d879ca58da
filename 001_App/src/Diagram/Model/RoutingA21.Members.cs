// Members the route candidates (Routing/GeometryExtensions.6.cs/.7.cs, issue 5 job 3) read under other
// names, or that no record holds.
using Geometry;

namespace Diagram.Model
{
    public partial class Curve2
    {
        // The length of the curve's polyline (HasLongPart compares the longest part with the
        // target's length).
        public virtual double Length => App.Geometry.GeometryExtensions3.PathLength(Curvature);
    }

    public partial class Frame2
    {
        // The point GenerateSegments measures from; no member or call sets one, so the axis
        // midpoint it falls back to is used.
        public virtual Vector3D Midpoint { get; set; }
    }
}
