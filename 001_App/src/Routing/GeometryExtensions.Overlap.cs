using System.Collections.Generic;
using Diagram.Model;
using Geometry;

namespace Routing
{
    public static partial class GeometryExtensions
    {
        // TryMergeOverlap names Overlaps(Polyline, Polyline, Network2) so.
        private static bool OverlapsOutline(Polyline polyline, Polyline other, Network2 network) => Overlaps(polyline, other, network);

        // ContainsSegment names HasOddCrossings so (the crossings FindCrossings collected beyond the segment).
        private static bool LiesInsideLayers(LineSegment segment, List<(double, Vector3)> layers, double tolerance) => segment.HasOddCrossings(layers, tolerance);

        /// <summary>
        /// Written from its caller (TryMergeOverlap, after the merged node's count is raised): the
        /// node merged into another is recorded among that node's related nodes and owners.
        /// </summary>
        private static void MergeInto(ElementNode merged, ElementNode target) => target.AddRelation(merged);
    }
}
