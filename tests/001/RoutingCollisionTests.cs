using System.Collections.Generic;
using App.Geometry;
using Diagram.Model;
using Geometry;
using Routing;
using Xunit;

namespace Tests.Part001
{
    public class RoutingCollisionTests
    {
        static Vector3D P(double x, double y) => GeometryFactory.CreatePoint(x, y, 0);

        static ElementNode Node(ISharedSettings owner, double x, double y, params LineSegment[] links)
        {
            var node = new ElementNode { Owner = owner };
            node.Style.Cursor = new BoundingBox { Min = P(x, y), Max = P(x + 2, y + 2) };
            node.Style.Links = new List<LineSegment>(links);
            return node;
        }

        [Fact]
        public void NodesOfOtherOwnersConflictWhereALinkOfOneRunsThroughTheBoxOfTheOther()
        {
            var ownerA = new Diagram.Model.Element2();
            var ownerB = new Diagram.Model.Element2();
            var node = Node(ownerA, 0, 0);
            // The other node's box overlaps and its link runs across the node's box.
            var other = Node(ownerB, 1, 1, new LineSegment(P(-1, 1), P(3, 1)));

            Assert.True(new List<ElementNode> { node, other }.HasConflicts());
            // A link that stays outside the node's box does not conflict, nor does a node of the
            // same owner.
            other.Style.Links = new List<LineSegment> { new LineSegment(P(2.5, 2.5), P(3, 3)) };
            Assert.False(new List<ElementNode> { node, other }.HasConflicts());
            Assert.False(Node(ownerA, 0, 0).Crosses(Node(ownerA, 1, 1, new LineSegment(P(-1, 1), P(3, 1)))));
        }

        [Fact]
        public void ANodeConflictsWithANetworkWhereItsPointLiesInANodeBoxOnTheLabelOrOnASelectedEdge()
        {
            SharedState.Instance.Root = new Document2 { Root = new Table() };
            var network = new Network2();
            network.Nodes.Add(new BoundingBox { Min = P(0, 0), Max = P(2, 2) });
            network.Labels4.Add(new LineSegment(P(0, 1), P(2, 1)));
            var node = new ElementNode();
            node.Style.Extent = P(1, 1);

            Assert.True(node.HasConflict(network, SharedKindJ.Kind2));
            // Off the label: inside the box is enough only for Kind1 (and Kind0 always conflicts).
            node.Style.Extent = P(1, 1.5);
            Assert.False(node.HasConflict(network, SharedKindJ.Kind2));
            Assert.True(node.HasConflict(network, SharedKindJ.Kind1));
            Assert.True(node.HasConflict(new Network2(), SharedKindJ.Kind0));
            // A highlighted box whose selected edge runs through the point.
            network.HighlightedNodes.Add(new BoundingBox { Min = P(0, 1), Max = P(2, 2) });
            network.SelectedEdges.Add(new Polyline { Corners = new List<Vector3D> { P(0, 1.5), P(2, 1.5) } });
            Assert.True(node.HasConflict(network, SharedKindJ.Kind2));
        }
    }
}
