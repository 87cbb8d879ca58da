using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Geometry;
using Mechanics;
using RevitExtensions;
using Xunit;
using CircularArc = Geometry.CircularArc;
using LineSegment = Geometry.LineSegment;
using Polyline = Geometry.Polyline;

namespace Tests.Part001
{
    /// <summary>Host geometry into the own model and back (RevitExtensions.ElementConverters, DocumentExportContext).</summary>
    public class Part001HostConversionTests
    {
        // Model lengths are in the display unit of lengths (metres); the host's are internal feet.
        private const double Metre = 1 / 0.3048;

        private static Vector3D Point(double x, double y, double z) => new Vector3D { X = x, Y = y, Z = z };
        private static Vector3 Direction(double x, double y, double z) => new Vector3 { X = x, Y = y, Z = z };

        [Fact]
        public void A_host_mesh_and_transform_become_model_points_triangles_and_a_matrix()
        {
            var mesh = new Mesh(new[] { new XYZ(0, 0, 0), new XYZ(Metre, 0, 0), new XYZ(Metre, 2 * Metre, 0), new XYZ(0, 2 * Metre, 3 * Metre) },
                new List<int[]> { new[] { 0, 1, 2 }, new[] { 0, 2, 3 } });

            PointIndexSet data = mesh.ToMeshData();

            Assert.Equal(new[] { (0.0, 0.0, 0.0), (1.0, 0.0, 0.0), (1.0, 2.0, 0.0), (0.0, 2.0, 3.0) },
                data.Positions.Select(p => (Math.Round(p.X, 9), Math.Round(p.Y, 9), Math.Round(p.Z, 9))));
            Assert.Equal(new[] { (0, 1, 2), (0, 2, 3) }, data.Ranges.Select(r => (r.SourceIndex, r.TargetIndex, r.SourceOffset)));

            // A quarter turn about Z placed 10 m along X: the basis is copied as it is, only the origin is a length.
            var transform = Transform.CreateRotation(XYZ.BasisZ, Math.PI / 2);
            transform.Origin = new XYZ(10 * Metre, 0, 0);
            Matrix4x4 matrix = transform.ToMatrixData();

            Assert.Equal(0, matrix.Elements[0, 0], 9);
            Assert.Equal(1, matrix.Elements[1, 0], 9);
            Assert.Equal(-1, matrix.Elements[0, 1], 9);
            Assert.Equal(1, matrix.Elements[2, 2], 9);
            Assert.Equal(10, matrix.Elements[0, 3], 9);
            Assert.Equal(1, matrix.Elements[3, 3]);
        }

        [Fact]
        public void The_export_context_records_what_the_active_view_shows_per_document_and_enters_loaded_links()
        {
            var link = new Document("Link", "link.rvt");
            var linkedWall = link.AddElement(new Wall(link));
            var host = new Document("Host", "host.rvt");
            var view = host.AddElement(new ViewPlan(host));
            host.ActiveView = view;
            var wall = host.AddElement(new Wall(host));
            var loaded = host.AddElement(new RevitLinkInstance(host, link, Transform.Identity));
            var unloaded = host.AddElement(new RevitLinkInstance(host, null, Transform.Identity));

            var context = new DocumentExportContext2D(host, null);
            new CustomExporter(host, context).Export(new List<ElementId> { view.Id });

            var map = context.GetDocumentElementMap();
            Assert.Equal(new[] { wall.Id, loaded.Id, unloaded.Id }.OrderBy(id => id.IntegerValue), map[host].OrderBy(id => id.IntegerValue));
            Assert.Equal(new[] { linkedWall.Id }, map[link]);

            // Limited to another model, the link is not entered (its document has no ids) and no whole-walk map is given.
            var limited = new DocumentExportContext2D(host, new Document("Other", "other.rvt"));
            new CustomExporter(host, limited).Export(new List<ElementId> { view.Id });
            Assert.Null(limited.GetDocumentElementMap());
            Assert.Null(limited.GetElementIds(link));
        }

        [Fact]
        public void A_model_outline_becomes_a_closed_host_curve_loop()
        {
            // A half disc of radius 1 m: the arc from -Y round +X to +Y, closed by the segment back down.
            var arc = new CircularArc { Frame = new Frame2(Point(0, 0, 0), Direction(1, 0, 0), Direction(0, 1, 0), Direction(0, 0, 1)), Radius = 1, StartAngle = -Math.PI / 2, EndAngle = Math.PI / 2 };
            var outline = new CompositeCurve { Curves = new List<Curve2> { arc, new LineSegment(Point(0, 1, 0), Point(0, -1, 0)) } };

            CurveLoop loop = outline.ToCurveLoop();

            Assert.False(loop.IsOpen());
            var curves = loop.ToList();
            var hostArc = Assert.IsType<Arc>(curves[0]);
            Assert.Equal(Metre, hostArc.Radius, 9);
            Assert.True(hostArc.GetEndPoint(0).IsAlmostEqualTo(new XYZ(0, -Metre, 0)));
            Assert.True(hostArc.Evaluate(0.5, true).IsAlmostEqualTo(new XYZ(Metre, 0, 0)));
            Assert.IsType<Line>(curves[1]);
        }

