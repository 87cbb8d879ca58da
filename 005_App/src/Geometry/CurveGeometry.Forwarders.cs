// The box overlap of 005's CurveGeometry.GeometryExtensions (its files stay out as a repeat of part
// 001's kernel) for the space comparison (does a space's box overlap a linked room's box, within a
// tolerance): part 001's GeometryExtensions3.Intersects on boxes, with 005's box and point
// (BoundingVolume, Point2) as 001's (BoundingBox, Vector3D).
using Geometry;

namespace CurveGeometry
{
    public static partial class GeometryExtensions
    {
        public static bool Intersects(this BoundingVolume box, BoundingVolume other, double tolerance) => App.Geometry.GeometryExtensions3.Intersects(ToBox(box), ToBox(other), tolerance);

        private static BoundingBox ToBox(BoundingVolume box) => new BoundingBox { Min = ToVector(box.Min), Max = ToVector(box.Max) };

        private static Vector3D ToVector(Point2 point) => new Vector3D { X = point.X, Y = point.Y, Z = point.Z };
    }
}
