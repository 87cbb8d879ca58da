using System.Linq;
using Geometry;
using Model.Nodes;

namespace GraphBuilding
{
    // The surface Geometry4.DynamicBindingHelpers.GetSurfaceArea reads.
    public static partial class GraphExtensions
    {
        /// <summary>
        /// The faces of a node group as a mesh: one position per part (its cursor), one range per
        /// child (its first three or four indices, as a triangle or quad).
        /// </summary>
        public static PointIndexSet ToSurface<TCursor, TIndexed>(this IGroupNode<TCursor, TIndexed> group)
            where TCursor : ICursored
            where TIndexed : IIndexed
        {
            var mesh = new PointIndexSet();
            mesh.Positions.AddRange(group.Parts.Select(part => part.Cursor));
            foreach (var child in group.Children)
            {
                var indices = child.Indices;
                if (indices == null || indices.Count < 3) continue;
                mesh.Ranges.Add(new IndexRange
                {
                    SourceIndex = indices[0],
                    TargetIndex = indices[1],
                    SourceOffset = indices[2],
                    TargetOffset = indices.Count > 3 ? indices[3] : -1
                });
            }
            return mesh;
        }

        /// <summary>
        /// The line a targeted item stands on (its Target), as a region's outline is collected
        /// (Geometry4.DynamicBindingHelpers.ToGroup).
        /// </summary>
        public static Curve2 ToNode(ITargeted item) => item?.Target;
    }
}
