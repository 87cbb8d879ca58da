using System.Collections.Generic;
using App.Models3;
using Geometry;
using Geometry4;
using Xunit;

namespace Tests.Part001
{
    public class Part001LibStructureTests
    {
        static Route At(double x, double y) => new Route { Source = new Vector3D { X = x, Y = y, Z = 0 } };

        [Fact]
        public void IndexedFacesSplitIntoOneClosedRegionPerFace()
        {
            // Two faces over five points: a unit square (0-1-2-3) and a triangle (1-4-2); each
            // face is closed back to its first point, one region edge per side.
            var faces = new RecordCollection
            {
                Description = "deck",
                Entries = new List<Route> { At(0, 0), At(1, 0), At(1, 1), At(0, 1), At(2, 0.5) },
                Lines = new List<SampleBatch>
                {
                    new SampleBatch { Samples = new List<int> { 0, 1, 2, 3 } },
                    new SampleBatch { Samples = new List<int> { 1, 4, 2 } },
                },
            };
            List<Catalog2> regions = faces.SplitIntoSubstructures();
            Assert.Equal(2, regions.Count);
            Assert.Equal(4, regions[0].Entries.Count);
            Assert.Equal(3, regions[1].Entries.Count);
            Assert.All(regions, region => Assert.Equal("deck", region.Description));

            // Fewer than three entries, or no face lists, give nothing.
            Assert.Null(new RecordCollection { Entries = new List<Route> { At(0, 0), At(1, 0) }, Lines = faces.Lines }.SplitIntoSubstructures());
            Assert.Null(new RecordCollection { Entries = faces.Entries, Lines = new List<SampleBatch>() }.SplitIntoSubstructures());
        }
    }
}
