using System.Collections.Generic;
using App.Geometry;
using Configuration2;
using Diagram.Model;
using Geometry;
using Routing;
using Xunit;

namespace Tests.Part001
{
    public class Part001RoutingBuilderTests
    {
        static Table PlanTable() => new Table { Header = Vector3.UnitX, Footer = Vector3.UnitY, Border = Vector3.UnitZ, Left = GeometryFactory.CreatePlaneRay(new Vector3D(), Vector3.UnitZ) };

        [Fact]
        public void ColumnTagSitsBesideTheSearchLineWithALeaderToItsAnchor()
        {
            SharedState.Instance.Root = new Document2 { Root = PlanTable() };
            // A left tag 2 wide, 1 high (the cell's Kind4 range).
            var cell = new Cell { Anchor = new Vector3D(), Block = new Block2 { Items = new List<RangeSettings> { new RangeSettings { Context = new Reading { Kind = SharedKindP.Kind4 }, MinValue = 2, MaxValue = 1 } } } };

            Cell2 tag = cell.BuildSegment(new Vector3D { X = 10 }, Vector3.UnitX, 1, 0, 1, cell.Anchor, new FlagOptions(), Vector3.UnitY);

            // Centred half its height up the column, then moved half its width along the normal.
            Assert.Equal(SharedKindO.Kind6, tag.Profile);
            Assert.Equal(10, tag.Style.Cursor.Min.X, 9);
            Assert.Equal(12, tag.Style.Cursor.Max.X, 9);
            Assert.Equal(0, tag.Style.Cursor.Min.Y, 9);
            Assert.Equal(1, tag.Style.Cursor.Max.Y, 9);
            // No bend (deviation 0): one leader segment from the anchor to the tag's near side.
            Assert.Same(cell.Anchor, tag.Style.BaseSegment.First);
            Assert.Equal(10, tag.Style.BaseSegment.Second.X, 9);
            Assert.Null(tag.Style.Connector);

            // A cell without a tag range gives none.
            Assert.Null(new Cell { Block = new Block2() }.BuildSegment(new Vector3D(), Vector3.UnitX, 1, 0, 1, new Vector3D(), new FlagOptions(), Vector3.UnitY));
        }
    }
}
