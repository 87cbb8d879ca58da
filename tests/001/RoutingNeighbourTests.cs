using System.Collections.Generic;
using Diagram.Model;
using Geometry;
using Routing;
using Xunit;

namespace Tests.Part001
{
    public class Part001RoutingNeighbourTests
    {
        static Vector3D P(double x, double y) => new Vector3D { X = x, Y = y, Z = 0 };

        static Polyline Rule(double x) => new Polyline { Corners = new List<Vector3D> { P(x, -5), P(x, 5) } };

        [Fact]
        public void NearestRulesAreFoundForwardThenBackwardAlongTheTableFooter()
        {
            // Rules across the footer direction (+X) at x = -7, -2, 3 and 8 from a point at x = 0:
            // the nearest hit ahead (3) comes first, then the nearest hit behind (-2).
            var table = new Table { Footer = new Vector3 { X = 1 }, Rules = new List<Polyline> { Rule(8), Rule(-7), Rule(3), Rule(-2) } };
            List<Vector3D> points = P(0, 1).FindNearestPoints(table);
            Assert.Equal(2, points.Count);
            Assert.Equal(3, points[0].X, 9);
            Assert.Equal(1, points[0].Y, 9);
            Assert.Equal(-2, points[1].X, 9);

            // With rules on one side only there is one point.
            table.Rules = new List<Polyline> { Rule(4) };
            Assert.Single(P(0, 0).FindNearestPoints(table));
        }
    }
}
