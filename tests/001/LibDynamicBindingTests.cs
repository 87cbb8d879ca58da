using System;
using System.Linq;
using Geometry4;
using Pricing;
using Xunit;

namespace Tests.Part001
{
    public class Part001LibDynamicBindingTests
    {
        [Fact]
        public void RangeModelsFromTheFactoryAreValuedByTheOverloadOfTheirRangesRuntimeType()
        {
            // A plain range (RangeRecord) is valued at its minimum; its void fraction is the
            // Minimum x Maximum rectangle outside a circle of diameter Minimum: (8 - pi) / 8.
            ChannelRecord plain = ModelFactory.CreateRangeModel(5, 2, 4);
            Assert.IsType<RangeRecord>(plain.Range);
            Assert.Equal(2, plain.GetPartialVolume());
            Assert.Equal((8 - Math.PI) / 8, plain.GetSurfaceArea(), 9);
            // A bounded range (MeasurementRecord) is valued at its start: (20 - pi - 4) / 20.
            ChannelRecord bounded = ModelFactory.CreateBoundedRange(5, 4, 2, 5);
            Assert.IsType<MeasurementRecord>(bounded.Range);
            Assert.Equal(4, bounded.GetPartialVolume());
            Assert.Equal((20 - Math.PI - 4) / 20, bounded.GetSurfaceArea(), 9);
            // Any other range reaches the IRange fallback: NaN.
            Assert.True(double.IsNaN(new ChannelRecord { Range = new OtherRange() }.GetPartialVolume()));
            // The factories refuse a weight under the minimum and a start under the middle.
            Assert.Null(ModelFactory.CreateRangeModel(1, 2, 4));
            Assert.Null(ModelFactory.CreateBoundedRange(5, 1, 2, 5));
        }

        [Fact]
        public void SegmentIsWeightedOverTheNodesOfItsStartAndEndByTrapezoidShares()
        {
            // Area = Duration + Gain x Loss / 2 (Lower 0) = 10 + 1.5; the end takes Gain x Loss = 3,
            // the start the rest (8.5); the shares are scaled to sum to one.
            var start = new Annotations3.ScoreRecord();
            var end = new Annotations3.ScoreRecord();
            var segment = new SegmentRecord { Start = start, End = end, Duration = 10, Gain = 2, Loss = 1.5, Upper = 1 };
            App.Graph2.NodeSet set = segment.ToWeighted();
            Assert.Same(start, set.Elements[0].Links[0]);
            Assert.Same(end, set.Elements[1].Links[0]);
            Assert.Equal(8.5 / 11.5, set.Weights[0], 9);
            Assert.Equal(3 / 11.5, set.Weights[1], 9);
            // A segment without its end element is refused.
            Assert.Null(new SegmentRecord { Start = start, Upper = 1 }.ToWeighted());
        }

        [Fact]
        public void FactorsWhoseSourceHasNoStrengthGiveTheSourceNoShareOfTheSegment()
        {
            // The source's strength is 0, so the start does not blend with it: the start and end
            // keep their trapezoid shares (8.5 and 3 of 11.5) and the source gets none.
            var start = new Annotations3.ScoreRecord();
            var end = new Annotations3.ScoreRecord();
            var source = new Annotations3.ScoreRecord();
            var segment = new SegmentRecord { Start = start, End = end, Duration = 10, Gain = 2, Loss = 1.5, Upper = 1 };
            App.Graph2.NodeSet set = segment.ToWeighted(new Ledger.Scaling.ScalarFactors { Source = source, Factor = 1 });
            Assert.Same(source, set.Elements[2].Links[0]);
            Assert.Equal(8.5 / 11.5, set.Weights[0], 9);
            Assert.Equal(3 / 11.5, set.Weights[1], 9);
            Assert.Equal(0, set.Weights[2], 9);
        }

        [Fact]
        public void AShapeStylesFactorsBlendIntoItsStartWhenOnlyTheStartIsAScoreRecord()
        {
            // The start (a score record) blends with the source by Factor / Strength = 1 / 4; the
            // end (no score record) keeps its node. Start and end weigh Left = 1 and
            // Right x 2 Top / Bottom = 1, so after scaling: start 0.375, source 0.125, end 0.5.
            var start = new Annotations3.ScoreRecord { Weight = 2 };
            var end = new Annotations3.ItemRecord { Cost = 3 };
            var source = new Annotations3.ScoreRecord { Weight = 4 };
            var style = new ShapeStyle { Start = start, End = end, Left = 1, Right = 1, Top = 1, Bottom = 2 };
            App.Graph2.NodeSet set = ((IEdgeReference)style).DispatchToWeighted(new Ledger.Scaling.ScalarFactors { Source = source, Factor = 1 });
            Func<object, double> weightOf = record => set.Weights[set.Elements.ToList().FindIndex(node => node.Links[0] == record)];
            Assert.Equal(0.375, weightOf(start), 9);
            Assert.Equal(0.125, weightOf(source), 9);
            Assert.Equal(0.5, weightOf(end), 9);
        }

        [Fact]
        public void TheTorsionConstantOfARectangleFollowsTheSeriesAndMeetsTheSquaresNearEqualSides()
        {
            // Half-sides a = 2, b = 1: a b^3 (16/3 - 3.36 b/a (1 - b^4 / (12 a^4))) = 7.3242.
            Assert.Equal(7.3242, Geometry.Sections.SectionFactory.CreateRoundedRectangle(4, 2, 0).GetTorsionConstant(), 4);
            // Sides just apart give about the square's 2.25 a^4 (half-side 1).
            Assert.Equal(2.25, Geometry.Sections.SectionFactory.CreateRoundedRectangle(2, 2.00001, 0).GetTorsionConstant(), 2);
        }

        [Fact]
        public void ASegmentCostsItsEndRateOverGainTimesLossAndItsStartRateOverTheRestOfItsArea()
        {
            // Area 11.5 as above: the end rate (4) prices Gain x Loss = 3, the start rate (2) the
            // other 8.5, chosen at run time by the record's type.
            var segment = new SegmentRecord { Start = new Annotations3.ItemRecord { Cost = 2 }, End = new Annotations3.ItemRecord { Cost = 4 }, Duration = 10, Gain = 2, Loss = 1.5, Upper = 1 };
            Assert.Equal(8.5 * 2 + 3 * 4, ((IEdgeReference)segment).ToDouble(), 9);
            // A fill style with a ratio Saturation/Exposure outside (0, 1] has no cost.
            var fill = new FillStyle { Primary = new Annotations3.ItemRecord { Cost = 1 }, Saturation = 2, Exposure = 1 };
            Assert.True(double.IsNaN(((IEdgeReference)fill).ToDouble()));
        }

        [Fact]
        public void AMaterialsShearModulusIsItsElasticModulusOverTwiceOnePlusItsPoissonRatio()
        {
            // E / (2 (1 + nu)) over the makers' defaults, each record holding them under its own names.
            Assert.Equal(3.3e10 / 2.4, ModelFactory.CreateConcreteMaterial("concrete").ComputeEffectiveLength(), 0);
            Assert.Equal(2.1e11 / 2.6, ModelFactory.CreateSteelMaterial("steel").ComputeEffectiveLength(), 0);
            Assert.Equal(7e10 / 2.68, ModelFactory.CreateAluminumMaterial("aluminium").ComputeEffectiveLength(), 0);
        }

        private class OtherRange : App.Contracts3.EntityBase, IRange
        {
        }
    }
}
