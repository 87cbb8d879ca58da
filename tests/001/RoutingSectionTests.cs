using System.Collections.Generic;
using App.Geometry;
using Configuration2;
using Diagram.Model;
using Geometry;
using Routing;
using Xunit;

namespace Tests.Part001
{
    public class Part001RoutingSectionTests
    {
        [Fact]
        public void SectionOfACellIsTheRangeRectangleAroundThePointInTheTablePlane()
        {
            // Table plane z = 0, header +X, border +Z: the section's width (min 2) runs along the
            // header and its height (max 4) along header x border.
            SharedState.Instance.Root = new Document2 { Root = new Table { Header = Vector3.UnitX, Border = Vector3.UnitZ, Left = GeometryFactory.CreatePlaneRay(new Vector3D(), Vector3.UnitZ) } };
            var range = new RangeSettings { Context = new Reading { Kind = SharedKindP.Kind1 }, MinValue = 2, MaxValue = 4 };
            var cell = new Cell { Block = new Block2 { Items = new List<RangeSettings> { range } } };

            Cell2 section = cell.CreateSection(new FlagOptions(), new Vector3D { X = 10, Z = 3 }, 0, 5, null, SharedKindO.Kind1);
            Assert.Same(cell, section.Owner);
            Assert.Equal(5, section.Energy);
            Assert.True(section.Enabled);
            BoundingBox box = section.Style.Cursor;
            Assert.Equal(9, box.Min.X, 9);
            Assert.Equal(11, box.Max.X, 9);
            Assert.Equal(-2, box.Min.Y, 9);
            Assert.Equal(2, box.Max.Y, 9);
            Assert.Equal(0, box.Max.Z, 9);

            // A kind whose range the block does not hold gives no section.
            Assert.Null(cell.CreateSection(new FlagOptions(), new Vector3D { X = 10 }, 0, 5, null, SharedKindO.Kind6));
        }

        static Polyline Square(double x0, double y0, double x1, double y1) => new Polyline { Corners = new List<Vector3D> { new Vector3D { X = x0, Y = y0 }, new Vector3D { X = x1, Y = y0 }, new Vector3D { X = x1, Y = y1 }, new Vector3D { X = x0, Y = y1 }, new Vector3D { X = x0, Y = y0 } } };

        [Fact]
        public void SectionIsCoveredOnlyWhenARuleHoldsItsOutline()
        {
            var table = new Table { Header = Vector3.UnitX, Border = Vector3.UnitZ, Left = GeometryFactory.CreatePlaneRay(new Vector3D(), Vector3.UnitZ) };
            SharedState.Instance.Root = new Document2 { Root = table };
            var range = new RangeSettings { Context = new Reading { Kind = SharedKindP.Kind1 }, MinValue = 2, MaxValue = 4 };
            var cell = new Cell { Block = new Block2 { Items = new List<RangeSettings> { range } } };
            Cell2 section = cell.CreateSection(new FlagOptions(), new Vector3D { X = 10 }, 0, 0, null, SharedKindO.Kind1);

            // The outline spans x 9..11, y -2..2: a rule around it covers it, one cutting it does not.
            table.Rules = new List<Polyline> { Square(10, -5, 20, 5) };
            Assert.False(section.IsFullyCovered());
            table.Rules.Add(Square(0, -5, 20, 5));
            Assert.True(section.IsFullyCovered());
        }

        [Fact]
        public void WireThresholdIsTheLengthOfItsUncoveredPeriodsInsideTheRules()
        {
            var table = new Table { Rules = new List<Polyline> { Square(-1, -1, 20, 1) } };
            SharedState.Instance.Root = new Document2 { Root = table };
            var wire = new Connection();
            var state = (ThresholdedBag)wire.GetState();
            Assert.Same(state, wire.GetState());
            state.Items.Add(new LineSegment(new Vector3D(), new Vector3D { X = 3 }));
            var edge = new Diagram.Model.Curve2 { Brush = wire, Tension = 99 };

            // Without a curvature the tension is the threshold.
            edge.UpdateWireLength(table);
            Assert.Equal(99, state.Threshold);

            // A period of 10 with 3 of it covered leaves 7.
            edge.Curvature = new Polyline { Corners = new List<Vector3D> { new Vector3D(), new Vector3D { X = 10 } } };
            edge.UpdateWireLength(table);
            Assert.Equal(7, state.Threshold, 6);
        }
    }
}
