using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Geometry;
using Geometry.Offsetting;
using Xunit;

namespace Tests.Part001
{
    public class Part001GeometryOffsetGroupTests
    {
        private static Vector3D P(double x, double y) => new Vector3D { X = x, Y = y, Z = 0 };

        [Fact]
        public void PathsFewerThanTheGroupCountAreEachOffsetIntoTheirOwnGroup()
        {
            var square = new Polyline { Corners = new List<Vector3D> { P(0, 0), P(2, 0), P(2, 2), P(0, 2), P(0, 0) } };
            var open = new Polyline { Corners = new List<Vector3D> { P(0, 0), P(2, 0), P(2, 2), P(0, 2) } };

            var result = PersistenceExtensions.GroupPathsByCount(new List<Polyline> { square, open }, 2, 0.5);

            // The open path is dropped; the square gives its ring offset half a unit inwards
            // (2 x 2 to 1 x 1) as its own group, with one outline and one center, the center
            // moved onto the origin.
            Assert.Equal(1, result.First.Count);
            Assert.Equal(1, result.First[0][0].Area(), 6);
            Assert.Single(result.Second);
            var center = Assert.Single(result.Third).Corners.Skip(1).ToList();
            Assert.Equal(0, center.Average(p => p.X), 6);
            Assert.Equal(0, center.Average(p => p.Y), 6);
        }

        [Fact]
        public void AConcaveOutlineGivenWithoutItsClosingPointIsOffsetInwards()
        {
            // A 10 x 10 C with arms 0.5 thick: every corner moves 0.1 into the shape, so the first
            // one goes from (0, 0) to (0.1, 0.1).
            var outline = new List<Vector3D> { P(0, 0), P(10, 0), P(10, 0.5), P(0.5, 0.5), P(0.5, 9.5), P(10, 9.5), P(10, 10), P(0, 10) };

            var result = RingOffsetter.Offset(outline, 0.1, true, false);

            Assert.Equal(0.1, result[0].X, 6);
            Assert.Equal(0.1, result[0].Y, 6);
            Assert.All(result, p => Assert.InRange(p.X, 0.1 - 1e-6, 9.9 + 1e-6));
        }
    }
}
