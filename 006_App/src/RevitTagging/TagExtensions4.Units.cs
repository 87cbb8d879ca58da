using Autodesk.Revit.DB;

namespace RevitTagging
{
    /// <summary>
    /// Unit conversion of the column dimension spacing, and of the dimension options (millimetres).
    /// </summary>
    public static partial class TagExtensions4
    {
        public static double ProjectUnitsToFeet(this double value)
        {
            ForgeTypeId unit = TagExtensions3.GetLengthUnitId();
            return UnitUtils.Convert(value, unit, UnitTypeId.Feet);
        }

        public static double MillimetersToProjectUnits(this double value)
        {
            ForgeTypeId unit = TagExtensions3.GetLengthUnitId();
            return UnitUtils.Convert(value, UnitTypeId.Millimeters, unit);
        }

        public static double ProjectUnitsToMillimeters(this double value)
        {
            ForgeTypeId unit = TagExtensions3.GetLengthUnitId();
            return UnitUtils.Convert(value, unit, UnitTypeId.Millimeters);
        }
    }
}
