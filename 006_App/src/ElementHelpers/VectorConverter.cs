using Autodesk.Revit.DB;
using GeometryModel;

namespace ElementHelpers
{
    /// <summary>
    /// Converts host values into the units the tagging code measures in: lengths in metres, so the
    /// short-curve tolerance of the host (1/32 inch) reads as 0.00078 there.
    /// </summary>
    public static partial class VectorConverter
    {
        public static double FromInternalUnits(double value, ForgeTypeId specTypeId) =>
            specTypeId == SpecTypeId.Length ? UnitUtils.ConvertFromInternalUnits(value, UnitTypeId.Meters) : value;

        /// <summary>A host point as an engine point (lengths in metres).</summary>
        public static Candidate ToCandidate(this XYZ point) => new Candidate(
            FromInternalUnits(point.X, SpecTypeId.Length), FromInternalUnits(point.Y, SpecTypeId.Length), FromInternalUnits(point.Z, SpecTypeId.Length));

        public static BoundsInfo AsBounds(BoundingBoxXYZ box) => new BoundsInfo(box);

        /// <summary>A host direction as an engine direction.</summary>
        public static ElementId ToElementId(long value) => new ElementId(value);

        public static DirectionInfo ToDirection(this XYZ vector) => new DirectionInfo(vector.X, vector.Y, vector.Z);

        /// <summary>An engine direction (or offset) as a host vector.</summary>
        public static XYZ ToXyz(this DirectionInfo vector) => new XYZ(vector.X, vector.Y, vector.Z);

        /// <summary>An engine point as a host point (lengths back in the host's internal unit).</summary>
        public static XYZ ToXyz(this Candidate point) => new XYZ(
            UnitUtils.ConvertToInternalUnits(point.GetX(), UnitTypeId.Meters), UnitUtils.ConvertToInternalUnits(point.GetY(), UnitTypeId.Meters), UnitUtils.ConvertToInternalUnits(point.GetZ(), UnitTypeId.Meters));

        /// <summary>A host line or arc as an engine curve; other curves (and unbound ones) have none.</summary>
        public static GridOffset ToGeometry(Curve curve)
        {
            if (curve == null || !curve.IsBound) return null;
            if (curve is Line)
            {
                GeometryCurve line = new GeometryCurve();
                line.SetStart(ToCandidate(curve.GetEndPoint(0)));
                line.SetEnd(ToCandidate(curve.GetEndPoint(1)));
                return line;
            }
            if (curve is Arc arc)
            {
                Candidate center = ToCandidate(arc.Center);
                Candidate start = ToCandidate(arc.GetEndPoint(0));
                double startAngle = System.Math.Atan2(start.GetY() - center.GetY(), start.GetX() - center.GetX());
                double sweep = System.Math.Sign(arc.Normal.Z == 0 ? 1 : arc.Normal.Z) * arc.Length / arc.Radius;
                return new GeometryArc(center, FromInternalUnits(arc.Radius, SpecTypeId.Length), startAngle, sweep);
            }
            return null;
        }
    }
}
