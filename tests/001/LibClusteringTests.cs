using System.Collections.Generic;
using Geometry;
using Xunit;

namespace Tests.Part001
{
    public class Part001LibClusteringTests
    {
        private static Vector3D P(double x, double y) => new Vector3D { X = x, Y = y, Z = 0 };

        private static ConstraintGroup Face(double x, double y, double size)
        {
            var corners = new[] { P(x, y), P(x + size, y), P(x + size, y + size), P(x, y + size), P(x, y) };
            var outline = new CompositeCurve { Curves = new List<Curve2>() };
            for (int i = 0; i < 4; i++) outline.Curves.Add(new LineSegment(corners[i], corners[i + 1]));
            return new ConstraintGroup(outline, new List<Curve2>());
        }

        [Fact]
        public void ClosestPairJoinsTheCentroidsOfTheTwoSmallestFaces()
        {
            var shell = new SampledCurve(new Element2[] { Face(10, 0, 3), Face(0, 0, 1), Face(4, 0, 2) }, 0);

            var pair = GeoClustering.GeometryExtensions.ClosestPair(shell);

            Assert.Equal(0.5, pair.First.X, 9);
            Assert.Equal(0.5, pair.First.Y, 9);
            Assert.Equal(5.0, pair.Second.X, 9);
            Assert.Equal(1.0, pair.Second.Y, 9);
            // One face has no pair.
            Assert.Null(GeoClustering.GeometryExtensions.ClosestPair(new SampledCurve(new Element2[] { Face(0, 0, 1) }, 0)));
        }
    }
}
