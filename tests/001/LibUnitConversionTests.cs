using System.Collections.Generic;
using App.Graph2;
using Measurement.Aggregation;
using Settings.Options;
using UnitConversions;
using Xunit;

namespace Tests.Part001
{
    public class Part001LibUnitConversionTests
    {
        [Fact]
        public void NamedUnitsConvertBothWaysAndUnknownUnitsGiveNaN()
        {
            // Mode3 is feet per second squared: 1 m/s2 is about 3.28084 ft/s2, by name or by option.
            Assert.Equal(3.28084, 1.0.ConvertAccelerationToNamedUnit("Mode3"), 4);
            Assert.Equal(1.0, 3.28084.ConvertAccelerationFromNamedUnit(ViewFilterMode.Mode3), 4);
            Assert.True(double.IsNaN(1.0.ConvertAccelerationToNamedUnit("no such unit")));
            Assert.True(double.IsNaN(double.NaN.ConvertAccelerationFromNamedUnit(ViewFilterMode.Mode3)));
            // Volume: one cubic foot is 0.0283168 cubic metres.
            Assert.Equal(0.0283168, 1.0.ConvertUnit7ToUnit11(), 6);
        }

        [Fact]
        public void MassFractionAndMolalityUnitsAreFoundByTheirOptionNames()
        {
            // Pattern6 is grams per kilogram and Fill3 moles per kilogram.
            Assert.Equal(1000.0, 1.0.ConvertMassFractionToNamedUnit("Pattern6"), 6);
            Assert.Equal(1.0, 1000.0.ConvertMassFractionFromNamedUnit("Pattern6"), 6);
            Assert.Equal(1000.0, 1.0.ConvertMolalityToNamedUnit("Fill3"), 6);
        }

        [Fact]
        public void SeriesWeightsAreScaledToSumToOne()
        {
            var nodes = new List<Node> { new Node(), new Node(), new Node() };
            var weighted = SeriesConversions.ToWeighted(nodes, new[] { 2.0, 3.0, 5.0 });
            Assert.Equal(0.2, weighted.Weights[0], 12);
            Assert.Equal(0.3, weighted.Weights[1], 12);
            Assert.Equal(0.5, weighted.Weights[2], 12);
            Assert.Null(SeriesConversions.ToWeighted(nodes, new[] { 1.0 }));
        }
    }
}
