using System.Collections.Generic;
using GeometryModel;
using CurveHelpers;

namespace ItemOperations
{
    /// <summary>Geometry queries of the tagging engine's curves, with only the members its callers use.</summary>
    public static partial class Geometry
    {
        /// <summary>The vector from the curve's start to its end.</summary>
        public static DirectionInfo GetVector(GridOffset curve) => curve.GetEnd() - curve.GetStart();

        /// <summary>The eight corners of the box between the two points.</summary>
        public static List<Candidate> GetCorners(Candidate min, Candidate max)
        {
            List<Candidate> corners = new List<Candidate>();
            foreach (double z in new[] { min.GetZ(), max.GetZ() })
                foreach (double y in new[] { min.GetY(), max.GetY() })
                    foreach (double x in new[] { min.GetX(), max.GetX() })
                        corners.Add(new Candidate(x, y, z));
            return corners;
        }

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
