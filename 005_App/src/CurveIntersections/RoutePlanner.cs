using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Analytics2;
using App.Strings;
using AssemblyHooks;
using Contracts;
using CurveGeometry;
using Frames;
using Geometry;
using Materials;

namespace CurveIntersections
{
    public static partial class RoutePlanner
    {
        /// <summary>
        /// Yields (2r+1)^2 cells, including the centre cell itself. Radius 1 gives 9 cells.
        /// </summary>
        public static IEnumerable<(int, int)> EnumerateNeighborCells((int cx, int cy) cell, int radius) {
            for (int dx = -radius; dx <= radius; dx++)
                for (int dy = -radius; dy <= radius; dy++)
                    yield return (cell.cx + dx, cell.cy + dy);
        }

        /// <summary>
        /// Gives the phase of a cell: both coordinates are taken mod (radius+1). The extra +size
        /// keeps negative coordinates in range. For example, (3, -1) with radius 1 gives x = 1 and
        /// y = 1, so the phase is 1*2 + 1 = 3.
        /// </summary>
        public static int ComputeWrappedIndex(int x, int y, int radius)
        {
            int size = radius + 1;
            int wrappedX = (x % size + size) % size;
            int wrappedY = (y % size + size) % size;
            return wrappedX * size + wrappedY;
        }

        public static (int, int) ToCellCoordinate(BoundingVolume bounds, double cellSize) {
            var centerX = 0.5 * (bounds.DFJ.DLr + bounds.DFj.DLr);
            var centerY = 0.5 * (bounds.DFJ.DLS + bounds.DFj.DLS);
            // Floor, not truncation, so -0.5 cells maps to -1 rather than 0. Otherwise cells would
            // double up around zero.
            int cx = (int)Math.Floor(centerX / cellSize);
            int cy = (int)Math.Floor(centerY / cellSize);
            return (cx, cy);
        }

        /// <summary>
        /// This is a Hungarian-style assignment solver. It overwrites the cost matrix. Marker 1
        /// means starred and marker 2 means primed. The loop ends when the starred columns equal
        /// the row count, so it assumes there are no more rows than columns.
        /// </summary>
        public static int[] SolveAssignment(this double[,] costs)
        {
            int n = costs.GetLength(0);
            int m = costs.GetLength(1);
            costs.SubtractRowMinima(n, m);
            bool[] rowCovered = new bool[n];
            bool[] colCovered = new bool[m];
            byte[,] markers = new byte[n, m];
            for (int row = 0; row < n; row++)
            {
                for (int col = 0; col < m; col++)
                {
                    // Builds the greedy initial star set: at most one star per row and per column.
                    if (costs[row, col] == 0.0 && !rowCovered[row] && !colCovered[col])
                    {
                        markers[row, col] = 1;
                        rowCovered[row] = true;
                        colCovered[col] = true;
                    }
                }
            }
            // The covers were used only to build the initial stars. They are cleared before step
            // 1.
            ResetCovers(rowCovered, colCovered, m, n);
            // m*n entries is enough room for any alternating path.
            var path = new hp[m * n];
            hp startZero = null;
            int step = 1;
            while (step != -1)
            {
                switch (step)
                {
                    case 1:
                        step = CoverColumnsWithZeros(markers, colCovered, m, n);
                        break;
                    case 2:
                        step = FindPrimeZeros(costs, markers, rowCovered, colCovered, m, n, ref startZero);
                        break;
                    case 3:
                        step = AugmentPath(markers, rowCovered, colCovered, m, n, path, startZero);
                        break;
                    case 4:
                        step = AdjustMatrix(costs, rowCovered, colCovered, m, n);
                        break;
                }
            }
            return markers.ExtractAssignments(n, m);
        }

        public static void SubtractRowMinima(this double[,] costs, int rows, int cols)
        {
            for (int row = 0; row < rows; row++)
            {
                double min = double.MaxValue;
                for (int col = 0; col < cols; col++)
                {
                    double cost = costs[row, col];
                    min = Math.Min(min, cost);
                }
                for (int col = 0; col < cols; col++) costs[row, col] -= min;
            }
        }

