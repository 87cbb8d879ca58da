using System.Linq;

namespace Geometry
{
    // ModelFactory.CreateLoop takes an offset polyline as a CompositeCurve: the chain of its
    // segments (the reverse of the explicit CompositeCurve-to-Polyline conversion).
    public partial class CompositeCurve
    {
        public static explicit operator CompositeCurve(Polyline polyline) =>
            new CompositeCurve {Curves = App.Geometry.GeometryExtensions3.ToPeriods(polyline).Cast<Curve2>().ToList()};
    }
}
