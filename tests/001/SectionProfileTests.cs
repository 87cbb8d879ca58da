using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using RevitExtensions;
using Xunit;

namespace Tests.Part001
{
    /// <summary>Cross-section of a family type read from its geometry (ElementConverters.GetSectionProfile -> GetFaceEdgeProfile).</summary>
    public class Part001SectionProfileTests
    {
        [Fact]
        public void A_type_without_a_section_shape_is_profiled_from_its_bottom_face_centred_on_its_centroid()
        {
            var doc = new Document("sections");
            var family = doc.AddElement(new Family(doc) { Name = "Custom post", FamilyPlacementType = FamilyPlacementType.OneLevelBased });
            var symbol = doc.AddElement(new FamilySymbol(doc) { Name = "P1", Family = family });
            symbol.Activate();
            var outline = new List<Curve> { Line.CreateBound(new XYZ(5, 5, 0), new XYZ(6, 5, 0)), Line.CreateBound(new XYZ(6, 5, 0), new XYZ(6, 5.5, 0)),
                Line.CreateBound(new XYZ(6, 5.5, 0), new XYZ(5, 5.5, 0)), Line.CreateBound(new XYZ(5, 5.5, 0), new XYZ(5, 5, 0)) };
            symbol.Geometry = new GeometryElement(new GeometryObject[] { GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { CurveLoop.Create(outline) }, XYZ.BasisZ, 3) });
            var cache = new Dictionary<string, List<App.Contracts3.IEntity>>();

            var profile = symbol.GetSectionProfile(null, cache);

            var curves = Assert.IsType<App.Curves.EmptyCalibration>(profile).Items;
            Assert.Equal(4, curves.Count);
            var ends = curves.Cast<Geometry.LineSegment>().SelectMany(c => new[] { c.First, c.Second }).ToList();
            Assert.Equal(0, ends.Average(p => p.X), 6);
            Assert.Equal(0, ends.Average(p => p.Y), 6);
            Assert.True(ends.Max(p => p.X) - ends.Min(p => p.X) > ends.Max(p => p.Y) - ends.Min(p => p.Y));
            Assert.Equal("P1", profile.Name);
            Assert.Same(profile, symbol.GetSectionProfile(null, cache));
        }
    }
}
