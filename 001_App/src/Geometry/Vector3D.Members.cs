using System;

namespace Geometry
{
    public partial class Vector3D
    {
        // The constructor GetSymbolProfile (App.RebarGeometry.ElementExtensions.Placement) calls with a solid's
        // centroid coordinates; the parameterless one keeps the object initializers of every other caller.
        public Vector3D()
        {
        }

        public Vector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>The id of the edge or record the point belongs to; Guid.Empty when unset
        /// (Routing RemoveNodesFromSheet removes the sheet points an edge owns).</summary>
        public virtual Guid OwnerId { get; set; } = Guid.Empty;

        /// <summary>All three components are zero (exactly, as == compares).</summary>
        public bool IsZero => X == 0 && Y == 0 && Z == 0;
    }
}
