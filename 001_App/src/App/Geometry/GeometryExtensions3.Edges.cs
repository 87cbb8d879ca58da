// Member of GeometryExtensions3 that RevitExtensions/ElementConverters.ViewPlacement.cs calls: the boundaries
// of a surface, each to become one host curve loop of a filled region.
using System.Collections.Generic;
using System.Linq;
using Geometry;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        /// <summary>A constraint group gives its outer boundary, then its holes; other surfaces their segments.</summary>
        public static List<Curve2> ToEdges(this Element2 surface) =>
            surface is ConstraintGroup group ? new[] { group.Parent }.Concat(group.Children ?? new List<Curve2>()).ToList() : ToSegmentList(surface);
    }
}
