using App.Curves;
using Geometry;
using Geometry3;
using Mechanics;
using Model.Components;
using Xunit;

namespace Tests.Part001
{
    /// <summary>Collision checking of placed nodes (Geometry3/CollisionExtensions.cs).</summary>
    public class Part001CollisionTests
    {
        private static Vector3D P(double x, double y, double z) => new Vector3D { X = x, Y = y, Z = z };

        private static ComponentNode Node(Vector3D origin, Vector3D end) => new ComponentNode
        {
            NodeInfo = new SingleCalibration(0.5, new Geometry.Curve2[] { new LineSegment(P(0, 0, 0), end) }),
            Priority = 2,
            Body = new Frame2 { Rotation = origin },
        };

        /// <summary>Two parallel nodes whose planes lie 1 apart (within the reach 1 + 1 of their
        /// priorities) overlap; the distance between their placed curves is measured in the first
        /// node's plane. With an in-plane limit d = 0 the offset 3 exceeds the half extents, so the
        /// pair no longer overlaps and no distance is measured.</summary>
        [Fact]
        public void ParallelNodesWithinReachGiveTheDistanceOfTheirCurvesInPlane()
        {
            var first = Node(P(0, 0, 0), P(1, 0, 0));
            var second = Node(P(0, 3, 1), P(0, 1, 0));

            Assert.True(first.Overlaps(second));
            Assert.Equal(3, first.MinimumDistance(second), 6);

            Assert.False(first.Overlaps(second, 0));
            Assert.True(double.IsNaN(first.MinimumDistance(second, 0)));
        }
    }
}
