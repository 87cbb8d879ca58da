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
    }
}
