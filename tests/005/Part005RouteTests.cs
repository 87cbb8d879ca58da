using System.Linq;
using CurveIntersections;
using Xunit;

namespace Tests.Part005
{
    public class Part005RouteTests
    {
        /// <summary>
        /// Job 5: the assignment solver finds the cheapest one-to-one choice of columns; this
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
    }
}
