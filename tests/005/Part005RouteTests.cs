using System.Collections.Generic;
using System.Linq;
using CurveIntersections;
using Geometry;
using Materials;
using CurveSettings = Materials.CurveSettings;
using Xunit;

namespace Tests.Part005
{
    public class Part005RouteTests
    {
        /// <summary>
        /// The assignment solver finds the cheapest one-to-one choice of columns; this
        /// matrix needs both matrix adjustments and an augmenting path after the greedy stars.
        /// </summary>
        [Fact]
        public void SolveAssignmentFindsTheCheapestAssignment()
        {
            var costs = new double[,] { { 4, 1, 3 }, { 2, 0, 5 }, { 3, 2, 2 } };

            Assert.Equal(new[] { 1, 0, 2 }, costs.SolveAssignment());

            // More columns than rows: each row still gets its own column.
            var wide = new double[,] { { 5, 1, 9, 9 }, { 1, 2, 9, 9 } };
            Assert.Equal(new[] { 1, 0 }, wide.SolveAssignment());
        }

        /// <summary>
        /// The parallel sweep's cells: a cell's phase wraps negative coordinates, and its
        /// neighbourhood is the (2r+1)^2 block around it, and a box falls in the cell of its centre.
        /// </summary>
        [Fact]
        public void GridCellsWrapIntoPhasesAndNeighbourhoods()
        {
            Assert.Equal(3, RoutePlanner.ComputeWrappedIndex(3, -1, 1));
            Assert.Equal(0, RoutePlanner.ComputeWrappedIndex(-2, 4, 1));
            var block = RoutePlanner.EnumerateNeighborCells((0, 0), 1).ToList();
            Assert.Equal(9, block.Distinct().Count());
            Assert.Equal(4, block.Select(c => RoutePlanner.ComputeWrappedIndex(c.Item1, c.Item2, 1)).Distinct().Count());
            // A box centred at (-0.5, 1.5) lies in cell (-1, 1): floor, not truncation.
            var bounds = new Geometry.BoundingVolume { Min = new Geometry.Point2 { X = -1, Y = 1 }, Max = new Geometry.Point2 { X = 0, Y = 2 } };
            Assert.Equal((-1, 1), RoutePlanner.ToCellCoordinate(bounds, 1.0));
        }

        /// <summary>
        /// The annealing step's acceptance: a move cheaper than the current choice is taken even
        /// when it is no better than the best seen and the temperature is nearly cold, while a
        /// worse move is then refused.
        /// </summary>
        [Fact]
        public void AnnealingAcceptsCheaperMovesWhenCold()
        {
            var random = new System.Random(1);

            Assert.True(RoutePlanner.ShouldAccept(2, 3, 1.0e-3, random));
            Assert.False(RoutePlanner.ShouldAccept(4, 3, 1.0e-3, random));
        }

        /// <summary>
        /// The search: annealing leaves the short leader whose tag covers the other
        /// element's tag for the free one (no collision left), the improvement sweep keeps it (the
        /// colliding option is over its load bar), and the refinement halves its leader once: the
        /// next half would bring the tag within its clearance of the element's outline.
        /// </summary>
        [Fact]
        public void SearchChoosesFreePlacementAndShortensItsLeader()
        {
            Barrier Square(double x, double y, double half) => new Barrier { Points = new List<Point2> { new Point2 { X = x - half, Y = y - half }, new Point2 { X = x + half, Y = y - half }, new Point2 { X = x + half, Y = y + half }, new Point2 { X = x - half, Y = y + half } } };
            BoundingVolume Box(double x, double y) => new BoundingVolume { Min = new Point2 { X = x - 1, Y = y - 0.5 }, Max = new Point2 { X = x + 1, Y = y + 0.5 } };
            var sampleA = new Sample { Finish = new CurveInfo { Outline = Square(0, 0, 1) }, Outline = Square(0, 0, 1), Texture = new CurveSettings { PointSets = { new PointSet { Size = new PointSize { TextSize = 0.5 } } } } };
            var sampleB = new Sample();
            var tagB = new Candidate { Owner = sampleB, Shape = new FragmentShape { BoundingBox = Box(20, 0) }, State = new PlacementState { LeaderLength = 1 } };
            var shortA = new Candidate { Owner = sampleA, Shape = new FragmentShape { BoundingBox = Box(20, 0.5), Leader = new Vector3 { X = 3 } }, State = new PlacementState { LeaderLength = 3 } };
            var freeA = new Candidate { Owner = sampleA, Shape = new FragmentShape { BoundingBox = Box(0, 8), Outline = new Barrier { Points = Square(0, 8, 1).Points }, Leader = new Vector3 { Y = 8 } }, State = new PlacementState { LeaderLength = 8 } };
            Runtime2.Instance.Network = new SolverConfig { Hints = { new Hint { Settings = new SearchSettings(), Samples = { sampleA } } } };
            Runtime2.Instance.Search = new Contracts.SearchContext();
            Runtime2.Instance.Search.SearchOptions.Stats = new Contracts.SearchStats { FailuresPerGroup = 10, Iterations = 200, StartTemperature = 1.0 };
            var options = new List<List<Fragment>> { new List<Fragment> { freeA, shortA }, new List<Fragment> { tagB } };

            var routes = options.AnnealSolution();
            Assert.Same(freeA, routes[0]);
            Assert.Equal(0, routes.Sum(route => route.State.Collisions));

            routes.ImproveSolution(options);
            Assert.Same(freeA, routes[0]);
            Assert.Equal(4, freeA.Shape.Leader.Y, 9);
            Assert.Equal(4, freeA.State.LeaderLength, 9);
            Assert.Equal(3.5, freeA.Shape.BoundingBox.Min.Y, 9);
        }
    }
}
