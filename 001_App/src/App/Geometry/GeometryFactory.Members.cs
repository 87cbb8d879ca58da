using System;
using System.Collections.Generic;
using System.Linq;
using Geometry;

namespace App.Geometry
{
    public static partial class GeometryFactory
    {
        /// <summary>
        /// A random spline of degree 1 to 3 through minPoints to maxPoints random control points in
        /// the box, with unit weights and a clamped uniform knot list (control points + degree - 1
        /// knots).
        /// </summary>
        public static ParametricCurve RandomProfile(Random c, BoundingBox d = null, int minPoints = 5, int maxPoints = 20)
        {
            int count = c.Next(minPoints, maxPoints + 1);
            int degree = Math.Min(c.Next(1, 4), count - 1);
            var points = Enumerable.Range(0, count).Select(i => GeometryFactory.RandomPointFrom(c, d)).ToList();
            return new ParametricCurve { Points = points, Weights = Enumerable.Repeat(1d, count).ToList(), Parameters = ClampedKnots(count, degree) };
        }

        /// <summary>
        /// A random spline surface over a grid of random control points in the box, both directions
        /// of degree 1 to 3, without trims.
        /// </summary>
        public static SampleSet RandomSurface(Random c, BoundingBox d = null, int minPoints = 4, int maxPoints = 20)
        {
            int uCount = c.Next(minPoints, maxPoints + 1), vCount = c.Next(minPoints, maxPoints + 1);
            int uDegree = Math.Min(c.Next(1, 4), uCount - 1), vDegree = Math.Min(c.Next(1, 4), vCount - 1);
            var points = Enumerable.Range(0, uCount * vCount).Select(i => GeometryFactory.RandomPointFrom(c, d)).ToList();
            return new SampleSet(points, Enumerable.Repeat(1d, points.Count), ClampedKnots(uCount, uDegree), ClampedKnots(vCount, vDegree), uDegree, vDegree, new List<CurvePair>(), new List<CurvePair>());
        }

        /// <summary>Knots 0..1 for count control points of the given degree, each end repeated degree times.</summary>
        private static List<double> ClampedKnots(int count, int degree)
        {
            int spans = count - degree;
            var knots = new List<double>();
            for (int i = 0; i < degree - 1; i++) knots.Add(0d);
            for (int i = 0; i <= spans; i++) knots.Add((double)i / spans);
            for (int i = 0; i < degree - 1; i++) knots.Add(1d);
            return knots;
        }
    }
}
