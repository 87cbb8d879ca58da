/*
 * Holds the GPU objects and sizes needed for one DrawContext.FlushBuffer call, along with the
 * display style they were built for. RenderScene calls NeedsRebuild to decide when RebuildBuffers
 * must run again.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.DirectContext3D;


namespace Rendering
{

    public class DrawBuffers
    {
        public DisplayStyle DisplayStyle { get; set; }

        public VertexFormatBits VertexFormatBits { get; set; }

        public int PrimitiveCount { get; set; }

        public int VertexBufferSize { get; set; }

        public int IndexBufferSize { get; set; }

        public VertexBuffer VertexBuffer { get; set; }

        public IndexBuffer IndexBuffer { get; set; }

        public VertexFormat VertexFormat { get; set; }

        public EffectInstance Effect { get; set; }

        public DrawBuffers(DisplayStyle displayStyle)
        {
            this.DisplayStyle = displayStyle;
        }

        public bool NeedsRebuild(DisplayStyle displayStyle)
        {
            if (displayStyle != DisplayStyle)
                return true;
            // A buffer set with no primitives never needs rebuilding, even when its GPU objects
            // are null. A set that does hold primitives needs rebuilding as soon as any of its
            // four objects is null or no longer valid.
            if (PrimitiveCount > 0 && (VertexBuffer == null || !VertexBuffer.IsValid() || (IndexBuffer == null || !IndexBuffer.IsValid()) || (VertexFormat == null || !VertexFormat.IsValid()) || (Effect == null || !Effect.IsValid())))
                return true;
            return false;
        }
    }
}
