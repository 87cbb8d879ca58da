// Members part 007's family loader (compiled in 001 as RevitExtensions.FamilyLoaderExtensions)
// calls: model points, frames and chains to host points, frames and
// curve arrays. Model geometry is in the host's internal units.
using System;
using System.Linq;
using Autodesk.Revit.DB;
using Geometry;
using xdd93ef9b37ce4bb4;

namespace RevitExtensions
{
    public static class ElementCreationExtensions
    {
        public static XYZ ToXyz(Vector3D point) => point == null ? null : new XYZ(point.X, point.Y, point.Z);

        /// <summary>The plane as a model frame: its origin and its X, Y and normal directions.</summary>
        public static ScheduleItem ToFrame(Plane plane) =>
            new ScheduleItem(new Vector3D { X = plane.Origin.X, Y = plane.Origin.Y, Z = plane.Origin.Z }, ToVector(plane.XVec), ToVector(plane.YVec), ToVector(plane.Normal));

        /// <summary>The chain's pieces as host curves: segments become lines, arcs become arcs.</summary>
        public static CurveArray ToCurveArray(CompositeCurve chain)
        {
            var array = new CurveArray();
            foreach (var piece in chain.Curves.SelectMany(App.Geometry.GeometryExtensions3.ExpandInstrument))
            {
                switch (piece)
                {
                    case Geometry.LineSegment segment: array.Append(Line.CreateBound(ToXyz(segment.First), ToXyz(segment.Second))); break;
                    case CircularArc arc:
                        array.Append(Arc.Create(ToXyz(arc.Frame.Rotation), arc.Radius, arc.StartAngle, arc.EndAngle, ToXyz(arc.Frame.AxisX), ToXyz(arc.Frame.AxisY)));
                        break;
                    default: throw new NotSupportedException(piece.GetType().Name);
                }
            }
            return array;
        }

        private static XYZ ToXyz(Vector3 vector) => new XYZ(vector.X, vector.Y, vector.Z);

        private static Vector3 ToVector(XYZ vector) => new Vector3 { X = vector.X, Y = vector.Y, Z = vector.Z };
    }
}
