using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using App.Routing.Sections;
using Geometry;
using Geometry2;
using Diagram.Model;
using Routing;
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

        static Vector3D P(double x, double y) => GeometryFactory.CreatePoint(x, y, 0);

        [Fact]
        public void ANodeIsBlockedWhereItsStripMeetsTheOtherCellAndForRoutedKindsOnlyWhereAnEndSegmentCrossesItsOutline()
        {
            // The other node: a 2 x 2 cell built as the router builds cells (bounds of the outline).
            var other = new ElementNode { Style = P(0, 0).ToCell(new List<Vector3D> { P(0, 0), P(2, 0), P(2, 2), P(0, 2) }) };
            var node = new ElementNode();
            node.Style.Focus = new BoundingBox { Min = P(1, 1), Max = P(3, 3) };
            node.Style.Edge = new LineSegment(P(3, 3), P(4, 4));

            Assert.True(node.IsBlockedBy(other, SharedKindJ.Kind0));
            Assert.True(node.IsBlockedBy(other, SharedKindJ.Kind1));
            // Kind2: the strip overlaps, but the start segment stays outside the outline.
            Assert.False(node.IsBlockedBy(other, SharedKindJ.Kind2));
            // An end segment across the top edge of the cell blocks.
            node.Style.Connector = new LineSegment(P(1, 3), P(1, 1));
            Assert.True(node.IsBlockedBy(other, SharedKindJ.Kind3));
            // A strip away from the cell never blocks.
            node.Style.Focus = new BoundingBox { Min = P(5, 5), Max = P(6, 6) };
            Assert.False(node.IsBlockedBy(other, SharedKindJ.Kind0));
        }

        static Diagram.Model.Frame2 Square(double x, double y) => P(x, y).ToCell(new List<Vector3D> { P(x, y), P(x + 2, y), P(x + 2, y + 2), P(x, y + 2) });

        [Fact]
        public void CollisionCostOfAContainerIsTheSumOfItsChildrenAgainstTheNodesOfOtherOwners()
        {
            SharedState.Instance.Root = new Document2 { Root = new Table() };
            var ownerA = new Diagram.Model.Element2();
            var ownerB = new Diagram.Model.Element2();
            var child = new ElementNode { Owner = ownerA, Style = Square(0, 0) };
            var other = new ElementNode { Owner = ownerB, Style = Square(1, 1) };
            var sibling = new ElementNode { Owner = ownerA, Style = Square(1, 1) };
            var far = new ElementNode { Owner = ownerB, Style = Square(10, 10) };
            var container = new ElementNode();
            container.Children.Add(child);

            // Kind2: the overlapping outlines of the other owner's node merge (cost 3, merge count
            // 3, both record each other); the same owner's node and a far node add nothing.
            container.PropagateCost(new List<ElementNode> { other, sibling, far }, SharedKindJ.Kind2);

            Assert.Equal(3, child.Transform.Cost);
            Assert.Equal(3, child.Transform.Extension);
            Assert.Contains(other, child.Transform.Components);
            Assert.Contains(child, other.Transform.Components);
            Assert.Equal(3, container.Transform.Cost);
            Assert.Equal(new ISharedSettings[] { ownerB }, container.Transform.Items);

            // A snapshot keeps each node's cost and a copy of its owners; a list costs their sum.
            var nodes = new List<ElementNode> { container, far };
            var snapshot = nodes.ToSnapshot();
            container.Transform.Items.Clear();
            Assert.Equal(new double[] { 3, 0 }, snapshot.Values);
            Assert.Equal(new ISharedSettings[] { ownerB }, snapshot.Buckets[0]);
            Assert.Empty(snapshot.Buckets[1]);
            Assert.Equal(3, nodes.ComputeCost());
        }

        [Fact]
        public void APointIsBlockedInsideAChildsOutlineOrOnItsSegmentWithinTheSegmentBox()
        {
            var child = new ElementNode { Owner = new Diagram.Model.Element2(), Style = Square(0, 0) };
            child.Style.Focus = new BoundingBox { Min = P(2, 0), Max = P(5, 1) };
            child.Style.Edge = new LineSegment(P(2, 1), P(5, 1));
            var container = new ElementNode();
            container.Children.Add(child);

            Assert.True(container.IsPointBlocked(P(1, 1)));
            Assert.True(container.IsPointBlocked(P(4, 1)));
            Assert.False(container.IsPointBlocked(P(4, 0.5)));
            // The segment beyond its box is not tested.
            child.Style.Focus = new BoundingBox { Min = P(2, 0), Max = P(3, 1) };
            Assert.False(container.IsPointBlocked(P(4, 1)));
        }

        [Fact]
        public void AnOutlineCrossesItselfWhereItsUnionInTheDocumentsProjectionPlaneSplitsOrReordersIt()
        {
            SharedState.Instance.Root = new Document2 { Root = new Table { Alignment = SharedKindI.Kind1 } };
            Assert.False(Ring(0, 0, 2).HasSelfIntersection());
            var bowTie = new Polyline { Corners = new List<Vector3D> { P(0, 0), P(2, 2), P(2, 0), P(0, 2) } };
            Assert.True(bowTie.HasSelfIntersection());
            // Fewer than three corners never cross.
            Assert.False(new Polyline { Corners = new List<Vector3D> { P(0, 0), P(2, 2) } }.HasSelfIntersection());
        }

        [Fact]
        public void TheBestSplitOfARouteIsItsLongestStopBridgeWhenThatOutreachesTheDeepestCorner()
        {
            // A 10 x 10 route whose corners all lie on its boundary (depth 0) and one stop near the
            // corner (10, 10): the bridge runs from the stop's nearer end to that corner.
            var outline = new Polyline { Corners = new List<Vector3D> { P(0, 0), P(10, 0), P(10, 10), P(0, 10), P(0, 0) } };
            var stop = new Polyline { Corners = new List<Vector3D> { P(5, 5), P(8, 8) } };
            var route = new Route { Head = outline, Tail = outline, Stops = new List<Polyline> { stop } };

            Anchor split = route.FindBestSplit();

            Assert.Equal(0, split.Offset);
            Assert.Equal(8, split.Primary.X, 9);
            Assert.Equal(10, split.Secondary.X, 9);
            Assert.Equal(10, split.Secondary.Y, 9);
            // Without stops the deepest corner is the anchor.
            route.Stops = new List<Polyline>();
            Assert.Null(route.FindBestSplit().Secondary);
        }

        [Fact]
        public void PrincipalAxisOfAnOutlineFollowsTheLongestSpreadOfItsCorners()
        {
            // A 6 x 2 rectangle turned so that its long side runs along (1, 1).
            var outline = new Polyline { Corners = new List<Vector3D> { P(0, 0), P(6, 6), P(5, 7), P(-1, 1) } };
            Vector3 axis = outline.ComputePrincipalAxis();
            Assert.Equal(System.Math.Abs(axis.X), System.Math.Abs(axis.Y), 6);
            Assert.Equal(0, axis.Z, 6);
            Assert.True(axis.X * axis.Y > 0);
        }

        static Polyline Ring(double x0, double y0, double size) => new Polyline { Corners = new List<Vector3D> { P(x0, y0), P(x0 + size, y0), P(x0 + size, y0 + size), P(x0, y0 + size) } };

        [Fact]
        public void OuterLoopsAreFilteredInThePlaneOfTheDocumentsLayoutAxis()
        {
            // The layout axis of the drawing's one table: Kind1 = the XY plane.
            SharedState.Instance.Root = new Document2 { Root = new Table { Alignment = SharedKindI.Kind1 } };
            var outer = Ring(0, 0, 10);
            var inner = Ring(2, 2, 2);
            var apart = Ring(20, 0, 2);

            var outers = new List<Polyline> { outer, inner, apart }.DistinctPaths();

            Assert.Equal(new[] { outer, apart }, outers);
            // An inner loop met before its outer loop is kept (input order decides).
            Assert.Equal(2, new List<Polyline> { inner, outer }.DistinctPaths().Count);
        }

        static RangeSettings Range(SharedKindP kind, double value, double min = double.NaN, double max = double.NaN) =>
            new RangeSettings { Context = new Reading { Kind = kind, Value = value }, MinValue = min, MaxValue = max };

        [Fact]
        public void LayerGridRepeatsTheCellsFirstPriorityRangeOffsetsPerLayerClampedByTheDoorSideEnvelope()
        {
            // AppSettings is declared in parts 001 and 007: the viewport's own property type is used.
            var settings = New(new Configuration2.Viewport2().Source);
            settings.Layout.LayerCount = 2;
            SharedState.Instance.Config = new Configuration2.Viewport2 { Source = settings };
            // Kind2 is the first of the priority kinds (0, 2, 3, 7) the block holds; Kind5 is the door side.
            var cell = new Diagram.Model.Cell { Block = new Block2 { Items = new List<RangeSettings> { Range(SharedKindP.Kind5, 1.4), Range(SharedKindP.Kind2, 1, 6, 10) } } };
            var options = new Configuration2.FlagOptions { Render = new Configuration2.RenderOptions { Depth = 0.5 } };

            var grid = cell.BuildLayerGrid(options, SharedKindP.Kind5);

            // Offsets: max(6 * 0.25, 1, 0.5) = 1.5 and max(10 * 0.5, 1, 0.5) = 5, twice; the door
            // side's envelope max(0.5, 2 * 1.4) = 2.8 lifts 1.5.
            Assert.Equal(2, grid.Count);
            Assert.All(grid, row => Assert.Equal(new[] { 2.8, 5, 2.8, 5 }, row, new ToleranceComparer()));
            // A block without any priority kind gives no grid.
            Assert.Null(new Diagram.Model.Cell { Block = new Block2 { Items = new List<RangeSettings> { Range(SharedKindP.Kind1, 1, 6, 10) } } }.BuildLayerGrid(options, SharedKindP.Kind5));
        }

        static T New<T>(T typed) where T : new() => new T();

        sealed class ToleranceComparer : IEqualityComparer<double>
        {
            public bool Equals(double a, double b) => Math.Abs(a - b) < 1e-9;
            public int GetHashCode(double value) => 0;
        }

        [Fact]
        public void CandidateDirectionsFollowTheGuideOrTheAxisProjectedOntoTheTableHeader()
        {
            var table = new Table { Header = new Vector3 { X = 1 }, Footer = new Vector3 { Y = 1 } };
            var layer = new Layer();
            layer.Style.Edge = new LineSegment(P(0, 0), P(2, 0));

            // An axis along the header starts both ways along the footer.
            var starts = layer.GetStartDirections(table);
            Assert.Equal(new[] { 1.0, -1.0 }, starts.Select(v => (double)v.Y));
            // Without a guide the axis, projected onto the header, gives the side.
            var sides = layer.GetCandidateDirections(table, starts[0], layer.Style.Edge.GetLineDirection());
            Assert.Single(sides);
            Assert.Equal(1, sides[0].X, 6);
            // A guide parallel to the start leaves no side.
            layer.Style.Connector = new LineSegment(P(0, 0), P(0, 3));
            Assert.Empty(layer.GetCandidateDirections(table, starts[0], layer.Style.Edge.GetLineDirection()));
        }

        [Fact]
        public void MetricsOfANodeWeighItsSizesByThePageLimitsAndAddItsChildrenWhenItHasNoOwner()
        {
            SharedState.Instance.Config = new Configuration2.Viewport2();
            var node = new ElementNode();
            node.Transform.Width = 1;
            node.Transform.Height = 2;
            node.Transform.Depth = 3;
            node.Transform.Weight = 4;
            node.Transform.Density = double.NaN;
            var child = new ElementNode();
            child.Transform.Width = 1;
            node.Children.Add(child);

            var metrics = node.ToMetrics();

            // Default limits: MinWidth 50, MaxHeight 60, MinHeight 10, MaxWidth 300; a NaN size is
            // skipped. 1*50 + 2*60 + 3*10 + 4*300 plus the child's 50.
            Assert.Equal(1450, metrics.Left, 6);
            Assert.Equal(1450, metrics.Top, 6);
            Assert.Equal(50 + 120 + 50, metrics.Scale, 6);
            Assert.Equal(4, metrics.Right);
            // A given primary cost is kept; a node with an owner leaves its children out.
            Assert.Equal(7, node.ToMetrics(7).Left);
            node.Owner = new Diagram.Model.Element2();
            Assert.Equal(1400, node.ComputeCost(SharedKindN.Kind0), 6);
        }
    }
}
