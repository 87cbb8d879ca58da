// Stand-in for the host's external-service and DirectContext3D namespaces (Autodesk.Revit.DB):
// only the names the parts' files refer to.
using System;

namespace Autodesk.Revit.DB.ExternalService
{
    public class ExternalServiceId
    {
        public ExternalServiceId(Guid guid) { Guid = guid; }
        public Guid Guid { get; }
    }
}

namespace Autodesk.Revit.DB.DirectContext3D
{
    public class DrawContext
    {
        /// <summary>Set by the host around the transparent pass of a redraw.</summary>
        public static bool TransparentPass { get; set; }
        /// <summary>The primitives flushed since the last reset, per primitive type.</summary>
        public static System.Collections.Generic.Dictionary<PrimitiveType, int> Flushed { get; } = new System.Collections.Generic.Dictionary<PrimitiveType, int>();
        public static bool IsTransparentPass() => TransparentPass;
        public static void FlushBuffer(VertexBuffer vertexBuffer, int vertexCount, IndexBuffer indexBuffer, int indexCount, VertexFormat vertexFormat, EffectInstance effect, PrimitiveType primitiveType, int start, int primitiveCount)
        {
            if (vertexBuffer == null || !vertexBuffer.IsValid() || indexBuffer == null || !indexBuffer.IsValid() || vertexBuffer.IsMapped || indexBuffer.IsMapped)
                throw new ArgumentException("buffers must be valid and unmapped");
            Flushed.TryGetValue(primitiveType, out int n);
            Flushed[primitiveType] = n + primitiveCount;
        }
    }
}
