// Member Analysis.GeometryExtensions.IntersectsPlanesOf calls (as Geometry6.GraphExtensions, the
// name Geometry4 also gives this class).
using System.Collections.Generic;
using App.Geometry;
using Geometry;
using Model.Nodes;

namespace GraphBuilding
{
    public static partial class GraphExtensions
    {
        /// <summary>
        /// For each point, whether it lies in the node's target outline (the target discretised
        /// with the tolerance, at most 100 points), as the order overloads of IntersectsPlanes test
        /// points against order outlines. A node without a target
        /// gives an empty list.
        /// </summary>
        public static List<bool> CheckPointsNearNode(ITargeted node, double tolerance, List<Vector3D> points, bool inclusive = false)
        {
            if (node?.Target == null || points == null) return new List<bool>();
            Polyline outline = GeometryExtensions2.DiscretizeDynamic(node.Target, tolerance, 100);
            return GeometryExtensions3.IsWithinRegion(new List<Polyline> { outline }, points, inclusive, tolerance);
        }
    }
}
