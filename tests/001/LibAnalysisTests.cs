using System.Collections.Generic;
using System.Linq;
using Analysis;
using App.Models4;
using Geometry;
using Xunit;

namespace Tests.Part001
{
    public class Part001LibAnalysisTests
    {
        private static Vector3D P(double x, double y) => new Vector3D { X = x, Y = y, Z = 0 };

        private static Order Square(string name, double x, double y) => new Order
        {
            Name = name,
            Lines = ShapeConversions.ToUnits(new Polyline { Corners = new List<Vector3D> { P(x, y), P(x + 1, y), P(x + 1, y + 1), P(x, y + 1), P(x, y) } }),
        };

        [Fact]
        public void OutlinesSplitIntoEdgeRecordsAndTouchingOnesGroupedTogether()
        {
            // An outline is split into one record per edge and read back as one closed polyline.
            Order left = Square("left", 0, 0);
            Assert.Equal(4, left.Lines.Count);
            Assert.Equal(5, GeometryExtensions.ToProfileCurveLoops(left).Corners.Count);

            // left and right share an edge, apart stands alone: one representative per group.
            var orders = new List<Order> { left, Square("right", 1, 0), Square("apart", 5, 5) };
            Assert.Equal(new[] { "left", "apart" }, orders.GroupConnectedNodes().Select(o => o.Name));
            // The outer edges of the pair are used once only.
            Assert.False(orders.Take(2).ToList().HasRedundantContacts());
        }

        [Fact]
        public void AContainerOfAKindWithoutItsOwnOverloadGivesNoOutlineLengthOrPoints()
        {
            // A tally is a container, but no outline, length or point overload exists for it.
            Elements2.Container tally = new Tally();

            Assert.Null(GeometryExtensions.ToProfileCurveLoops(tally));
            Assert.Equal(-1, GeometryExtensions.GetLength(tally));
            Assert.Null(GeometryExtensions.ExpandToPoints(tally));
        }

        private sealed class Kind : App.Contracts3.EntityBase, Models.ConvertedValue { }

        private static Shipment Tagged(string tag)
        {
            var shipment = new Shipment();
            if (tag != null) shipment.Origin.Add(new App.Profiles.TextFields { Tag = tag });
            return shipment;
        }

        [Fact]
        public void AnEdgeKindGoesToCopiesOfTheShipmentsWhoseTextFieldsTagIsListed()
        {
            var kind = new Kind();
            var shipments = new List<Shipment> { Tagged("T1"), Tagged("T2"), Tagged(null) };

            var marked = shipments.AssignEdgeKind(kind, new List<string> { "T1" });

            Assert.Same(kind, marked[0].Sender);
            Assert.Null(marked[1].Sender);
            Assert.Null(marked[2].Sender);
            // The inputs stay untouched; without a tag list every copy gets the kind.
            Assert.Null(shipments[0].Sender);
            Assert.All(shipments.AssignEdgeKind(kind), s => Assert.Same(kind, s.Sender));
        }

        [Fact]
        public void AnOrderWithoutShipmentsAddsNoneWhenFlattened()
        {
            var orders = new List<Order> { new Order { Shipments = null } };
            Assert.Empty(orders.FlattenChildren());
            Assert.Empty(orders.SelectByTag("T1"));
        }

        [Fact]
        public void NoSettingsGiveNoGaps()
        {
            Assert.Empty(new List<App.Configuration.ValuedSetting>().ComputeGaps(10));
        }
    }
}
