using System;
using System.Collections.Generic;
using System.Linq;
using Diagram.Model;
using Geometry;

namespace Routing
{
    /// <summary>
    /// Pieces of MergeWirePairs (GeometryExtensions.13) and ScheduleNodePairs (GeometryExtensions.12)
    /// held by no file, written from their calls (issue 5 job 3, round 22; guesses marked in the README).
    /// </summary>
    public static partial class GeometryExtensions
    {
        /// <summary>
        /// Where a segment stands against a height: 1 when it lies wholly above it (by more than the
        /// tolerance), -1 when wholly below, 0 when it reaches it.
        /// </summary>
        public static int Classify(this LineSegment segment, double elevation, double tolerance) => ClassifyHeights(new[] { segment.First.Z, segment.Second.Z }, elevation, tolerance);

        /// <summary>Where a polyline stands against a height, as for a segment, over its corners.</summary>
        public static int Classify(this Polyline polyline, double elevation, double tolerance) => ClassifyHeights(polyline.Corners.Select(corner => corner.Z).ToList(), elevation, tolerance);

        private static int ClassifyHeights(IList<double> heights, double elevation, double tolerance)
        {
            if (heights.Count == 0) return 0;
            if (heights.Min() - elevation > tolerance) return 1;
            if (elevation - heights.Max() > tolerance) return -1;
            return 0;
        }

        /// <summary>ScheduleNodePairs: merges each chunk of connection/network pairs at the tolerance.</summary>
        private sealed class GroupScaler
        {
            public double Tolerance;

            public void ScaleGroups(List<Network2[]> pairs) => pairs.MergeWirePairs(Tolerance);
        }
    }
}
