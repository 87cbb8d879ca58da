using System.Linq;
using Autodesk.Revit.DB;
using RevitExtensions;
using Xunit;

namespace Tests.Part001
{
    /// <summary>A point-placed record handed to ElementConverters.ToElementOrReport becomes a family instance (ResolveElement(ReportOptions), ElementConverters.Resolve).</summary>
    public class Part001HostReportInstanceTests
    {
        // Model lengths are in metres; the host's are internal feet.
        private const double Metre = 1 / 0.3048;

        [Fact]
        public void A_fixture_record_is_placed_once_at_its_point_as_the_type_its_layout_names()
        {
            var document = new Document();
            document.AddElement(new Level(document) { Elevation = 0 });
            var family = document.AddElement(new Family(document) { Name = "Light", FamilyPlacementType = FamilyPlacementType.OneLevelBased });
            var symbol = document.AddElement(new FamilySymbol(document) { Name = "Downlight", Family = family, FamilyName = "Light", Category = Category.GetCategory(document, BuiltInCategory.OST_LightingFixtures) });
            var record = new Reporting.Options.ReportOptions { Header = new Geometry.Vector3D { X = 2, Y = 1, Z = 3 }, Layout = new Reporting.Options.PageLayout { Name = "Downlight" } };
            var created = new System.Collections.Generic.Dictionary<System.Guid, System.Collections.Generic.List<long>>();

            Element element;
            using (var transaction = new Transaction(document, "fixture"))
            {
                transaction.Start();
                element = record.ToElementOrReport(document, elementIds: created);
                transaction.Commit();
            }

            var instance = Assert.IsType<FamilyInstance>(element);
            Assert.Equal(symbol.Id, instance.Symbol.Id);
            Assert.True(((LocationPoint)instance.Location).Point.IsAlmostEqualTo(new XYZ(2 * Metre, 1 * Metre, 3 * Metre)));
            // The same record again gives the instance already created for it.
            Assert.Same(instance, record.ToElementOrReport(document, elementIds: created));
            Assert.Single(document.Elements.OfType<FamilyInstance>());
            // Without a point nothing is placed.
            Assert.Null(new Reporting.Options.ReportOptions { Layout = new Reporting.Options.PageLayout { Name = "Downlight" } }.ToElementOrReport(document));
        }
    }
}
