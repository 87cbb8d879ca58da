// One thing under several names: the files read a record's outline polyline (ToProfileCurveLoops,
// GeometryExtensions.Measures.cs: Order, Shipment, Record, List<Record>, Document2, Container) as
// ToPolyline, GetOutline, GetGeoCurve, BuildOutline and (an order's) ToRecord: all call ToPolyline;
// ToRecord, an extension of an order, forwards to it. The overload is picked for the
// runtime type, as ToProfileCurveLoops(Container) does.
using Geometry;

namespace Analysis
{
    public static partial class GeometryExtensions
    {
        internal static Polyline ToRecord(this App.Models4.Order aa) => ToPolyline(aa);

        internal static Polyline ToPolyline(object aa) => aa == null ? null : (Polyline)ToProfileCurveLoops((dynamic)aa);
    }
}
