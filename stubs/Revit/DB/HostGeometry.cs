// Stand-in for the host's solid and mesh geometry (Autodesk.Revit.DB): solids bounded by planar
// polygon faces, their edges, meshes, geometry elements and instances, geometry options, and the
// solid creation utilities the parts call. Plain polyhedral arithmetic, no curved-surface kernel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ViewDetailLevel { Undefined = 0, Coarse = 1, Medium = 2, Fine = 3 }

    /// <summary>What the host returns from an element's geometry query.</summary>
    public class Options
    {
        public bool ComputeReferences { get; set; }
        public bool IncludeNonVisibleObjects { get; set; }
        public ViewDetailLevel DetailLevel { get; set; } = ViewDetailLevel.Medium;
        public View View { get; set; }
    }

    /// <summary>An edge of a solid: a straight curve between two face corners.</summary>
    public partial class Edge : GeometryObject
    {
        private readonly Curve curve;
        internal Edge(Curve curve) { this.curve = curve; }
        public Curve AsCurve() => curve;
        public Curve AsCurveFollowingFace(Face face) => curve;
        public double ApproximateLength => curve.Length;
        public IList<XYZ> Tessellate() => curve.Tessellate();
        public XYZ Evaluate(double parameter) => curve.Evaluate(parameter, true);
        public Reference Reference { get; set; }
    }

    public class EdgeArray : IEnumerable
    {
        private readonly List<Edge> items = new List<Edge>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public Edge get_Item(int index) => items[index];
        public void Append(Edge edge) => items.Add(edge);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class EdgeArrayArray : IEnumerable
    {
        private readonly List<EdgeArray> items = new List<EdgeArray>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public EdgeArray get_Item(int index) => items[index];
        public void Append(EdgeArray array) => items.Add(array);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>A face of a solid.</summary>
    public abstract class Face : GeometryObject
    {
        public abstract double Area { get; }
        public abstract EdgeArrayArray EdgeLoops { get; }
        public abstract Mesh Triangulate();
        public Mesh Triangulate(double levelOfDetail) => Triangulate();
        public abstract XYZ Evaluate(UV point);
        public abstract XYZ ComputeNormal(UV point);
        public abstract IntersectionResult Project(XYZ point);
        public abstract BoundingBoxUV GetBoundingBox();
        public IList<CurveLoop> GetEdgesAsCurveLoops() => EdgeLoops.Cast<EdgeArray>().Select(loop => CurveLoop.Create(loop.Cast<Edge>().Select(e => e.AsCurve()).ToList())).ToList();
        public Reference Reference { get; set; }
        public ElementId MaterialElementId { get; set; } = ElementId.InvalidElementId;
        public ElementId GraphicsStyleId { get; set; } = ElementId.InvalidElementId;
        public bool IsTwoSided { get; set; }
        /// <summary>The face's id within its solid; -1 for a face made on its own.</summary>
        public int Id { get; set; } = -1;
    }

    /// <summary>A planar polygon face: one outer loop of corners, in the order that makes FaceNormal point out.</summary>
    public class PlanarFace : Face
    {
        private readonly List<XYZ> corners;

        public PlanarFace(IList<XYZ> corners)
        {
            this.corners = corners.ToList();
            XYZ sum = XYZ.Zero;
            for (int i = 0; i < this.corners.Count; i++) sum = sum.Add(this.corners[i].CrossProduct(this.corners[(i + 1) % this.corners.Count]));
            FaceNormal = sum.Normalize();
            Origin = this.corners[0];
            XVector = this.corners[1].Subtract(this.corners[0]).Normalize();
            YVector = FaceNormal.CrossProduct(XVector);
        }

        public XYZ FaceNormal { get; }
        public XYZ Origin { get; }
        public XYZ XVector { get; }
        public XYZ YVector { get; }
        public IList<XYZ> Corners => corners;

        /// <summary>Half the length of the summed cross products of the corners.</summary>
        public override double Area
        {
            get
            {
                XYZ sum = XYZ.Zero;
                for (int i = 0; i < corners.Count; i++) sum = sum.Add(corners[i].CrossProduct(corners[(i + 1) % corners.Count]));
                return sum.GetLength() / 2;
            }
        }

        public override EdgeArrayArray EdgeLoops
        {
            get
            {
                var loop = new EdgeArray();
                for (int i = 0; i < corners.Count; i++) loop.Append(new Edge(Line.CreateBound(corners[i], corners[(i + 1) % corners.Count])));
                var loops = new EdgeArrayArray();
                loops.Append(loop);
                return loops;
            }
        }

        /// <summary>A fan of triangles from the first corner (the loop is taken as convex or star-shaped about it).</summary>
        public override Mesh Triangulate()
        {
            var triangles = new List<int[]>();
            for (int i = 1; i + 1 < corners.Count; i++) triangles.Add(new[] { 0, i, i + 1 });
            return new Mesh(corners, triangles);
        }

        public override XYZ Evaluate(UV point) => Origin.Add(XVector.Multiply(point.U)).Add(YVector.Multiply(point.V));
        public override XYZ ComputeNormal(UV point) => FaceNormal;

        public override IntersectionResult Project(XYZ point)
        {
            XYZ d = point.Subtract(Origin);
            var uv = new UV(d.DotProduct(XVector), d.DotProduct(YVector));
            XYZ on = Evaluate(uv);
            return new IntersectionResult { XYZPoint = on, UVPoint = uv, Distance = on.DistanceTo(point) };
        }

        public override BoundingBoxUV GetBoundingBox()
        {
            var uvs = corners.Select(c => { XYZ d = c.Subtract(Origin); return new UV(d.DotProduct(XVector), d.DotProduct(YVector)); }).ToList();
            return new BoundingBoxUV(uvs.Min(p => p.U), uvs.Min(p => p.V), uvs.Max(p => p.U), uvs.Max(p => p.V));
        }
    }

    public class FaceArray : IEnumerable
    {
        private readonly List<Face> items = new List<Face>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public Face get_Item(int index) => items[index];
        public void Append(Face face) => items.Add(face);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>A closed solid bounded by planar faces whose normals point out.</summary>
    public partial class Solid : GeometryObject
    {
        private readonly List<PlanarFace> faces;

        public Solid(IEnumerable<PlanarFace> faces) { this.faces = faces.ToList(); }

        /// <summary>The element whose geometry was read with references: its edges refer to it.</summary>
        internal Element Owner { get; set; }

        public FaceArray Faces { get { var a = new FaceArray(); foreach (var f in faces) a.Append(f); return a; } }

        /// <summary>Every face edge once (an edge shared by two faces is listed once).</summary>
        public EdgeArray Edges
        {
            get
            {
                var result = new EdgeArray();
                var seen = new List<(XYZ, XYZ)>();
                foreach (var face in faces)
                    for (int i = 0; i < face.Corners.Count; i++)
                    {
                        XYZ a = face.Corners[i], b = face.Corners[(i + 1) % face.Corners.Count];
                        if (seen.Any(s => (s.Item1.IsAlmostEqualTo(a) && s.Item2.IsAlmostEqualTo(b)) || (s.Item1.IsAlmostEqualTo(b) && s.Item2.IsAlmostEqualTo(a)))) continue;
                        seen.Add((a, b));
                        result.Append(new Edge(Line.CreateBound(a, b)) { Reference = Owner == null ? null : new Reference(Owner) });
                    }
                return result;
            }
        }

        /// <summary>By the divergence theorem over the fan triangles of the faces.</summary>
        public double Volume => faces.Sum(f => { var m = f.Triangulate(); return Enumerable.Range(0, m.NumTriangles).Sum(i => { var t = m.get_Triangle(i); return t.get_Vertex(0).DotProduct(t.get_Vertex(1).CrossProduct(t.get_Vertex(2))); }); }) / 6;

        public double SurfaceArea => faces.Sum(f => f.Area);

        public XYZ ComputeCentroid()
        {
            XYZ sum = XYZ.Zero; double volume = 0;
            foreach (var f in faces)
            {
                var m = f.Triangulate();
                for (int i = 0; i < m.NumTriangles; i++)
                {
                    var t = m.get_Triangle(i);
                    double v = t.get_Vertex(0).DotProduct(t.get_Vertex(1).CrossProduct(t.get_Vertex(2))) / 6;
                    sum = sum.Add(t.get_Vertex(0).Add(t.get_Vertex(1)).Add(t.get_Vertex(2)).Multiply(v / 4));
                    volume += v;
                }
            }
            return volume == 0 ? XYZ.Zero : sum.Divide(volume);
        }

        public BoundingBoxXYZ GetBoundingBox()
        {
            var points = faces.SelectMany(f => f.Corners).ToList();
            if (points.Count == 0) return new BoundingBoxXYZ();
            return new BoundingBoxXYZ { Min = new XYZ(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z)), Max = new XYZ(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z)) };
        }

        internal Solid Transformed(Transform transform) => new Solid(faces.Select(f => new PlanarFace(f.Corners.Select(transform.OfPoint).ToList())));
    }

    /// <summary>A triangle mesh.</summary>
    public class Mesh : GeometryObject
    {
        private readonly List<XYZ> vertices;
        private readonly List<int[]> triangles;

        public Mesh(IList<XYZ> vertices, IList<int[]> triangles) { this.vertices = vertices.ToList(); this.triangles = triangles.ToList(); }

        public IList<XYZ> Vertices => vertices;
        public int NumTriangles => triangles.Count;
        public MeshTriangle get_Triangle(int index) => new MeshTriangle(vertices, triangles[index]);
        public Mesh get_Transformed(Transform transform) => new Mesh(vertices.Select(transform.OfPoint).ToList(), triangles);
    }

    public class MeshTriangle
    {
        private readonly IList<XYZ> vertices;
        private readonly int[] indices;
        internal MeshTriangle(IList<XYZ> vertices, int[] indices) { this.vertices = vertices; this.indices = indices; }
        public XYZ get_Vertex(int index) => vertices[indices[index]];
        public long get_Index(int index) => indices[index];
    }

    /// <summary>The geometry of an element: solids, curves, meshes and instances.</summary>
    public partial class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        private readonly List<GeometryObject> items;
        public GeometryElement(IEnumerable<GeometryObject> items) { this.items = items.ToList(); }
        public GeometryElement GetTransformed(Transform transform) => new GeometryElement(items.Select(item => Transformed(item, transform)));
        internal static GeometryObject Transformed(GeometryObject item, Transform transform)
        {
            switch (item)
            {
                case Solid solid: return solid.Transformed(transform);
                case Curve curve: return curve.CreateTransformed(transform);
                case Mesh mesh: return mesh.get_Transformed(transform);
                case GeometryElement element: return element.GetTransformed(transform);
                case GeometryInstance instance: return new GeometryInstance(instance.GetSymbolGeometry(), transform.Multiply(instance.Transform));
                default: return item;
            }
        }
        public IEnumerator<GeometryObject> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>A family's geometry placed by a transform.</summary>
    public partial class GeometryInstance : GeometryObject
    {
        private readonly GeometryElement symbolGeometry;
        public GeometryInstance(GeometryElement symbolGeometry, Transform transform) { this.symbolGeometry = symbolGeometry; Transform = transform; }
        public Transform Transform { get; }
        public GeometryElement GetSymbolGeometry() => symbolGeometry;
        public GeometryElement SymbolGeometry => symbolGeometry;
        public GeometryElement GetSymbolGeometry(Transform transform) => symbolGeometry.GetTransformed(transform);
        public GeometryElement GetInstanceGeometry() => symbolGeometry.GetTransformed(Transform);
        public GeometryElement GetInstanceGeometry(Transform transform) => symbolGeometry.GetTransformed(transform.Multiply(Transform));
    }

    public static class SolidUtils
    {
        public static Solid CreateTransformed(Solid solid, Transform transform) => solid.Transformed(transform);
        public static Solid Clone(Solid solid) => solid.Transformed(Transform.Identity);
        public static IList<Solid> SplitVolumes(Solid solid) => HostOpenings.SplitVolumes(solid);
    }

    public static class GeometryCreationUtilities
    {
        /// <summary>
        /// A prism: the first (planar, straight-edged) profile loop swept along the direction by the
        /// distance. Curved profile edges are replaced by their chords.
        /// </summary>
        public static Solid CreateExtrusionGeometry(IList<CurveLoop> profileLoops, XYZ extrusionDirection, double extrusionDistance)
        {
            var bottom = profileLoops[0].Select(c => c.GetEndPoint(0)).ToList();
            XYZ offset = extrusionDirection.Normalize().Multiply(extrusionDistance);
            var faceBottom = new PlanarFace(bottom);
            // The bottom face must point against the extrusion.
            if (faceBottom.FaceNormal.DotProduct(offset) > 0) { bottom.Reverse(); faceBottom = new PlanarFace(bottom); }
            var top = bottom.Select(p => p.Add(offset)).Reverse().ToList();
            var faces = new List<PlanarFace> { faceBottom, new PlanarFace(top) };
            for (int i = 0; i < bottom.Count; i++)
            {
                XYZ a = bottom[i], b = bottom[(i + 1) % bottom.Count];
                faces.Add(new PlanarFace(new[] { b, a, a.Add(offset), b.Add(offset) }));
            }
            return new Solid(faces);
        }
    }
}
