using System;
using System.Collections.Generic;
using System.Linq;
using App.Tracks;
using Configuration;
using SeriesAnalysis;
using Xunit;

namespace Tests.Part001
{
    public class Part001LibSeriesAnalysisTests
    {
        static TrackData Points(params double[][] points) =>
            SeriesFactory.ToSample(points.Select(p => p.ToList()).ToList());

        [Fact]
        public void RigidAlignmentFindsTheRotationAndTranslationBetweenTwoPointSets()
        {
            var reference = Points(new[] { 0.0, 0, 0 }, new[] { 2.0, 0, 0 }, new[] { 0.0, 1, 0 }, new[] { 0.0, 0, 3 });
            // The same points turned 90 degrees about Z and moved by (5, -1, 2).
            var candidate = Points(new[] { 5.0, -1, 2 }, new[] { 5.0, 1, 2 }, new[] { 4.0, -1, 2 }, new[] { 5.0, -1, 5 });

            var fit = ConformerClusterer.ComputeDistance(new ValidationOptions { IsEnabled = false }, reference, candidate);

            Assert.True(fit.First < 1e-9, "alignment error " + fit.First);
            for (int i = 0; i < 4; i++)
                for (int k = 0; k < 3; k++)
                    Assert.Equal(((IEntryList)reference).Entries[i].Samples[k], fit.Second[i].Samples[k], 6);
        }

        class Note : App.Contracts3.IRecord
        {
            public string Text { get; set; }
        }

        [Fact]
        public void AMemberHoldingPlainTextGivesNoSeries()
        {
            Assert.Null(SeriesFactory.ToSeries(new Note { Text = "north wall" }, "Text"));
        }

        [Fact]
        public void GroupStatisticsGiveMinimumMaximumAndDeviationPerSeries()
        {
            var group = SeriesFactory.ToDataset(Points(new[] { 1.0, 10 }));
            group.Groups = new List<TrackData> { Points(new[] { 1.0, 10 }), Points(new[] { 3.0, 14 }) };

            var stats = group.ComputeStats();

            Assert.Single(stats);
            Assert.Equal(new[] { 3.0, 14 }, stats[0].MaxValues);
            // Root mean square distance of the measurements from the group's own series.
            Assert.Equal(Math.Sqrt(2), stats[0].Weights[0], 9);
            Assert.Equal(Math.Sqrt(8), stats[0].Weights[1], 9);
        }
    }
}
