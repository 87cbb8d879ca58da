using GeometryModel;
using CurveHelpers;

namespace ItemOperations
{
    /// <summary>Geometry queries of the tagging engine's curves: written from the callers, with only the members they call.</summary>
    public static partial class Geometry
    {
        /// <summary>The vector from the curve's start to its end.</summary>
        public static DirectionInfo GetVector(GridOffset curve) => curve.GetEnd() - curve.GetStart();

        /// <summary>Whether two straight curves run the same or the opposite way (sine of the angle within the tolerance); arcs are never parallel.</summary>
        public static bool AreParallel(GridOffset first, GridOffset second, double tolerance)
        {
            if (!(first is GeometryCurve) || !(second is GeometryCurve)) return false;
            DirectionInfo a = CurveTransforms.Normalize(GetVector(first));
            DirectionInfo b = CurveTransforms.Normalize(GetVector(second));
            return CurveMeasures.CrossProduct(a, b).GetLength() < tolerance;
        }
    }
}
