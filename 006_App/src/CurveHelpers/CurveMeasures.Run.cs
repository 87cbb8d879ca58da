using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using GeometryModel;

namespace CurveHelpers
{
    /// <summary>Measures a tagging run over views reads.</summary>
    public static partial class CurveMeasures
    {
        /// <summary>A point's height.</summary>
        public static double Elevation(XYZ point) => point?.Z ?? 0d;

        /// <summary>The box around the points.</summary>
        public static BoundsInfo GetBounds(List<Candidate> points)
            => new BoundsInfo(new Candidate(points.Min(p => p.GetX()), points.Min(p => p.GetY()), points.Min(p => p.GetZ())), new Candidate(points.Max(p => p.GetX()), points.Max(p => p.GetY()), points.Max(p => p.GetZ())));
    }
}
