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
    }
}
