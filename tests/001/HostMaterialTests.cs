using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using App.Contracts3;
using RevitExtensions;
using Xunit;

namespace Tests.Part001
{
    /// <summary>Host elements' materials and MEP sections into the own records (ElementExtensions.CableTray/.References/.Materials) on a stand-in document.</summary>
    public class Part001HostMaterialTests
    {
        private static Solid Box(Document document, ElementId material)
        {
            var corners = new[] { XYZ.Zero, new XYZ(2, 0, 0), new XYZ(2, 1, 0), new XYZ(0, 1, 0) };
            var solid = GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { CurveLoop.Create(Enumerable.Range(0, 4).Select(i => (Curve)Line.CreateBound(corners[i], corners[(i + 1) % 4])).ToList()) }, XYZ.BasisZ, 3);
            foreach (Face face in solid.Faces) face.MaterialElementId = material;
            return solid;
        }

        [Fact]
        public void A_curtain_panel_in_a_wall_takes_the_wall_types_layers_and_another_instance_its_largest_faces_material_as_one_empty_layer()
        {
            var document = new Document();
            var config = Mapping.ModelExtensions.EnsureRoot(null);
            var brick = document.AddElement(new Material(document) { Name = "Brick" });
            var steel = document.AddElement(new Material(document) { Name = "Steel" });
            var wallType = document.AddElement(new WallType(document) { Name = "Brick 300", Category = Category.GetCategory(document, BuiltInCategory.OST_Walls) });
            wallType.CompoundStructure = CompoundStructure.CreateSimpleCompoundStructure(new[] { new CompoundStructureLayer(1, MaterialFunctionAssignment.Structure, brick.Id) });
            var wall = document.AddElement(new Wall(document) { TypeId = wallType.Id, Category = wallType.Category });
            var panelType = document.AddElement(new FamilySymbol(document) { Name = "Glazed", FamilyName = "Panel", Category = Category.GetCategory(document, BuiltInCategory.OST_CurtainWallPanels) });
            var panel = document.AddElement(new Panel(document) { Symbol = panelType, TypeId = panelType.Id, Category = panelType.Category, Host = wall });
            var postType = document.AddElement(new FamilySymbol(document) { Name = "Post", FamilyName = "Generic", Category = Category.GetCategory(document, BuiltInCategory.OST_GenericModel) });
            var post = document.AddElement(new FamilyInstance(document) { Symbol = postType, TypeId = postType.Id, Category = postType.Category, Geometry = new GeometryElement(new GeometryObject[] { Box(document, steel.Id) }) });
            var cache = new Dictionary<string, List<IEntity>>();

            var layers = panel.GetHostedMaterialAttributes(config, cache);
            var fallback = post.GetHostedMaterialAttributes(config, cache);

            Assert.Equal("Brick", Assert.Single(layers.Entries).Description);
            Assert.Same(layers, wallType.ExportLayers(wall.GetSanitizedParameterText(config), config, cache));
            var entry = Assert.Single(fallback.Entries);
            Assert.Equal("Steel", entry.Description);
            Assert.Equal("Steel", fallback.Description);
            Assert.Equal(0d, entry.Weight);
        }

        [Fact]
        public void A_ducts_and_a_cable_trays_section_frame_is_made_for_the_shape_of_their_connector_size()
        {
            var document = new Document();
            var rectangular = document.AddElement(new Autodesk.Revit.DB.Mechanical.DuctType(document) { Shape = ConnectorProfileType.Rectangular });
            var round = document.AddElement(new Autodesk.Revit.DB.Mechanical.DuctType(document) { Shape = ConnectorProfileType.Round });
            var wide = document.AddElement(new Autodesk.Revit.DB.Mechanical.Duct(document) { TypeId = rectangular.Id, Width = 0.8, Height = 0.4 });
            var pipe = document.AddElement(new Autodesk.Revit.DB.Mechanical.Duct(document) { TypeId = round.Id, Diameter = 0.5 });
            var tray = document.AddElement(new Autodesk.Revit.DB.Electrical.CableTray(document) { Width = 1, Height = 0.3 });

            Assert.IsType<App.Curves.PartialCalibration>(wide.GetDuctInfo().Xaxis);
            Assert.IsType<App.Curves.TwoValueSet>(pipe.GetDuctInfo().Xaxis);
            var sample = tray.BuildCableTrayDescription();
            var section = Assert.IsType<App.Curves.PartialCalibration>(sample.Frame.Xaxis);
            Assert.Equal(section.Secondary * 0.3, section.Primary, 9);
            Assert.Null(sample.Frame.Yaxis);
        }
    }
}
