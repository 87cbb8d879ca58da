using System.Collections.Generic;
using System.Linq;
using App.RebarGeometry;
using App.Settings;
using Autodesk.Revit.DB;
using Diagram.Model;
using ElementTagExport;
using Xunit;

namespace Tests.Part001
{
    /// <summary>
    /// The project extraction (ElementExtensions.ToExtractionResult -> BuildProjectExtraction ->
    /// FillExtraction): what one export of a cropped plan view gathers about a stand-in document.
    /// </summary>
    public class Part001ProjectExtractionTests
    {
        // Model lengths are in the display unit of lengths (metres); the host's are internal feet.
        private const double Metre = 1 / 0.3048;

        [Fact]
        public void A_cropped_plan_view_of_a_project_gives_its_view_state_levels_floor_faces_and_tag_categories()
        {
            var doc = new Document("Host", "host.rvt") { Application = new Autodesk.Revit.ApplicationServices.Application() };
            var level = doc.AddElement(new Level(doc) { Name = "First", Elevation = 3 * Metre });
            level.AddParameter("Building story", StorageType.Integer, 1, (BuiltInParameter)(-1007111));
            level.AddParameter("Datum text", StorageType.String, null, BuiltInParameter.DATUM_TEXT);
            var view = doc.AddElement(new ViewPlan(doc) { GenLevel = level, Scale = 100, CropBoxActive = true,
                CropBox = new BoundingBoxXYZ { Min = new XYZ(0, 0, -10 * Metre), Max = new XYZ(10 * Metre, 8 * Metre, 10 * Metre) } });
            doc.ActiveView = view;
            var outline = new List<Curve>
            {
                Line.CreateBound(new XYZ(0, 0, 3 * Metre), new XYZ(4 * Metre, 0, 3 * Metre)),
                Line.CreateBound(new XYZ(4 * Metre, 0, 3 * Metre), new XYZ(4 * Metre, 2 * Metre, 3 * Metre)),
                Line.CreateBound(new XYZ(4 * Metre, 2 * Metre, 3 * Metre), new XYZ(0, 2 * Metre, 3 * Metre)),
                Line.CreateBound(new XYZ(0, 2 * Metre, 3 * Metre), new XYZ(0, 0, 3 * Metre))
            };
            var floor = doc.AddElement(new Floor(doc) { LevelId = level.Id, Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Floors) });
            floor.AddParameter("Room bounding", StorageType.Integer, 1, (BuiltInParameter)(-1001954));
            floor.Geometry = new GeometryElement(new GeometryObject[] { GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { CurveLoop.Create(outline) }, XYZ.BasisZ, 0.3 * Metre) });
            var section = new DefaultSettings();
            section.Detail.Category = (long)BuiltInCategory.OST_DuctCurves;
            section.Target.Host.Level = level;
            var options = new CompositeSettings
            {
                Sections = new List<SettingsBase> { section },
                Filters = new List<ElementTagExport.ExportOptions>
                {
                    new ElementTagExport.ExportOptions { Category = BuiltInCategory.OST_MechanicalEquipment },
                    new ElementTagExport.ExportOptions { Category = BuiltInCategory.OST_DuctCurves }
                }
            };

            var info = Assert.IsType<BundleContext>(options.ToExtractionResult(doc, view));

