using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Geometry;
using RevitExtensions;
using Xunit;
using Polyline = Geometry.Polyline;

namespace Tests.Part001
{
    /// <summary>Own model records back into host elements (RevitExtensions.ElementConverters.Creation/.ViewPlacement): floors, walls and framing.</summary>
    public class Part001ElementCreationTests
    {
        // Model lengths are in metres; the host's are internal feet.
        private const double Metre = 1 / 0.3048;

        private static Vector3D P(double x, double y, double z) => new Vector3D { X = x, Y = y, Z = z };
        private static Polyline Square(double x, double y, double size, double z) => new Polyline { Corners = new List<Vector3D> { P(x, y, z), P(x + size, y, z), P(x + size, y + size, z), P(x, y + size, z), P(x, y, z) } };

        private static T Typed<T>(Document document, T type, BuiltInCategory category, string name) where T : Element
        {
            type.Name = name;
            type.Category = new Category(category, category.ToString());
            return document.AddElement(type);
        }

        [Fact]
        public void A_flat_floor_record_becomes_a_floor_of_its_type_on_the_level_below_with_its_openings()
        {
            var document = new Document();
            var ground = document.AddElement(new Level(document) { Elevation = 0 });
            var first = document.AddElement(new Level(document) { Elevation = 3 * Metre });
            Typed(document, new FloorType(document), BuiltInCategory.OST_Floors, "Generic 150");
            var floorType = Typed(document, new FloorType(document), BuiltInCategory.OST_Floors, "Generic 200");
            var record = new Model.OrderRecord { Name = "Generic 200", Origin15 = new ConstraintGroup(Square(0, 0, 6, 3.5), new List<Curve2> { Square(1, 1, 1, 3.5) }) };

            Floor floor;
            using (var transaction = new Transaction(document, "floor"))
            {
                transaction.Start();
                floor = record.CreateFloor(document);
                transaction.Commit();
            }

            Assert.Equal(floorType.Id, floor.GetTypeId());
            Assert.Equal(first.Id, floor.LevelId);
            Assert.False(floor.IsStructural);
            Assert.Single(document.Elements.OfType<Opening>());

            // A record whose type the document lacks creates nothing.
            var unknown = new Model.OrderRecord { Name = "Timber 90", Origin15 = new ConstraintGroup(Square(0, 0, 6, 0), new List<Curve2>()) };
            Assert.Null(unknown.CreateFloor(document));
            Assert.Single(document.Elements.OfType<Floor>());
        }

        [Fact]
        public void A_wall_record_stands_on_the_level_below_its_profile_with_the_offset_and_height_of_its_bounds()
        {
            var document = new Document();
            document.AddElement(new Level(document) { Elevation = 0 });
            var first = document.AddElement(new Level(document) { Elevation = 3 * Metre });
            var wallType = Typed(document, new WallType(document), BuiltInCategory.OST_Walls, "Brick 250");
            // A vertical outline 6 m long from 3.5 m to 6.5 m.
            var outline = new Polyline { Corners = new List<Vector3D> { P(0, 0, 3.5), P(6, 0, 3.5), P(6, 0, 6.5), P(0, 0, 6.5), P(0, 0, 3.5) } };
            var record = new Model.PaymentRecord { Name = "Brick 250", Issuer = new ConstraintGroup(outline, new List<Curve2>()) };

            Wall wall;
            using (var transaction = new Transaction(document, "wall"))
            {
                transaction.Start();
                wall = record.CreateWall(document);
                transaction.Commit();
            }

            Assert.Equal(wallType.Id, wall.GetTypeId());
            Assert.Equal(first.Id, wall.LevelId);
            Assert.Equal(0.5 * Metre, wall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET).AsDouble(), 6);
            Assert.Equal(3 * Metre, wall.get_Parameter(BuiltInParameter.WALL_USER_HEIGHT_PARAM).AsDouble(), 6);

            // A record without an outline creates nothing.
            Assert.Null(new Model.PaymentRecord { Name = "Brick 250" }.CreateWall(document));
        }

