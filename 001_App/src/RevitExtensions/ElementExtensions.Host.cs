// Members of ElementExtensions that ToColoredMeshes (ElementExtensions.Conversions.cs) and GetElementIdsOfType (.IdFilters)
// call.
using System;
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

        /// <summary>A view-specific annotation (filled region, or located by a point or a curve): the lambda-cache entry of that name.</summary>
        static bool IsViewSpecificAnnotation(Element element) => DelegateCache.SharedInstance.IsViewSpecificAnnotation(element);

        /// <summary>An element collected under a mapped base class is of the subtype itself (its run-time type).</summary>
        static bool MatchesExactType(Tuple<Type, Type> types, Element element) => element.GetType() == types.Item1;

        /// <summary>An element whose record type for the mode (GetDynamicType) is the requested type or derives from it.</summary>
        static bool MatchesTargetType(Document document, Type type, Options.ConfigRoot config, Shared.Codes.CodeB code, ElementId id)
        {
            Element element = document.GetElement(id);
            Type recordType = element == null ? null : GetDynamicType(element, code, config);
            return recordType != null && type.IsAssignableFrom(recordType);
        }

        /// <summary>A host class of family instances (its ids are then filtered to the taggable family instances).</summary>
        static bool IsWallType(Type type) => typeof(FamilyInstance).IsAssignableFrom(type);
    }
}
