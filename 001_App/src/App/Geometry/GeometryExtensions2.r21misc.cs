using Geometry;

namespace App.Geometry
{
    public static partial class GeometryExtensions2
    {
        /// <summary>
        /// An end re-anchored on a point of an axis: the point itself (Extensions.GeometryExtensions.Remap;
        /// part 003's twin ScaleShape does this with CurveExtensions2.PickPoint, which returns its second point).
        /// </summary>
        public static Vector3D Remap(this Vector3D point, Vector3D target) => target;
    }
}
