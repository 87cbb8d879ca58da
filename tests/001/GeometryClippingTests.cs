using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Clipping;
using Geometry;
using Xunit;

namespace Tests.Part001
{
    public class Part001GeometryClippingTests
    {
        private static Polyline Square(double x, double y, double size, double z = 3) => new Polyline { Corners = new List<Vector3D> { new Vector3D { X = x, Y = y, Z = z }, new Vector3D { X = x + size, Y = y, Z = z }, new Vector3D { X = x + size, Y = y + size, Z = z }, new Vector3D { X = x, Y = y + size, Z = z }, new Vector3D { X = x, Y = y, Z = z } } };

        [Fact]
        public void RingsIntersectUniteSubtractAndBufferInTheirPlane()
        {
            // The rings lie on the plane z = 3; results come back on it.
            List<Polyline> common = Square(0, 0, 2).IntersectRings(Square(1, 1, 2));
            Assert.Single(common);
            Assert.Equal(1.0, common[0].Area(), 6);
            Assert.All(common[0].Corners, p => Assert.Equal(3.0, p.Z, 6));

            Assert.Equal(7.0, new List<Polyline> { Square(0, 0, 2), Square(1, 1, 2) }.UnionRings().Single().Area(), 6);

            // A hole cut from the middle leaves the outline and the hole's ring.
            List<Polyline> cut = Square(0, 0, 4).SplitRingByRings(new List<Polyline> { Square(1, 1, 1) });
            Assert.Equal(new[] { 1.0, 16.0 }, cut.Select(r => System.Math.Round(r.Area(), 6)).OrderBy(a => a));

            // A mitred half-unit buffer grows a 2x2 square to 3x3.
            Assert.Equal(9.0, Square(0, 0, 2).BufferRing(0.5).Single().Area(), 6);
        }

        [Fact]
        public void ContainmentCountsTheBoundaryOnlyWhenAllowed()
        {
            var outline = Square(0, 0, 4);
            Assert.True(outline.AllPointsInside(new List<Vector3D> { new Vector3D { X = 1, Y = 1, Z = 3 } }));
            Assert.False(outline.AllPointsInside(new List<Vector3D> { new Vector3D { X = 5, Y = 1, Z = 3 } }));
            var onEdge = new List<Vector3D> { new Vector3D { X = 0, Y = 2, Z = 3 } };
            Assert.True(outline.AllPointsInside(onEdge, null, true));
            Assert.False(outline.AllPointsInside(onEdge, null, false));
            Assert.True(outline.IsRingInsideRing(Square(1, 1, 1)));
            Assert.False(outline.IsRingInsideRing(Square(3, 3, 2)));
        }

        [Fact]
        public void BestFitLeavesTheCallersCutLinesAsGiven()
        {
            // The opening's sides are cut lines of the source; the caller's one line stays one.
            var workspace = new Model.Layout.Workspace { Source = new ConstraintGroup(Square(0, 0, 4, 0), new List<Curve2> { Square(1, 1, 2, 0) }) };
            var cuts = new List<LineSegment> { new LineSegment { First = new Vector3D { X = 2, Y = -1 }, Second = new Vector3D { X = 2, Y = 5 } } };
            var first = Geometry3.GeometryHelpers.ComputeBestFit(workspace, cuts);
            var second = Geometry3.GeometryHelpers.ComputeBestFit(workspace, cuts);
            Assert.Single(cuts);
            Assert.Equal(first.Count, second.Count);
        }
    }
}
