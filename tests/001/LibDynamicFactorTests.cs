using System.Linq;
using Geometry4;
using Ledger.Scaling;
using Pricing;
using Xunit;

namespace Tests.Part001
{
    public class Part001LibDynamicFactorTests
    {
        [Fact]
        public void FactorsAttachedToARecordAreReadBackInTheirFixedOrderAndAnyValueOtherThanOneIsSeen()
        {
            IEdgeReference plain = new LineStyle();
            // No factor component attached: no values, nothing differs from one.
            Assert.Null(plain.ToValueArray());
            Assert.False(plain.HasNonUnitValue());

            // AddComponent attaches to a copy; the factors come back as Eta, Iota, Theta, Kappa, ...
            var factors = new TenFactors { Eta = 1, Iota = 2, Theta = 3, Kappa = 1, Mu = 1, Lambda = 1, Nu = 1, Xi = 1, Omicron = 1, Pi = 1 };
            var scaled = (IEdgeReference)Diagnostics.ObjectExtensions.AddComponent(plain, factors);
            Assert.Equal(new double[] { 1, 2, 3, 1, 1, 1, 1, 1, 1, 1 }, scaled.ToValueArray());
            Assert.True(scaled.HasNonUnitValue());
            Assert.Null(plain.ToValueArray());
        }

        [Fact]
        public void AGroupLayerIsWeighedByItsItemsBiasesOverTheirPivots()
        {
            // Biases 1 and 3 sum to 4, so the two pivots weigh 0.25 and 0.75; an item without a
            // pivot is left out.
            var steel = new Annotations3.SummaryRecord { Description = "steel" };
            var timber = new Annotations3.SummaryRecord { Description = "timber" };
            IEdgeReference group = new GroupRecord
            {
                Items = new System.Collections.Generic.List<ScaleRecord>
                {
                    new ScaleRecord { Pivot = steel, Bias = 1 },
                    new ScaleRecord { Bias = 5 },
                    new ScaleRecord { Pivot = timber, Bias = 3 },
                },
            };
            var weighted = group.DispatchToWeighted();
            Assert.Equal(new[] { 0.25, 0.75 }, weighted.Weights);
            Assert.Same(timber, weighted.Elements[1].Links[0]);
        }

        private sealed class KeyHolder : App.Contracts3.IValueHolder
        {
            public object Value { get; set; }
        }

        [Fact]
        public void AHandlerAttachesOnlyWhenItIsAValueHolderCarriedByEveryItemOfTheSeries()
        {
            var keyed = new App.Models3.DataRecord();
            keyed.Origin.Add(new KeyHolder { Value = "A" });
            var cell = new App.Profiles2.ValueCell();
            var series = new App.Contracts3.EntityList<App.Models3.DataRecord> { Entries = new System.Collections.Generic.List<App.Models3.DataRecord> { keyed } };
            ((App.Profiles2.ISeriesHolder<App.Models3.DataRecord>)cell).Series = series;
            Assert.True(cell.CanAttachHandler(typeof(KeyHolder)));
            // Not a value holder.
            Assert.False(cell.CanAttachHandler(typeof(string)));
            // An item carrying no components.
            series.Entries.Add(new App.Models3.DataRecord());
            Assert.False(cell.CanAttachHandler(typeof(KeyHolder)));
        }

        [Fact]
        public void AGroupLayersBoundaryListsEachItemAsASampleOfItsPivotWeighedByItsBias()
        {
            // Every item, with or without a pivot, becomes one sample (an item without a pivot
            // gives a sample with no node); the list is named after the group.
            var steel = new Annotations3.SummaryRecord { Description = "steel" };
            IEdgeReference group = new GroupRecord
            {
                Description = "deck",
                Items = new System.Collections.Generic.List<ScaleRecord>
                {
                    new ScaleRecord { Pivot = steel, Bias = 2, Description = "a" },
                    new ScaleRecord { Bias = 5, Description = "b" },
                },
            };
            var boundary = group.ToBoundary();
            Assert.Equal("deck", boundary.Description);
            Assert.Equal(new[] { 2.0, 5.0 }, boundary.Entries.Select(e => e.Weight));
            Assert.Same(steel, boundary.Entries[0].Details.Links[0]);
            Assert.Null(boundary.Entries[1].Details);
        }

        [Fact]
        public void ALayerWhoseValueFallsShortOfItsThicknessGetsARemainderEntryWithoutNode()
        {
            // Value 10 + 4 x 0.5 = 12 (trapezoid with Upper 1, Lower 4), thickness 10 + 4 = 14:
            // the element samples share the value, a remainder of 2 without details fills up.
            var segment = new SegmentRecord { Start = new Annotations3.ScoreRecord(), End = new Annotations3.ScoreRecord(), Duration = 10, Lower = 4, Upper = 1 };
            var boundary = ((IEdgeReference)segment).ToBoundary();
            var last = boundary.Entries.Last();
            Assert.Null(last.Details);
            Assert.Equal(2, last.Weight, 9);
            Assert.Equal(12, boundary.Entries.Take(boundary.Entries.Count - 1).Sum(e => e.Weight), 9);
        }

        [Fact]
        public void ARegionBecomesASurfaceOrAWallShellAsItsFillStyleSaysWithItsDetailsAsBoundary()
        {
            var corners = new System.Collections.Generic.List<Geometry.Vector3D>
            {
                new Geometry.Vector3D { X = 0, Y = 0 }, new Geometry.Vector3D { X = 4, Y = 0 }, new Geometry.Vector3D { X = 4, Y = 3 },
                new Geometry.Vector3D { X = 0, Y = 3 }, new Geometry.Vector3D { X = 0, Y = 0 },
            };
            var region = ModelFactory.CreateRegion(new Geometry.Polyline { Corners = corners }, null, new MarkerStyle { Size = 2, Description = "slab" }, null, "floor");
            // A slab is a surface model (OrderRecord); the marker's one sample, weighed by its size, is its boundary.
            var surface = (Model.OrderRecord)ModelFactory.CreateModelForRegion(region, App.Models3.FillStyle.Slab);
            Assert.Equal("floor", surface.Description);
            // (EntryList is named in two referenced parts: typed here through the call that makes one.)
            var boundary = Like(region.Info.ToBoundary(), surface.Target);
            Assert.Equal(2, boundary.Entries.Single().Weight);
            Assert.NotNull(surface.Origin15);
            // A wall is a shell model (PaymentRecord) of the same boundary.
            var shell = (Model.PaymentRecord)ModelFactory.CreateModelForRegion(region, App.Models3.FillStyle.Wall);
            Assert.Equal("floor", shell.Description);
            Assert.Equal(2, Like(boundary, shell.Receipt).Entries.Single().Weight);
        }

        [Fact]
        public void AGroupLayerIsAsThickAsItsItemsBiasesTogether()
        {
            // Reached through the layers' dispatch; a missing item adds nothing.
            IEdgeReference group = new GroupRecord { Items = new System.Collections.Generic.List<ScaleRecord> { new ScaleRecord { Bias = 2 }, null, new ScaleRecord { Bias = 3 } } };
            Assert.Equal(5, group.GetThicknessDynamic());
        }

        private static T Like<T>(T pattern, object value) => (T)value;
    }
}
