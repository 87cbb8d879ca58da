using System;
using System.Collections.Generic;
using System.Linq;
using Geometry;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        /// <summary>
        /// The outline edges of a mesh: the face edges that border one face only. Edges that two
        /// faces share are merged away. With exactMatch, edges are matched by their vertex
        /// indices; otherwise by their end points within the tolerance, so faces that do not share
        /// vertices still join.
        /// </summary>
        public static List<LineSegment> MergeEdges(this PointIndexSet mesh, bool exactMatch = false, double tolerance = 1E-06)
        {
            if (mesh == null)
                return null;
            if (mesh.Ranges.Count < 1)
                return new List<LineSegment>();
            var mapper = new PairPointMapper { Source = mesh };
            if (exactMatch)
            {
                var pairs = new List<Tuple<int, int>>();
                foreach (IndexRange range in mesh.Ranges)
                {
                    // Each pair is stored lower index first, so an edge walked in opposite
                    // directions by two faces gives equal pairs.
                    List<int> indices = GetNodeIndices(range);
                    for (int i = 0; i < indices.Count; i++)
                    {
                        int next = indices[(i + 1) % indices.Count];
                        pairs.Add(new Tuple<int, int>(Math.Min(indices[i], next), Math.Max(indices[i], next)));
                    }
                }
                return pairs.GroupBy(pair => pair).Where(group => group.Count() == 1).Select(group => mapper.MapIndexPair(group.Key)).ToList();
            }
            List<LineSegment> edges = mesh.Ranges.SelectMany(mapper.MapPairs).ToList();
            // The tolerance is squared: the comparer matches squared distances.
            var comparer = new PointOrderComparer { Tolerance = tolerance * tolerance };
            return GraphAlgorithms.ClusterByConnectivity<LineSegment>(edges, DelegateCache.Instance.ToPointSet, comparer.IsBeforeByDistance, comparer.IsSegmentBefore, 1)
                .Where(cluster => cluster.Count == 1)
                .SelectMany(cluster => cluster)
                .ToList();
        }
    }
}
