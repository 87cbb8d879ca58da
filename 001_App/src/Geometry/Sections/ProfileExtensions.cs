using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Records4;

namespace Geometry.Sections
{
  /// <summary>
  /// Written from its callers: profile values rescaled to a range, and the plane of a region.
  /// </summary>
  public static class ProfileExtensions
  {
    /// <summary>
    /// Each value rescaled against the range's minimum and maximum (0 at the minimum, 1 at the
    /// maximum).
    /// </summary>
    public static List<double> NormalizeAll(List<double> values, List<double> range)
    {
      var min = range.Min();
      var span = range.Max() - min;
      return values.Select(value => (value - min) / span).ToList();
    }

    /// <summary>
    /// The plane fitted through the region's points (its outline only when outerOnly).
    /// </summary>
    public static Pose Summarize(this IPersistable region, bool outerOnly = false, double tolerance = 1e-06) =>
      GeometryExtensions.FitPlane(ShapeExtensions.CollectPointsOfRegion(region, outerOnly), tolerance);
  }
}
