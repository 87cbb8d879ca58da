// Stand-in for the host's DirectContext3D drawing API (Autodesk.Revit.DB.DirectContext3D) and its
// external-server contracts: only the members the parts' files call. There is no renderer here:
// buffers keep what is written into them, and a flush is counted on the draw context.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public enum DisplayStyle { Wireframe, HLR, Shading, ShadingWithEdges, Rendering, Realistic }
}

namespace Autodesk.Revit.DB.ExternalService
{
    public interface IExternalServer
    {
        Guid GetServerId();
        ExternalServiceId GetServiceId();
        string GetName();
        string GetVendorId();
        string GetDescription();
    }

    public static class ExternalServices
    {
        public static class BuiltInExternalServices
        {
            public static ExternalServiceId DirectContext3DService { get; } = new ExternalServiceId(new Guid("a1b2c3d4-0000-4000-8000-00000000d3d0"));
        }
    }
}

namespace Autodesk.Revit.DB.DirectContext3D
{
    using Autodesk.Revit.DB.ExternalService;

    public interface IDirectContext3DServer : IExternalServer
    {
        string GetApplicationId();
        string GetSourceId();
        bool UsesHandles();
        bool CanExecute(View view);
        Outline GetBoundingBox(View view);
        bool UseInTransparentPass(View view);
        void RenderScene(View view, DisplayStyle displayStyle);
    }

    public class ColorWithTransparency
    {
        private readonly uint red, green, blue, transparency;
        public ColorWithTransparency(uint red, uint green, uint blue, uint transparency)
        {
            this.red = red; this.green = green; this.blue = blue; this.transparency = transparency;
        }
        public uint GetRed() => red;
        public uint GetGreen() => green;
        public uint GetBlue() => blue;
        public uint GetTransparency() => transparency;
    }

    [Flags]
    public enum VertexFormatBits { Position = 1, PositionNormal = 3, PositionColored = 5, PositionNormalColored = 7 }

    public enum PrimitiveType { PointList, LineList, TriangleList }

    public class VertexPositionColored
    {
        public VertexPositionColored(XYZ position, ColorWithTransparency color) { Position = position; Color = color; }
        public XYZ Position { get; }
        public ColorWithTransparency Color { get; }
        // 3 coordinates and one packed color.
        public static int GetSizeInFloats() => 4;
    }

    public class VertexPositionNormalColored
    {
        public VertexPositionNormalColored(XYZ position, XYZ normal, ColorWithTransparency color) { Position = position; Normal = normal; Color = color; }
        public XYZ Position { get; }
        public XYZ Normal { get; }
        public ColorWithTransparency Color { get; }
        // 3 coordinates, 3 normal components and one packed color.
        public static int GetSizeInFloats() => 7;
    }

    public class IndexTriangle
    {
        public IndexTriangle(int index0, int index1, int index2) { Indices = new[] { index0, index1, index2 }; }
        public int[] Indices { get; }
        public static int GetSizeInShortInts() => 3;
    }

    public class IndexLine
    {
        public IndexLine(int index0, int index1) { Indices = new[] { index0, index1 }; }
        public int[] Indices { get; }
        public static int GetSizeInShortInts() => 2;
    }

    /// <summary>A buffer of a fixed size (in floats or shorts) that takes writes only while mapped.</summary>
    public abstract class DrawBuffer
    {
        protected DrawBuffer(int size) { Size = size; }
        public int Size { get; }
        public int Used { get; protected set; }
        public bool IsMapped { get; private set; }
        public bool IsValid() => Size > 0;
        public void Map(int size)
        {
            if (size > Size) throw new ArgumentException(nameof(size));
            IsMapped = true;
        }
        public void Unmap() => IsMapped = false;
        internal void Write(int size)
        {
            if (!IsMapped) throw new InvalidOperationException("buffer is not mapped");
            if (Used + size > Size) throw new ArgumentOutOfRangeException(nameof(size));
            Used += size;
        }
    }

    public class VertexBuffer : DrawBuffer
    {
        public VertexBuffer(int sizeInFloats) : base(sizeInFloats) { }
        public List<object> Vertices { get; } = new List<object>();
        public VertexStreamPositionColored GetVertexStreamPositionColored() => new VertexStreamPositionColored(this);
        public VertexStreamPositionNormalColored GetVertexStreamPositionNormalColored() => new VertexStreamPositionNormalColored(this);
    }

    public class VertexStreamPositionColored
    {
        private readonly VertexBuffer buffer;
        internal VertexStreamPositionColored(VertexBuffer buffer) { this.buffer = buffer; }
        public void AddVertex(VertexPositionColored vertex) { buffer.Write(VertexPositionColored.GetSizeInFloats()); buffer.Vertices.Add(vertex); }
    }

    public class VertexStreamPositionNormalColored
    {
        private readonly VertexBuffer buffer;
        internal VertexStreamPositionNormalColored(VertexBuffer buffer) { this.buffer = buffer; }
        public void AddVertex(VertexPositionNormalColored vertex) { buffer.Write(VertexPositionNormalColored.GetSizeInFloats()); buffer.Vertices.Add(vertex); }
    }

    public class IndexBuffer : DrawBuffer
    {
        public IndexBuffer(int sizeInShortInts) : base(sizeInShortInts) { }
        public List<int[]> Primitives { get; } = new List<int[]>();
        public IndexStreamTriangle GetIndexStreamTriangle() => new IndexStreamTriangle(this);
        public IndexStreamLine GetIndexStreamLine() => new IndexStreamLine(this);
    }

    public class IndexStreamTriangle
    {
        private readonly IndexBuffer buffer;
        internal IndexStreamTriangle(IndexBuffer buffer) { this.buffer = buffer; }
        public void AddTriangle(IndexTriangle triangle) { buffer.Write(IndexTriangle.GetSizeInShortInts()); buffer.Primitives.Add(triangle.Indices); }
    }

    public class IndexStreamLine
    {
        private readonly IndexBuffer buffer;
        internal IndexStreamLine(IndexBuffer buffer) { this.buffer = buffer; }
        public void AddLine(IndexLine line) { buffer.Write(IndexLine.GetSizeInShortInts()); buffer.Primitives.Add(line.Indices); }
    }

    public class VertexFormat
    {
        public VertexFormat(VertexFormatBits bits) { Bits = bits; }
        public VertexFormatBits Bits { get; }
        public bool IsValid() => true;
    }

    public class EffectInstance
    {
        public EffectInstance(VertexFormatBits bits) { Bits = bits; }
        public VertexFormatBits Bits { get; }
        public bool IsValid() => true;
    }
}
