// One thing under several names: the files read a record's outline polyline (ToProfileCurveLoops,
// GeometryExtensions.4.cs: Order, Shipment, Record, List<Record>, Document2, Container) as
// ToPolyline, GetOutline, GetGeoCurve, BuildOutline and (an order's) ToRecord. These forward to it; the overload is
// picked for the runtime type, as ToProfileCurveLoops(Container) does.
using Geometry;

namespace Analysis
{
    public static partial class GeometryExtensions
    {
        internal static Polyline ToPolyline(object aa) => OutlineOf(aa);
        internal static Polyline GetOutline(object aa) => OutlineOf(aa);
        internal static Polyline GetGeoCurve(object aa) => OutlineOf(aa);
        internal static Polyline BuildOutline(object aa) => OutlineOf(aa);
        internal static Polyline ToRecord(this App.Models4.Order aa) => OutlineOf(aa);

        private static Polyline OutlineOf(object aa) => aa == null ? null : (Polyline)ToProfileCurveLoops((dynamic)aa);
    }
}
