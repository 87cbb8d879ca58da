using System.Collections.Generic;
using System.Linq;
using App.Network;
using App.Operations;
using BondAnalytics;
using Measurement.Aggregation;
using Geometry;
using Xunit;

namespace Tests.Part001
{
    // Graph building of closed curves into network records; also part 003's
    // construction code (its Construction/Builders is a repeat of these classes).
    public class Part001LibNetworkTests
    {
        private static Vector3D P(double x, double y, double z = 0) => new Vector3D { X = x, Y = y, Z = z };
        private static Polyline Square(double x, double y, double size) => new Polyline { Corners = new List<Vector3D> { P(x, y), P(x + size, y), P(x + size, y + size), P(x, y + size), P(x, y) } };

        [Fact]
        public void ClosedCurvesBecomeEdgesAndClustersOfSegmentNodes()
        {
            var operations = new OperationList();
            Edge edge = GraphBuilder.BuildEdge(new List<Curve2> { Square(0, 0, 2) }, (Models.ConvertedValue)null, operations, "wall");
            Assert.Equal(4, edge.Sources.Count);
            Assert.All(edge.Sources, node => Assert.Same(operations, node.Operations));
            Assert.All(edge.Sources, node => Assert.IsType<LineSegment>(node.Measure));
            Assert.Equal("wall", edge.Description);

            Group2 cluster = GraphBuilder.CreateCluster(Square(0, 0, 4), new List<Curve2> { Square(1, 1, 1), Square(2.5, 2.5, 1) });
            Assert.Equal(4, cluster.Members.Count);
            Assert.Equal(2, cluster.Links.Count);
            Assert.All(cluster.Links, link => Assert.Equal(4, link.Sources.Count));
            Assert.Equal(Mark.None, cluster.Status);
        }

        [Fact]
        public void OpenOrSplitOutlinesGiveNoEdgeOrCluster()
        {
            var open = new Polyline { Corners = new List<Vector3D> { P(0, 0), P(2, 0), P(2, 2) } };
            Assert.Null(GraphBuilder.BuildEdge(new List<Curve2> { open }, (Models.ConvertedValue)null, null, ""));
            Assert.Null(GraphBuilder.BuildEdge(new List<Curve2> { Square(0, 0, 1), Square(5, 5, 1) }, (Models.ConvertedValue)null, null, ""));
            Assert.Null(GraphBuilder.CreateCluster(open));
            Assert.Null(new Edge { Priority = Grade.Unsupported }.ComputeBondYield());
        }

        [Fact]
        public void WeightedAverageMergesNodesOfTheSameDataAndNormalises()
        {
            // The node sets of an assembly's parts are blended by weight; copies of one node merge.
            App.Graph2.Node N(string name) => new App.Graph2.Node { Name = name };
            App.Graph2.NodeSet Set(App.Graph2.Node node) => new App.Graph2.NodeSet(new[] { node }, new[] { 1d });
            var sets = new List<App.Graph2.NodeSet> { Set(N("A")), Set(N("B")), Set(N("A")) };
            App.Graph2.NodeSet blend = sets.WeightedAverage(new List<double> { 1, 1, 2 });
            Assert.Equal(2, blend.Elements.Count);
            Assert.Equal(0.75, blend.Weights[blend.Elements.ToList().FindIndex(node => node.Name == "A")], 9);
            Assert.Equal(0.25, blend.Weights[blend.Elements.ToList().FindIndex(node => node.Name == "B")], 9);
            Assert.Null(sets.WeightedAverage(new List<double> { 1 }));
        }
    }
}
