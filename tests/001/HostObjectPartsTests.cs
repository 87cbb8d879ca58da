using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using App.Contracts3;
using RevitExtensions;
using Xunit;

namespace Tests.Part001
{
    /// <summary>A host (wall, floor, roof) into analysis regions (ElementConverters.GetHostObjectParts, .Parts) on a stand-in document.</summary>
    public class Part001HostObjectPartsTests
    {
        [Fact]
        public void A_floor_whose_analytical_boundary_is_open_becomes_the_region_of_its_top_face_at_its_mid_plane_with_its_types_layer_and_is_cached()
        {
            var document = new Document();
            var floorType = document.AddElement(new FloorType(document) { Name = "Slab 300", FamilyName = "Floor", Category = Category.GetCategory(document, BuiltInCategory.OST_Floors) });
            floorType.CompoundStructure = CompoundStructure.CreateSimpleCompoundStructure(new[] { new CompoundStructureLayer(0.3 / 0.3048, MaterialFunctionAssignment.Structure, ElementId.InvalidElementId) });
            var corners = new[] { new XYZ(0, 0, 0), new XYZ(20, 0, 0), new XYZ(20, 10, 0), new XYZ(0, 10, 0) };
            var outline = CurveLoop.Create(Enumerable.Range(0, 4).Select(i => (Curve)Line.CreateBound(corners[i], corners[(i + 1) % 4])).ToList());
            var floor = document.AddElement(new Floor(document) { Name = "Slab", TypeId = floorType.Id, Category = floorType.Category });
            floor.Geometry = new GeometryElement(new GeometryObject[] { GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { outline }, -XYZ.BasisZ, 1) });
            floor.AnalyticalModel = new Autodesk.Revit.DB.Structure.Analytical.AnalyticalModel(document);
            floor.AnalyticalModel.Curves.Add(Line.CreateBound(corners[0], corners[1]));
            floor.AnalyticalModel.Curves.Add(Line.CreateBound(corners[1], corners[2]));

            Assert.Null(ElementExtensions.GetAnalyticalCurves(floor));
            var cache = new Dictionary<string, List<IEntity>>();
            var regions = floor.GetHostObjectParts(null, cache);
            var region = Assert.Single(regions);

            var points = region.Entries.SelectMany(e => new[] { ((Geometry.LineSegment)e.Anchor).First, ((Geometry.LineSegment)e.Anchor).Second }).ToList();
            Assert.Equal(4, region.Entries.Count);
            // The type's one structural layer gives the thickness; the top face (at 0) is lowered by half of it.
            double thickness = ElementConverters.ConvertToInternal(0.3 / 0.3048, SpecTypeId.SectionDimension);
            Assert.Equal(thickness, Assert.IsType<Pricing.MarkerStyle>(region.Info).Size, 9);
            Assert.All(points, p => Assert.Equal(-thickness / 2, p.Z, 9));
            Assert.Equal(6.096, points.Max(p => p.X), 9);
            Assert.Equal("Slab", region.Description);
            Assert.Same(region, Assert.Single(floor.GetHostObjectParts(null, cache)));
        }
    }
}
