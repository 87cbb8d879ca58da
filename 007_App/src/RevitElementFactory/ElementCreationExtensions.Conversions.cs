using Autodesk.Revit.DB;
using x22e585460b2c5857;

namespace RevitElementFactory
{
    // Conversions between the geometry model and the host's points, vectors and planes.
    public static partial class ElementCreationExtensions
    {
        public static XYZ ToXyz(Caption point) => point == null ? null : new XYZ(point.X, point.Y, point.Z);

        public static XYZ ToRevit(Caption point) => ToXyz(point);

        public static Caption ToCaption(XYZ point) => point == null ? null : new Caption { X = point.X, Y = point.Y, Z = point.Z };

        public static DirectionVector ToDirectionVector(XYZ vector) => vector == null ? null : new DirectionVector { X = vector.X, Y = vector.Y, Z = vector.Z };

        public static XYZ ToRevit(DirectionVector vector) => vector == null ? null : new XYZ(vector.X, vector.Y, vector.Z);

        public static Plane ToRevit(BoundingBox plane) => plane == null ? null : Plane.CreateByNormalAndOrigin(ToRevit(plane.Normal), ToXyz(plane.Origin));
    }
}