            Assert.Same(doc, info.Document);
            // The view state of a plan: looking down Z, one crop polygon (closed rectangle) from the crop box.
            Assert.Same(view, info.Profile.ActiveView);
            Assert.Equal(SharedKindI.Kind1, info.Profile.Alignment);
            Assert.Equal(1, info.Profile.Border.Z, 9);
            Geometry.Polyline crop = Assert.Single(info.Profile.Cells);
            Assert.Equal(5, crop.Corners.Count);
            Assert.Equal(10, crop.Corners.Max(p => p.X), 6);
            Assert.Equal(8, crop.Corners.Max(p => p.Y), 6);
            Assert.True(info.Profile.ElementMap.ContainsKey(-1L));
            // The section hosted on the level is grouped by it; the level gives a pose at its elevation.
            Assert.Same(section, Assert.Single(info.SectionsByLevel[level.Id.Value]));
            Assert.Equal(3, Assert.Single(info.Sheets).Location.Z, 6);
            // The floor gives its top and bottom faces.
            Assert.Equal(2, info.Views.Count);
            // The filters' categories are tagged, but for the MEP curve ones (alternate categories); a plan
            // excludes the horizontal host categories.
            Assert.Equal(new List<BuiltInCategory> { BuiltInCategory.OST_MechanicalEquipment }, info.IncludedCategories);
            Assert.Contains(BuiltInCategory.OST_Floors, info.ExcludedCategories);
        }

        [Fact]
        public void A_filter_on_a_preset_category_leaves_that_category_in_the_preset_for_later_exports()
        {
            var settings = new BundleContext { Profile = new ViewExportContext { IsPlumbing = true } };
            var filtered = new CompositeSettings { Filters = new List<ElementTagExport.ExportOptions> { new ElementTagExport.ExportOptions { Category = (BuiltInCategory)(-2000190) } } };
            var unfiltered = new CompositeSettings { Filters = new List<ElementTagExport.ExportOptions>() };

            // The filtered export leaves the category out; the next export without that filter has it again.
            Assert.DoesNotContain((BuiltInCategory)(-2000190), settings.GetElementCategories(filtered));
            Assert.Contains((BuiltInCategory)(-2000190), settings.GetElementCategories(unfiltered));
            Assert.Contains((BuiltInCategory)(-2000190), CategoryPresets.PlumbingCategories);
        }
        private static Connector End(MEPCurve curve, XYZ at, MEPSystem system)
        {
            var connector = new Connector(curve.ConnectorManager, at, Domain.DomainHvac) { MEPSystem = system };
            curve.ConnectorManager.Connectors.Insert(connector);
            return connector;
        }

        [Fact]
        public void The_duct_systems_of_the_curves_are_kept_per_document_as_runs_split_where_elements_branch_or_end()
        {
            var doc = new Document("Host", "host.rvt");
            var view = doc.AddElement(new ViewPlan(doc));
            var system = doc.AddElement(new Autodesk.Revit.DB.Mechanical.MechanicalSystem(doc) { BoundingBox = new BoundingBoxXYZ { Min = XYZ.Zero, Max = new XYZ(20, 1, 1) } });
            var family = doc.AddElement(new Family(doc));
            family.AddParameter("Part type", StorageType.Integer, 0, BuiltInParameter.FAMILY_CONTENT_PART_TYPE);
            var symbol = doc.AddElement(new FamilySymbol(doc) { Family = family });
            FamilyInstance Instance(BuiltInCategory category, XYZ at)
            {
                var instance = doc.AddElement(new FamilyInstance(doc) { TypeId = symbol.Id, Category = doc.Settings.Categories.get_Item(category) });
                instance.MEPModel.ConnectorManager.Connectors.Insert(new Connector(instance.MEPModel.ConnectorManager, at, Domain.DomainHvac) { MEPSystem = system });
                system.Elements.Add(instance);
                return instance;
            }
            var fan = Instance(BuiltInCategory.OST_MechanicalEquipment, XYZ.Zero);
            var terminal = Instance(BuiltInCategory.OST_DuctTerminal, new XYZ(20, 0, 0));
            system.BaseEquipment = fan;
            var first = Autodesk.Revit.DB.Mechanical.Duct.Create(doc, ElementId.InvalidElementId, ElementId.InvalidElementId, ElementId.InvalidElementId, XYZ.Zero, new XYZ(10, 0, 0));
            var second = Autodesk.Revit.DB.Mechanical.Duct.Create(doc, ElementId.InvalidElementId, ElementId.InvalidElementId, ElementId.InvalidElementId, new XYZ(10, 0, 0), new XYZ(20, 0, 0));
            fan.MEPModel.ConnectorManager.Connectors.Cast<Connector>().Single().ConnectTo(End(first, XYZ.Zero, system));
            End(first, new XYZ(10, 0, 0), system).ConnectTo(End(second, new XYZ(10, 0, 0), system));
            End(second, new XYZ(20, 0, 0), system).ConnectTo(terminal.MEPModel.ConnectorManager.Connectors.Cast<Connector>().Single());

            var settings = new BundleContext { Profile = new ViewExportContext { ActiveView = view } };
            settings.ProcessMepCurvesByDocument(new List<Element> { fan, first, second, terminal });

            List<List<ElementId>> groups = settings.ParameterPaths["host.rvt"];

            // Each duct also reaches back to the element before it, so it has two neighbours and ends
            // the run it is in; the next run starts after it.
            string Name(ElementId id) => id == fan.Id ? "fan" : id == first.Id ? "first" : id == second.Id ? "second" : id == terminal.Id ? "terminal" : id.ToString();
            Assert.Equal(new[] { "fan,first", "second,terminal" }, groups.Select(g => string.Join(",", g.Select(Name))));
        }
    }
}
