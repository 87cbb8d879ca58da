using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using Geometry6;
using Model.Tracks;
using Nodes;
using Xunit;

namespace Tests.Part001
{
    public class Part001LibGraphTests
    {
        [Fact]
        public void GraphOfNodesAndBondsIsWrittenAsDotWithUniqueNamesAndWeightedEdges()
        {
            var wall = new BaseRecord { Name = "Wall" };
            var wall2 = new BaseRecord { Name = "Wall" };
            var door = new BaseRecord { Name = "Door [1]" };
            var links = new List<ILinkedItem>
            {
                GraphFactory.CreateBond(wall, door, null, 3.14159),
                GraphFactory.CreateBond(door, wall2, null, 0),
            };

            EntityRegistry graph = GraphFactory.BuildGraph(new List<IEntity> { wall, wall2, door }, links);
            Assert.Equal(3, graph.Entities.Count);
            Assert.Equal(2, graph.Relations.Count);

            // Shared names get the separator (a hidden string, here its placeholder) and a number,
            // brackets become "_" and the zero-weight bond is left out of the dot text.
            string dot = graph.PrintGraph("ellipse", 10);
            Assert.StartsWith("digraph G {node [shape=ellipse,fontsize=10];", dot);
            Assert.Contains("\"WallText0040\" -> \"Door_1_\" [label=\"3.14m\"];", dot);
            Assert.DoesNotContain("WallText0041", dot);
            Assert.EndsWith("}", dot);
        }

        /// <summary>
        /// A node carrying a point under the member names the geometry helpers read (the hidden
        /// strings' placeholders here).
        /// </summary>
        public class PointNode : EntityBase, Records4.IComponent
        {
            public Geometry.Vector3D Text356 { get; set; }

            public Records4.IComponent WithGeometryMethodName(Geometry.Vector3D point)
            {
                Text356 = point;
                return this;
            }
        }

        [Fact]
        public void ARandomGraphGivesItsCopiesOfTheNodeUniqueNames()
        {
            var box = new Geometry.BoundingBox { Min = new Geometry.Vector3D(), Max = new Geometry.Vector3D { X = 10, Y = 10, Z = 10 } };

            EntityRegistry graph = GraphFactory.BuildRandom(3, 1, box, new PointNode { Name = "Node" });

            Assert.Equal(3, graph.Entities.Count);
            Assert.Equal(3, graph.Entities.Values.Select(node => node.Name).Distinct().Count());
        }
    }
}
