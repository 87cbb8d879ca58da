using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using App.Contracts3;
using RevitExtensions;
using Xunit;

namespace Tests.Part001
{
    /// <summary>Hosted family instances into the own records through their opening in the host (ElementConverters.cs/.Placement, FindHostedPart) on a stand-in document.</summary>
    public class Part001HostOpeningExportTests
    {
        private const double Foot = 0.3048;

        /// <summary>A 20 ft wall along X, 1 ft thick and 10 ft high, hosting a 3 x 7 ft door at x 4.5..7.5.</summary>
        private static (Document Document, Wall Wall, FamilyInstance Door) WallWithDoor()
        {
            var document = new Document();
            var wallType = document.AddElement(new WallType(document) { Name = "Brick 300", FamilyName = "Basic Wall", Category = Category.GetCategory(document, BuiltInCategory.OST_Walls) });
            var wall = document.AddElement(new Wall(document) { TypeId = wallType.Id, Category = wallType.Category, Location = new LocationCurve(Line.CreateBound(XYZ.Zero, new XYZ(20, 0, 0))), BoundingBox = new BoundingBoxXYZ { Min = new XYZ(0, -0.5, 0), Max = new XYZ(20, 0.5, 10) } });
            var outline = new[] { new XYZ(0, -0.5, 0), new XYZ(20, -0.5, 0), new XYZ(20, 0.5, 0), new XYZ(0, 0.5, 0) };
            wall.Geometry = new GeometryElement(new GeometryObject[] { GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { CurveLoop.Create(Enumerable.Range(0, 4).Select(i => (Curve)Line.CreateBound(outline[i], outline[(i + 1) % 4])).ToList()) }, XYZ.BasisZ, 10) });
            var symbol = document.AddElement(new FamilySymbol(document) { Name = "900x2100", FamilyName = "Single Door", Category = Category.GetCategory(document, BuiltInCategory.OST_Doors) });
            var door = document.AddElement(new FamilyInstance(document) { Symbol = symbol, TypeId = symbol.Id, Category = symbol.Category, Host = wall, Location = new LocationPoint(new XYZ(6, 0, 0)), BoundingBox = new BoundingBoxXYZ { Min = new XYZ(4.5, -0.5, 0), Max = new XYZ(7.5, 0.5, 7) } });
            return (document, wall, door);
        }

        [Fact]
        public void A_hosted_door_becomes_an_order_of_its_opening_outline_read_with_the_host_filled_and_the_document_left_as_it_was()
        {
            var (document, wall, door) = WallWithDoor();
            var cache = new Dictionary<string, List<IEntity>>();

            var order = door.ExportFamilyInstance(null, cache);

            Assert.NotNull(order);
            Assert.NotEmpty(order.Lines);
            Assert.Equal(door.GetFamilyAndTypeName(), order.Description);
            Assert.Equal(App.Models4.UnitCode.Generic, order.Priority);
            Assert.Same(order, door.ExportFamilyInstance(null, cache));
            // The opening: the 3 x 7 ft rectangle on the wall's middle plane.
            var opening = Assert.IsType<Geometry.ConstraintGroup>(door.FindHostedPart());
            var corners = App.Geometry.GeometryExtensions3.ExpandInstrument(opening.Parent).Cast<Geometry.LineSegment>().Select(s => s.First).ToList();
            Assert.Equal(4, corners.Count);
            Assert.All(corners, c => Assert.Equal(0, c.Y, 9));
            Assert.Equal(new[] { 4.5 * Foot, 7.5 * Foot }.Select(x => System.Math.Round(x, 9)), corners.Select(c => System.Math.Round(c.X, 9)).Distinct().OrderBy(x => x));
            Assert.Equal(new[] { 0, 7 * Foot }.Select(z => System.Math.Round(z, 9)), corners.Select(c => System.Math.Round(c.Z, 9)).Distinct().OrderBy(z => z));
            // Both temporary edits were rolled back: the door is there and still cuts the wall.
            Assert.Same(door, document.GetElement(door.Id));
            Assert.Equal(3, wall.get_Geometry(new Autodesk.Revit.DB.Options()).OfType<Solid>().Count());
        }

