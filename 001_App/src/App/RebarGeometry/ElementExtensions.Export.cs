using System;
using System.Linq;
using App.Geometry;
using Autodesk.Revit.DB;
using Diagram.Model;
using ElementTagExport;
using RevitExtensions;
using LineSegment = Geometry.LineSegment;
using Vector3 = Geometry.Vector3;

namespace App.RebarGeometry
{
    /// <summary>
    /// Members of ElementExtensions that the 2-D view export (GeometryExportContext) calls.
    /// </summary>
    public static partial class ElementExtensions
    {
        /// <summary>True when the face is drawn in a hidden-line style of the document.</summary>
        public static bool IsHiddenInDocument(this Face face, Document document) => IsHiddenLineStyle(face.GraphicsStyleId, document);

        /// <summary>True when the line is drawn in a hidden-line style of the document.</summary>
        public static bool IsHiddenInDocument(this LineProperties properties, Document document) => IsHiddenLineStyle(properties.GraphicsStyleId, document);

        private static bool IsHiddenLineStyle(ElementId styleId, Document document)
        {
            Category category = (document.GetElement(styleId) as GraphicsStyle)?.GraphicsStyleCategory;
            return category != null && (category.BuiltInCategory == BuiltInCategory.OST_HiddenLines || category.Parent?.BuiltInCategory == BuiltInCategory.OST_HiddenLines);
        }

        /// <summary>A primary (projection) line style, as opposed to a cut style.</summary>
        public static bool IsPrimaryLineStyle(this GraphicsStyle style) => style.GraphicsStyleType == GraphicsStyleType.Projection;

        /// <summary>A loop that can stand for a face outline: curves joined end to start, and closed.</summary>
        public static bool IsValidLoop(this CurveLoop loop)
        {
            var curves = loop.ToList();
            if (curves.Count == 0 || loop.IsOpen()) return false;
            return curves.Zip(curves.Skip(1), (first, second) => first.GetEndPoint(1).IsAlmostEqualTo(second.GetEndPoint(0), 1e-6)).All(joined => joined);
        }

        /// <summary>
        /// The sizes of an element, in model units: the diameter of round pipes and ducts, else the
        /// width and height of an MEP curve, else the plan width and the height of its box. A size
        /// kept in the settings' Overrides for the element's key is used as it is; with store set a
        /// new one is kept there.
        /// </summary>
        public static CachedDimensions GetCachedDimensions(this Element element, IExportSettings settings, bool store)
        {
            ElementKey2 key = ToIdPair(element, settings);
            if (settings.Overrides != null && settings.Overrides.TryGetValue(key, out var cached)) return cached;
            double width;
            double height;
            if (element is MEPCurve curve)
            {
                width = IsRoundPipeOrDuct(element) ? curve.Diameter : curve.Width;
                height = IsRoundPipeOrDuct(element) ? curve.Diameter : curve.Height;
            }
            else
            {
                BoundingBoxXYZ box = element.get_BoundingBox(null);
                width = box == null ? 0d : Math.Max(box.Max.X - box.Min.X, box.Max.Y - box.Min.Y);
                height = box == null ? 0d : box.Max.Z - box.Min.Z;
            }
            var dimensions = new CachedDimensions
            {
                Width = ElementConverters.ConvertToInternal(width, SpecTypeId.Length),
                Height = ElementConverters.ConvertToInternal(height, SpecTypeId.Length)
            };
            if (store && settings.Overrides != null) settings.Overrides[key] = dimensions;
            return dimensions;
        }
    }
}
