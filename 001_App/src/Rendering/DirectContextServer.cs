/*
 * Draws a fixed set of faces and edges into Revit views through the DirectContext3D service. Each
 * constructor turns its input into a MeshGeometry for faces and an OverlayData for edges, and
 * records whether the face colour is transparent. When Revit asks, GetBoundingBox reports bounds
 * covering both sets of points. RenderScene builds the GPU buffers on demand through
 * RebuildBuffers, rebuilds them when a DrawBuffers reports them stale, and then flushes faces and
 * edges according to the display style. After drawing, it checks in plan and section views whether
 * the edges reach past the view range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.DirectContext3D;
using Autodesk.Revit.DB.ExternalService;
using Autodesk.Revit.UI;
using Diagnostics;
using Geometry;
using App.Contracts3;
using Geometry5;
using RevitExtensions;
using Resources;


namespace Rendering
{

    /// <summary>
    /// Edge geometry with one colour, built by GeometryConverter's line methods. Its Vertices feed
    /// GetBoundingBox and SpansViewRange, and the whole object goes to BuildLineDisplay.
    /// </summary>
    public class OverlayData
    {
        public OverlayData(
          IList<XYZ> vertices,
          List<int[]> indices,
          ColorWithTransparency color)
        {
            Vertices = vertices;
            Indices = indices;
            Color = color;
        }

        public IList<XYZ> Vertices { get; }

        public List<int[]> Indices { get; }

        public ColorWithTransparency Color { get; }
    }

    public class DirectContextServer : IDirectContext3DServer, IExternalServer
    {

        private Guid serverId;
        private UIDocument uiDocument;
        private MeshGeometry meshData;
        private OverlayData lineData;
        private bool hasTransparency;
        private DrawBuffers opaqueBuffers;
        private DrawBuffers transparentBuffers;
        private DrawBuffers lineBuffers;

        /// <summary>
        /// Converts the Revit colour to one with transparency 0, so the faces are opaque. The same
        /// colour is used for faces and edges.
        /// </summary>
        public DirectContextServer(
          UIDocument uiDoc,
          List<PointIndexSet> meshes,
          Autodesk.Revit.DB.Color color)
          : this(uiDoc, meshes, new ColorWithTransparency((uint)color.Red, (uint)color.Green, (uint)color.Blue, 0U))
        {
        }

        /// <summary>
        /// Uses one colour for both faces and edges.
        /// </summary>
        public DirectContextServer(
          UIDocument uiDoc,
          List<PointIndexSet> meshes,
          ColorWithTransparency color)
          : this(uiDoc, meshes, color, color)
        {
        }

        /// <summary>
        /// Both colours get transparency 0, so hasTransparency ends up false.
        /// </summary>
        public DirectContextServer(
          UIDocument uiDoc,
          List<PointIndexSet> meshes,
          Autodesk.Revit.DB.Color faceColor,
          Autodesk.Revit.DB.Color edgeColor)
          : this(uiDoc, meshes, new ColorWithTransparency((uint)faceColor.Red, (uint)faceColor.Green, (uint)faceColor.Blue, 0U), new ColorWithTransparency((uint)edgeColor.Red, (uint)edgeColor.Green, (uint)edgeColor.Blue, 0U))
        {
        }

        public DirectContextServer(
          UIDocument uiDoc,
          List<PointIndexSet> meshes,
          ColorWithTransparency faceColor,
          ColorWithTransparency edgeColor)
        {
            serverId = Guid.NewGuid();
            uiDocument = uiDoc;
            meshData = GeometryConverter.ToMeshDataFromMeshes(meshes, faceColor);
            lineData = GeometryConverter.ToLineDataFromLoops(meshes, edgeColor);
            // A nonzero face transparency sends the mesh to the transparent pass in
            // RebuildBuffers. Only the face colour counts, not the edge colour.
            hasTransparency = faceColor.GetTransparency() != 0U;
        }

        public DirectContextServer(
          UIDocument uiDoc,
          Element element,
          ColorWithTransparency faceColor,
          ColorWithTransparency edgeColor)
        {
            serverId = Guid.NewGuid();
            uiDocument = uiDoc;
            meshData = GeometryConverter.ToMeshDataFromElement(element, faceColor);
            lineData = GeometryConverter.ToLineDataFromElement(element, edgeColor);
            hasTransparency = faceColor.GetTransparency() != 0U;
        }

        public DirectContextServer(
          UIDocument uiDoc,
          List<Curve2> curves,
          ColorWithTransparency color)
        {
            serverId = Guid.NewGuid();
            uiDocument = uiDoc;
            // Outline-only server: there is no mesh, and GetBoundingBox bounds the outline
            // vertices.
            meshData = null;
            lineData = GeometryConverter.ToLineDataFromLoops(curves, color);
            hasTransparency = false;
        }

        public Guid GetServerId()
        {
            return serverId;
        }

        public string GetVendorId()
        {
            // The service identity strings all come from StringTable; the application ID and
            // source ID share one entry.
            return StringTable.Text340();
        }

        public ExternalServiceId GetServiceId()
        {
            return ExternalServices.BuiltInExternalServices.DirectContext3DService;
        }

        public string GetName()
        {
            return StringTable.ServerName();
        }

        public string GetDescription()
        {
            return StringTable.ServerDescription();
        }

        public string GetApplicationId()
        {
            return StringTable.Text010();
        }

        public string GetSourceId()
        {
            return StringTable.Text010();
        }

        public bool UsesHandles()
        {
            return false;
        }

        public bool CanExecute(View view)
        {
            return true;
        }

        public Outline GetBoundingBox(View view)
        {
            try
            {
                // Mesh positions and line vertices both count toward the bounds; with neither
                // this is a zero-size outline at the origin.
                var points = new List<XYZ>();
                if (meshData != null) points.AddRange(meshData.Positions);
                if (lineData?.Vertices != null) points.AddRange(lineData.Vertices);
                if (points.Count == 0)
                    return new Outline(new XYZ(), new XYZ());
                // Seeds both the min and max corners with the first point, so the loop can skip
                // index 0. For example, points (0,0,0) and (2,-1,5) give min (0,-1,0) and max
                // (2,0,5).
                XYZ point = points[0];
                double x1 = point.X;
                double y1 = point.Y;
                double z1 = point.Z;
                var x2 = x1;
                var y2 = y1;
                var z2 = z1;
                for (int index = points.Count - 1; index > 0; --index)
                {
                    point = points[index];
                    if (point.X < x1)
                        x1 = point.X;
                    if (point.Y < y1)
                        y1 = point.Y;
                    if (point.Z < z1)
                        z1 = point.Z;
                    if (point.X > x2)
                        x2 = point.X;
                    if (point.Y > y2)
                        y2 = point.Y;
                    if (point.Z > z2)
                        z2 = point.Z;
                }
                return new Outline(new XYZ(x1, y1, z1), new XYZ(x2, y2, z2));
            }
            catch (Exception ex)
            {
                Logger.LogError(ex.ToString());
                // Logs the failure and then rethrows it, so Revit still sees the exception.
                throw;
            }
        }

        public bool UseInTransparentPass(View view)
        {
            // Returning true means RenderScene runs in both the opaque and transparent passes. It
            // picks which face buffers to use on each call.
            return true;
        }

        public void RenderScene(View view, DisplayStyle displayStyle)
        {
            try
            {
                // Rebuilds all three buffer sets if any of them is missing or reports NeedsRebuild
                // for this style, such as after a display style change.
                if (!(this.opaqueBuffers != null && !this.opaqueBuffers.NeedsRebuild(displayStyle) && (this.transparentBuffers != null && !this.transparentBuffers.NeedsRebuild(displayStyle) && this.lineBuffers != null)) || this.lineBuffers.NeedsRebuild(displayStyle))
                    this.RebuildBuffers(displayStyle);
                // After RebuildBuffers, only one of the two face sets holds the mesh and the other
                // is empty. This means the faces are drawn in just one pass.
                DrawBuffers buffers = DrawContext.IsTransparentPass() ? this.transparentBuffers : this.opaqueBuffers;
                // Faces are skipped in Wireframe. Edges are skipped in Shading.
                if (displayStyle != DisplayStyle.Wireframe && buffers.PrimitiveCount > 0)
                    DrawContext.FlushBuffer(buffers.VertexBuffer, buffers.VertexBufferSize, buffers.IndexBuffer, buffers.IndexBufferSize, buffers.VertexFormat, buffers.Effect, PrimitiveType.TriangleList, 0, buffers.PrimitiveCount);
                if (displayStyle != DisplayStyle.Shading && this.lineBuffers.PrimitiveCount > 0)
                    DrawContext.FlushBuffer(this.lineBuffers.VertexBuffer, this.lineBuffers.VertexBufferSize, this.lineBuffers.IndexBuffer, this.lineBuffers.IndexBufferSize, this.lineBuffers.VertexFormat, this.lineBuffers.Effect, PrimitiveType.LineList, 0, this.lineBuffers.PrimitiveCount);
                // Drawing has already happened at this point. The view-range check only decides
                // whether to log a warning.
                if (!this.SpansViewRange(view))
                    return;
                Logger.LogMessage(StringTable.ViewRangeWarning());
            }
            catch (Exception ex)
            {
                // Builds one message from the header and the details, then adds each exception's
                // message down the InnerException chain. Nothing is rethrown, so a failed frame is
                // only logged.
                string str = StringTable.RenderErrorHeader();
                if (ex != null)
                {
                    str += StringTable.RenderErrorDetails();
                    for (Exception exception = ex; exception != null; exception = exception.InnerException)
                        str = str + Environment.NewLine + StringTable.Text214() + exception.Message;
                }
                Logger.LogError(str);
            }
        }

        /// <summary>
        /// Returns true when the edge vertices reach past both limits of the view's depth range.
        /// Views other than plans and sections always return false.
        /// </summary>
        private bool SpansViewRange(View view)
        {
            if (view is ViewPlan)
            {
                PairHolder<double, double> elevations = ElementExtensions.GetPlanViewElevations((ViewPlan)view);
                // The 1e-6 tolerance stops vertices lying exactly on a limit from counting. The
                // result is true when some vertex is above the pair's Second value and some vertex
                // is below its First value.
                double lowerBound = elevations.Second + 1E-06;
                double upperBound = elevations.First - 1E-06;
                bool flag1 = this.lineData.Vertices.Any(x => x.Z > lowerBound);
                bool flag2 = this.lineData.Vertices.Any(x => x.Z < upperBound);
                return flag1 & flag2;
            }
            if (!(view is ViewSection))
                return false;
            BoundingBoxXYZ boundingBoxXyz = view.get_BoundingBox(null);
            XYZ origin = boundingBoxXyz.Transform.Origin;
            XYZ basisZ = boundingBoxXyz.Transform.BasisZ;
            double num1 = boundingBoxXyz.Min.Z - 1E-06;
            double num2 = boundingBoxXyz.Max.Z + 1E-06;
            bool flag = false;
            bool flag3 = false;
            foreach (XYZ xyz in this.lineData.Vertices)
            {
                // Projects each vertex onto the section's view direction (BasisZ), measured from
                // the box transform's origin, so it can be compared with the box's Min.Z and
                // Max.Z.
                double num3 = (xyz - origin).DotProduct(basisZ);
                if (!flag && num3 < num1)
                    flag = true;
                if (!flag3 && num3 > num2)
                    flag3 = true;
                // Stops scanning once a vertex has been found beyond each side.
                if (flag & flag3)
                    break;
            }
            return flag && flag3;
        }

        /// <summary>
        /// The mesh goes into exactly one of the transparent or opaque sets, chosen by
        /// hasTransparency. The other set gets an empty DrawBuffers whose PrimitiveCount is 0, so
        /// RenderScene skips it and NeedsRebuild only checks its style.
        /// </summary>
        private void RebuildBuffers(DisplayStyle displayStyle)
        {
            if (this.hasTransparency)
            {
                this.transparentBuffers = GeometryConverter.BuildMeshDisplay(this.meshData, displayStyle);
                this.opaqueBuffers = new DrawBuffers(displayStyle);
            }
            else
            {
                this.transparentBuffers = new DrawBuffers(displayStyle);
                this.opaqueBuffers = GeometryConverter.BuildMeshDisplay(this.meshData, displayStyle);
            }
            this.lineBuffers = GeometryConverter.BuildLineDisplay(this.lineData, displayStyle);
        }

        public Document Document
        {
            // Returns null when no UIDocument was given.
            get { return uiDocument?.Document; }
        }
    }

}
