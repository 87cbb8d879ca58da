using System.Collections.Generic;
using Analysis;
using App.Models4;
using Geometry;
using Xunit;

namespace Tests.Part001
{
    public class Part001LibAnalysisOutlineTests
    {
        private static Vector3D P(double x, double y) => new Vector3D { X = x, Y = y, Z = 0 };

        private static Order Square(double x, double y) => new Order
        {
            Lines = ShapeConversions.ToUnits(new Polyline { Corners = new List<Vector3D> { P(x, y), P(x + 2, y), P(x + 2, y + 2), P(x, y + 2), P(x, y) } }),
        };

        [Fact]
        public void APointCountsAsInsideWhenAnyOrderOutlineHoldsIt()
        {
            var orders = new List<Order> { Square(0, 0), Square(5, 0) };
            Assert.True(orders.IntersectsAnyPlane(P(6, 1)));
            Assert.False(orders.IntersectsAnyPlane(P(3, 1)));
            Assert.Equal(new List<bool> { true, false }, orders.IntersectsPlanes(new List<Vector3D> { P(1, 1), P(1, 5) }));
        }

        [Fact]
        public void AnOpeningGoesToTheOrderThatHoldsItsCentre()
        {
            var orders = new List<Order> { Square(0, 0), Square(5, 0) };
            var opening = new Shipment { Items = ShapeConversions.ToUnits(new Polyline { Corners = new List<Vector3D> { P(5.5, 0.5), P(6, 0.5), P(6, 1), P(5.5, 1), P(5.5, 0.5) } }) };
            var result = orders.AssignMatchingRings(new List<Shipment> { opening });
            Assert.Empty(result[0].Shipments);
            Assert.Single(result[1].Shipments);
            Assert.Empty(orders[1].Shipments);
        }

        [Fact]
        public void ASlopedOutlineSplitsIntoItsLowEdgeItsSidesAndItsHighEdge()
        {
            // A 4 x 2 outline tilted by 45 degrees: the eave at height 0, the ridge at height 2.
            var corners = new List<Vector3D> { P(0, 0), P(4, 0), new Vector3D { X = 4, Y = 2, Z = 2 }, new Vector3D { X = 0, Y = 2, Z = 2 }, P(0, 0) };
            var roof = new Order { Lines = ShapeConversions.ToUnits(new Polyline { Corners = corners }) };
            var result = roof.GetAllResults();
            Assert.Equal(0, App.Geometry.GeometryExtensions3.EndPoint(result.First[0]).Z, 9);
            Assert.Equal(0, App.Geometry.GeometryExtensions3.GetValue(result.First[0]).Z, 9);
            // The sides run from the eave to the ridge; the two level edges are no sides.
            Assert.Equal(2, result.Second.Count);
            Assert.All(result.Second, side => Assert.Equal(2, System.Math.Abs(App.Geometry.GeometryExtensions3.GetValue(side).Z - App.Geometry.GeometryExtensions3.EndPoint(side).Z), 9));
            Assert.Equal(2, App.Geometry.GeometryExtensions3.EndPoint(result.Third[0]).Z, 9);
            // A level outline has no slope to split by.
            Assert.Null(Square(0, 0).GetInlierArcs());
        }

        [Fact]
        public void OrdersAreGroupedByTheCommentsTheirElementGave()
        {
            var orders = new List<Order> { Square(0, 0), Square(5, 0), Square(10, 0) };
            orders[0].Extras["COMMENTS"] = "north";
            orders[1].Extras["COMMENTS"] = "south";
            orders[2].Extras["COMMENTS"] = "north";
            var groups = orders.GroupByLabel();
            Assert.Equal(2, groups.Count);
            Assert.Equal(new List<Order> { orders[0], orders[2] }, groups[0]);
            Assert.Equal(new List<Order> { orders[1] }, groups[1]);
        }

        [Fact]
        public void AnOrdersStopsComeFromItsLoadListOnceEach()
        {
            var loads = Valuation.ShapeFactory.CreateEntryList();
            foreach (var stop in new[] { "A", "B", "A" }) loads.Entries.Add(Valuation.ShapeFactory.CreateSample(stop, new App.Graph2.Node { Description = stop }));
            var orders = new List<Order> { new Order { Contact = loads }, new Order() };
            var stops = orders.CollectUniqueStops();
            Assert.Equal(new List<string> { "A", "B" }, stops.ConvertAll(stop => stop.Description));
        }

