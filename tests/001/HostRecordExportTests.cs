using System.Collections.Generic;
using Autodesk.Revit.DB;
using App.Contracts3;
using RevitExtensions;
using Xunit;

namespace Tests.Part001
{
    /// <summary>Host elements into the own records (ElementConverters.7dbdbca4…, ElementConverters.cs, .3) on a stand-in document.</summary>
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
            Assert.Equal(3 * 0.3048, node.Body.Origin.X, 9);
            Assert.Equal(5 * 0.3048, node.Body.Origin.Z, 9);
            Assert.Equal(1, node.Body.AxisX.Y, 9);
            Assert.Equal(-1, node.Body.AxisY.X, 9);
            Assert.Equal(1, node.Body.AxisZ.Z, 9);
            // No size parameter: the node keeps no section, and the converted type rides along.
            Assert.Null(node.Section);
            Assert.Single(node.Collection);
            Assert.Same(node, instance.ConvertFamilyInstance(null, cache));
        }
    }
}
