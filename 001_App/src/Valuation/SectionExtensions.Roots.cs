// The curve-to-polyline steps of SectionExtensions (ToBarPolylines and ToPolylines of a binding
// set and of a parent binding): each is the same
// step as GetPolylines' SolvePointA/SolvePointB, whose calls have the same shape (the segments of
// Root or Parent, one polyline each): the curve discretised with tolerance 1e-06 and limit 100.
using App.Geometry;
using Geometry;

namespace Valuation
{
    public static partial class SectionExtensions
    {
        private static Polyline SolveFirstRoot(this Curve2 k) => GeometryExtensions2.DiscretizeDynamic(k, 1e-06, 100);

        private static Polyline SolveSecondRoot(this Curve2 k) => GeometryExtensions2.DiscretizeDynamic(k, 1e-06, 100);

        private static Polyline SolveThirdRoot(this Curve2 k) => GeometryExtensions2.DiscretizeDynamic(k, 1e-06, 100);

        private static Polyline SolveFourthRoot(this Curve2 k) => GeometryExtensions2.DiscretizeDynamic(k, 1e-06, 100);
    }
}
