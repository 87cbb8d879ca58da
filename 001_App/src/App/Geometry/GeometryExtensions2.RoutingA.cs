using Geometry;

namespace App.Geometry
{
    public static partial class GeometryExtensions2
    {
        /// <summary>A direction transformed (Routing's Slerp turns a vector by a rotation).</summary>
        public static Vector3 Transform(this Vector3 vector, Matrix4x4 transform) => TransformBy(vector, transform);
    }
}
