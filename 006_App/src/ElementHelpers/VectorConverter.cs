using Autodesk.Revit.DB;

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
    }
}