        [Fact]
        public void AnOpeningWithOnlyASenderLoadTakesItsWholeOutlineFromIt()
        {
            var loads = Valuation.ShapeFactory.CreateEntryList();
            loads.Entries.Add(Valuation.ShapeFactory.CreateSample("A", new App.Graph2.Node { Description = "A" }, 0.5));
            var opening = new Shipment { Items = ShapeConversions.ToUnits(new Polyline { Corners = new List<Vector3D> { P(0, 0), P(2, 0), P(2, 2), P(0, 2), P(0, 0) } }), Sender = loads };
            var result = opening.ToGeometry();
            Assert.Equal(1.0, Assert.Single(result.Weights), 9);
        }

        [Fact]
        public void OrdersAndGroupsAreFilteredOnlyByTheKindsThatCarryTheField()
        {
            var orders = new List<Order> { new Order { Name = "A" }, new NamedOrder { Name = "A" }, new LevelledOrder { Name = "A", Elevation = 3 }, new LevelledOrder { Elevation = 3.0000001 } };
            Assert.Same(orders[1], Assert.Single(orders.FilterGroupByName("A")));
            // The elevation must match exactly.
            Assert.Same(orders[2], Assert.Single(orders.FilterByScore(3)));
            // Range groups from their key on; a value group only when its key is the bound itself.
            var groups = new List<App.Model.Sortable.SortableGroup>
            {
                new App.Model.Sortable.RangeGroup(1, "a", 0, null),
                new App.Model.Sortable.RangeGroup(5, "b", 0, null),
                new App.Model.Sortable.ValueGroup(3, "c", 0, null),
                new App.Model.Sortable.SortableGroup(9, "d", 0, null),
            };
            Assert.Equal(new[] { "b" }, groups.FilterByLowerBound(3).ConvertAll(g => (string)g.GroupName));
            Assert.Equal(new[] { "a" }, groups.FilterByUpperBound(3).ConvertAll(g => (string)g.GroupName));
            System.IComparable key = groups[2].GroupKey;
            Assert.Equal(new[] { "a", "c" }, groups.FilterByUpperBound(key).ConvertAll(g => (string)g.GroupName));
        }

        [Fact]
        public void LevelledOrdersAndShipmentsAreFilteredByTheirLevelsAndRoles()
        {
            LevelBand Band(double bottom, double top, UnitRole role = UnitRole.Default, UnitRole secondaryRole = UnitRole.Default) => new LevelBand
            {
                Bottom = new LevelMark { Elevation = bottom },
                Top = new LevelMark { Elevation = top },
                Middle = new LevelMark { Elevation = (bottom + top) / 2 },
                Role = role,
                SecondaryRole = secondaryRole,
            };
            var low = new Order { Value = Band(0, 3) };
            var high = new Order { Value = Band(3, 6) };
            var orders = new List<Order> { low, high };
            // A limit matches a level's elevation exactly: 3 is the high order's bottom and the low one's top.
            Assert.Same(high, Assert.Single(orders.FilterGroupBelowLimit(new App.Configuration.ValuedSetting { Amount = 3 })));
            Assert.Same(low, Assert.Single(orders.FilterGroupAboveLimit(new App.Configuration.ValuedSetting { Amount = 3 })));
            Assert.Same(high, Assert.Single(orders.FilterGroupWithinLimit(new App.Configuration.ValuedSetting { Amount = 4.5 })));
            // A missing list or limit gives null, not an empty list.
            Assert.Null(orders.FilterGroupBelowLimit(null));
            Assert.Null(((List<Shipment>)null).FilterAboveLimit(new App.Configuration.ValuedSetting { Amount = 3 }));
            // Only levelled orders count, and both bounds of the interval are left out.
            var levelled = new List<Order> { new Order { Height = 3 }, new LevelledOrder { Height = 3 }, new LevelledOrder { Height = 4 } };
            Assert.Same(levelled[1], Assert.Single(levelled.FilterByInterval(2, 4)));
            // Primary shipments are split on their role, secondary ones on their second role.
            var primary = new PrimaryShipment { Value = Band(0, 3, UnitRole.Solid, UnitRole.Dashed) };
            var secondary = new SecondaryShipment { Value = Band(0, 3, UnitRole.Dashed, UnitRole.Solid) };
            var split = new List<Shipment> { primary, new PrimaryShipment { Value = Band(0, 3, UnitRole.Dashed, UnitRole.Solid) }, secondary }.SplitByPredicate(UnitRole.Solid);
            Assert.Same(primary, Assert.Single(split.First));
            Assert.Same(secondary, Assert.Single(split.Second));
            var shipments = new List<Shipment> { primary, new Shipment { Value = Band(1, 2) } };
            Assert.Same(shipments[1], Assert.Single(shipments.FilterBelowLimit(new App.Configuration.ValuedSetting { Amount = 1 })));
            Assert.Equal(2, shipments.FilterWithinLimit(new App.Configuration.ValuedSetting { Amount = 1.5 }).Count);
        }
    }
}
