using Geometry;

namespace App.Geometry
{
    /// <summary>
    /// The transform name TrackBuilder calls on a bay mesh (a PointIndexSet); it forwards to the
    /// per-type TransformBy, as the other Transform forms of this class do.
    /// </summary>
    public static partial class GeometryExtensions2
    {
        public static PointIndexSet Transform(this PointIndexSet mesh, Matrix4x4 transform) => TransformBy(mesh, transform);
    }
}
