using System.Collections.Generic;
using Diagram.Model;
using Geometry;

namespace Routing
{
    /// <summary>
    /// Closure and lambda-cache members: the coordinate and square selectors and the centring of
    /// ComputePrincipalAxis
    /// (a covariance matrix of the corners), and the per-node values of ToSnapshot and
    /// ComputeCost(List&lt;ElementNode&gt;): a node's collision cost and the owners it collides with,
    /// the two figures PropagateCost resets and accumulates (the set is Metrics3's only set of
    /// owners; the two delegate names share the cost's); the children of a container in
    /// IsPointBlocked, each tested as a node (the file's container rule, as in IsFullyCovered); the
    /// stop bridges of FindBestSplit and their lengths.
    /// </summary>
    public static partial class GeometryExtensions
    {
        private sealed partial class DelegateCache
        {
            internal double CornerX(Vector3D corner) => corner.X;

            internal double CornerY(Vector3D corner) => corner.Y;

            internal double CornerZ(Vector3D corner) => corner.Z;

            internal double Squared(double value) => value * value;

            internal double SquaredValue(double value) => value * value;

            internal double SquareOf(double value) => value * value;

            internal double CostOf(ElementNode node) => node.Transform.Cost;

            internal HashSet<ISharedSettings> ItemSetOf(ElementNode node) => new HashSet<ISharedSettings>(node.Transform.Items);

            internal double CostOfB(ElementNode node) => node.Transform.Cost;

            internal double BridgeLength(Segment bridge) => bridge.Length;
        }

        /// <summary>ComputePrincipalAxis: each coordinate less the mean of its axis.</summary>
        private sealed class CovarianceState
        {
            public double OffsetX;
            public double OffsetY;
            public double OffsetZ;

            public double SubtractX(double x) => x - OffsetX;

            public double SubtractY(double y) => y - OffsetY;

            public double SubtractZ(double z) => z - OffsetZ;
        }

        /// <summary>
        /// FindBestSplit: each stop's bridge, as EvaluateBridge (which nothing else calls) builds it
        /// from the stop, the route and a margin: the closure holds the route and the radius.
        /// </summary>
        private sealed class BestSplitState
        {
            public Route Model;
            public double Radius;

            public Segment FindNearest(Polyline stop) => EvaluateBridge(stop, Model, Radius);
        }

        /// <summary>IsPointBlocked: a container's child blocks the point as a node does.</summary>
        private sealed class MembershipCheck
        {
            public Vector3D Reference;

            public bool IsContained(ElementNode child) => IsPointBlocked(child, Reference);
        }
    }
}
