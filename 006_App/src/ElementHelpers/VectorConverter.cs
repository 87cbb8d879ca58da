using Autodesk.Revit.DB;
using GeometryModel;

namespace ElementHelpers
{
    /// <summary>
    /// Converts host values into the units the tagging code measures in: lengths in metres, so the
    /// short-curve tolerance of the host (1/32 inch) reads as 0.00078 there.
    /// </summary>
    public static class VectorConverter
    {
        public static double FromInternalUnits(double value, ForgeTypeId specTypeId) =>
            specTypeId == SpecTypeId.Length ? UnitUtils.ConvertFromInternalUnits(value, UnitTypeId.Meters) : value;

        /// <summary>A host point as an engine point (lengths in metres).</summary>
        public static Candidate ToCandidate(this XYZ point) => new Candidate(
            FromInternalUnits(point.X, SpecTypeId.Length), FromInternalUnits(point.Y, SpecTypeId.Length), FromInternalUnits(point.Z, SpecTypeId.Length));

        /// <summary>A host direction as an engine direction.</summary>
        public static DirectionInfo ToDirection(this XYZ vector) => new DirectionInfo(vector.X, vector.Y, vector.Z);
    }
}
