using System.Collections.Generic;
using System.Linq;
using Geometry;
using Model.Tags;
using TrackGeometry;
using Xunit;

namespace Tests.Part003
{
    /// <summary>Panels: 003's Panels/Generation/PanelFactory runs through its part 001
    /// twin TrackGeometry.TrackBuilder (003 CreateScene(anchors, outline) = CreateLoopFromStations,
    /// CreateSheet(anchors, group, profiles) = BuildSectionFromStations).</summary>
    public class Part003PanelTests
    {
        private static Link Station(double x) => TrackBuilder.CreateStation(new Vector3D { X = x, Y = 0, Z = 0 }, new Vector3 { X = 1, Y = 0, Z = 0 });

        /// <summary>A free chain of four stations gets one panel per edge and none for the closing
        /// edge; with the gap enabled, the middle section is emitted twice and nine point pairs of
        /// that row (18 faces) are left open.</summary>
        [Fact]
        public void FreeChainGetsOnePanelPerEdgeWithTheGapLeftOpen()
        {
            var spec = TrackBuilder.CreateDefaultModuleSpec();
            spec.Finish = TrackBuilder.CreateGapSettings(true, 10, 0.15);
            var specs = new List<Profile> { spec };
            var path = TrackBuilder.BuildPath(specs);

            var group = TrackBuilder.BuildSectionFromStations(new List<Link> { Station(0), Station(10), Station(20), Station(30) }, path, specs);

            var stage = Assert.Single(group.Stages);
            Assert.Equal(3, stage.Layouts.Count);
            Assert.All(stage.Layouts, l => Assert.Equal(TagStyle.Free, l.Alignment));
            Assert.Equal(3, stage.Previews.Count);
            Assert.Equal(3, group.Textures.Count);

            int points = path.Primary[0].Points.Count;
            Assert.Equal(2 * 23 + 4 + 4, points);
            var mesh = stage.Layouts[0].Transformation;
            Assert.Equal(4 * points, mesh.Positions.Count);
            Assert.Equal(3 * (points - 1) - 18, mesh.Ranges.Count);
        }
    }
}
