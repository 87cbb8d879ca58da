using System.Collections.Generic;
using System.Linq;
using App.Curves;

namespace Geometry.Sections
{
  /// <summary>
  /// Written from its callers: builds section records from their values.
  /// </summary>
  public static class SectionFactory
  {
    /// <summary>
    /// A section interpolated between the given sections, each at its station (keys in the given
    /// order). The set reports the kind of the sections it interpolates.
    /// </summary>
    public static IndexedLookupSet CreateInterpolatedSection(List<double> stations, List<INodeInfo> sections, List<int> indices)
    {
      var lookup = new Dictionary<double, INodeInfo>();
      for (var i = 0; i < stations.Count && i < sections.Count; i++) lookup[stations[i]] = sections[i];
      return new IndexedLookupSet(lookup, indices, sections.Select(section => section.Kind).FirstOrDefault());
    }

    /// <summary>
    /// A labelled entry for a merged edge: the segment as its target, with the given text.
    /// </summary>
    public static App.Configuration.SettingEntry CreateLabel(Curve2 target, string description) =>
      new App.Configuration.SettingEntry {Target = target, Description = description};

    /// <summary>
    /// A bounding-box tree over the shapes (leaf size, fan-out and split limit as the tree builder
    /// takes them), for neighbour searches.
    /// </summary>
    public static Analytics.TreeNode<A> ToSectionGrid<A>(IEnumerable<A> shapes, int leafSize = 16, int fanOut = 16, int splits = 60) where A : Records4.IDescribable =>
      DataBuilders.Builders.BuildTree(shapes, shape => App.Geometry.CurveConversions.ToCurveSet(ShapeExtensions.BoundingBoxDynamic(shape)), leafSize, fanOut, splits);
    /// <summary>
    /// A round tube of the outer diameter and wall thickness (TwoValueSet: First = diameter, Second =
    /// thickness), outlined by its outer circle and, when the wall is thinner than the radius, its
    /// inner circle; a zero thickness is a solid round section (MEP connector sizes call it so).
    /// </summary>
    public static TwoValueSet CreateHalfCircle(double diameter, double thickness)
    {
      var outline = new List<Geometry.Curve2> {new Geometry.Circle {Origin = new Geometry.Vector3D(), Axis = Geometry.Vector3.UnitZ, Angle = diameter / 2}};
      if (thickness > 0 && diameter / 2 - thickness > 0)
        outline.Add(new Geometry.Circle {Origin = new Geometry.Vector3D(), Axis = Geometry.Vector3.UnitZ, Angle = diameter / 2 - thickness});
      return new TwoValueSet(diameter, thickness, outline);
    }

    /// <summary>
    /// A rectangular tube of the height, width and wall thickness with the inner and outer corner
    /// radii, outlined by its outer and inner rectangles centred on the origin (corners rounded by
    /// the radii, each quarter turn in eight chords).
    /// </summary>
    public static PartialCalibration CreateChannelSection(double height, double width, double thickness, double innerRadius, double outerRadius)
    {
      var outline = new List<Geometry.Curve2> {RoundedRectangle(width, height, outerRadius)};
      if (thickness > 0 && width - 2 * thickness > 0 && height - 2 * thickness > 0)
        outline.Add(RoundedRectangle(width - 2 * thickness, height - 2 * thickness, innerRadius));
      return new PartialCalibration(height, width, thickness, innerRadius, outerRadius, outline);
    }

    private static Geometry.Polyline RoundedRectangle(double width, double height, double radius)
    {
      radius = System.Math.Max(0, System.Math.Min(radius, System.Math.Min(width, height) / 2));
      var corners = new List<Geometry.Vector3D>();
      // Corner centres counter-clockwise from the lower right; each corner sweeps a quarter turn.
      var centres = new[] {(width / 2 - radius, -height / 2 + radius), (width / 2 - radius, height / 2 - radius), (-width / 2 + radius, height / 2 - radius), (-width / 2 + radius, -height / 2 + radius)};
      for (var c = 0; c < 4; c++)
      {
        var steps = radius > 0 ? 8 : 0;
        for (var k = 0; k <= steps; k++)
        {
          var angle = (c - 1) * System.Math.PI / 2 + (steps == 0 ? System.Math.PI / 4 : k * System.Math.PI / 2 / steps);
          var reach = radius > 0 ? radius : 0;
          corners.Add(new Geometry.Vector3D {X = centres[c].Item1 + reach * System.Math.Cos(angle), Y = centres[c].Item2 + reach * System.Math.Sin(angle)});
        }
      }
      corners.Add(new Geometry.Vector3D {X = corners[0].X, Y = corners[0].Y});
      return new Geometry.Polyline {Corners = corners};
    }
  }
}
