namespace Geometry;

using System.Collections.Generic;
using App.Geometry;

public partial class LineSegment
{
    /// <summary>The point halfway between the two endpoints.</summary>
    public Vector3D Midpoint => GeometryExtensions3.PointAtParameter(this, 0.5);

    /// <summary>The distance between the two endpoints (GeometryExtensions3.SegmentLength).</summary>
    public double Length => GeometryExtensions3.SegmentLength(this);

    /// <summary>The two endpoints, first then second.</summary>
    public List<Vector3D> Points => new List<Vector3D> { First, Second };
}
