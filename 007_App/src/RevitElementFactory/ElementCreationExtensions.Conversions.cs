using Autodesk.Revit.DB;
using ShapeModels;
using Segment = ShapeModels.Segment;

namespace RevitElementFactory
{
    // Conversions between the geometry model and the host's points, vectors and planes.
    public static partial class ElementCreationExtensions
    {
        public static XYZ ToXyz(Caption point) => point == null ? null : new XYZ(point.X, point.Y, point.Z);

        public static Caption ToCaption(XYZ point) => point == null ? null : new Caption { X = point.X, Y = point.Y, Z = point.Z };

        public static DirectionVector ToDirectionVector(XYZ vector) => vector == null ? null : new DirectionVector { X = vector.X, Y = vector.Y, Z = vector.Z };

        public static XYZ ToRevit(DirectionVector vector) => vector == null ? null : new XYZ(vector.X, vector.Y, vector.Z);

        public static Line ToRevit(Segment segment) => segment == null ? null : Line.CreateBound(ToXyz(segment.Start), ToXyz(segment.End));

        /// <summary>A value in internal units in the program's unit of the spec (lengths: the project's length unit).</summary>
        public static double FromInternalUnits(double value, ForgeTypeId spec) => value * RevitExtensions.ElementExtensions.GetDisplayUnitScale(spec);

        /// <summary>The line projected onto the plane; null when it shrinks to a point (a line along the normal).</summary>
        public static Line FixHeight(this Line line, Plane plane)
        {
            XYZ start = Project(line.GetEndPoint(0), plane), end = Project(line.GetEndPoint(1), plane);
            return start.IsAlmostEqualTo(end) ? null : Line.CreateBound(start, end);
        }

        private static XYZ Project(XYZ point, Plane plane) => point - plane.Normal * plane.Normal.DotProduct(point - plane.Origin);

        public static Plane ToRevit(BoundingBox plane) => plane == null ? null : Plane.CreateByNormalAndOrigin(ToRevit(plane.Normal), ToXyz(plane.Origin));
    }
}
