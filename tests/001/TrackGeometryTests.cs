using System;
using System.Collections.Generic;
using System.Linq;
using Model.Tags;
using TrackGeometry;
using Xunit;

namespace Tests.Part001
{
    /// <summary>Sweep and track solids (TrackGeometry/TrackBuilder.cs).</summary>
    public class Part001TrackGeometryTests
    {
        private static (Frame2 loop, Section path, Group2 group) BuildTrack(TagLevel mode)
        {
            var layout = TrackBuilder.CreateDefaultLayout();
            layout.Mode = mode;
            var loop = TrackBuilder.CreateLoopFromLayout(layout);
            var specs = new List<Profile> { TrackBuilder.CreateDefaultModuleSpec() };
            var path = TrackBuilder.BuildPathOnLoop(specs, loop);
            return (loop, path, TrackBuilder.BuildSectionFromLoop(loop, path, layout, specs));
        }

        /// <summary>A rounded track: one bay per style is swept (plus the mirrored transitions and
        /// the alternate corner), then a copy is placed at every station of the loop, its mesh
        /// starting at that station.</summary>
        [Fact]
        public void RoundedTrackPlacesASweptBayAtEveryStation()
        {
            var (loop, path, group) = BuildTrack(TagLevel.Rounded);

            var stage = Assert.Single(group.Stages);
            Assert.Equal(new[] { TagStyle.Long, TagStyle.Short, TagStyle.Corner, TagStyle.CornerAlt, TagStyle.LongToCorner,
                    TagStyle.CornerToLong, TagStyle.CornerToShort, TagStyle.ShortToCorner }.OrderBy(s => s),
                stage.Layouts.Select(l => l.Alignment).OrderBy(s => s));

            int points = path.Primary[0].Points.Count;
            var longBay = stage.Layouts.Single(l => l.Alignment == TagStyle.Long);
            Assert.Equal(3 * points, longBay.Transformation.Positions.Count);
            Assert.Equal(2 * (points - 1), longBay.Transformation.Ranges.Count);
            Assert.Equal(2, stage.Layouts.Single(l => l.Alignment == TagStyle.LongToCorner).Segments.Count);

            Assert.Equal(loop.Links.Count, stage.Previews.Count);
            Assert.Equal(loop.Links.Count, group.Textures.Count);
            for (int i = 0; i < loop.Links.Count; i++)
            {
                var first = stage.Previews[i].Transformation.Positions[0];
                Assert.Equal(loop.Links[i].Origin22.X, first.X, 6);
                Assert.Equal(loop.Links[i].Origin22.Y, first.Y, 6);
            }
        }

        /// <summary>In rectangular mode only the two side bays are swept, and the edges that cross
        /// from one side to the next (the shared corner stations) get no bay.</summary>
        [Fact]
        public void RectangularTrackSkipsTheCornerCrossings()
        {
            var (loop, _, group) = BuildTrack(TagLevel.Rectangular);

            var n = loop.Annotations.Count;
            int crossings = Enumerable.Range(0, n).Count(b => loop.Annotations[b] != loop.Annotations[(b + 1) % n]);
            Assert.Equal(4, crossings);
            Assert.Equal(new[] { TagStyle.Long, TagStyle.Short }.OrderBy(s => s), group.Stages[0].Layouts.Select(l => l.Alignment).OrderBy(s => s));
            Assert.Equal(loop.Links.Count - crossings, group.Stages[0].Previews.Count);
        }
    }
}
