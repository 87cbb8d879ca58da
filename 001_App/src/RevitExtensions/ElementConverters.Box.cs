using App.Curves;
using Autodesk.Revit.DB;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        /// <summary>
        /// Written from its caller (GetSectionProfile): a box section is a closed rectangular tube,
        /// read like the hollow rectangle (height, width, wall thickness, fillets); null when a
        /// principal dimension is missing.
        /// </summary>
        private static PartialCalibration ToBoxProfile(this FamilySymbol symbol) => ToHollowRectangleProfile(symbol);
    }
}
