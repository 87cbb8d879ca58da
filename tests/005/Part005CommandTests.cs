using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using FireProtection.Placement;
using Modes;
using Xunit;

namespace Tests.Part005
{
    public class Part005CommandTests
    {
        private static Duct AddDuct(Document doc, DuctType type, XYZ start, XYZ end)
        {
            var duct = doc.AddElement(new Duct(doc) { TypeId = type.Id, Width = 2.0, Height = 1.0 });
            duct.Location = new LocationCurve(Line.CreateBound(start, end));
            duct.ConnectorManager.Connectors.Insert(new Connector(duct.ConnectorManager, start, Domain.DomainHvac));
            duct.ConnectorManager.Connectors.Insert(new Connector(duct.ConnectorManager, end, Domain.DomainHvac));
            return duct;
        }

        private static Connector At(Element element, XYZ point) =>
            (element is MEPCurve curve ? curve.ConnectorManager : ((FamilyInstance)element).MEPModel.ConnectorManager).Connectors.First(c => c.Origin.IsAlmostEqualTo(point));

        /// <summary>
        /// Job 1, section report: the connected path from the first duct to the last (through an
        /// elbow) becomes one row per element and reaches the Excel writer, which refuses the file
        /// here because the workbook extension it compares with is a hidden string. Its messages show
        /// the rows were there and of one type (no "no records" or "mixed types" message).
        /// </summary>
        [Fact]
        public void ConnectedPathRowsReachTheWorkbookWriter()
        {
            var doc = new Document("ducts");
            var type = doc.AddElement(new DuctType(doc) { Name = "Rect", Shape = ConnectorProfileType.Rectangular });
            type.AddParameter("Size Lookup", StorageType.String, "Duct");
            XYZ a = XYZ.Zero, b = new XYZ(10, 0, 0), c = new XYZ(10, 10, 0);
            var first = AddDuct(doc, type, a, b);
            var elbow = doc.AddElement(new FamilyInstance(doc));
            elbow.MEPModel.ConnectorManager.Connectors.Insert(new Connector(elbow.MEPModel.ConnectorManager, b, Domain.DomainHvac));
            elbow.MEPModel.ConnectorManager.Connectors.Insert(new Connector(elbow.MEPModel.ConnectorManager, b, Domain.DomainHvac));
            var last = AddDuct(doc, type, b, c);
            At(first, b).ConnectTo(elbow.MEPModel.ConnectorManager.Connectors.First());
            elbow.MEPModel.ConnectorManager.Connectors.Last().ConnectTo(At(last, b));
            var system = doc.AddElement(new MechanicalSystem(doc));
            system.Sections.Add(new MEPSection(1, new[] { first.Id, elbow.Id, last.Id }) { Flow = 1.5 });
            first.MEPSystem = last.MEPSystem = system;

            int before = Diagnostics.Cloner.GetRecords().Count;
            string path = Path.Combine(Path.GetTempPath(), "Part005Section.xlsx");
            first.ExportConnectedPath(last, Visibility2.Metric, path, false);
            var logged = Diagnostics.Cloner.GetRecords().Skip(before).Select(r => r.Code).ToList();

            Assert.Contains("CachedString6132", logged);
            Assert.Contains("CachedString6110", logged);
            Assert.DoesNotContain("CachedString6106", logged);
            Assert.DoesNotContain(logged, m => m.StartsWith("CachedString6109"));
            Assert.False(File.Exists(path));
        }

        /// <summary>
        /// Job 1, reference levels: the level an element stands on is its own level, else the first
        /// single-level parameter that holds a level (one with a value before one without), else its
        /// base level; the reference-level tools read and reassign elements by it.
        /// </summary>
        [Fact]
        public void ElementLevelComesFromItsLevelThenLevelParametersThenBaseLevel()
        {
            var doc = new Document("levels");
            var ground = doc.AddElement(new Level(doc) { Name = "Ground" });
            var first = doc.AddElement(new Level(doc) { Name = "First" });
            var onLevel = doc.AddElement(new FamilyInstance(doc) { LevelId = first.Id });
            var byParameter = doc.AddElement(new FamilyInstance(doc));
            byParameter.AddParameter("Reference Level", StorageType.ElementId, null, BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM);
            byParameter.AddParameter("Level", StorageType.ElementId, first.Id, BuiltInParameter.FAMILY_LEVEL_PARAM);
            byParameter.AddParameter("Base Level", StorageType.ElementId, ground.Id, BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);
            var column = doc.AddElement(new FamilyInstance(doc));
            column.AddParameter("Base Level", StorageType.ElementId, ground.Id, BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);
            column.AddParameter("Top Level", StorageType.ElementId, first.Id, BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);

            Assert.Same(first, RevitExtensions.ElementExtensions2.GetElementLevel(onLevel));
            Assert.Same(first, RevitExtensions.ElementExtensions2.GetElementLevel(byParameter));
            Assert.Same(ground, RevitExtensions.ElementExtensions2.GetElementLevel(column));
            Assert.Equal(first.Id, RevitExtensions.ElementExtensions2.FindFamilyLevelParameter(column).AsElementId());
        }
    }
}
