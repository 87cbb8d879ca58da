// Stand-in for the host's custom export (Autodesk.Revit.DB.CustomExporter and the export context
// interfaces): the exporter walks the elements of a view or a list, enters linked documents, and
// hands each element's curves, solid edges and faces (and, with annotations, a tag's text) to the
// context as the host's export nodes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum RenderNodeAction { Proceed = 0, Skip = 1 }

    public interface IExportContextBase
    {
        bool Start();
        void Finish();
        bool IsCanceled();
    }

    public interface IExportContext : IExportContextBase
    {
        RenderNodeAction OnElementBegin(ElementId elementId);
        void OnElementEnd(ElementId elementId);
    }

    public interface IExportContext2D : IExportContext
    {
        RenderNodeAction OnViewBegin(ViewNode node);
        void OnViewEnd(ElementId elementId);
        RenderNodeAction OnInstanceBegin(InstanceNode node);
        void OnInstanceEnd(InstanceNode node);
        RenderNodeAction OnLinkBegin(LinkNode node);
        void OnLinkEnd(LinkNode node);
        RenderNodeAction OnFaceBegin(FaceNode node);
        void OnFaceEnd(FaceNode node);
        void OnLight(LightNode node);
        void OnMaterial(MaterialNode node);
        void OnPolymesh(PolymeshTopology node);
        void OnRPC(RPCNode node);
        RenderNodeAction OnElementBegin2D(ElementNode node);
        void OnElementEnd2D(ElementNode node);
        RenderNodeAction OnFaceEdge2D(FaceEdgeNode node);
        RenderNodeAction OnFaceSilhouette2D(FaceSilhouetteNode node);
        RenderNodeAction OnCurve(CurveNode node);
        RenderNodeAction OnPolyline(PolylineNode node);
        void OnLineSegment(LineSegment segment);
        void OnPolylineSegments(PolylineSegments segments);
        void OnText(TextNode node);
    }

    public abstract class RenderNode { }

    public class ViewNode : RenderNode
    {
        public ViewNode(ElementId viewId) { ViewId = viewId; }
        public ElementId ViewId { get; }
    }

    public class ElementNode : RenderNode
    {
        public ElementNode(Document document, ElementId elementId, ElementId linkInstanceId = null) { Document = document; ElementId = elementId; LinkInstanceId = linkInstanceId ?? ElementId.InvalidElementId; }
        public Document Document { get; }
        public ElementId ElementId { get; }
        public ElementId LinkInstanceId { get; }
    }

    public class InstanceNode : RenderNode
    {
        private readonly Transform transform;
        public InstanceNode(Transform transform) { this.transform = transform; }
        public Transform GetTransform() => transform;
    }

    public class LinkNode : RenderNode
    {
        private readonly Document document;
        private readonly Transform transform;
        public LinkNode(Document document, Transform transform, ElementId linkInstanceId) { this.document = document; this.transform = transform; LinkInstanceId = linkInstanceId; }
        public ElementId LinkInstanceId { get; }
        public Document GetDocument() => document;
        public Transform GetTransform() => transform;
    }

    public class FaceNode : RenderNode
    {
        private readonly Face face;
        public FaceNode(Face face) { this.face = face; }
        public Face GetFace() => face;
    }

    public class LineProperties
    {
        public ElementId GraphicsStyleId { get; set; } = ElementId.InvalidElementId;
        public ElementId LinePatternId { get; set; } = ElementId.InvalidElementId;
        public int LineWeight { get; set; } = 1;
        public ElementId PatternId { get => LinePatternId; set => LinePatternId = value; }
    }

    /// <summary>A 2-D drawing node: its line properties and the view it is drawn in.</summary>
    public abstract class Node2D : RenderNode
    {
        public LineProperties LineProperties { get; } = new LineProperties();
    }

    public class CurveNode : Node2D
    {
        private readonly Curve curve;
        public CurveNode(Curve curve) { this.curve = curve; }
        public Curve GetCurve() => curve;
    }

    public class PolylineNode : Node2D
    {
        private readonly PolyLine polyline;
        public PolylineNode(PolyLine polyline) { this.polyline = polyline; }
        public PolyLine GetPolyline() => polyline;
    }

    public class FaceEdgeNode : Node2D
    {
        private readonly Edge edge;
        public FaceEdgeNode(Edge edge) { this.edge = edge; }
        public Edge GetFaceEdge() => edge;
    }

    public class FaceSilhouetteNode : Node2D
    {
        private readonly Face face;
        public FaceSilhouetteNode(Face face) { this.face = face; }
        public Face GetFace() => face;
    }

    /// <summary>One straight piece of a 2-D drawing.</summary>
    public class LineSegment
    {
        public LineSegment(XYZ startPoint, XYZ endPoint) { StartPoint = startPoint; EndPoint = endPoint; }
        public XYZ StartPoint { get; }
        public XYZ EndPoint { get; }
        public bool LiesInViewPlane { get; set; } = true;
    }

    public class PolylineSegments
    {
        private readonly IList<XYZ> vertices;
        public PolylineSegments(IList<XYZ> vertices) { this.vertices = vertices; }
        public IList<XYZ> GetVertices() => vertices;
    }

    public class TextNode : RenderNode
    {
        public string Text { get; set; }
        public XYZ Position { get; set; } = XYZ.Zero;
        public XYZ BaseDirection { get; set; } = XYZ.BasisX;
        public XYZ UpDirection { get; set; } = XYZ.BasisY;
        public double Width { get; set; }
        public double Height { get; set; }
        public HorizontalTextAlignment HorizontalAlignment { get; set; }
        public VerticalTextAlignment VerticalAlignment { get; set; }
    }

    public enum HorizontalTextAlignment { Left = 0, Center = 1, Right = 2 }
    public enum VerticalTextAlignment { Top = 0, Middle = 1, Bottom = 2 }

    public class LightNode : RenderNode { }
    public class MaterialNode : RenderNode { }
    public class RPCNode : RenderNode { }

    public class PolymeshTopology
    {
        private readonly Mesh mesh;
        public PolymeshTopology(Mesh mesh) { this.mesh = mesh; }
        public int NumberOfPoints => mesh.Vertices.Count;
        public int NumberOfFacets => mesh.NumTriangles;
        public IList<XYZ> GetPoints() => mesh.Vertices;
    }

    /// <summary>A polyline as the host keeps it: a list of points.</summary>
    public class PolyLine : GeometryObject
    {
        private readonly IList<XYZ> coordinates;
        private PolyLine(IList<XYZ> coordinates) { this.coordinates = coordinates; }
        public static PolyLine Create(IList<XYZ> coordinates) => new PolyLine(coordinates.ToList());
        public IList<XYZ> GetCoordinates() => coordinates;
        public int NumberOfCoordinates => coordinates.Count;
    }

    /// <summary>
    /// Walks elements for an export context. For a 2-D context each element's location curve and
    /// the curves, solid edges and faces of its geometry are handed on; linked documents are entered
    /// when the context proceeds on the link instance.
    /// </summary>
    public class CustomExporter : IDisposable
    {
        private readonly Document document;
        private readonly IExportContext context;

        public CustomExporter(Document document, IExportContext context) { this.document = document; this.context = context; }

        public bool ShouldStopOnError { get; set; }
        public bool IncludeGeometricObjects { get; set; } = true;
        public bool Export2DIncludingAnnotationObjects { get; set; }
        public bool Export2DGeometricObjectsIncludingPatternLines { get; set; }
        public bool Export2DForceDisplayStyle { get; set; }

        public void Export(View view)
        {
            var ids = document.Elements.Where(e => !(e is ElementType) && !(e is View) && (e.OwnerViewId == ElementId.InvalidElementId || e.OwnerViewId == view.Id)).Select(e => e.Id).ToList();
            Run(ids, view);
        }

        public void Export(IList<ElementId> viewIds)
        {
            // The list names views; the elements of each are exported in turn.
            foreach (var id in viewIds)
            {
                if (document.GetElement(id) is View view) Export(view);
            }
        }

        public void Export(IList<ElementId> viewIds, bool elementsOnly)
        {
            Run(viewIds.ToList(), document.ActiveView);
        }

        private void Run(List<ElementId> elementIds, View view)
        {
            if (!context.Start()) return;
            var context2D = context as IExportContext2D;
            bool proceed = view == null || context2D == null || context2D.OnViewBegin(new ViewNode(view.Id)) == RenderNodeAction.Proceed;
            if (proceed) ExportElements(document, elementIds, context2D, Transform.Identity, null);
            if (view != null) context2D?.OnViewEnd(view.Id);
            context.Finish();
        }

        private void ExportElements(Document doc, IEnumerable<ElementId> ids, IExportContext2D context2D, Transform transform, ElementId linkInstanceId)
        {
            foreach (var id in ids)
            {
                if (context.IsCanceled()) return;
                var element = doc.GetElement(id);
                if (element == null) continue;
                var action = context.OnElementBegin(id);
                if (action == RenderNodeAction.Proceed && element is RevitLinkInstance link && link.GetLinkDocument() != null && context2D != null)
                {
                    var node = new LinkNode(link.GetLinkDocument(), transform.Multiply(link.GetTotalTransform()), link.Id);
                    if (context2D.OnLinkBegin(node) == RenderNodeAction.Proceed)
                        ExportElements(link.GetLinkDocument(), link.GetLinkDocument().Elements.Where(e => !(e is ElementType) && !(e is View)).Select(e => e.Id).ToList(), context2D, node.GetTransform(), link.Id);
                    context2D.OnLinkEnd(node);
                }
                else if (context2D != null && IncludeGeometricObjects)
                {
                    var elementNode = new ElementNode(doc, id, linkInstanceId);
                    if (context2D.OnElementBegin2D(elementNode) == RenderNodeAction.Proceed)
                    {
                        ExportGeometry(element, context2D, transform);
                        if (Export2DIncludingAnnotationObjects) SendText(element, context2D, transform);
                    }
                    context2D.OnElementEnd2D(elementNode);
                }
                context.OnElementEnd(id);
            }
        }

        private static void ExportGeometry(Element element, IExportContext2D context2D, Transform transform)
        {
            if (element.Location is LocationCurve locationCurve) SendCurve(locationCurve.Curve.CreateTransformed(transform), context2D);
            var geometry = element.get_Geometry(new Options());
            if (geometry == null) return;
            foreach (var item in geometry.GetTransformed(transform)) SendObject(item, context2D);
        }

        /// <summary>
        /// The text of a tag, as the host hands on the text of annotation objects: centred on the
        /// tag head, along the owner view's right and up directions, as wide and high as the head.
        /// </summary>
        private static void SendText(Element element, IExportContext2D context2D, Transform transform)
        {
            if (!(element is IndependentTag tag) || string.IsNullOrEmpty(tag.TagText) || tag.TagHeadPosition == null) return;
            var view = element.Document.GetElement(element.OwnerViewId) as View;
            context2D.OnText(new TextNode
            {
                Text = tag.TagText,
                Position = transform.OfPoint(tag.TagHeadPosition),
                BaseDirection = transform.OfVector(view?.RightDirection ?? XYZ.BasisX),
                UpDirection = transform.OfVector(view?.UpDirection ?? XYZ.BasisY),
                Width = tag.HeadWidth,
                Height = tag.HeadHeight,
                HorizontalAlignment = HorizontalTextAlignment.Center,
                VerticalAlignment = VerticalTextAlignment.Middle
            });
        }

        private static void SendObject(GeometryObject item, IExportContext2D context2D)
        {
            switch (item)
            {
                case Curve curve: SendCurve(curve, context2D); break;
                case Solid solid:
                    foreach (Face face in solid.Faces)
                    {
                        if (context2D.OnFaceBegin(new FaceNode(face)) == RenderNodeAction.Proceed)
                            foreach (EdgeArray loop in face.EdgeLoops)
                                foreach (Edge edge in loop)
                                    if (context2D.OnFaceEdge2D(new FaceEdgeNode(edge)) == RenderNodeAction.Proceed)
                                        SendSegments(edge.Tessellate(), context2D);
                        context2D.OnFaceEnd(new FaceNode(face));
                    }
                    break;
                case GeometryInstance instance:
                    var node = new InstanceNode(instance.Transform);
                    if (context2D.OnInstanceBegin(node) == RenderNodeAction.Proceed)
                        foreach (var inner in instance.GetInstanceGeometry()) SendObject(inner, context2D);
                    context2D.OnInstanceEnd(node);
                    break;
                case GeometryElement element:
                    foreach (var inner in element) SendObject(inner, context2D);
                    break;
                case PolyLine polyline:
                    if (context2D.OnPolyline(new PolylineNode(polyline)) == RenderNodeAction.Proceed) SendSegments(polyline.GetCoordinates(), context2D);
                    break;
            }
        }

        private static void SendCurve(Curve curve, IExportContext2D context2D)
        {
            if (context2D.OnCurve(new CurveNode(curve)) == RenderNodeAction.Proceed) SendSegments(curve.Tessellate(), context2D);
        }

        private static void SendSegments(IList<XYZ> points, IExportContext2D context2D)
        {
            if (points.Count == 2) context2D.OnLineSegment(new LineSegment(points[0], points[1]));
            else if (points.Count > 2) context2D.OnPolylineSegments(new PolylineSegments(points));
        }

        public void Dispose() { }
    }
}
