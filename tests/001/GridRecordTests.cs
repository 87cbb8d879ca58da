using System.Collections.Generic;
using Autodesk.Revit.DB;
using Geometry;
using LineSegment = Geometry.LineSegment;
using RevitExtensions;
using Xunit;

namespace Tests.Part001
{
    /// <summary>A grid record into a host grid through ElementConverters.ToElementOrReport (.Records ResolveElement, ElementConverters.Grids.cs).</summary>
    public class Part001GridRecordTests
    {
        [Fact]
        public void A_straight_grid_record_becomes_a_named_grid_along_its_line_and_is_reused_by_its_id()
        {
            var document = new Document();
            var entry = new App.Configuration.SettingEntry { Description = "A", Target = new LineSegment { First = new Vector3D { X = 0, Y = 0, Z = 0 }, Second = new Vector3D { X = 12, Y = 0, Z = 0 } } };
            var created = new Dictionary<System.Guid, List<long>>();

            var grid = Assert.IsType<Grid>(entry.ToElementOrReport(document, null, created));

            Assert.Equal("A", grid.Name);
            Assert.IsType<Line>(grid.Curve);
            Assert.Equal(new[] { grid.Id.Value }, created[entry.UniqueId]);
            Assert.Same(grid, entry.ToElementOrReport(document, null, created));
        }
    }
}
