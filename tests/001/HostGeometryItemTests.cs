using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using RevitExtensions;
using Xunit;

namespace Tests.Part001
{
    /// <summary>An element's geometry as own meshes (ElementExtensions.Parameters GetGeometryItems) on a stand-in document.</summary>
    public class Part001HostGeometryItemTests
    {
        [Fact]
        public void Faces_are_triangulated_and_free_curves_become_segment_meshes()
        {
            var doc = new Document("items");
            var element = doc.AddElement(new Floor(doc));
            var outline = new List<Curve> { Line.CreateBound(new XYZ(0, 0, 0), new XYZ(4, 0, 0)), Line.CreateBound(new XYZ(4, 0, 0), new XYZ(4, 2, 0)), Line.CreateBound(new XYZ(4, 2, 0), new XYZ(0, 2, 0)), Line.CreateBound(new XYZ(0, 2, 0), new XYZ(0, 0, 0)) };
            var edge = Line.CreateBound(new XYZ(0, 0, 5), new XYZ(3, 0, 5));
            element.Geometry = new GeometryElement(new GeometryObject[] { GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { CurveLoop.Create(outline) }, XYZ.BasisZ, 1), edge });

            var items = element.GetGeometryItems(new Autodesk.Revit.DB.Options());

            // Six box faces, each a mesh of triangles over its corners, then the free line as one segment.
            Assert.Equal(7, items.Count);
            Assert.All(items.Take(6), mesh => Assert.True(mesh.Ranges.Count >= 2 && mesh.Positions.Count >= 4));
            var line = items.Last();
            Assert.Single(line.Ranges);
            Assert.Equal(0.9144, line.Positions.Last().X, 6); // 3 ft in metres
            Assert.Null(((Element)null).GetGeometryItems(new Autodesk.Revit.DB.Options()));
        }
    }
}
