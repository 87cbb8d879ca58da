// RenderOptions members under the names the route segments (Routing/GeometryExtensions.7.cs,
// issue 5 job 3) read them by.
namespace Configuration2
{
    public partial class RenderOptions
    {
        // FindEdgeDirection's angle step: the ray angle step (Angle; -1, unset, runs no step).
        public virtual double AngleStep { get => Angle; set => Angle = value; }
        // GenerateSegments' reach per curve: the tag's offset from its outline, as ResolveSpacing
        // reads it (Depth; guess).
        public virtual double Offset { get => Depth; set => Depth = value; }
    }
}
