using Geometry;

namespace App.Geometry
{
    public static partial class GeometryExtensions2
    {
        /// <summary>The axes moved by a transform, as the record transforms (Geometry4.ModelExtensions) name it = TransformBy.</summary>
        public static AxisSet Transform(AxisSet axes, Matrix4x4 transform) => TransformBy(axes, transform);
    }
}
