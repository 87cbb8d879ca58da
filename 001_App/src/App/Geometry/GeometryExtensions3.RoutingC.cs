using System.Collections.Generic;
using Geometry;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        /// <summary>
        /// The straight pieces of a polyline (ToPeriods), as FlattenInstruments gives the pieces of a
        /// composite curve; the route builders flatten an offset ring so (Routing .10).
        /// </summary>
        public static List<LineSegment> FlattenInstruments(this Polyline polyline) => ToPeriods(polyline);
    }
}
