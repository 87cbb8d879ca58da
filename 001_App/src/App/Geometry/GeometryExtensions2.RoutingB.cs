// Member of GeometryExtensions2 that no file holds, written from its callers (Routing
// GetAxisVectors/GenerateSegments project a direction onto the plane of a given normal; issue 5 job 3).
using Geometry;

namespace App.Geometry
{
    public static partial class GeometryExtensions2
    {
        /// <summary>The vector less its part along the normal: its projection onto the plane the normal is normal to.</summary>
        public static Vector3 ProjectVectorOntoPlane(this Vector3 vector, Vector3 normal)
        {
            Vector3 unit = Normalize(normal);
            return vector - GeometryExtensions3.Dot(vector, unit) * unit;
        }
    }
}
