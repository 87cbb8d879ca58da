using System;
using System.Collections.Generic;
using App.Geometry;
using App.Routing.Sections;
using Geometry;
using Geometry2;
using Xunit;

namespace Tests.Part001
{
    public class Part001LibRoutingTests
    {
        static SessionState Node(double x, double y, double z)
        {
            var node = new SessionState();
            node.Primary.Config.Target = GeometryFactory.CreatePoint(x, y, z);
            node.Primary.Config.Band = new Vector3 { X = 1 };
            return node;
        }

        [Fact]
        public void DistancesFindTheClosestReferencePointAndTheObstructionOfANeighbourInTheViewCone()
        {
            var nodes = new NodeCollection { Items = new List<SessionState> { Node(0, 0, 0), Node(2, 0, 3) } };
            var reference = GeometryFactory.CreatePointChain(new[] { GeometryFactory.CreatePoint(10, -5, 0), GeometryFactory.CreatePoint(10, 5, 0) });
            var orientation = new Orientation { Kind = Stage.Closest, Height = 5, Width = 7 };

            var frames = nodes.AnalyzeDistances(orientation, reference);

            Assert.Equal(2, frames.Count);
            // The second node stands 2 ahead and 3 above the first, inside its cone and the search
            // radius: it rises 3 above the sight line to the reference point (10, 0, 0).
            Assert.Equal(3, frames[0].Left, 6);
            Assert.Equal(10, frames[0].Top, 6);
            Assert.Equal(10, frames[0].Bottom, 6);
            Assert.Equal(10, frames[0].Bounds.X, 6);
            // The first node lies behind the second: no obstruction, so the width is reported.
            Assert.Equal(7, frames[1].Left, 6);
            Assert.Equal(8, frames[1].Top, 6);
            Assert.Equal(3, frames[1].Right, 6);
            Assert.Equal(Math.Sqrt(73), frames[1].Bottom, 6);
        }
    }
}
