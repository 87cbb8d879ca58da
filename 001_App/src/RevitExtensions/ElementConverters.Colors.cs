// ToRevitColor, which the MEP commands call.
using Autodesk.Revit.DB;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        public static Color ToRevitColor(this System.Drawing.Color color)
        {
            return new Color(
                color.R,
                color.G,
                color.B);
        }
    }
}
