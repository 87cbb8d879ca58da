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
  }
}
