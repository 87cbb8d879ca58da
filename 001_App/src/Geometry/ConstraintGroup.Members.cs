using System.Collections.Generic;
using System.Linq;
using App.Geometry;

namespace Geometry {
  public partial class ConstraintGroup {
    /// <summary>The points of the group's curves: the outer one, then the inner ones (Routing
    /// IsReachable(PathSegment) tests the points of a segment's markers).</summary>
    public List<Vector3D> Points => new[] { Parent }.Concat(Children ?? new List<Curve2>()).Where(curve => curve != null).SelectMany(curve => GeometryExtensions3.ToPointsDispatch(curve)).ToList();
  }
}
