/*
 * Projection helpers that bring points, lines and curves down to the Z = 0 level.
 */
using Autodesk.Revit.DB;
using ProgressTracing;

namespace DetailCurves 
{
    public static class PlanarExtensions
    {
        /// <summary>
        /// Read once, from the current document, when the class is first used. Later document
        /// changes do not update it.
        /// </summary>
        private static double ShortCurveTolerance =
            TraceHost.Current.Document.Application.ShortCurveTolerance;

        public static XYZ Flatten(this XYZ a)
        {
            return new XYZ(a.X, a.Y, 0);
        }

        public static Line Flatten(this Line a)
        {
            var p0 = a.GetEndPoint(0).Flatten();
            var p1 = a.GetEndPoint(1).Flatten();
            if (p0.DistanceTo(p1) <= ShortCurveTolerance) return null;
            return Line.CreateBound(p0, p1);
        }

        public static Curve Flatten(this Curve a, Plane b)
        {
            // Shifts the curve down by the Z of its mid-parameter point so that point lands at Z =
            // 0, and a sloped curve keeps its slope.
            var height = a.Evaluate(0.5, a.IsBound).Z;
            var transform = Transform.CreateTranslation(new XYZ(0, 0, -height));
            return a.CreateTransformed(transform);
        }
    }
}