        [Fact]
        public void A_record_made_for_an_element_id_resolves_to_that_element_and_one_without_an_id_to_none()
        {
            var document = new Document();
            var wall = document.AddElement(new Wall(document) { Name = "W1" });
            var source = new Text.TextValue { Name = "Basic wall" };

            // The factory keeps the element id as the record's identity; resolving reads it back.
            var known = Mapping.ObjectFactory.CreateEnvelope(source, P(0, 0, 0), null, (int)wall.Id.Value);
            var unknown = Mapping.ObjectFactory.CreateEnvelope(source, P(0, 0, 0));

            Assert.Same(wall, ElementExtensions.ResolveElement(known, document, null));
            Assert.Null(ElementExtensions.ResolveElement(unknown, document, null));
        }

        [Fact]
        public void A_beam_record_becomes_a_framing_instance_along_its_axis_and_is_reused_from_the_cache()
        {
            var document = new Document();
            var ground = document.AddElement(new Level(document) { Elevation = 0 });
            var family = Typed(document, new Family(document) { FamilyPlacementType = FamilyPlacementType.CurveDrivenStructural }, BuiltInCategory.OST_StructuralFraming, "Steel beam");
            var symbol = Typed(document, new FamilySymbol(document) { Family = family }, BuiltInCategory.OST_StructuralFraming, "HEA 200");
            var record = new Model.DocumentRecord { Name = "HEA 200", Header = new Polyline { Corners = new List<Vector3D> { P(0, 0, 3), P(5, 0, 3) } } };
            var cache = new Dictionary<System.Guid, List<long>>();

            FamilyInstance beam, again;
            using (var transaction = new Transaction(document, "beam"))
            {
                transaction.Start();
                beam = record.CreateFamilyInstance(document, null, cache);
                again = record.CreateFamilyInstance(document, null, cache);
                transaction.Commit();
            }

            Assert.Same(symbol, beam.Symbol);
            Assert.Equal(StructuralType.Beam, beam.StructuralType);
            Assert.Equal(ground.Id, beam.LevelId);
            var axis = (Line)((LocationCurve)beam.Location).Curve;
            Assert.True(axis.GetEndPoint(1).IsAlmostEqualTo(new XYZ(5 * Metre, 0, 3 * Metre)));
            Assert.Same(beam, again);

            // A family that is not placed along a curve is refused.
            family.FamilyPlacementType = FamilyPlacementType.OneLevelBased;
            Assert.Null(new Model.DocumentRecord { Name = "HEA 200", Header = record.Header }.CreateFamilyInstance(document));
        }

        [Fact]
        public void An_arc_record_of_a_cable_tray_type_is_logged_as_a_type_mismatch_and_creates_nothing()
        {
            var document = new Document();
            document.AddElement(new Level(document) { Elevation = 0 });
            Typed(document, new Autodesk.Revit.DB.Electrical.CableTrayType(document), BuiltInCategory.OST_CableTray, "Ladder");
            var record = new Model.Ports.StyleBinding { Name = "Ladder", Caption = new Text.TextValue { Name = "Ladder" }, Style = new CircularArc { Radius = 1, StartAngle = 0, EndAngle = 1 } };
            var errors = new List<string>();
            System.EventHandler<App.Attachments.TimestampedRecord> listener = (sender, entry) => { if (entry.State == App.Attachments.AccessMode.Write) errors.Add(entry.Code); };

            Element tray;
            Diagnostics.Logger.AddListener(listener);
            using (var transaction = new Transaction(document, "tray"))
            {
                transaction.Start();
                tray = record.CreateElement(document);
                transaction.Commit();
            }
            Diagnostics.Logger.RemoveListener(listener);

            Assert.Null(tray);
            Assert.Single(errors);
        }

        [Fact]
        public void A_beam_record_in_a_document_without_levels_creates_nothing()
        {
            var document = new Document();
            var family = Typed(document, new Family(document) { FamilyPlacementType = FamilyPlacementType.CurveDrivenStructural }, BuiltInCategory.OST_StructuralFraming, "Steel beam");
            Typed(document, new FamilySymbol(document) { Family = family }, BuiltInCategory.OST_StructuralFraming, "HEA 200");
            var record = new Model.DocumentRecord { Name = "HEA 200", Header = new Polyline { Corners = new List<Vector3D> { P(0, 0, 3), P(5, 0, 3) } } };

            using (var transaction = new Transaction(document, "beam"))
            {
                transaction.Start();
                Assert.Null(record.CreateFamilyInstance(document));
                transaction.Commit();
            }
        }
    }
}
