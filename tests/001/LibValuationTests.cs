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
            Assert.Equal(0.75, SectionExtensions.ConvertKQToDoubleValue(loads), 9);
            Assert.Equal(0, SectionExtensions.ConvertKQToDoubleValue(null));
        }

        [Fact]
        public void TheNearestCurveOfABindingIsTheLowestPieceOfItsOutline()
        {
            var corners = new[] { (0, 0, 1), (4, 0, 1), (4, 2, 3), (0, 2, 3), (0, 0, 1) }.Select(c => new Geometry.Vector3D { X = c.Item1, Y = c.Item2, Z = c.Item3 }).ToList();
            var contract = new Model.ContractRecord { Start = new Geometry.ConstraintGroup(new Geometry.Polyline { Corners = corners }, new List<Geometry.Curve2>()) };
            Geometry.Curve2 lowest = SectionExtensions.FindNearestCurve((Model.IParentBinding)contract);
            Assert.Equal(1, App.Geometry.GeometryExtensions3.StartPoint(lowest).Z, 9);
            Assert.Equal(1, App.Geometry.GeometryExtensions3.GetValue(lowest).Z, 9);
        }
    }
}
