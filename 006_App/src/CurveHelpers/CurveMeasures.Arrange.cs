using System.Collections.Generic;
using GeometryModel;

namespace CurveHelpers
{
    public static partial class CurveMeasures
    {
        /// <summary>The line's length (<see cref="GetLength(GeometryCurve)"/>).</summary>
        public static double Length(GeometryCurve line) => GetLength(line);

        /// <summary>The straight pieces of a path (<see cref="GetLines"/>).</summary>
        public static List<GeometryCurve> GetSegments(GeometrySketch path) => GetLines(path);
    }
}
