/*
 * Draws a set of faces as a filled mesh with an outline through Revit's DirectContext3D service.
 * Each constructor stores fill geometry and outline data returned by calls on ce, and records
 * whether the fill color is transparent. On RenderScene the server builds or rebuilds three
 * RenderBatch objects when any is missing or stale. It then flushes the fill batch for the current
 * pass and the outline batch, depending on the display style. GetBoundingBox spans the fill
 * vertices and the outline points, and SpansViewRange checks the outline points against the depth
 * of a plan or section view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.DirectContext3D;
using Autodesk.Revit.DB.ExternalService;
using Autodesk.Revit.UI;
using Geometry;
using RevitToolsCore;
using RevitExtensions;
using App.Lookups;
using App.Strings;
using AssemblyHooks;

namespace Rendering
{
    /// <summary>
    /// Holds outline data as points, index arrays and one color; the server reads Points for bounds
    /// and view-depth checks.
    /// </summary>
    public class MeshData
    {
        private readonly IList<XYZ> points;
        private readonly List<int[]> faces;
        private readonly ColorWithTransparency color;
        public MeshData(IList<XYZ> a, List<int[]> b, ColorWithTransparency c)
        {
            points = a;
            faces = b;
            color = c;
        }

        public IList<XYZ> Points => points;
        public List<int[]> Faces => faces;
        public ColorWithTransparency Color => color;
    }

    public class FaceRenderServer : IDirectContext3DServer, IExternalServer
    {
        /// <summary>
        /// A new Guid per instance, so each server has its own id.
        /// </summary>
        private Guid serverId;
        private UIDocument uiDocument;
        private MeshGeometry fillGeometry;
        private MeshData outlineData;
        /// <summary>
        /// Decides which batch gets the fill; it is true when the fill color has nonzero
        /// transparency.
        /// </summary>
        private bool isTransparent;
        private RenderBatch opaqueBatch;
        private RenderBatch transparentBatch;
        private RenderBatch outlineBatch;

        /// <summary>
        /// Colors built from Color get transparency 0, so this gives an opaque fill, and one color
        /// serves both fill and outline.
        /// </summary>
        public FaceRenderServer(UIDocument a, List<Label2> b, Color c) : this(a, b, new ColorWithTransparency((uint)c.Red, (uint)c.Green, (uint)c.Blue, 0))
        {
        }
        public FaceRenderServer(UIDocument a, List<Label2> b, ColorWithTransparency c) : this(a, b, c, c)
        {
        }

        /// <summary>
        /// Two opaque colors: c for the fill and d for the outline.
        /// </summary>
        public FaceRenderServer(UIDocument a, List<Label2> b, Color c, Color d) : this(a, b, new ColorWithTransparency((uint)c.Red, (uint)c.Green, (uint)c.Blue, 0), 
            new ColorWithTransparency((uint)d.Red, (uint)d.Green, (uint)d.Blue, 0))
        {
        }

        public FaceRenderServer(UIDocument a, List<Label2> b, ColorWithTransparency c, ColorWithTransparency d)
        {
            serverId = Guid.NewGuid();
            uiDocument = a;
            fillGeometry = ce.ToMeshData(b, c);
            outlineData = ce.ToLineData(b, d);
            // Only the fill color decides transparency; the outline color has no effect on batch
            // choice.
            isTransparent = c.GetTransparency() != 0;
        }

        public FaceRenderServer(UIDocument a, Element b, ColorWithTransparency c, ColorWithTransparency d)
        {
            serverId = Guid.NewGuid();
            uiDocument = a;
            fillGeometry = ce.ToMeshData(b, c);
            outlineData = ce.ToLineData(b, d);
            isTransparent = c.GetTransparency() != 0;
        }

        public FaceRenderServer(UIDocument a, List<Curve2> b, ColorWithTransparency c)
        {
            serverId = Guid.NewGuid();
            uiDocument = a;
            // Outline-only server: no fill, so the bounding box bounds the outline points.
            fillGeometry = null;
            outlineData = ce.ToLineData(b, c);
            isTransparent = false;
        }

        public Guid GetServerId()
        {
            return serverId;
        }

        public string GetVendorId()
        {
            return StringTable.Text344();
        }

        public ExternalServiceId GetServiceId()
        {
            return ExternalServices.BuiltInExternalServices.DirectContext3DService;
        }

        public string GetName()
        {
            return StringTable.yu();
        }

        public string GetDescription()
        {
            return StringTable.yV();
        }

        /// <summary>
        /// The application id and the source id return the same StringTable text.
        /// </summary>
        public string GetApplicationId()
        {
            return StringTable.Text9();
        }

        public string GetSourceId()
        {
            return StringTable.Text9();
        }

        public bool UsesHandles()
        {
            return false;
        }

        public bool CanExecute(View a)
        {
            return true;
        }

        /// <summary>
        /// An error while computing the box is logged and then rethrown to the caller.
        /// </summary>
        public Outline GetBoundingBox(View a)
        {
            try
            {
                // Fill vertices and outline points both count; with neither this is a zero-size
                // box at the origin.
                var _Pts = new List<XYZ>();
                if (fillGeometry != null) _Pts.AddRange(fillGeometry.Vertices);
                if (outlineData?.Points != null) _Pts.AddRange(outlineData.Points);
                if (_Pts.Count == 0) return new Outline(new XYZ(), new XYZ());
                // Min and max start at the first point, so the loop runs down from the last index
                // and stops before index 0. For example, (0,0,0), (2,-1,5) and (1,3,2) give min
                // (0,-1,0) and max (2,3,5).
                var _P0 = _Pts[0];
                double _MinX = _P0.X, _MinY = _P0.Y, _MinZ = _P0.Z;
                double _MaxX = _MinX, _MaxY = _MinY, _MaxZ = _MinZ;
                var _Outline = default(Outline);

                for (int i = _Pts.Count - 1; i > 0; i--)
                {
                    _P0 = _Pts[i];
                    if (_P0.X < _MinX) _MinX = _P0.X;
                    if (_P0.Y < _MinY) _MinY = _P0.Y;
                    if (_P0.Z < _MinZ) _MinZ = _P0.Z;
                    if (_P0.X > _MaxX) _MaxX = _P0.X;
                    if (_P0.Y > _MaxY) _MaxY = _P0.Y;
                    if (_P0.Z > _MaxZ) _MaxZ = _P0.Z;
                }

                _Outline = new Outline(new XYZ(_MinX, _MinY, _MinZ), new XYZ(_MaxX, _MaxY, _MaxZ));
                return _Outline;
            }
            catch (Exception ex)
            {
                Logger.RecordError(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Returning true makes RenderScene run in the transparent pass as well as the opaque one,
        /// and RenderScene picks the batch for whichever pass is running.
        /// </summary>
        public bool UseInTransparentPass(View a)
        {
            return true;
        }

        /// <summary>
        /// Errors here are logged with the messages of the whole exception chain and are not
        /// rethrown, so drawing failures never reach Revit.
        /// </summary>
        public void RenderScene(View a, DisplayStyle b)
        {
            try
            {
                // Any null or stale batch rebuilds all three, so they always share one display
                // style.
                if (opaqueBatch == null || opaqueBatch.NeedsRebuild(b) || transparentBatch == null || transparentBatch.NeedsRebuild(b) || outlineBatch == null || outlineBatch.NeedsRebuild(b))
                    RebuildBatches(b);
                // The pass that does not hold the fill gets an empty batch with PrimitiveCount 0,
                // which the check below skips.
                var _Dc = DrawContext.IsTransparentPass() ? transparentBatch : opaqueBatch;
                // Wireframe draws only the outline and Shading only the fill; other styles draw
                // both. The outline does not depend on the pass and is flushed in each pass the
                // style allows.
                if (b != DisplayStyle.Wireframe && _Dc.PrimitiveCount > 0)
                    DrawContext.FlushBuffer(_Dc.VertexBuffer, _Dc.BaseVertex, _Dc.IndexBuffer, _Dc.BaseIndex,
                        _Dc.VertexFormat, _Dc.Effect, PrimitiveType.TriangleList, 0, _Dc.PrimitiveCount);
                if (b != DisplayStyle.Shading && outlineBatch.PrimitiveCount > 0)
                    DrawContext.FlushBuffer(outlineBatch.VertexBuffer, outlineBatch.BaseVertex, outlineBatch.IndexBuffer, outlineBatch.BaseIndex,
                        outlineBatch.VertexFormat, outlineBatch.Effect, PrimitiveType.LineList, 0, outlineBatch.PrimitiveCount);
                // After drawing, a warning is logged when the outline reaches past both ends of
                // the view's depth.
                if (SpansViewRange(a))
                    Logger.RecordWarning(StringTable.yv());
            }
            catch (Exception _Ex)
            {
                string _Msg = StringTable.yW();
                if (_Ex != null)
                {
                    _Msg += StringTable.yw();
                    // Follows InnerException links so each nested message gets its own line.
                    while (_Ex != null)
                    {
                        _Msg += Environment.NewLine + StringTable.Text216() + _Ex.Message;
                        _Ex = _Ex.InnerException;
                    }
                }

                Logger.RecordError(_Msg);
            }
        }

        /// <summary>
        /// Returns true only when some outline points lie beyond one end of the view's depth and
        /// others beyond the other end. Points outside on one side only give false. Plans use their
        /// view-range elevations, sections use the view's bounding box, and other views always give
        /// false.
        /// </summary>
        private bool SpansViewRange(View a)
        {
            if (a is ViewPlan)
            {
                var _VD = ((ViewPlan)a).GetViewRangeElevations();
                // The 1e-6 tolerance widens the range, so points lying exactly on a limit count as
                // inside; DDd serves as the top and DDD as the bottom.
                var _Top = _VD.DDd + 1e-6;
                var _Bottom = _VD.DDD - 1e-6;
                var _Above = outlineData.Points.Any(ab => ab.Z > _Top);
                var _Beneath = outlineData.Points.Any(ab => ab.Z < _Bottom);
                return _Above & _Beneath;
            }

            if (a is ViewSection)
            {
                var _BB = a.get_BoundingBox(null);
                var _O = _BB.Transform.Origin;
                var _Nrm = _BB.Transform.BasisZ;
                var _Min = _BB.Min.Z - 1e-6;
                var _Max = _BB.Max.Z + 1e-6;
                var _Below = false;
                var _Above = false;

                foreach (var _V in outlineData.Points)
                {
                    // Signed distance along the box's Z axis from its origin. With Min.Z -10 and
                    // Max.Z 0, points at -12 and 3 make the method return true.
                    var _D = (_V - _O).DotProduct(_Nrm);
                    if (!_Below && _D < _Min) _Below = true;
                    if (!_Above && _D > _Max) _Above = true;
                    // Stops at the first point that completes both sides.
                    if (_Below && _Above) return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Puts the fill into the transparent or opaque batch by isTransparent and gives the other
        /// an empty batch for the same style. That empty batch then reports no rebuild until the
        /// style changes.
        /// </summary>
        private void RebuildBatches(DisplayStyle a)
        {
            if (isTransparent)
            {
                transparentBatch = ce.BuildDisplay(fillGeometry, a);
                opaqueBatch = new RenderBatch(a);
            }
            else
            {
                transparentBatch = new RenderBatch(a);
                opaqueBatch = ce.BuildDisplay(fillGeometry, a);
            }

            outlineBatch = ce.BuildDisplay(outlineData, a);
        }

        public Document Document => uiDocument?.Document;
    }

    /// <summary>
    /// Holds the fill mesh as vertices, face index arrays, normals and one color; GetBoundingBox
    /// reads Vertices.
    /// </summary>
    public class MeshGeometry
    {
        private readonly List<XYZ> vertices;
        private readonly List<int[]> faces;
        private readonly List<XYZ> normals;
        private readonly ColorWithTransparency color;

        public MeshGeometry(List<XYZ> a, List<int[]> b, List<XYZ> c, ColorWithTransparency d)
        {
            vertices = a;
            faces = b;
            normals = c;
            color = d;
        }

        public List<XYZ> Vertices => vertices;
        public List<int[]> Faces => faces;
        public List<XYZ> Normals => normals;
        public ColorWithTransparency Color => color;
    }

    /// <summary>
    /// Holds the buffers, vertex format, effect and primitive count for one draw call, tagged with
    /// the display style it was built for.
    /// </summary>
    public class RenderBatch
    {
        private DisplayStyle displayStyle;
        private VertexFormatBits vertexFormatBits;
        private int primitiveCount, baseVertex, baseIndex;
        private VertexBuffer vertexBuffer;
        private IndexBuffer indexBuffer;
        private VertexFormat vertexFormat;
        private EffectInstance effect;

        public RenderBatch(DisplayStyle a)
        {
            DisplayStyle = a;
        }

        /// <summary>
        /// A rebuild is needed when the style changed, or when a non-empty batch has a null or
        /// invalid buffer, format or effect. An empty batch needs one only on a style change.
        /// </summary>
        public bool NeedsRebuild(DisplayStyle a)
        {
            if (a != DisplayStyle) return true;
            if (PrimitiveCount > 0)
            {
                if (VertexBuffer == null || !VertexBuffer.IsValid() || IndexBuffer == null || !IndexBuffer.IsValid() || VertexFormat == null ||
                    !VertexFormat.IsValid() || Effect == null || !Effect.IsValid())
                    return true;
            }

            return false;
        }

        public DisplayStyle DisplayStyle { get => displayStyle; set => displayStyle = value; }
        public VertexFormatBits VertexFormatBits { get => vertexFormatBits; set => vertexFormatBits = value; }
        public int PrimitiveCount { get => primitiveCount; set => primitiveCount = value; }
        public int BaseVertex { get => baseVertex; set => baseVertex = value; }
        public int BaseIndex { get => baseIndex; set => baseIndex = value; }
        public VertexBuffer VertexBuffer { get => vertexBuffer; set => vertexBuffer = value; }
        public IndexBuffer IndexBuffer { get => indexBuffer; set => indexBuffer = value; }
        public VertexFormat VertexFormat { get => vertexFormat; set => vertexFormat = value; }
        public EffectInstance Effect { get => effect; set => effect = value; }
    }
}
