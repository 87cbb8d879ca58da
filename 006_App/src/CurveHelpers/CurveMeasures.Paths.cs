using System.Collections.Generic;
using GeometryModel;

namespace CurveHelpers
{
    /// <summary>Path pieces and directions of the tagging run.</summary>
    public static partial class CurveMeasures
    {
        /// <summary>The straight pieces between the path's points, in order.</summary>
        public static List<GeometryCurve> GetLines(GeometrySketch path)
        {
            List<GeometryCurve> lines = new List<GeometryCurve>();
            List<Candidate> points = path.GetPoints();
            for (int i = 1; i < points.Count; i++)
            {
                GeometryCurve line = new GeometryCurve();
                line.SetStart(points[i - 1]);
                line.SetEnd(points[i]);
                lines.Add(line);
            }
            return lines;
        }

        /// <summary>The unit direction of a line (a zero vector when it is shorter than the tolerance).</summary>
        public static DirectionInfo GetDirection(GeometryCurve line, double tolerance)
        {
            DirectionInfo vector = line.GetEnd() - line.GetStart();
            double length = vector.GetLength();
            return length < tolerance ? new DirectionInfo(0, 0, 0) : vector * (1 / length);
        }
    }
}
