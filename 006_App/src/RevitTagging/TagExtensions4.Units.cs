using Autodesk.Revit.DB;

namespace RevitTagging
{
    /// <summary>
    /// Unit conversion of the column dimension spacing, moved unchanged out of TagExtensions4.6.cs.
    /// </summary>
    public static partial class TagExtensions4
    {
        public static double ProjectUnitsToFeet(this double value)
        {
            ForgeTypeId unit = TagExtensions3.GetLengthUnitId();
            return UnitUtils.Convert(value, unit, UnitTypeId.Feet);
        }
    }
}
