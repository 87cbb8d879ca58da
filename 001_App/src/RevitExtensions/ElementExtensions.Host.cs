// Members of ElementExtensions that no file holds, written from their callers (ToColoredMeshes in
// ae4159c6….g.cs). Only the members those callers use.
using Autodesk.Revit.DB;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// The colour a curve is drawn in: its line style's line colour, opaque (as GetFaceColor
        /// reads a face's material); black when the curve has no line style.
        /// </summary>
        public static System.Drawing.Color GetCurveColor(this Curve curve, Document doc)
        {
            var style = doc.GetElement(curve.GraphicsStyleId) as GraphicsStyle;
            var color = style?.GraphicsStyleCategory?.LineColor;
            return color != null ? System.Drawing.Color.FromArgb(255, color.Red, color.Green, color.Blue) : System.Drawing.Color.Black;
        }
    }
}
