// Members the route candidates (Routing/GeometryExtensions.6.cs/.7.cs, issue 5 job 3) read under other
// names, or that no record holds.
using Geometry;

namespace Diagram.Model
{
    public partial class Network2
    {
        // The element's outlines a tag is centred in: its face loops (Edges, as the host export
        // stores areas; guess).
        public virtual System.Collections.Generic.List<Polyline> Outlines { get => Edges; set => Edges = value; }
    }

    public partial class Curve2
    {
        // The length of the curve's polyline (HasLongPart compares the longest part with the
        // target's length).
        public virtual double Length => App.Geometry.GeometryExtensions3.PathLength(Curvature);
        // The block under the name its settings interface gives it (ISharedSettings.Secondary).
        public virtual Block2 Secondary { get => Block; set => Block = value; }
    }

    public partial class Frame2
    {
        // The point GenerateSegments measures from; no member or call sets one, so the axis
        // midpoint it falls back to is used.
        public virtual Vector3D Midpoint { get; set; }
    }
}
