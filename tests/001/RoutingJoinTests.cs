using System.Collections.Generic;
using Diagram.Model;
using Geometry;
using Routing;
using Xunit;

namespace Tests.Part001
{
    public class Part001RoutingJoinTests
    {
        static Vector3D P(double x, double y) => new Vector3D { X = x, Y = y, Z = 0 };

        [Fact]
        public void JoinRingsAtBridgesTheHoleIntoTheOuterRingAndDropsInLineCorners()
        {
            var route = new Route
            {
                Head = new Polyline { Corners = new List<Vector3D> { P(0, 0), P(5, 0), P(10, 0), P(10, 10), P(0, 10) } },
                Stops = new List<Polyline> { new Polyline { Corners = new List<Vector3D> { P(2, 2), P(4, 2), P(4, 4), P(2, 4) } } },
            };

            var joined = route.JoinRingsAt(P(4, 4), P(10, 10));

            Assert.Same(route, joined);
            Assert.Empty(route.Stops);
            // Outer ring from (10,10) without the in-line corner (5,0), then the hole from (4,4),
            // closed back on (10,10).
            var expected = new[] { P(10, 10), P(0, 10), P(0, 0), P(10, 0), P(10, 10), P(4, 4), P(2, 4), P(2, 2), P(4, 2), P(4, 4), P(10, 10) };
            Assert.Equal(expected.Length, route.Head.Corners.Count);
            for (int i = 0; i < expected.Length; i++) Assert.True(expected[i] == route.Head.Corners[i], "corner " + i);
        }

        [Fact]
        public void RemoveEmptyRoutesDropsCellsAndCurvesOfLinkedElements()
        {
            Network2 Owner(long linkId)
            {
                var network = new Network2();
                network.Collection.AddOrReplace(new ElementTagExport.ElementHandle { ElementIdValue = 5, LinkId = linkId });
                return network;
            }
            var host = new Cell { Brush = Owner(-1) };
            var cells = new List<CellList> { new CellList { Cells = new List<Cell> { host, new Cell { Brush = Owner(3) } } } }.RemoveEmptyRoutes();
            Assert.Equal(new[] { host }, cells[0].Cells);

            // A set left with no unlinked curve is dropped.
            var sets = new List<PathSet> { new PathSet { Curves = new List<Diagram.Model.Curve2> { new Diagram.Model.Curve2 { Brush = Owner(3) } } } }.RemoveEmptyRoutes();
            Assert.Empty(sets);
        }
    }
}
