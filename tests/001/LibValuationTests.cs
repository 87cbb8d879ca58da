using System.Collections.Generic;
using System.Linq;
using App.Metrics;
using Forces;
using Valuation;
using Xunit;

namespace Tests.Part001
{
    public class Part001LibValuationTests
    {
        [Fact]
        public void PositionIsValuedByTheOverloadOfItsExtentsRuntimeType()
        {
            // Coefficients4: First + Second - 0.5 Fourth - Third (the example of the source: 13).
            var bar = new LinkedPosition { Schedule = new Mechanics.Frame2(), Exposure = new Coefficients4(10, 5, 1, 2) };
            Assert.Equal(13, bar.ComputeValue(), 9);
            // QuintetValues: First + Second + Third - Fifth - 2 Fourth.
            var quintet = new LinkedPosition { Schedule = new Mechanics.Frame2(), Exposure = new QuintetValues(10, 5, 1, 2, 1) };
            Assert.Equal(11, quintet.ComputeValue(), 9);
            // A position without its frame is reported and valued 0.
            Assert.Equal(0, new LinkedPosition().ComputeValue());
            // The factory refuses a leading size under 1e-06 before building the record.
            Assert.Null(ShapeFactory.CreateCoefficients4(0, 5, 1, 2));
        }

        [Fact]
        public void AMissingQuintetIsValuedZero()
        {
            var helper = typeof(SectionExtensions).GetMethod("AdjustedValueOfQuintet", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            Assert.Equal(0.0, (double)helper.Invoke(null, new object[] { null }));
        }

        [Fact]
        public void APositionsBarIsCheckedForItsDiameterBeforeItsShape()
        {
            // The extent's Upper is the bar diameter: unset (0) it is refused before the shape.
            var position = new LinkedPosition { Schedule = new Mechanics.Frame2(), Exposure = new Coefficients3(0.3, 0.2, 0.1) };
            Assert.False(position.IsBuildableShape());
            // Set, the head space (Lower) is held to the kind's factor and the shape's own check
            // decides: a positive first size passes, a zero one does not.
            position.Exposure = new Coefficients3(0.3, 0.2, 0.1) { Upper = 0.01, Lower = 0.05 };
            Assert.True(position.IsBuildableShape());
            position.Exposure = new Coefficients3(0, 0.2, 0.1) { Upper = 0.01, Lower = 0.05 };
            Assert.False(position.IsBuildableShape());
        }

        [Fact]
        public void ASextetFailingTheDraftingCheckIsStillHeldToItsSixthLimit()
        {
            // Fourth 0.1 is under Third / 2 + 0.09 (the drafting check), and Sixth 1 exceeds First 0.3.
            var position = new LinkedPosition { Schedule = new Mechanics.Frame2(), Exposure = new SextetValues(0.3, 0.3, 0.1, 0.1, 0, 1) { Upper = 0.01, Lower = 0.05 } };
            Assert.False(position.IsBuildableShape());
        }

        // Adds an entry of the list's own type (parts 002 and 007 hold other Models types).
        private static void Entry<T>(List<T> entries, string name, double factor, double weight) where T : new()
        {
            dynamic entry = new T();
            entry.Details = new App.Graph2.Node { Name = name, Weight = factor };
            entry.Weight = weight;
            entries.Add(entry);
        }

        [Fact]
        public void ContractGraphWeighsItsEntriesByTheAreaOfItsOutline()
        {
            // A 4 x 4 region (area 16) whose limits list two entries: each gives the area times
            // its weight as lower bound, the area as mean, and that times its node's factor above.
            var entries = ShapeFactory.CreateEntryList();
            Entry(entries.Entries, "A", 1.5, 0.25);
            Entry(entries.Entries, "B", 2, 0.5);
            var corners = new[] { (0, 0), (4, 0), (4, 4), (0, 4), (0, 0) }.Select(c => new Geometry.Vector3D { X = c.Item1, Y = c.Item2 }).ToList();
            var contract = new Model.ContractRecord { Start = new Geometry.ConstraintGroup(new Geometry.Polyline { Corners = corners }, new List<Geometry.Curve2>()), Limits = entries };

            App.Graph2.Graph3 graph = SectionExtensions.ToGraph((Model.IParentBinding)contract);

            Assert.Equal(2, graph.Nodes.Count);
            App.Graph2.Sample a = graph.Nodes.Single(sample => sample.Anchor.Name == "A");
            Assert.Equal(4, a.LowerBound, 9);
            Assert.Equal(16, a.Mean, 9);
            Assert.Equal(6, a.UpperBound, 9);
            Assert.Equal(16, graph.Nodes.Single(sample => sample.Anchor.Name == "B").UpperBound, 9);
            // An order set without children: its placement's entries share the whole root area.
            var order = new Model.OrderRecord { Origin15 = contract.Start, Target = entries };
            Assert.Equal(6, SectionExtensions.BuildGraph(order).Nodes.Single(sample => sample.Anchor.Name == "A").UpperBound, 9);
            // Limits that are no entry list give no graph.
            Assert.Null(SectionExtensions.ToGraph((Model.IParentBinding)new Model.ContractRecord { Start = contract.Start, Limits = null }));
        }

        [Fact]
        public void ALoadListIsValuedByTheWeightsOfItsEntriesThatHaveANode()
        {
            var loads = ShapeFactory.CreateEntryList();
            Entry(loads.Entries, "A", 1, 0.25);
            Entry(loads.Entries, "B", 1, 0.5);
            Entry(loads.Entries, "C", 1, 7);
            loads.Entries[2].Details = null;
            // The entry without a node is warned about and left out of the sum.
            Assert.Equal(0.75, SectionExtensions.ConvertedValueToDoubleValue(loads), 9);
            Assert.Equal(0, SectionExtensions.ConvertedValueToDoubleValue(null));
        }

        private static Geometry.Polyline Square(double x0, double y0, double size, double z = 0)
        {
            var corners = new[] { (0, 0), (1, 0), (1, 1), (0, 1), (0, 0) }.Select(c => new Geometry.Vector3D { X = x0 + c.Item1 * size, Y = y0 + c.Item2 * size, Z = z }).ToList();
            return new Geometry.Polyline { Corners = corners };
        }

        // A column-like entry: its pivot runs up to (x, y, top), its quote places a 0.2 x 0.2 profile there.
        private static Model.LedgerEntry Column(double x, double y, double top)
        {
            var pivot = new Geometry.LineSegment { First = new Geometry.Vector3D { X = x, Y = y, Z = top - 3 }, Second = new Geometry.Vector3D { X = x, Y = y, Z = top } };
            var profile = new App.Curves.EmptyCalibration(new List<Geometry.Curve2> { Square(-0.1, -0.1, 0.2) });
            return new Model.LedgerEntry { Debit = pivot, Credit = new Loading.PriceQuote { Source = profile } };
        }

        [Fact]
        public void AnEntryGroupIsMadeOnlyWhenItsEntriesSitInsideTheAccountsOutline()
        {
            // A 10 x 10 outline at height 0 whose balance is 0.5.
            var balance = ShapeFactory.CreateEntryList();
            Entry(balance.Entries, "A", 1, 0.5);
            var account = new Model.Account { Owner = new Geometry.ConstraintGroup(Square(0, 0, 10), new List<Geometry.Curve2>()), Balance = balance };

            var entries = new List<Model.LedgerEntry> { Column(2, 2, 0.25), Column(5, 5, 0) };
            Model.EntryGroup group = ShapeFactory.CreateEntryGroup(account, entries, "G");
            Assert.NotNull(group);
            Assert.Same(account, group.Parent);
            Assert.Equal(2, group.Children.Count);
            // An entry whose top is farther from the outline's plane than the balance.
            Assert.Null(ShapeFactory.CreateEntryGroup(account, new List<Model.LedgerEntry> { Column(2, 2, 2) }));
            // An entry outside the outline.
            Assert.Null(ShapeFactory.CreateEntryGroup(account, new List<Model.LedgerEntry> { Column(12, 2, 0) }));
            // An entry inside whose turned profile crosses the outline.
            Assert.Null(ShapeFactory.CreateEntryGroup(account, new List<Model.LedgerEntry> { Column(9.95, 5, 0) }));
            // An entry without a quote, and an account whose balance is zero.
            Assert.Null(ShapeFactory.CreateEntryGroup(account, new List<Model.LedgerEntry> { new Model.LedgerEntry { Debit = entries[0].Debit } }));
            var none = new Model.Account { Owner = account.Owner, Balance = ShapeFactory.CreateEntryList() };
            Assert.Null(ShapeFactory.CreateEntryGroup(none, entries));
        }

        [Fact]
        public void ANodeIsValuedByTheSectionOfItsKind()
        {
            var entries = ShapeFactory.CreateEntryList();
            Entry(entries.Entries, "A", 1.5, 0.25);
            Entry(entries.Entries, "B", 2, 0.5);
            // A 4 x 4 contract (area 16) valued at its area times the summed weights (0.75).
            var contract = new Model.ContractRecord { Start = new Geometry.ConstraintGroup(Square(0, 0, 4), new List<Geometry.Curve2>()), Limits = entries };
            Assert.Equal(12, SectionExtensions.ComputeNodeValue(contract), 9);
            // An order over a 10 x 10 root without children: the whole root area at the same
            // weights (a child's region area is read by the hidden leaf-node name, so it stops here).
            var order = new Model.OrderRecord { Origin15 = new Geometry.ConstraintGroup(Square(0, 0, 10), new List<Geometry.Curve2>()), Target = entries };
            Assert.Equal(75, Measurement.Aggregation.SeriesExtensions2.SumOf(SectionExtensions.BuildCompositeSection(order)), 9);
            // A child without a section makes the whole composite null.
            order.Items.Add(new Model.ContractRecord { Start = contract.Start });
            Assert.Null(SectionExtensions.BuildCompositeSection(order));
            Assert.Null(SectionExtensions.BuildCompositeSection(new Model.OrderRecord()));
            // A note has an empty section.
            Assert.Empty(SectionExtensions.ResolveNodeSection(new Model.NoteRecord()).Values);
        }

        [Fact]
        public void MergingByTypeKeepsEveryIncomingLinkOfATypeTheNodeHad()
        {
            var node = new App.Graph2.Node { Links = new List<App.Graph2.Element2> { new Model.Offsets.WeightOptions(), new Model.Offsets.ScaleOptions() } };
            var source = new App.Graph2.Node { Links = new List<App.Graph2.Element2> { new Model.Offsets.WeightOptions(), new Model.Offsets.WeightOptions() } };
            var merged = Measurement.Aggregation.SeriesExtensions.MergeWith(node, source, true, false);
            Assert.Equal(new[] { node.Links[1], source.Links[0], source.Links[1] }, merged.Links);
        }

        [Fact]
        public void AnOrdersSolidStacksItsLayersEachClosedAtItsOwnTop()
        {
            var entries = ShapeFactory.CreateEntryList();
            Entry(entries.Entries, "A", 1, 0.25);
            Entry(entries.Entries, "B", 1, 0.5);
            var outline = new Geometry.ConstraintGroup(Square(0, 0, 10), new List<Geometry.Curve2> { Square(2, 2, 2) });
            var order = new Model.OrderRecord { Origin15 = outline, Target = entries };
            // Each layer is the outline at its bottom, its two extruded edges and the outline at
            // its top: the second layer runs from 0.25 to 0.75.
            var members = ((Geometry.ShapeGroup)SectionExtensions.BuildSolid(order, true)).Members;
            Assert.Equal(8, members.Count);
            Assert.All(((Geometry.ConstraintGroup)members[3]).Points, point => Assert.Equal(0.25, point.Z, 9));
            Assert.All(((Geometry.ConstraintGroup)members[4]).Points, point => Assert.Equal(0.25, point.Z, 9));
            Assert.All(((Geometry.ConstraintGroup)members[7]).Points, point => Assert.Equal(0.75, point.Z, 9));
        }

        [Fact]
        public void TheNearestCurveOfABindingIsTheLowestPieceOfItsOutline()
        {
            var corners = new[] { (0, 0, 1), (4, 0, 1), (4, 2, 3), (0, 2, 3), (0, 0, 1) }.Select(c => new Geometry.Vector3D { X = c.Item1, Y = c.Item2, Z = c.Item3 }).ToList();
            var contract = new Model.ContractRecord { Start = new Geometry.ConstraintGroup(new Geometry.Polyline { Corners = corners }, new List<Geometry.Curve2>()) };
            Geometry.Curve2 lowest = SectionExtensions.FindNearestCurve((Model.IParentBinding)contract);
            Assert.Equal(1, App.Geometry.GeometryExtensions3.EndPoint(lowest).Z, 9);
            Assert.Equal(1, App.Geometry.GeometryExtensions3.GetValue(lowest).Z, 9);
        }
    }
}
