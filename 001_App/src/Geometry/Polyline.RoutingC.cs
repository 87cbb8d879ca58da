// A member of Polyline that no file holds, written from its caller (Routing CreateRouteAtStep; issue 5 job 3).
namespace Geometry;

using System.Collections.Generic;

public partial class Polyline
{
    /// <summary>The corners (a curve of two points is a single straight segment).</summary>
    public List<Vector3D> Points => Corners;
}
