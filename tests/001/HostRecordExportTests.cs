using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using App.Contracts3;
using RevitExtensions;
using Xunit;

namespace Tests.Part001
{
    /// <summary>Host elements into the own records (ElementConverters.Spatial, ElementConverters.cs, .Placement) on a stand-in document.</summary>
    public class Part001HostRecordExportTests
    {
        [Fact]
        public void A_family_instance_becomes_a_component_node_framed_by_its_placement_and_is_cached_by_id()
        {
            var document = new Document();
            var symbol = document.AddElement(new FamilySymbol(document) { Name = "600x600", FamilyName = "Anchor plate", Category = Category.GetCategory(document, BuiltInCategory.OST_GenericModel) });
            var instance = document.AddElement(new FamilyInstance(document) { Symbol = symbol, TypeId = symbol.Id, Location = new LocationPoint(new XYZ(3, 4, 5)), HandOrientation = XYZ.BasisY, FacingOrientation = -XYZ.BasisX });
            var cache = new Dictionary<string, List<IEntity>>();

            var node = instance.ConvertFamilyInstance(null, cache);

            Assert.Equal(instance.GetFamilyAndTypeName(), node.Description);
            // The origin in model units (feet to metres), the axes those of the placement.
            Assert.Equal(3 * 0.3048, node.Body.Rotation.X, 9);
            Assert.Equal(5 * 0.3048, node.Body.Rotation.Z, 9);
            Assert.Equal(1, node.Body.AxisX.Y, 9);
            Assert.Equal(-1, node.Body.AxisY.X, 9);
            Assert.Equal(1, node.Body.AxisZ.Z, 9);
            // No size parameter: the node keeps no section, and the converted type rides along.
            Assert.Null(node.NodeInfo);
            Assert.Single(node.Collection);
            Assert.Same(node, instance.ConvertFamilyInstance(null, cache));
        }

        [Fact]
        public void A_floor_becomes_one_order_per_top_face_with_its_outline_and_its_types_layers_shared_and_cached()
        {
            var document = new Document();
            var concrete = document.AddElement(new Material(document) { Name = "Concrete" });
            var floorType = document.AddElement(new FloorType(document) { Name = "Slab 250", FamilyName = "Floor", Category = Category.GetCategory(document, BuiltInCategory.OST_Floors) });
            floorType.CompoundStructure = CompoundStructure.CreateSimpleCompoundStructure(new[] { new CompoundStructureLayer(0.25 / 0.3048, MaterialFunctionAssignment.Structure, concrete.Id) });
            var corners = new[] { new XYZ(0, 0, 0), new XYZ(20, 0, 0), new XYZ(20, 10, 0), new XYZ(0, 10, 0) };
            var outline = CurveLoop.Create(Enumerable.Range(0, 4).Select(i => (Curve)Line.CreateBound(corners[i], corners[(i + 1) % 4])).ToList());
            var floor = document.AddElement(new Floor(document) { TypeId = floorType.Id, Category = floorType.Category });
            floor.Geometry = new GeometryElement(new GeometryObject[] { GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { outline }, -XYZ.BasisZ, 1) });
            var cache = new Dictionary<string, List<IEntity>>();

            var orders = floor.ExportFloors(null, cache);

            // One top face: one order, its outline as records, the floor's kind and name.
            var order = Assert.Single(orders);
            Assert.NotEmpty(order.Lines);
            Assert.Equal(App.Models4.UnitCode.Floors, order.Priority);
            Assert.Equal(floor.GetFamilyAndTypeName(), order.Description);
            // The type's one layer: its material and its width in display units (as the section readers take it).
            var layers = floorType.ExportLayers(null, null, cache);
            Assert.Same(layers, order.Contact);
            var layer = Assert.Single(layers.Entries);
            Assert.Equal("Concrete", layer.Details.Description);
            Assert.Equal(ElementConverters.ConvertToInternal(0.25 / 0.3048, SpecTypeId.SectionDimension), layer.Weight, 9);
            Assert.Same(orders.Single(), floor.ExportFloors(null, cache).Single());
        }
            [Fact]
        public void A_ceiling_becomes_a_workspace_of_its_bottom_outline_with_its_types_layers_and_no_hatch_without_a_pattern()
        {
            var document = new Document();
            var board = document.AddElement(new Material(document) { Name = "Gypsum" });
            var ceilingType = document.AddElement(new CeilingType(document) { Name = "Board 15", FamilyName = "Compound Ceiling", Category = Category.GetCategory(document, BuiltInCategory.OST_Ceilings) });
            ceilingType.CompoundStructure = CompoundStructure.CreateSimpleCompoundStructure(new[] { new CompoundStructureLayer(0.015 / 0.3048, MaterialFunctionAssignment.Finish1, board.Id) });
            var corners = new[] { new XYZ(0, 0, 9), new XYZ(12, 0, 9), new XYZ(12, 8, 9), new XYZ(0, 8, 9) };
            var outline = CurveLoop.Create(Enumerable.Range(0, 4).Select(i => (Curve)Line.CreateBound(corners[i], corners[(i + 1) % 4])).ToList());
            var ceiling = document.AddElement(new Ceiling(document) { TypeId = ceilingType.Id, Category = ceilingType.Category });
            ceiling.Geometry = new GeometryElement(new GeometryObject[] { GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { outline }, XYZ.BasisZ, 0.05) });
            var cache = new Dictionary<string, List<IEntity>>();

            var workspace = ceiling.ConvertCeiling(null, cache);

            // One bottom face without holes: its loop is the source; the type's layers are the owner.
            var loop = Assert.IsType<Geometry.ConstraintGroup>(workspace.Source);
            Assert.Empty(loop.Children);
            Assert.Equal(ceiling.GetFamilyAndTypeName(), workspace.Description);
            Assert.Equal("Gypsum", Assert.Single(workspace.Owner.Entries).Details.Description);
            // The material has no surface pattern: no hatch lines, so nothing is fitted.
            Assert.Empty(workspace.Items);
            Assert.Same(workspace, ceiling.ConvertCeiling(null, cache));
        }
            [Fact]
        public void A_curtain_panel_with_its_cell_outline_becomes_a_record_of_that_outline_and_its_types_materials_without_caching_the_panel()
        {
            var document = new Document();
            var glass = document.AddElement(new Material(document) { Name = "Glass" });
            var panelType = document.AddElement(new PanelType(document) { Name = "Glazed 24", FamilyName = "System Panel", Category = Category.GetCategory(document, BuiltInCategory.OST_CurtainWallPanels) });
            panelType.SetMaterialQuantity(glass.Id, 1, 0.02);
            var panel = document.AddElement(new Panel(document) { Symbol = panelType, TypeId = panelType.Id, Category = panelType.Category });
            var cell = new Geometry.ConstraintGroup(new Geometry.Polyline(), new List<Geometry.Curve2>());
            var cache = new Dictionary<string, List<IEntity>>();

            var record = panel.ResolveFamilyInstanceOfType(cell, null, cache);

            Assert.Same(cell, record.Recipient);
            Assert.Equal(panel.GetFamilyAndTypeName(), record.Description);
            var layers = panelType.GetLayerMap(null, cache);
            Assert.Same(layers, record.Signer);
            Assert.Equal("Glass", Assert.Single(layers.Entries).Description);
            // The type's map is shared through the cache; the panel's record is made anew each time.
            Assert.Same(layers, panel.ResolveFamilyInstanceOfType(cell, null, cache).Signer);
            Assert.NotSame(record, panel.ResolveFamilyInstanceOfType(cell, null, cache));
        }
    }
}
