/*
 * Converts a length from Revit internal units to the display length unit and compares it with one
 * fixed tolerance; a value exactly at the tolerance counts as within it but neither shorter nor
 * longer.
 */
namespace LengthTools
{
    internal static class LengthChecks
    {
        public static double ToDisplayLength(double length)
        {
            return ElementHelpers.VectorConverter.FromInternalUnits(length, Autodesk.Revit.DB.SpecTypeId.Length);
        }

        public static bool IsShorterThanTolerance(double length)
        {
            return (ToDisplayLength(length) < 0.000780368637062501);
        }

        public static bool IsWithinTolerance(double length)
        {
            return (ToDisplayLength(length) <= 0.000780368637062501);
        }

        public static bool IsLongerThanTolerance(double length)
        {
            return (ToDisplayLength(length) > 0.000780368637062501);
        }
    }
}
