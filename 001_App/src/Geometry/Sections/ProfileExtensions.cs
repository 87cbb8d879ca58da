using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Records4;

namespace Geometry.Sections
{
  /// <summary>
  /// Profile values rescaled to a range, and the plane of a region.
  /// </summary>
  public static partial class ProfileExtensions
  {
    /// <summary>
    /// The angle (radians) of a vector about a line, counted from the
    /// line's upward normal as GeometryExtensions3.OffsetCurve counts it (its inverse).
    /// </summary>
    public static double AngleBetween(Geometry.Vector3 vector, Geometry.LineSegment line)
    {
      Geometry.Vector3 axis = GeometryExtensions2.Normalize(line.Second - line.First);
      Geometry.Vector3 normal = GeometryExtensions3.RollReference(axis);
      Geometry.Vector3 side = GeometryExtensions3.Cross(axis, normal);
      return System.Math.Atan2(GeometryExtensions3.Dot(vector, side), GeometryExtensions3.Dot(vector, normal));
    }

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

    /// <summary>
    /// The plane fitted through the contact's curve.
    /// </summary>
    public static Pose Summarize(this Contact contact, double tolerance = 1e-06) =>
      GeometryExtensions.FitPlaneDynamic(ShapeExtensions.AsSegment(contact), tolerance);

    /// <summary>
    /// Sorts closed loops into groups of an outer loop followed by the loops directly inside it.
    /// A loop inside an odd number of others is a hole of the innermost loop around it; one inside
    /// an even number starts a group of its own. Without nesting, every loop is its own group.
    /// </summary>
    public static List<List<List<Contact>>> GroupPeaks(this List<List<Contact>> loops, bool nest = true, double tolerance = 1e-06)
    {
      if (!nest) return loops.Select(loop => new List<List<Contact>> {loop}).ToList();

      var contours = loops.Select(loop => new CompositeCurve {Curves = loop.Select(ShapeExtensions.AsSegment).ToList()}).ToList();
      var inside = new List<List<int>>();
      for (var i = 0; i < loops.Count; i++)
      {
        var start = GeometryExtensions3.GetValue(contours[i]);
        inside.Add(Enumerable.Range(0, loops.Count).Where(j => j != i && GeometryExtensions3.IsWithinRegion(contours[j], new List<Vector3D> {start}, true, tolerance)).ToList());
      }

      var groups = new Dictionary<int, List<List<Contact>>>();
      for (var i = 0; i < loops.Count; i++)
        if (inside[i].Count % 2 == 0) groups[i] = new List<List<Contact>> {loops[i]};
      for (var i = 0; i < loops.Count; i++)
      {
        if (inside[i].Count % 2 == 0) continue;
        var outer = inside[i].Where(j => inside[j].Count == inside[i].Count - 1).DefaultIfEmpty(-1).First();
        if (outer >= 0) groups[outer].Add(loops[i]);
      }
      return groups.OrderBy(pair => pair.Key).Select(pair => pair.Value).ToList();
    }
  }
}
