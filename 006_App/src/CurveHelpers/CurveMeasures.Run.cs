using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using GeometryModel;

namespace CurveHelpers
{
    /// <summary>Measures a tagging run over views reads (issue 8, job 2; written from their callers).</summary>
    public static partial class CurveMeasures
    {
        /// <summary>A point's height.</summary>
        public static double Elevation(XYZ point) => point?.Z ?? 0d;

        /// <summary>The box around the points.</summary>
        public static BoundsInfo x806c5477434bcb02(List<Candidate> points)
            => new BoundsInfo(new Candidate(points.Min(p => p.GetX()), points.Min(p => p.GetY()), points.Min(p => p.GetZ())), new Candidate(points.Max(p => p.GetX()), points.Max(p => p.GetY()), points.Max(p => p.GetZ())));
    }
}

namespace GeometryModel
{
    public partial class BoundsInfo
    {
        public Candidate x7278e4b2ae66963b() => GetMin();

        public Candidate xfcdd721ecc4cc36c() => GetMax();
    }
}

namespace ElementHelpers
{
    public static partial class VectorConverter
    {
        public static XYZ x1b669893080fe7f4(Candidate point) => ToXyz(point);
    }

    public static partial class CurveProvider
    {
        public static long IdValue(ElementId id) => GetIdValue(id);
    }
}
