// ToRevitColor, moved unchanged out of ElementConverters.6.cs for the MEP commands, so that it builds
// before the rest of that file.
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
