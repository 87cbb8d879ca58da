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
  }
}
