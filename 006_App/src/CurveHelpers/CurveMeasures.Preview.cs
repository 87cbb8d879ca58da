using System.Collections.Generic;
using GeometryModel;

namespace CurveHelpers
{
    public static partial class CurveMeasures
    {
        /// <summary>The lines between a polyline's successive points (TagExtensions2.PreviewPolyline): <see cref="GetLines"/>.</summary>
        public static List<GeometryCurve> BetweenPoints(GeometrySketch path) => GetLines(path);
    }
}
