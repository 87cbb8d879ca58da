/*
 * Turns geometry into indexed line and triangle lists with one color, then packs those lists into
 * DirectContext3D vertex and index buffers for drawing. The ToLineData… methods produce
 * OverlayData from point-index meshes, curves or an element's solids. The ToMeshData… methods
 * produce MeshGeometry from the same kinds of sources. BuildLineDisplay and BuildMeshDisplay then
 * take those results and fill DrawBuffers for a display style. Every index these methods emit is
 * absolute: it is offset by the vertex count reached before each source, so many sources can share
 * one vertex list. CollectFilteredElements separately gathers elements through filters across
 * documents and groups them under a root node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.DirectContext3D;
using App.Geometry;
using Geometry;
using FilterModel;
using Rules;
using App.Graph;
using RevitExtensions;
using RevitHelpers;
using App.Collections;
using Rendering;
using ElementSelection;

namespace Geometry5;
public static class GeometryConverter
{
    /// <summary>
    /// Merges each mesh's edges with tolerance 1E-06 and gives each kept segment two new vertices
    /// of its own, so no vertex is shared. For example, two kept segments yield vertices 0 to 3 and
    /// indices [0,1] and [2,3].
    /// </summary>
    public static OverlayData ToLineDataFromLoops(List<PointIndexSet> meshes, ColorWithTransparency color)
    {
        var vertices = new List<XYZ>();
        var indices = new List<int[]>();
        foreach (var mesh in meshes)
        {
            foreach (var segment in GeometryExtensions3.MergeEdges(mesh, true, 1E-06))
            {
                // Segments no longer than this threshold are dropped and add no vertices.
                if (GeometryExtensions3.SegmentLength(segment) > 7.80368637062501E-04)
                {
                    // Captured before the two adds, so the pair points at the vertices just
                    // appended.
                    var start = vertices.Count;
                    vertices.Add(ElementConverters.ToXyz(segment.First));
                    vertices.Add(ElementConverters.ToXyz(segment.Second));
                    indices.Add(new[] { start, start + 1 });
                }
            }
        }

        return new OverlayData(vertices, indices, color);
    }

    /// <summary>
    /// Discretizes each curve and chains consecutive corners into segments that share vertices. For
    /// example, four corners appended at start 10 give [10,11], [11,12] and [12,13]. A null or
    /// empty polyline is skipped. A one-corner polyline adds a vertex but no segment.
    /// </summary>
    public static OverlayData ToLineDataFromLoops(List<Curve2> curves, ColorWithTransparency color)
    {
        var vertices = new List<XYZ>();
        var indices = new List<int[]>();
        foreach (var curve in curves)
        {
            var polyline = GeometryExtensions2.DiscretizeDynamic(curve, 1E-06, 30);
            if (polyline == null || polyline.Corners.Count == 0)
            {
                continue;
            }

            var start = vertices.Count;
            vertices.Add(ElementConverters.ToXyz(polyline.Corners[0]));
            for (int index = 1; index < polyline.Corners.Count; index++)
            {
                vertices.Add(ElementConverters.ToXyz(polyline.Corners[index]));
                indices.Add(new[] { start + index - 1, start + index });
            }
        }


        return new OverlayData(vertices, indices, color);
    }

    /// <summary>
    /// Uses only visible solids at medium detail, without references. Each edge is tessellated on
    /// its own, so a corner shared by adjacent edges is stored once per edge.
    /// </summary>
    public static OverlayData ToLineDataFromElement(Element element, ColorWithTransparency color)
    {
        var vertices = new List<XYZ>();
        var indices = new List<int[]>();
        var options = new Autodesk.Revit.DB.Options()
        {
            ComputeReferences = false,
            IncludeNonVisibleObjects = false,
            DetailLevel = ViewDetailLevel.Medium
        };
        var solids = ElementExtensions.GetSolids(element, options, null);
        foreach (var solid in solids)
        {
            foreach (Edge edge in solid.Edges)
            {
                var points = edge.Tessellate();
                var start = vertices.Count;
                vertices.AddRange(points);
                // n tessellated points give n-1 segments; a single point gives none.
                for (int index = 0; index < points.Count - 1; index++)
                {
                    indices.Add(new[] { start + index, start + index + 1 });
                }
            }
        }

        return new OverlayData(vertices, indices, color);
    }

    /// <summary>
    /// Long edges are split first, so the output can hold more vertices than the source mesh. Each
    /// Range is one triangle whose three local vertex indices are SourceIndex, TargetIndex and
    /// SourceOffset. Vertex normals sum the normals of every triangle touching the vertex and are
    /// then normalized.
    /// </summary>
    public static MeshGeometry ToMeshDataFromMeshes(List<PointIndexSet> meshes, ColorWithTransparency color)
    {
        var positions = new List<XYZ>();
        var normals = new List<XYZ>();
        var faces = new List<int[]>();
        foreach (var source in meshes)
        {
            var mesh = GeometryExtensions2.SplitLongEdges(source);
            var start = positions.Count;
            positions.AddRange(mesh.Positions.Select(point => ElementConverters.ToXyz(point)));
            // Indexed by range position below, so this must return one normal per Range, in the
            // same order.
            var faceNormals = GeometryExtensions3.ComputeNormals(mesh);
            // Uses local indices, not offset by start; offsetting happens only on face entries.
            var vertexNormals = Enumerable.Repeat(new Vector3(), mesh.Positions.Count).ToList();
            for (int index = 0; index < mesh.Ranges.Count; index++)
            {
                var range = mesh.Ranges[index];
                faces.Add(new[] { start + range.SourceIndex, start + range.TargetIndex, start + range.SourceOffset });
                vertexNormals[range.SourceIndex] += faceNormals[index];
                vertexNormals[range.TargetIndex] += faceNormals[index];
                vertexNormals[range.SourceOffset] += faceNormals[index];
            }

            normals.AddRange(vertexNormals.Select(normal => ElementConverters.ToXyz(GeometryExtensions2.Normalize(normal))));
        }

        return new MeshGeometry(positions, faces, normals, color);
    }

    public static MeshGeometry ToMeshDataFromElement(Element element, ColorWithTransparency color)
    {
        var positions = new List<XYZ>();
        var normals = new List<XYZ>();
        var faces = new List<int[]>();
        var options = new Autodesk.Revit.DB.Options()
        {
            ComputeReferences = false,
            IncludeNonVisibleObjects = false,
            DetailLevel = ViewDetailLevel.Medium
        };
        var solids = ElementExtensions.GetSolids(element, options, null);
        foreach (var solid in solids)
        {
            foreach (Face face in solid.Faces)
            {
                // Faces with area at or below 1E-06 add no vertices or triangles.
                if (face.Area <= 1E-06)
                {
                    continue;
                }

                Mesh mesh = face.Triangulate();
                var planarFace = face as PlanarFace;
                bool isPlanar = planarFace != null;
                XYZ normal = null;
                // A planar face shares one normal across all of its vertices. Curved faces instead
                // project each vertex to UV and evaluate the normal there.
                if (isPlanar)
                    normal = planarFace.FaceNormal;
                var start = positions.Count;
                {
                    foreach (XYZ vertex in mesh.Vertices)
                    {
                        positions.Add(vertex);
                        if (isPlanar)
                            normals.Add(normal);
                        else
                            normals.Add(face.ComputeNormal(face.Project(vertex).UVPoint));
                    }
                }
                for (int index = 0; index < mesh.NumTriangles; index++)
                {
                    var triangle = mesh.get_Triangle(index);
                    // Triangle indices are local to this face's mesh, so start moves them into the
                    // shared position list.
                    faces.Add(new[]
                        { start + (int) triangle.get_Index(0), start + (int) triangle.get_Index(1), start + (int) triangle.get_Index(2) });
                }
            }
        }

        return new MeshGeometry(positions, faces, normals, color);
    }

    /// <summary>
    /// A null options value falls back to EmptyRecord. FilterRule2 instances go through as the
    /// specific list. Any other filters are passed directly if there is one, or wrapped in a
    /// ContainerNode if there are several. A null filters sequence leaves both lists null.
    /// </summary>
    public static FilterGroup CollectFilteredElements(Document document, DisplayOptions options, IEnumerable<FilterItem> filters, FilterItem root, bool flag)
    {
        options = options ?? new EmptyRecord();
        var specificFilters = filters != null ? filters.OfType<FilterRule2>().ToList() : null;
        // Except has set semantics, so duplicate non-FilterRule2 filters collapse to one.
        var otherFilters = filters != null ? filters.Except(specificFilters).ToList() : null;
        FilterItem otherFilter = null;
        if (otherFilters?.Count == 1)
            otherFilter = otherFilters[0];
        else if (otherFilters?.Count > 1)
            otherFilter = new ContainerNode() { Children2 = otherFilters };
        var elements = new RangeObservableCollection<Element>();
        elements.AddRange(RevitExtensions2.FilterDocuments(document, options).SelectMany(doc => RevitDocumentExtensions.CollectFilteredElements(doc, specificFilters, otherFilter, true, true, false)));
        // A root that is not already an IParentNode is wrapped in a new container, which stays
        // empty when root is null.
        IParentNode parent = root as IParentNode;
        if (parent == null)
        {
            parent = new ContainerNode();
            if (root != null)
                parent.Children.Add(root);
        }

        var group = ParameterChoices.ConvertDataGroupWith(parent, document, elements, flag);
        // Ensures the returned group never lacks both groups and rules by adding a default
        // unit-parameter rule.
        if (group.Groups.Count == 0 && group.Rules.Count == 0)
            group.Rules.Add(new UnitParameterViewModel(document, group.Elements, group.SelectedElements, group.Entries, group.ShowLinks));
        return group;
    }

    /// <summary>
    /// A null mesh returns buffers carrying only the style. The counts are set before the empty
    /// check, so a mesh with no positions still reports its face count. Shaded styles use a
    /// position-normal-color layout; all other styles use position-color.
    /// </summary>
    public static DrawBuffers BuildMeshDisplay(MeshGeometry mesh, DisplayStyle style)
    {
        var buffers = new DrawBuffers(style);

        if (mesh == null) return buffers;

        buffers.VertexBufferSize = mesh.Positions.Count;
        buffers.PrimitiveCount = mesh.Faces.Count;

        if (mesh.Positions.Count == 0)
            return buffers;

        var shaded = buffers.DisplayStyle == DisplayStyle.Shading ||
                buffers.DisplayStyle == DisplayStyle.ShadingWithEdges;

        buffers.VertexFormatBits = shaded
            ? VertexFormatBits.PositionNormalColored
            : VertexFormatBits.PositionColored;

        // The buffer is sized in floats: floats per vertex times vertex count.
        var vertexSize = (shaded
                ? VertexPositionNormalColored.GetSizeInFloats()
                : VertexPositionColored.GetSizeInFloats()) *
            buffers.VertexBufferSize;

        // Streams can be written only between Map and Unmap, so each buffer is mapped right after
        // it is created.
        buffers.VertexBuffer = new VertexBuffer(vertexSize);
        buffers.VertexBuffer.Map(vertexSize);

        if (shaded)
        {
            // Reads Normals by position index, so the shaded path needs at least one normal per
            // position.
            var normalStream = buffers.VertexBuffer.GetVertexStreamPositionNormalColored();
            for (int index = 0; index < mesh.Positions.Count; index++)
            {
                normalStream.AddVertex(
                    new VertexPositionNormalColored(mesh.Positions[index], mesh.Normals[index], mesh.Color));
            }
        }
        else
        {
            var colorStream = buffers.VertexBuffer.GetVertexStreamPositionColored();
            for (int index = 0; index < mesh.Positions.Count; index++)
            {
                colorStream.AddVertex(new VertexPositionColored(mesh.Positions[index], mesh.Color));
            }
        }

        buffers.VertexBuffer.Unmap();

        // Sized as faces times the short ints each triangle takes.
        buffers.IndexBufferSize =
            buffers.PrimitiveCount *
            IndexTriangle.GetSizeInShortInts();

        var indexSize = buffers.IndexBufferSize;

        buffers.IndexBuffer = new IndexBuffer(indexSize);
        buffers.IndexBuffer.Map(indexSize);

        var indexStream = buffers.IndexBuffer.GetIndexStreamTriangle();

        for (int index = 0; index < mesh.Faces.Count; index++)
        {
            var face = mesh.Faces[index];
            indexStream.AddTriangle(
                new IndexTriangle(face[0], face[1], face[2]));
        }

        buffers.IndexBuffer.Unmap();

        // The format and effect are built from the same bits as the vertices, so they match the
        // vertex layout written above.
        buffers.VertexFormat = new VertexFormat(buffers.VertexFormatBits);
        buffers.Effect = new EffectInstance(buffers.VertexFormatBits);

        return buffers;
    }

    /// <summary>
    /// Works like BuildMeshDisplay but always uses the position-color layout without normals, and
    /// writes each index pair as an IndexLine.
    /// </summary>
    public static DrawBuffers BuildLineDisplay(OverlayData lines, DisplayStyle style)
    {
        var buffers = new DrawBuffers(style);

        if (lines == null) return buffers;

        buffers.VertexBufferSize = lines.Vertices.Count;
        buffers.PrimitiveCount = lines.Indices.Count;

        // An empty vertex list returns the sizes with no buffers allocated.
        if (buffers.VertexBufferSize == 0)
            return buffers;

        buffers.VertexFormatBits = VertexFormatBits.PositionColored;

        var vertexSize = VertexPositionColored.GetSizeInFloats() * buffers.VertexBufferSize;

        buffers.VertexBuffer = new VertexBuffer(vertexSize);
        buffers.VertexBuffer.Map(vertexSize);

        var vertexStream = buffers.VertexBuffer.GetVertexStreamPositionColored();
        foreach (var vertex in lines.Vertices)
        {
            vertexStream.AddVertex(new VertexPositionColored(vertex, lines.Color));
        }

        buffers.VertexBuffer.Unmap();
        // Sized as line count times the short ints each IndexLine takes.
        buffers.IndexBufferSize = buffers.PrimitiveCount *
                IndexLine.GetSizeInShortInts();

        var indexSize = buffers.IndexBufferSize;
        buffers.IndexBuffer = new IndexBuffer(indexSize);
        buffers.IndexBuffer.Map(indexSize);

        var indexStream = buffers.IndexBuffer.GetIndexStreamLine();
        foreach (var line in lines.Indices)
        {
            indexStream.AddLine(new IndexLine(line[0], line[1]));
        }

        buffers.IndexBuffer.Unmap();

        buffers.VertexFormat = new VertexFormat(buffers.VertexFormatBits);
        buffers.Effect = new EffectInstance(buffers.VertexFormatBits);

        return buffers;
    }

}