        public static int CoverColumnsWithZeros(byte[,] markers, bool[] colCovered, int cols, int rows)
        {
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    if (markers[row, col] == 1) colCovered[col] = true;
                }
            }
            int colCount = 0;
            for (int i = 0; i < cols; i++) if (colCovered[i]) colCount++;
            // All rows are assigned once the covered columns equal the row count.
            if (colCount == rows) return -1; else return 2;
        }

        public static int FindPrimeZeros(double[,] costs, byte[,] markers, bool[] rowCovered, bool[] colCovered, int cols, int rows, ref hp startZero)
        {
            while (true)
            {
                var zero = FindUncoveredZero(costs, rowCovered, colCovered, cols, rows);
                // With no uncovered zero left, the matrix must be adjusted (step 4) to create one.
                if (zero.DbS == -1) return 4;
                markers[zero.DbS, zero.Dbs] = 2;
                int starColumn = FindStarInRow(markers, cols, zero.DbS);
                if (starColumn != -1)
                {
                    rowCovered[zero.DbS] = true;
                    colCovered[starColumn] = false;
                }
                else
                {
                    // A prime with no star in its row starts an augmenting path (step 3).
                    startZero = zero;
                    return 3;
                }
            }
        }

        public static int AugmentPath(byte[,] markers, bool[] rowCovered, bool[] colCovered, int cols, int rows, hp[] path, hp startZero)
        {
            int count = 0;
            path[0] = startZero;
            while (true)
            {
                // The path alternates between the starred zero in the prime's column and the
                // primed zero in that star's row, until a column has no star.
                int row = FindStarInColumn(markers, rows, path[count].Dbs);
                if (row == -1) break;
                count++; path[count] = new hp() { DbS = row, Dbs = path[count - 1].Dbs };
                int col = FindPrimeInRow(markers, cols, path[count].DbS);
                count++; path[count] = new hp() { DbS = path[count - 1].DbS, Dbs = col };
            }
            // Along the path, stars are unstarred and primes are starred. This gives one more star
            // than before.
            FlipAugmentingPath(markers, path, count + 1);
            ResetCovers(rowCovered, colCovered, cols, rows);
            ClearPrimes(markers, cols, rows);
            return 1;
        }

        /// <summary>
        /// Adds the smallest uncovered value to covered rows and subtracts it from uncovered
        /// columns. Cells in a covered row and an uncovered column are left unchanged. At least one
        /// new uncovered zero appears.
        /// </summary>
        public static int AdjustMatrix(double[,] costs, bool[] rowCovered, bool[] colCovered, int cols, int rows)
        {
            double minVal = FindMinUncovered(costs, rowCovered, colCovered, cols, rows);
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    if (rowCovered[row]) costs[row, col] += minVal;
                    if (!colCovered[col]) costs[row, col] -= minVal;
                }
            }
            return 2;
        }

        /// <summary>
        /// A row with no star keeps the default value 0.
        /// </summary>
        public static int[] ExtractAssignments(this byte[,] markers, int rows, int cols)
        {
            int[] assignments = new int[rows];
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    if (markers[row, col] == 1) { assignments[row] = col; break; }
                }
            }
            return assignments;
        }

        public static double FindMinUncovered(double[,] costs, bool[] rowCovered, bool[] colCovered, int cols, int rows)
        {
            double min = double.MaxValue;
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    if (!rowCovered[row] && !colCovered[col]) min = Math.Min(min, costs[row, col]);
                }
            }
            return min;
        }

        public static int FindStarInRow(byte[,] markers, int cols, int row)
        {
            for (int col = 0; col < cols; col++) if (markers[row, col] == 1) return col;
            return -1;
        }

        public static int FindStarInColumn(byte[,] markers, int rows, int col)
        {
            for (int row = 0; row < rows; row++) if (markers[row, col] == 1) return row;
            return -1;
        }

        public static int FindPrimeInRow(byte[,] markers, int cols, int row)
        {
            for (int col = 0; col < cols; col++) if (markers[row, col] == 2) return col;
            return -1;
        }

        public static hp FindUncoveredZero(double[,] costs, bool[] rowCovered, bool[] colCovered, int cols, int rows)
        {
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    if (costs[row, col] == 0.0 && !rowCovered[row] && !colCovered[col]) return new hp() { DbS = row, Dbs = col };
                }
            }
            return new hp() { DbS = -1, Dbs = -1 };
        }

        public static void FlipAugmentingPath(byte[,] markers, hp[] path, int length)
        {
            for (int z = 0; z < length; z++)
            {
                switch (markers[path[z].DbS, path[z].Dbs])
                {
                    case 1: markers[path[z].DbS, path[z].Dbs] = 0; break;
                    case 2: markers[path[z].DbS, path[z].Dbs] = 1; break;
                }
            }
        }

        public static void ClearPrimes(byte[,] markers, int cols, int rows)
        {
            for (int z = 0; z < rows; z++) for (int w = 0; w < cols; w++) { if (markers[z, w] == 2) markers[z, w] = 0; }
        }

        public static void ResetCovers(bool[] rowCovered, bool[] colCovered, int cols, int rows)
        {
            for (int z = 0; z < rows; z++) rowCovered[z] = false; for (int z = 0; z < cols; z++) colCovered[z] = false;
        }

        public static void ReportStage(string message)
        {
            Logger.x636610a557f725c0(new RY { Djv = message });
        }

        /// <summary>
        /// Only worse candidates can be accepted here, with probability exp(-delta/T). For example,
        /// delta 1 at T 1 gives about 0.37. An equal cost is never accepted.
        /// </summary>
        public static bool ShouldAccept(double candidateCost, double currentCost, double temperature, Random random) {
            bool accept = false;
            if (candidateCost > currentCost)
            {
                double probability = double.NaN;
                double delta = candidateCost - currentCost;
                try { probability = Math.Exp(-delta / temperature); }
                catch { return false; }
                if (!double.IsNaN(probability) && probability > random.NextDouble()) { accept = true; }
            }
            return accept;
        }

        public static void ForwardMatchingLog(object sender, LogEventArgs e) {
            if (e.Djv.Contains(StringTable.GetString879()))
            {
                Logger.x49e47c507682c670(e);
            }
        }

        public static void ForwardFilteredLog(object sender, LogEventArgs e) {
            if (e.Djv.Contains(StringTable.aaO()) || e.Djv.Contains(StringTable.aao()) || e.Djv.Contains(StringTable.aaP()) || e.Djv.Contains(StringTable.aap()))
            {
                Logger.x49e47c507682c670(e);
            }
        }

    }
}
