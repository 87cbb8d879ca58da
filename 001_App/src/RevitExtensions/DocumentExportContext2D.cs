/*
 * Extends the element-id collector to 2D export callbacks. Each 2D element node is forwarded to
 * the base element handler, so ids are recorded and links are entered under the same per-document
 * rules as in 3D. Curves, polylines, face edges and silhouettes return Skip, and the segment and
 * text callbacks do nothing.
 */
using System.Windows.Controls;
using System.Windows.Media;
using Options;
using Diagnostics;
using System.Runtime.CompilerServices;

namespace RevitExtensions
{
    public class DocumentExportContext2D : DocumentExportContext, Autodesk.Revit.DB.IExportContext2D
    {
        public DocumentExportContext2D(Autodesk.Revit.DB.Document document, Autodesk.Revit.DB.Document documentToVisit) : base(document, documentToVisit) { }

        public Autodesk.Revit.DB.RenderNodeAction OnElementBegin2D(Autodesk.Revit.DB.ElementNode node)
        {
            // Passing only the node's ElementId means link instances met in a 2D export obey the
            // same filter and stack as in 3D.
            return OnElementBegin(node.ElementId);
        }

        public void OnElementEnd2D(Autodesk.Revit.DB.ElementNode node)
        {
        }

        public Autodesk.Revit.DB.RenderNodeAction OnFaceEdge2D(Autodesk.Revit.DB.FaceEdgeNode node)
        {
            return Autodesk.Revit.DB.RenderNodeAction.Skip;
        }

        public Autodesk.Revit.DB.RenderNodeAction OnFaceSilhouette2D(Autodesk.Revit.DB.FaceSilhouetteNode node)
        {
            return Autodesk.Revit.DB.RenderNodeAction.Skip;
        }

        public Autodesk.Revit.DB.RenderNodeAction OnCurve(Autodesk.Revit.DB.CurveNode node)
        {
            return Autodesk.Revit.DB.RenderNodeAction.Skip;
        }

        public Autodesk.Revit.DB.RenderNodeAction OnPolyline(Autodesk.Revit.DB.PolylineNode node)
        {
            return Autodesk.Revit.DB.RenderNodeAction.Skip;
        }

        public void OnLineSegment(Autodesk.Revit.DB.LineSegment segment)
        {
        }

        public void OnPolylineSegments(Autodesk.Revit.DB.PolylineSegments segments)
        {
        }

        public void OnText(Autodesk.Revit.DB.TextNode node)
        {
        }
    }
}
