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

        static Polyline Square(double x, double z) => new Polyline { Corners = new List<Vector3D> { new Vector3D { X = x, Y = 0, Z = z }, new Vector3D { X = x + 1, Y = 0, Z = z }, new Vector3D { X = x + 1, Y = 1, Z = z }, new Vector3D { X = x, Y = 1, Z = z } } };
        static BoundingBox Box(double x0, double x1) => new BoundingBox { Min = new Vector3D { X = x0, Y = 0, Z = -5 }, Max = new Vector3D { X = x1, Y = 1, Z = 5 } };

        [Fact]
        public void RemoveNodesFromSheetDropsTheEdgesPointsUnlessItsGroupSharesTheOwner()
        {
            System.Guid a = System.Guid.NewGuid(), b = System.Guid.NewGuid();
            LockedSegmentList Sheet() => new LockedSegmentList { Segments = new List<Vector3D> { new Vector3D { X = 1, OwnerId = a }, new Vector3D { X = 2, OwnerId = b } } };
            var edge = new Polyline { OwnerId = a };

            var sheet = Sheet();
            sheet.RemoveNodesFromSheet(edge, new Network2());
            Assert.Equal(new[] { b }, sheet.Segments.ConvertAll(point => point.OwnerId));

            // A group member of the same owner spares the edge's points; one of another owner does not.
            var grouped = new Network2();
            grouped.EdgeGroups[edge] = new List<Polyline> { new Polyline { OwnerId = a } };
            sheet = Sheet();
            sheet.RemoveNodesFromSheet(edge, grouped);
            Assert.Equal(2, sheet.Segments.Count);
            grouped.EdgeGroups[edge] = new List<Polyline> { new Polyline { OwnerId = b } };
            sheet.RemoveNodesFromSheet(edge, grouped);
            Assert.Equal(new[] { b }, sheet.Segments.ConvertAll(point => point.OwnerId));
        }

        [Fact]
        public void ScheduledWirePairCoversTheConnectionEdgeOnlyUnderANetworkLyingAboveIt()
        {
            SharedState.Instance.Root = new Document2 { Root = new Table { Border = Vector3.UnitZ } };
            var entry = new Connection { IsEnabled = true, End = new LineSegment { First = new Vector3D(), Second = new Vector3D { X = 1 } }, Terminal = new Vector3D { Z = 1 }, Source = Box(0, 10) };
            var anchor = Square(0, 0);
            entry.SelectedEdges.Add(anchor);
            entry.HighlightedNodes.Add(Box(0, 1));
            Network2 Target(double z)
            {
                var network = new Network2 { Terminal = new Vector3D(), Source = Box(0, 10) };
                network.SelectedEdges.Add(Square(5, z));
                network.HighlightedNodes.Add(Box(5, 6));
                return network;
            }
            var above = Target(3);
            var below = Target(-3);

            new List<Network2> { above, below }.ScheduleNodePairs(new List<Connection> { entry }, 0.0008);

            // The connection passes into both (its terminal lies above theirs along the border).
            Assert.Equal(new[] { anchor }, above.GetState().Entries);
            Assert.Empty(above.GetState().Markers);
            Assert.Empty(below.GetState().Entries);
            Assert.Equal(new Network2[] { entry }, below.GetState().Markers);
        }
    }
}
