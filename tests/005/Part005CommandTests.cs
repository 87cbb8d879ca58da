using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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
        /// Section report: the connected path from the first duct to the last (through an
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
        /// Section report on duct 1 - elbow - duct 2 - tee - duct 3 (section 1 holds duct 1 to the tee,
        /// section 2 the tee and duct 3): each duct's row, the end ducts' included, carries its
        /// section's number and flow and the duct's length. The rows are built by the command's own
        /// steps, in its order; the workbook writer refuses the file here (hidden extension).
        /// </summary>
        [Fact]
        public void EveryDuctRowCarriesItsSectionFlowAndLength()
        {
            var doc = new Document("sections");
            var type = doc.AddElement(new DuctType(doc) { Name = "Rect", Shape = ConnectorProfileType.Rectangular });
            type.AddParameter("Size Lookup", StorageType.String, "Duct");
            XYZ a = XYZ.Zero, b = new XYZ(10, 0, 0), c = new XYZ(10, 10, 0), d = new XYZ(10, 20, 0);
            var ducts = new[] { AddDuct(doc, type, a, b), AddDuct(doc, type, b, c), AddDuct(doc, type, c, d) };
            var elbow = doc.AddElement(new FamilyInstance(doc));
            var tee = doc.AddElement(new FamilyInstance(doc));
            foreach (var (fitting, at, count) in new[] { (elbow, b, 2), (tee, c, 3) })
                for (int k = 0; k < count; k++)
                    fitting.MEPModel.ConnectorManager.Connectors.Insert(new Connector(fitting.MEPModel.ConnectorManager, at, Domain.DomainHvac));
            At(ducts[0], b).ConnectTo(elbow.MEPModel.ConnectorManager.Connectors.First());
            elbow.MEPModel.ConnectorManager.Connectors.Last().ConnectTo(At(ducts[1], b));
            At(ducts[1], c).ConnectTo(tee.MEPModel.ConnectorManager.Connectors.First());
            tee.MEPModel.ConnectorManager.Connectors.Skip(1).First().ConnectTo(At(ducts[2], c));
            var system = doc.AddElement(new MechanicalSystem(doc));
            system.Sections.Add(new MEPSection(1, new[] { ducts[0].Id, elbow.Id, ducts[1].Id, tee.Id }) { Flow = 1.5 });
            system.Sections.Add(new MEPSection(2, new[] { tee.Id, ducts[2].Id }) { Flow = 0.75 });
            foreach (var duct in ducts) duct.MEPSystem = system;

            const BindingFlags steps = BindingFlags.NonPublic | BindingFlags.Static;
            var path = RevitExtensions.ElementExtensions2.GetPathElementIds(ducts[0], ducts[2]).Select(doc.GetElement).ToList();
            object domain = typeof(ElementQueries).GetMethod("DetermineSystemDomain", steps).Invoke(null, new object[] { path });
            object records = typeof(ElementQueries).GetMethod("BuildElementRecords", steps).Invoke(null, new object[] { path });
            var rows = ((IEnumerable<App.Tags.ITagSet>)typeof(ElementQueries).GetMethod("BuildExportRows", steps)
                .Invoke(null, new object[] { doc, records, domain, Visibility2.Metric })).Skip(1).ToList();

            Assert.Equal(5, path.Count);
            var expected = new[] { new object[] { 1, "42.48", "10.00" }, new object[] { 1, "42.48", "10.00" }, new object[] { 2, "21.24", "10.00" } };
            for (int k = 0; k < ducts.Length; k++)
            {
                var row = Assert.Single(rows, r => Equals(r.Tag1, ducts[k].Id.Value));
                Assert.Equal(expected[k], new[] { row.Tag2, row.Tag4, row.Tag9 });
            }
        }

        /// <summary>
        /// Fire dampers and collars: where the duct passes through the rated wall a fitting of
        /// the damper type is placed on the duct axis inside the wall (the duct is broken there and
        /// joined again through it), recorded with the wall as its host.
        /// </summary>
        [Fact]
        public void FireDamperIsPlacedOnTheDuctInsideTheWall()
        {
            var doc = new Document("dampers");
            var type = doc.AddElement(new DuctType(doc) { Name = "Rect", Shape = ConnectorProfileType.Rectangular });
            var duct = AddDuct(doc, type, XYZ.Zero, new XYZ(20, 0, 0));
            var wall = doc.AddElement(new Wall(doc) { Category = Category.GetCategory(doc, BuiltInCategory.OST_Walls) });
            XYZ[] corners = { new XYZ(9, -5, -5), new XYZ(10, -5, -5), new XYZ(10, 5, -5), new XYZ(9, 5, -5) };
            var profile = CurveLoop.Create(corners.Select((c, k) => (Curve)Line.CreateBound(c, corners[(k + 1) % 4])).ToList());
            wall.Geometry = new GeometryElement(new GeometryObject[] { GeometryCreationUtilities.CreateExtrusionGeometry(new[] { profile }, XYZ.BasisZ, 10) });
            var family = doc.AddElement(new Family(doc) { FamilyPlacementType = FamilyPlacementType.OneLevelBased });
            var damper = doc.AddElement(new FamilySymbol(doc) { Family = family, Name = "Damper" });

            var placed = doc.PlaceFamilyInstances(duct, new System.Collections.Generic.List<Element> { wall }, damper, out var hosts, out var messages, Options.ExportFormat.Duct2);

            var fitting = Assert.Single(placed);
            Assert.NotNull(fitting);
            Assert.Equal(damper.Id, fitting.get_Parameter(BuiltInParameter.ELEM_TYPE_PARAM).AsElementId());
            XYZ at = ((LocationPoint)fitting.Location).Point;
            Assert.InRange(at.X, 9.0, 10.0);
            Assert.True(Math.Abs(at.Y) < 1e-9 && Math.Abs(at.Z) < 1e-9);
            Assert.Same(wall, Assert.Single(hosts));
            Assert.Equal("GetString2167", Assert.Single(messages));
        }

        /// <summary>
        /// Insulation check: which insulation an element takes is decided by kind, pipes
        /// (and pipe fittings) before ducts (and duct fittings); anything else takes none. (The
        /// thickness lookup reads the size through a class with a WPF field, which does not load
        /// under Mono.)
        /// </summary>
        [Fact]
        public void InsulationKindIsPipeOrDuctByClassAndCategory()
        {
            var doc = new Document("insulation");
            var duct = doc.AddElement(new Duct(doc) { Category = Category.GetCategory(doc, BuiltInCategory.OST_DuctCurves) });
            var pipe = doc.AddElement(new Autodesk.Revit.DB.Plumbing.Pipe(doc));
            var pipeFitting = doc.AddElement(new FamilyInstance(doc) { Category = Category.GetCategory(doc, BuiltInCategory.OST_PipeFitting) });
            var ductFitting = doc.AddElement(new FamilyInstance(doc) { Category = Category.GetCategory(doc, BuiltInCategory.OST_DuctFitting) });
            var wall = doc.AddElement(new Wall(doc) { Category = Category.GetCategory(doc, BuiltInCategory.OST_Walls) });

            Assert.Equal(Options.ExportFormat.Value3, duct.ClassifyInsulationKind());
            Assert.Equal(Options.ExportFormat.Value4, pipe.ClassifyInsulationKind());
            Assert.Equal(Options.ExportFormat.Value4, pipeFitting.ClassifyInsulationKind());
            Assert.Equal(Options.ExportFormat.Value3, ductFitting.ClassifyInsulationKind());
            Assert.Equal(Options.ExportFormat.Value0, wall.ClassifyInsulationKind());
        }

        /// <summary>
        /// Reference levels: the level an element stands on is its own level, else the first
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

        /// <summary>
        /// Command attributes: the start's dispatcher reads 005's pick filters
        /// ([Category] = Annotations5.ElementGroupAttribute) on the parameter they name, so every
        /// element parameter of the MEP commands gets its category set.
        /// </summary>
        [Fact]
        public void PickFiltersNameTheCommandsElementParameters()
        {
            var elements = new[] { typeof(Document), typeof(System.Collections.Generic.List<Element>) };
            var parameters = new[]
            {
                typeof(ElementQueries).GetMethod("ExportConnectedPath").GetParameters()[0],
                typeof(ElementQueries).GetMethod("ExportConnectedPath").GetParameters()[1],
                typeof(ElementQueries).GetMethod("PlaceFireDampers", elements).GetParameters()[1],
                typeof(ElementQueries).GetMethod("PlaceFireCollars", elements).GetParameters()[1],
                typeof(ElementQueries).GetMethod("CheckPipeInsulation", elements).GetParameters()[1],
                typeof(ElementQueries).GetMethod("PlanDuctInsulation", elements).GetParameters()[1],
                typeof(ElementQueries).GetMethod("PlanPipeInsulation", elements).GetParameters()[1],
                typeof(ElementQueries).GetMethod("PlanDuctInsulationApply", elements).GetParameters()[1],
                typeof(ElementQueries).GetMethod("CompareSelectedSpaces").GetParameters()[2],
                typeof(ElementQueries).GetMethod("PlaceSpacesInLinks", new[] { typeof(Document), typeof(System.Collections.Generic.List<RevitLinkInstance>), typeof(System.Collections.Generic.List<Autodesk.Revit.DB.Mechanical.Space>) }).GetParameters()[2],
            };
            // The rule of RibbonHelpers.GetParameterCategorySet (which binds dynamically over WPF
            // signatures and does not run under Mono).
            foreach (var parameter in parameters)
                Assert.Contains(System.Reflection.CustomAttributeExtensions.GetCustomAttributes<Annotations5.ElementGroupAttribute>(parameter.Member), a => a.GroupName == parameter.Name);
        }
    }
}
