// Members the route candidates (Routing/GeometryExtensions.6.cs, issue 5 job 3) read under other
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
    }
}