        [Fact]
        public void A_full_turn_arc_splits_in_two_halves_and_only_single_pieces_convert_to_one_curve()
        {
            var frame = new Frame2(Point(2, 0, 0), Direction(1, 0, 0), Direction(0, 1, 0), Direction(0, 0, 1));
            var full = new CircularArc { Frame = frame, Radius = 1, StartAngle = 0, EndAngle = 2 * Math.PI };

            var halves = full.ToCurves();
            Assert.Equal(2, halves.Count);
            Assert.True(halves[0].GetEndPoint(1).IsAlmostEqualTo(halves[1].GetEndPoint(0)));
            Assert.True(halves[1].GetEndPoint(1).IsAlmostEqualTo(halves[0].GetEndPoint(0)));
            Assert.Single(new CircularArc { Frame = frame, Radius = 1, StartAngle = 0, EndAngle = Math.PI }.ToCurves());

            var polyline = new Polyline();
            polyline.Corners.AddRange(new[] { Point(0, 0, 0), Point(1, 0, 0) });
            Assert.IsType<Line>(polyline.ToCurve());
            polyline.Corners.Add(Point(1, 1, 0));
            Assert.Null(polyline.ToCurve());
            Assert.Null(new CompositeCurve { Curves = new List<Curve2> { new LineSegment(Point(0, 0, 0), Point(1, 0, 0)), new LineSegment(Point(1, 0, 0), Point(1, 1, 0)) } }.ToCurve());
        }

        [Fact]
        public void A_planar_host_face_becomes_its_outline_in_model_units_without_holes()
        {
            var face = new PlanarFace(new[] { new XYZ(0, 0, 0), new XYZ(2 * Metre, 0, 0), new XYZ(2 * Metre, Metre, 0), new XYZ(0, Metre, 0) });

            var surface = Assert.IsType<ConstraintGroup>(face.ToSurfaceData());

            var outline = Assert.IsType<CompositeCurve>(surface.Parent);
            Assert.Equal(4, outline.Curves.Count);
            var corners = outline.Curves.Cast<LineSegment>().Select(s => (Math.Round(s.First.X, 9), Math.Round(s.First.Y, 9))).OrderBy(c => c).ToList();
            Assert.Equal(new[] { (0.0, 0.0), (0.0, 1.0), (2.0, 0.0), (2.0, 1.0) }, corners);
            // The outer loop is not repeated among the holes.
            Assert.Empty(surface.Children);
        }

        [Fact]
        public void Model_curves_in_one_plane_share_a_sketch_plane_and_a_curve_elsewhere_gets_its_own()
        {
            var document = new Document();
            Arc Circle(double x, double z) => Arc.Create(new XYZ(x, 0, z), 1, 0, Math.PI, XYZ.BasisX, XYZ.BasisY);

            ModelCurve first, second, raised;
            using (var transaction = new Transaction(document, "curves"))
            {
                transaction.Start();
                first = RevitHelpers2.CreateModelCurve(document, Circle(0, 0));
                second = RevitHelpers2.CreateModelCurve(document, Circle(5, 0));
                raised = RevitHelpers2.CreateModelCurve(document, Circle(0, 3));
                transaction.Commit();
            }

            Assert.Same(first.SketchPlane, second.SketchPlane);
            Assert.NotSame(first.SketchPlane, raised.SketchPlane);
            Assert.Equal(2, document.Elements.OfType<SketchPlane>().Count());
        }

        [Fact]
        public void A_floor_plan_is_made_with_the_floor_plan_view_family_type()
        {
            var document = new Document();
            var level = document.AddElement(new Level(document) { Elevation = 0 });
            var ceiling = document.AddElement(new ViewFamilyType(document) { ViewFamily = ViewFamily.CeilingPlan });
            var floor = document.AddElement(new ViewFamilyType(document) { ViewFamily = ViewFamily.FloorPlan });

            View plan = RevitHelpers2.CreateFloorPlan(document, level, "Ground");

            Assert.Equal(floor.Id, plan.GetTypeId());
        }

        [Fact]
        public void A_family_type_is_placed_by_its_placement_kind_on_the_level_at_or_below_the_point()
        {
            var document = new Document();
            document.AddElement(new Level(document) { Elevation = 0 });
            var upper = document.AddElement(new Level(document) { Elevation = 10 });
            var family = document.AddElement(new Family(document) { FamilyPlacementType = FamilyPlacementType.OneLevelBased });
            var symbol = document.AddElement(new FamilySymbol(document) { Family = family });

            // Facing along Y: the instance is turned a quarter about its vertical.
            var facing = Transform.Identity;
            facing.BasisX = XYZ.BasisY;
            facing.BasisY = -XYZ.BasisX;
            var transaction = new Transaction(document, "place");
            transaction.Start();
            FamilyInstance instance = RevitHelpers2.PlaceFamilyInstance(document, symbol, new XYZ(5, 2, 12), facing);

            Assert.True(symbol.IsActive);
            Assert.Equal(upper.Id, instance.LevelId);
            Assert.True(((LocationPoint)instance.Location).Point.IsAlmostEqualTo(new XYZ(5, 2, 12)));
            Assert.True(instance.HandOrientation.IsAlmostEqualTo(XYZ.BasisY));

            // A view-based type is not placed from a model point.
            family.FamilyPlacementType = FamilyPlacementType.ViewBased;
            Assert.Null(RevitHelpers2.PlaceFamilyInstance(document, symbol, new XYZ(0, 0, 0)));
            transaction.Commit();
        }
    }
}