        [Fact]
        public void A_wall_becomes_a_record_of_its_outline_its_types_layers_its_door_as_a_hosted_record_and_another_insert_as_its_opening()
        {
            var (document, wall, door) = WallWithDoor();
            var brick = document.AddElement(new Material(document) { Name = "Brick" });
            var wallType = (WallType)document.GetElement(wall.GetTypeId());
            wallType.CompoundStructure = CompoundStructure.CreateSimpleCompoundStructure(new[] { new CompoundStructureLayer(1, MaterialFunctionAssignment.Structure, brick.Id) });
            var ventType = document.AddElement(new FamilySymbol(document) { Name = "3x3", FamilyName = "Vent", Category = Category.GetCategory(document, BuiltInCategory.OST_GenericModel) });
            document.AddElement(new FamilyInstance(document) { Symbol = ventType, TypeId = ventType.Id, Category = ventType.Category, Host = wall, Location = new LocationPoint(new XYZ(13.5, 0, 3)), BoundingBox = new BoundingBoxXYZ { Min = new XYZ(12, -0.5, 3), Max = new XYZ(15, 0.5, 6) } });
            var cache = new Dictionary<string, List<IEntity>>();

            var record = wall.ResolveWall(null, cache);

            Assert.NotNull(record.Issuer);
            var layers = wallType.ExportLayers(null, null, cache);
            Assert.Same(layers, record.Receipt);
            Assert.Equal("Brick", Assert.Single(layers.Entries).Description);
            // The door (a door role) as a hosted-instance record of its opening; the vent as its opening only.
            var doorRecord = Assert.Single(record.Entries.OfType<Model.RefundRecord>());
            Assert.Equal(door.GetFamilyAndTypeName(), doorRecord.Description);
            Assert.IsType<Geometry.ConstraintGroup>(doorRecord.Recipient);
            var vent = Assert.IsType<Geometry.ConstraintGroup>(Assert.Single(record.Entries.OfType<Model.NoteRecord>()).Ticket);
            var heights = App.Geometry.GeometryExtensions3.ExpandInstrument(vent.Parent).Cast<Geometry.LineSegment>().Select(s => System.Math.Round(s.First.Z, 9)).Distinct().OrderBy(z => z);
            Assert.Equal(new[] { 3 * Foot, 6 * Foot }.Select(z => System.Math.Round(z, 9)), heights);
            Assert.Same(record, wall.ResolveWall(null, cache));
            // Without a given host the door finds the wall by its box.
            Assert.IsType<Geometry.ConstraintGroup>(door.ResolveFamilyInstance(null, cache).Recipient);
        }

        [Fact]
        public void Without_an_opening_a_hosted_instance_gives_no_record_while_an_unhosted_one_keeps_a_record_without_geometry()
        {
            var (document, wall, door) = WallWithDoor();
            var symbol = door.Symbol;
            var lone = document.AddElement(new FamilyInstance(document) { Symbol = symbol, TypeId = symbol.Id, Category = symbol.Category, Location = new LocationPoint(new XYZ(50, 50, 0)), BoundingBox = new BoundingBoxXYZ { Min = new XYZ(49, 49, 0), Max = new XYZ(51, 51, 7) } });
            var cache = new Dictionary<string, List<IEntity>>();

            // No host near the instance: no order and nothing cached; the unhosted record is kept without geometry.
            Assert.Null(lone.ExportFamilyInstance(null, cache));
            Assert.Empty(cache);
            var record = lone.ResolveFamilyInstance(null, cache);
            Assert.Null(record.Recipient);
            Assert.Equal(lone.GetFamilyAndTypeName(), record.Description);
            // A host without geometry gives the door no opening: the hosted conversion gives none.
            wall.Geometry = null;
            Assert.Null(door.ResolveHostedFamilyInstance(wall, null, cache));
        }
    }
}
