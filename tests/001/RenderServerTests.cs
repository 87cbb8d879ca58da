using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.DirectContext3D;
using Autodesk.Revit.UI;
using Geometry;
using Rendering;
using Xunit;

namespace Tests.Part001
{
    /// <summary>The DirectContext3D overlay server (Rendering.DirectContextServer through Geometry5.GeometryConverter).</summary>
    public class Part001RenderServerTests
    {
        private static Vector3D Point(double x, double y) => new Vector3D { X = x, Y = y, Z = 0 };

        [Fact]
        public void A_mesh_is_drawn_as_its_triangles_and_its_outline_without_the_shared_edge()
        {
            // A square of two triangles that share the diagonal 0-2.
            var square = new PointIndexSet
            {
                Positions = new List<Vector3D> { Point(0, 0), Point(1, 0), Point(1, 1), Point(0, 1) },
                Ranges = new List<IndexRange>
                {
                    new IndexRange { SourceIndex = 0, TargetIndex = 1, SourceOffset = 2 },
                    new IndexRange { SourceIndex = 0, TargetIndex = 2, SourceOffset = 3 },
                },
            };
            var document = new Document();
            var server = new DirectContextServer(new UIDocument(document), new List<PointIndexSet> { square }, new Color(255, 0, 0));

            DrawContext.Flushed.Clear();
            DrawContext.TransparentPass = false;
            server.RenderScene(new View3D(document), DisplayStyle.ShadingWithEdges);

            Assert.Equal(2, DrawContext.Flushed[PrimitiveType.TriangleList]);
            // The four sides of the square; the diagonal borders two faces and is merged away.
            Assert.Equal(4, DrawContext.Flushed[PrimitiveType.LineList]);
            Outline box = server.GetBoundingBox(null);
            Assert.Equal(0, box.MinimumPoint.Z, 9);
            Assert.True(box.MaximumPoint.X > 0 && box.MaximumPoint.X == box.MaximumPoint.Y);
        }

        [Fact]
        public void An_outline_only_server_is_bounded_by_its_outline()
        {
            var line = new Geometry.LineSegment { First = Point(10, 20), Second = Point(12, 25) };
            var server = new DirectContextServer(new UIDocument(new Document()), new List<Curve2> { line }, new ColorWithTransparency(255, 0, 0, 0));

            Outline box = server.GetBoundingBox(null);
            Assert.True(box.MinimumPoint.X > 0 && box.MaximumPoint.X > box.MinimumPoint.X);
            Assert.True(box.MaximumPoint.Y > box.MinimumPoint.Y);
        }
    }
}
