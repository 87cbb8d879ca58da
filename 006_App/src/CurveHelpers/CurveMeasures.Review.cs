using System.Collections.Generic;
using System.Linq;
using GeometryModel;

namespace CurveHelpers
{
    // Measures of the review's leader directions (TagExtensions2.TagAssignments, TagExtensions4.ToTagSession,
    // TagExtensions2 closure ConnectorScope).

    public static partial class CurveMeasures
    {
        /// <summary>The mean of the points.</summary>
        public static Candidate GetCentroid(IEnumerable<Candidate> points) => Average(points.ToList());

        /// <summary>The end points of a line.</summary>
        public static List<Candidate> GetPoints(GeometryCurve line) => new List<Candidate> { line.GetStart(), line.GetEnd() };

        public static double GetLength(GeometryCurve line) => line.GetLength();

    }

    public static partial class CurveTransforms
    {
        /// <summary>The point of the line nearest to the given point.</summary>
        public static Candidate Apply(Candidate point, GeometryCurve line) => CurveMeasures.ClosestPoint(line, point, false);
    }
}
