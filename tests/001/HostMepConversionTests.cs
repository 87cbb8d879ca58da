using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;
using Geometry;
using RevitExtensions;
using Xunit;

namespace Tests.Part001
{
    /// <summary>Records into MEP host elements through ElementConverters.ToElementOrReport (.Resolve, Autodesk.Revit.DB.MEP.cs), and room boundary loops back.</summary>
    public class Part001HostMepConversionTests
    {
        private const double Metre = 1 / 0.3048;

        private static Vector3D P(double x, double y, double z) => new Vector3D { X = x, Y = y, Z = z };

        [Fact]
        public void A_simple_pipe_record_becomes_a_cable_tray_of_its_section_type_on_the_level_below_and_is_reused()
        {
            var document = new Document();
            var ground = document.AddElement(new Level(document) { Elevation = 0 });
            document.AddElement(new Level(document) { Elevation = 3 * Metre });
            var trayType = document.AddElement(new CableTrayType(document) { Name = "Ladder 300", Category = new Category(BuiltInCategory.OST_CableTray, "Cable trays") });
            var pipe = new Core.Models.SimplePipe { StartNode = P(0, 0, 2.5), EndNode = P(4, 0, 2.5), Elevation = 2.5, Section = new Geometry.Spline.CurveSample(null, null, 0.3, 0.1) { Name = "Ladder 300" } };
            var cache = new Dictionary<System.Guid, List<long>>();

            Element tray, again;
            using (var transaction = new Transaction(document, "tray"))
            {
                transaction.Start();
                tray = pipe.ToElementOrReport(document, null, cache);
                again = pipe.ToElementOrReport(document, null, cache);
                transaction.Commit();
            }

            var created = Assert.IsType<CableTray>(tray);
            Assert.Equal(trayType.Id, created.GetTypeId());
            Assert.Equal(ground.Id, created.LevelId);
            Assert.True(((Line)((LocationCurve)created.Location).Curve).GetEndPoint(1).IsAlmostEqualTo(new XYZ(4 * Metre, 0, 2.5 * Metre)));
            Assert.Same(tray, again);

            // A section whose type the document lacks gives no tray; a record without an element mapping gives none either.
            var unknown = new Core.Models.SimplePipe { StartNode = P(0, 0, 2.5), EndNode = P(4, 0, 2.5), Section = new Geometry.Spline.CurveSample(null, new Geometry.Spline.ControlFrame(null, null, null), 0.1, 0.05) { Name = "Wire mesh 100" } };
            Assert.Null(unknown.ToElementOrReport(document));
            Assert.Null(new App.Models3.DataRecord().ToElementOrReport(document));
            Assert.Single(document.Elements.OfType<CableTray>());
        }

        [Fact]
        public void A_rooms_boundary_segments_become_one_closed_loop_per_boundary()
        {
            var document = new Document();
            var room = document.AddElement(new Room(document));
            XYZ Corner(double x, double y) => new XYZ(x * Metre, y * Metre, 0);
            var corners = new[] { Corner(0, 0), Corner(5, 0), Corner(5, 4), Corner(0, 4) };
            room.Boundary.Add(Enumerable.Range(0, 4).Select(i => new BoundarySegment(Line.CreateBound(corners[i], corners[(i + 1) % 4]))).ToList<BoundarySegment>());

            var loops = room.GetRoomBoundaryLoops();

            var loop = Assert.Single(loops);
            Assert.Equal(4, loop.Curves.Count);
            Assert.Equal(20, App.Geometry.GeometryExtensions3.Area(loop), 6);
        }

        [Fact]
        public void An_openings_kind_follows_its_category_and_a_curtain_panel_without_a_clear_material_is_invalid()
        {
            var document = new Document();
            App.Network.Grade Kind(BuiltInCategory category) => document.AddElement(new FamilyInstance(document) { Category = new Category(category, category.ToString()) }).GetOpeningKind();

            Assert.Equal(App.Network.Grade.Glass, Kind(BuiltInCategory.OST_Windows));
            Assert.Equal(App.Network.Grade.Frame, Kind(BuiltInCategory.OST_Doors));
            Assert.Equal(App.Network.Grade.Invalid, Kind(BuiltInCategory.OST_CurtainWallPanels));
            Assert.Equal(App.Network.Grade.Panel, Kind(BuiltInCategory.OST_GenericModel));
        }

