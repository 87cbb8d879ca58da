// GeometryExtensions3.FlattenComponents of a polyline, which no file holds: the hatch-line and
// frame-member builders (RevitExtensions ElementExtensions.3, ElementConverters.8) call it on the
// polyline DiscretizeDynamic gives. It is the polyline's case of the private Flatten dispatch
// (GeometryExtensions3.15): its segments, ToPeriods.
using System.Collections.Generic;
using Geometry;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        public static List<LineSegment> FlattenComponents(this Polyline polyline) => polyline.ToPeriods();
    }
}
