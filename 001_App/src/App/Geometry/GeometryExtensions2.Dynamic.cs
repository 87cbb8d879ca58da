using Geometry;

namespace App.Geometry
{
    public static partial class GeometryExtensions2
    {
        /// <summary>The axes moved by a transform, as the record transforms (Geometry4.ModelExtensions) name it = TransformBy.</summary>
        public static AxisSet Transform(AxisSet axes, Matrix4x4 transform) => TransformBy(axes, transform);

        /// <summary>A direction moved by a transform (the record transforms carry a member's roll vector) = TransformBy.</summary>
        public static Vector3 Transform(Vector3 direction, Matrix4x4 transform) => TransformBy(direction, transform);
    }
}
