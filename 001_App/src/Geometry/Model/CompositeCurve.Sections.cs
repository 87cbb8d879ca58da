// Members of CompositeCurve that the section constants of DynamicBindingHelpers (GetSectionValue's
// callees) read off each merged chain: the chain's enclosed area, and its centroid's X and Y,
// which a copy may set.
using App.Geometry;

namespace Geometry
{
    public partial class CompositeCurve
    {
        private double? bar, ban;

        /// <summary>The area the chain encloses.</summary>
        public double xdb2070f46320d06c => GeometryExtensions3.Area(this);

        /// <summary>The centroid's X, unless set.</summary>
        public double Bar { get => bar ?? GeometryExtensions3.Centroid(this).X; set => bar = value; }

        /// <summary>The centroid's Y, unless set.</summary>
        public double Ban { get => ban ?? GeometryExtensions3.Centroid(this).Y; set => ban = value; }
    }
}
