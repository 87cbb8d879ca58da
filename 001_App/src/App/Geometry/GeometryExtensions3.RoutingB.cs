// Member of GeometryExtensions3 that no file holds, written from its caller (Routing
// SelectClosestCandidate measures points against a target point; issue 5 job 3).
using Geometry;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        /// <summary>The acute angle between two points taken as vectors from the origin.</summary>
        public static double AcuteVectorAngle(this Vector3D first, Vector3D second) => AcuteVectorAngle(first - Vector3D.Zero, second - Vector3D.Zero);
    }
}
