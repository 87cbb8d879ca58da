// Members of ElementExtensions2 that the fire damper, collar and insulation commands call and no 005
// file holds: part 001's RevitExtensions.ElementExtensions members under other names (the twin
// command lines in 001 App/ReferenceLevels/ElementHelpers.4/.5 call these), so they forward there.
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace RevitExtensions
{
    public static partial class ElementExtensions2
    {
        public static bool BoundingBoxesIntersect(BoundingBoxXYZ box, BoundingBoxXYZ other, double tolerance) => ElementExtensions.BoxesOverlap(box, other, tolerance);

        public static bool IsCrossing(Element element, Element other) => ElementExtensions.IntersectsElement(element, other);

        /// <summary>Whether another user owns the element (worksharing); the owner in the text.</summary>
        public static bool LacksConnectors(Element element, out string owner) => ElementExtensions.IsOwnedByCurrentUser(element, out owner);

        public static bool TryGetWarning(Element element, out string owner) => ElementExtensions.IsOwnedByCurrentUser(element, out owner);

        public static InsulationLiningBase GetCurveInsulation(Element element) => ElementExtensions.GetInsulationLining(element);

        public static Transform GetDocumentTransform(Document document) => ElementExtensions.GetLinkTransform(document);

        public static BoundingBoxXYZ GetTransformedBoundingBox(BoundingBoxXYZ box, Transform transform) => ElementExtensions.TransformBoundingBox(box, transform);

        public static List<Curve> GetIntersections(Curve curve, Solid solid) => ElementExtensions.IntersectCurveWithSolid(curve, solid);
    }

    /// <summary>Family instances placed at a point: part 001's RevitHelpers2 under the commands' name.</summary>
    public static class InstancePlacement
    {
        public static FamilyInstance PlaceFamilyInstance(Document document, FamilySymbol symbol, XYZ point, Transform transform, Element host, object settings) => RevitHelpers2.PlaceFamilyInstance(document, symbol, point, transform, host, null);
    }
}