        [Fact]
        public void A_ducts_connector_size_is_a_rectangular_tube_or_a_round_tube_by_its_types_shape()
        {
            var document = new Document();
            var rectangular = document.AddElement(new Autodesk.Revit.DB.Mechanical.DuctType(document) { Shape = ConnectorProfileType.Rectangular });
            var round = document.AddElement(new Autodesk.Revit.DB.Mechanical.DuctType(document) { Shape = ConnectorProfileType.Round });
            var wide = document.AddElement(new Autodesk.Revit.DB.Mechanical.Duct(document) { TypeId = rectangular.Id, Width = 0.8, Height = 0.4 });
            var pipe = document.AddElement(new Autodesk.Revit.DB.Mechanical.Duct(document) { TypeId = round.Id, Diameter = 0.5 });

            var box = Assert.IsType<App.Curves.PartialCalibration>(wide.GetConnectorSize());
            var tube = Assert.IsType<App.Curves.TwoValueSet>(pipe.GetConnectorSize());

            // Height first, then width, in model units; the outline is the outer and the inner rectangle.
            var scale = box.Secondary / 0.8;
            Assert.Equal(0.4 * scale, box.Primary, 9);
            Assert.Equal(2, box.Items.Count);
            Assert.Equal(0.5 * scale, tube.First, 9);
            Assert.Equal(2, tube.Points.Count);
        }

        [Fact]
        public void A_sections_height_and_width_pick_a_rectangular_duct_type_and_a_diameter_picks_a_round_one()
        {
            var document = new Document();
            var rectangular = document.AddElement(new Autodesk.Revit.DB.Mechanical.DuctType(document) { Shape = ConnectorProfileType.Rectangular });
            var round = document.AddElement(new Autodesk.Revit.DB.Mechanical.DuctType(document) { Shape = ConnectorProfileType.Round });
            Geometry.Spline.CurveSegment Section(App.Curves.INodeInfo size) => new Geometry.Spline.CurveSegment(new Geometry.Spline.ControlFrame(size, null, null), 0, 0, 0, 0, 0, 0, 0.8, 0.4);

            using (var transaction = new Transaction(document, "types"))
            {
                transaction.Start();
                Assert.Same(rectangular, Section(new App.Curves.PartialCalibration(0.4, 0.8, 0, 0, 0, new Geometry.Curve2[0])).GetOrCreateDuctType(document));
                Assert.Same(round, Section(new App.Curves.TwoValueSet(0.5, 0, new Geometry.Curve2[0])).GetOrCreateDuctType(document));
                transaction.Commit();
            }
        }

        [Fact]
        public void A_generic_model_instances_record_type_is_resolved_with_the_default_config()
        {
            var document = new Document();
            var symbol = document.AddElement(new FamilySymbol(document) { Name = "Box", FamilyName = "Box", Category = Category.GetCategory(document, BuiltInCategory.OST_GenericModel) });
            var instance = document.AddElement(new FamilyInstance(document) { Symbol = symbol, TypeId = symbol.Id, Category = symbol.Category });

            Assert.Null(instance.ResolveElementType(Shared.Codes.CodeB.Code3));
        }

        [Fact]
        public void A_walls_record_type_follows_the_code_and_a_curtain_grid_makes_it_a_network()
        {
            var document = new Document();
            var wall = document.AddElement(new Wall(document));

            Assert.Equal(typeof(App.Models4.Order), wall.ResolveElementType(Shared.Codes.CodeB.Code1));
            Assert.Equal(typeof(Model.PaymentRecord), wall.ResolveElementType(Shared.Codes.CodeB.Code3));
            Assert.Equal(typeof(App.Network.Group2), wall.ResolveElementType(Shared.Codes.CodeB.Code5));
            // Code2 maps to a catalogue only when the wall's flag parameter is set.
            Assert.Null(wall.ResolveElementType(Shared.Codes.CodeB.Code2));

            wall.CurtainGrid = new CurtainGrid();
            Assert.Equal(typeof(App.Network.NetworkModel), wall.ResolveElementType(Shared.Codes.CodeB.Code5));
        }
    }
}
