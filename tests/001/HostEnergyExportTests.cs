using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Architecture;
using App.Contracts3;
using RevitExtensions;
using Xunit;

namespace Tests.Part001
{
    /// <summary>Rooms and energy openings into the own records (ElementConverters.cs, .Spatial) on a stand-in document.</summary>
    public class Part001HostEnergyExportTests
    {
        private const double Foot = 0.3048;

        /// <summary>A 20 x 10 ft room on a level at 3 ft, its south side bounded by a wall that hosts a door.</summary>
        private static (Document Document, Room Room, FamilyInstance Door) RoomWithDoor()
        {
            var document = new Document();
            var level = document.AddElement(new Level(document) { Elevation = 3 });
            var corners = new[] { new XYZ(0, 0, 3), new XYZ(20, 0, 3), new XYZ(20, 10, 3), new XYZ(0, 10, 3) };
            var wallType = document.AddElement(new WallType(document) { Name = "Brick 200", FamilyName = "Basic Wall", Category = Category.GetCategory(document, BuiltInCategory.OST_Walls) });
            var wall = document.AddElement(new Wall(document) { TypeId = wallType.Id, Category = wallType.Category, Location = new LocationCurve(Line.CreateBound(corners[0], corners[1])) });
            var room = document.AddElement(new Room(document) { Name = "Office", LevelId = level.Id, Location = new LocationPoint(new XYZ(10, 5, 3)) });
            room.Boundary.Add(Enumerable.Range(0, 4).Select(i => new BoundarySegment(Line.CreateBound(corners[i], corners[(i + 1) % 4]), i == 0 ? wall.Id : null)).ToList<BoundarySegment>());
            var door = document.AddElement(new FamilyInstance(document) { Name = "Door 900", Host = wall, Location = new LocationPoint(new XYZ(5, 0, 3)), BoundingBox = new BoundingBoxXYZ { Min = new XYZ(4.5, -0.5, 3), Max = new XYZ(7.5, 0.5, 10) } });
            return (document, room, door);
        }

        [Fact]
        public void A_room_becomes_a_record_of_its_volumes_bottom_outline_and_centre_and_is_cached_by_id()
        {
            var (_, room, _) = RoomWithDoor();
            var cache = new Dictionary<string, List<IEntity>>();

            var record = room.GetSpatialBoundaries(null, cache);

            var outline = Assert.IsType<Geometry.CompositeCurve>(record.Attributes);
            Assert.Equal(4, outline.Curves.Count);
            var corners = outline.Curves.Cast<Geometry.LineSegment>().Select(s => s.First).ToList();
            Assert.All(corners, c => Assert.Equal(3 * Foot, c.Z, 9));
            Assert.Contains(corners, c => System.Math.Abs(c.X - 20 * Foot) < 1e-9 && System.Math.Abs(c.Y - 10 * Foot) < 1e-9);
            Assert.Equal(10 * Foot, record.Metadata.X, 9);
            Assert.Equal("Office", record.Description);
            Assert.Same(record, room.GetSpatialBoundaries(null, cache));
        }

        [Fact]
        public void An_energy_opening_without_an_originating_element_becomes_a_record_of_its_polyloop_named_by_the_opening()
        {
            var (document, _, door) = RoomWithDoor();
            EnergyAnalysisOpening opening;
            using (var transaction = new Transaction(document, "energy"))
            {
                transaction.Start();
                var model = EnergyAnalysisDetailModel.Create(document, new EnergyAnalysisDetailModelOptions());
                opening = model.GetAnalyticalSurfaces().SelectMany(s => s.GetAnalyticalOpenings()).Single();
                transaction.Commit();
            }
            var cache = new Dictionary<string, List<IEntity>>();

            var shipment = opening.ConvertOpening(null, cache);

            // The outline as records (Analysis.ExpandToRecords) and as one closed shape: 4 corners and the first again.
            Assert.NotEmpty(shipment.Items);
            var shape = Assert.IsType<Geometry.Polyline>(shipment.Shape);
            Assert.Equal(5, shape.Corners.Count);
            Assert.Equal(10 * Foot, shape.Corners.Max(c => c.Z), 9);
            Assert.Equal(App.Models4.UnitRole.Undefined, shipment.Status);
            Assert.Same(shipment, opening.ConvertOpening(null, cache));
        }
            [Fact]
        public void The_energy_model_exports_spaces_wall_surfaces_with_their_openings_and_levels_and_leaves_the_document_as_it_was()
        {
            var (document, room, _) = RoomWithDoor();
            EnergyAnalysisDetailModel model;
            using (var transaction = new Transaction(document, "energy"))
            {
                transaction.Start();
                model = EnergyAnalysisDetailModel.Create(document, new EnergyAnalysisDetailModelOptions());
                transaction.Commit();
            }
            int elements = document.Elements.Count();
            var cache = new Dictionary<string, List<IEntity>>();

            var entities = model.ConvertEnergyModel(null, cache);

            // The room's record, the one surface made from a model element (the wall) with the door's opening, the level.
            Assert.Equal("Office", Assert.Single(entities.OfType<App.Models4.Document2>()).Description);
            var wallSurface = Assert.Single(entities.OfType<App.Models4.Order>());
            Assert.Equal(App.Models4.UnitCode.Walls, wallSurface.Priority);
            Assert.NotNull(Assert.Single(wallSurface.Shipments).Shape);
            Assert.Single(entities.OfType<App.Configuration.ValuedSetting>());
            // The model built inside is rolled back.
            Assert.Equal(elements, document.Elements.Count());
            Assert.Equal(entities, model.ConvertEnergyModel(null, cache));
        }
    }
}
