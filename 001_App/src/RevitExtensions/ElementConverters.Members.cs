// Members of the partial ElementConverters that its callers use: the unit
// conversions from model units back to the host's internal units, own points and curves to and
// from host points and curves, and the matrix to transform conversion (the inverse of ToMatrixData).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Geometry;
using Mechanics;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        static Vector3 ToVector(XYZ direction) => new Vector3 { X = direction.X, Y = direction.Y, Z = direction.Z };

        /// <summary>A host curve as an own curve: lines and arcs keep their kind, other curves become the polyline of their tessellation.</summary>
        public static Curve2 ToCurveData(this Curve curve)
        {
            switch (curve)
            {
                case null: return null;
                case Line line: return new Geometry.LineSegment(line.GetEndPoint(0).XyzToPointData(), line.GetEndPoint(1).XyzToPointData());
                case Arc arc:
                    return new CircularArc
                    {
                        Frame = new Frame2(arc.Center.XyzToPointData(), ToVector(arc.XDirection), ToVector(arc.YDirection), ToVector(arc.Normal)),
                        Radius = arc.Radius * LengthUnitFactor,
                        StartAngle = arc.GetEndParameter(0),
                        EndAngle = arc.GetEndParameter(1),
                    };
                default:
                    var polyline = new Polyline();
                    polyline.Corners.AddRange(curve.Tessellate().Select(p => p.XyzToPointData()));
                    return polyline;
            }
        }

        public static Curve2 ToGeometryData(this Location location) => location is LocationCurve lc ? ToCurveData(lc.Curve) : null;
        public static Curve2 ToModelCurve(this LocationCurve location) => ToCurveData(location?.Curve);

        /// <summary>A host curve loop as a chain of own curves.</summary>
        public static CompositeCurve ToCompositeCurve(this CurveLoop loop) => loop == null ? null : new CompositeCurve { Curves = loop.Select(ToCurveData).ToList() };

        /// <summary>A closed polygon through the points (an energy-analysis polyloop).</summary>
        public static Curve2 ToPolyloopCurve(this IList<XYZ> points)
        {
            if (points == null || points.Count < 2) return null;
            var polyline = new Polyline();
            polyline.Corners.AddRange(points.Select(p => p.XyzToPointData()));
            polyline.Corners.Add(points[0].XyzToPointData());
            return polyline;
        }

        /// <summary>A plane as a frame: origin (model units) and its axes.</summary>
        public static Frame2 ToFrameData(this Plane plane) => plane == null ? null : new Frame2(plane.Origin.XyzToPointData(), ToVector(plane.XVec), ToVector(plane.YVec), ToVector(plane.Normal));

        /// <summary>A fitted plane as a host plane: its location (model units to internal) and normal.</summary>
        public static Plane ToPlane(this Pose pose) => Plane.CreateByNormalAndOrigin(pose.Normal.ToXyz().Normalize(), pose.Location.ToXyz());

        /// <summary>An own axis set as a host transform at the origin (directions are unitless).</summary>
        public static Transform ToTransform(this AxisSet axes)
        {
            if (axes == null) return null;
            var transform = Transform.Identity;
            transform.BasisX = new XYZ(axes.AxisX.X, axes.AxisX.Y, axes.AxisX.Z);
            transform.BasisY = new XYZ(axes.AxisY.X, axes.AxisY.Y, axes.AxisY.Z);
            transform.BasisZ = new XYZ(axes.AxisZ.X, axes.AxisZ.Y, axes.AxisZ.Z);
            return transform;
        }

        /// <summary>The inverse of ToMatrixData: basis from the first three columns, origin from the fourth (model units to internal).</summary>
        public static Transform ToTransform(this Matrix4x4 matrix)
        {
            if (matrix == null) return null;
            var m = matrix.Elements;
            var transform = Transform.Identity;
            transform.BasisX = new XYZ(m[0, 0], m[1, 0], m[2, 0]);
            transform.BasisY = new XYZ(m[0, 1], m[1, 1], m[2, 1]);
            transform.BasisZ = new XYZ(m[0, 2], m[1, 2], m[2, 2]);
            transform.Origin = new XYZ(m[0, 3] * cachedScale, m[1, 3] * cachedScale, m[2, 3] * cachedScale);
            return transform;
        }
    }
}
