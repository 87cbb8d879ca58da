using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Geometry;
using RevitExtensions;
using Xunit;
using Polyline = Geometry.Polyline;

namespace Tests.Part001
{
    /// <summary>Records handed to ElementConverters.ToElementOrReport reach their creation routine through the ResolveElement overloads of ElementConverters.Records.</summary>
    public class Part001RecordDispatchTests
    {
        // Model lengths are in metres; the host's are internal feet.
        private const double Metre = 1 / 0.3048;

        private static Vector3D P(double x, double y, double z) => new Vector3D { X = x, Y = y, Z = z };

        [Fact]
        public void A_roof_record_dispatched_by_type_becomes_a_footprint_roof_on_the_level_below_with_its_raised_corner_drawn()
        {
            var document = new Document();
            document.AddElement(new Level(document) { Elevation = 0 });
            var first = document.AddElement(new Level(document) { Elevation = 3 * Metre });
            var roofType = new RoofType(document) { Name = "Tile 300", Category = new Category(BuiltInCategory.OST_Roofs, "Roofs") };
            document.AddElement(roofType);
            // A 6 m square on the first level (3 m) with one corner raised by 1 m.
            var outline = new Polyline { Corners = new List<Vector3D> { P(0, 0, 3), P(6, 0, 3), P(6, 6, 4), P(0, 6, 3), P(0, 0, 3) } };
            var record = new Model.ReceiptRecord { Name = "Tile 300", Primary = new ConstraintGroup(outline, new List<Curve2>()) };

            Element element;
            using (var transaction = new Transaction(document, "roof"))
            {
                transaction.Start();
                element = record.ToElementOrReport(document);
                transaction.Commit();
            }

            var roof = Assert.IsType<FootPrintRoof>(element);
            Assert.Equal(roofType.Id, roof.GetTypeId());
            Assert.Equal(first.Id, roof.LevelId);
            // Only the raised corner leaves the footprint plane at the level.
            Assert.Single(roof.SlabShapeEditor.Points);
            Assert.Single(document.Elements.OfType<FootPrintRoof>());
        }

        [Fact]
        public void A_column_record_dispatched_by_type_stands_on_the_level_below_its_foot_along_its_axis()
        {
            var document = new Document();
            var ground = document.AddElement(new Level(document) { Elevation = 0 });
            var columns = new Category(BuiltInCategory.OST_StructuralColumns, "Structural Columns");
            var family = document.AddElement(new Family(document) { Name = "Steel column", Category = columns, FamilyPlacementType = FamilyPlacementType.CurveDrivenStructural });
            var symbol = document.AddElement(new FamilySymbol(document) { Name = "HEB 300", Category = columns, Family = family });
            // A column 3 m high; the placed family has no end-offset parameters.
            var record = new Model.ShipmentRecord { Name = "HEB 300", Summary = new Geometry.LineSegment { First = P(2, 1, 0), Second = P(2, 1, 3) } };

            Element element;
            using (var transaction = new Transaction(document, "column"))
            {
                transaction.Start();
                element = record.ToElementOrReport(document);
                transaction.Commit();
            }

            var column = Assert.IsType<FamilyInstance>(element);
            Assert.Same(symbol, column.Symbol);
            Assert.Equal(ground.Id, column.LevelId);
            var axis = (Line)((LocationCurve)column.Location).Curve;
            Assert.True(axis.GetEndPoint(1).IsAlmostEqualTo(new XYZ(2 * Metre, 1 * Metre, 3 * Metre)));
        }
    }
}
