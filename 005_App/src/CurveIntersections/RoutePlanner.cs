/*
 * Chooses one placement fragment per slot from lists of options and then improves that choice,
 * using static extension helpers over List<Fragment> where options[i] holds the choices for slot
 * i. ImproveSolution swaps items for cheaper feasible options, either in one ordered sweep
 * (ImproveSequential, under 300 items) or by bucketing items into square grid cells and handling
 * cells in parallel phases; both finish with RefineItems and ApplyRelaxation. AnnealSolution is a
 * second search that starts from the cheapest option of each group and tries random swaps under a
 * cooling temperature. IsFeasibleReplacement tests each swap on cloned fragments, so the item list
 * is written only when a swap is taken. A Munkres-style assignment solver over a cost matrix and
 * two log-forwarding filters sit alongside.
 */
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
using Tolerance = Materials.Tolerance;

namespace CurveIntersections
{
    public static partial class RoutePlanner
    {
        /// <summary>
        /// Yields the (2*radius+1)^2 cells of the square block centred on cell, the centre
        /// included. For example, radius 1 around (5,5) gives the nine cells from (4,4) to (6,6). A
        /// negative radius yields nothing.
        /// </summary>
        public static IEnumerable<(int, int)> EnumerateNeighborCells((int cx, int cy) cell, int radius) {
            for (int dx = -radius; dx <= radius; dx++)
                for (int dy = -radius; dy <= radius; dy++)
                    yield return (cell.cx + dx, cell.cy + dy);
        }

        /// <summary>
        /// Maps a cell to a phase number in [0, (radius+1)^2). Cells that share a phase differ by a
        /// nonzero multiple of radius+1 in at least one coordinate, so none of them lies inside
        /// another's neighbour block of that radius.
        /// </summary>
        public static int ComputeWrappedIndex(int x, int y, int radius)
        {
            int size = radius + 1;
            // The extra "+ size" keeps negative coordinates in range. With radius 1, size is 2 and
            // x = -3 gives -3 % 2 = -1, then (-1 + 2) % 2 = 1. With y = 4 the result is 1*2 + 0 =
            // 2.
            int wrappedX = (x % size + size) % size;
            int wrappedY = (y % size + size) % size;
            return wrappedX * size + wrappedY;
        }

        /// <summary>
        /// Buckets a box by its centre, not its corners. For example, Min.X 2 and Max.X 6 give
        /// centre 4, and with cellSize 3 that is column floor(1.33) = 1. Math.Floor sends a centre
        /// of -0.5 to cell -1 rather than 0.
        /// </summary>
        public static (int, int) ToCellCoordinate(BoundingVolume bounds, double cellSize) {
            var centerX = 0.5 * (bounds.Min.X + bounds.Max.X);
            var centerY = 0.5 * (bounds.Min.Y + bounds.Max.Y);
            int cx = (int)Math.Floor(centerX / cellSize);
            int cy = (int)Math.Floor(centerY / cellSize);
            return (cx, cy);
        }

        /// <summary>
        /// Munkres (Hungarian) method on an n-by-m cost matrix. It modifies costs in place. Marker
        /// value 1 is a starred zero and 2 is a primed zero. The result gives, for each row, the
        /// column of that row's star.
        /// </summary>
        public static int[] SolveAssignment(this double[,] costs)
        {
            int n = costs.GetLength(0);
            int m = costs.GetLength(1);
            costs.SubtractRowMinima(n, m);
            bool[] rowCovered = new bool[n];
            bool[] colCovered = new bool[m];
            byte[,] markers = new byte[n, m];
            // Greedy first starring: a zero is starred only if no star exists yet in its row or
            // column. The covers serve only as that bookkeeping and are cleared straight after.
            for (int row = 0; row < n; row++)
            {
                for (int col = 0; col < m; col++)
                {
                    if (costs[row, col] == 0.0 && !rowCovered[row] && !colCovered[col])
                    {
                        markers[row, col] = 1;
                        rowCovered[row] = true;
                        colCovered[col] = true;
                    }
                }
            }
            ResetCovers(rowCovered, colCovered, m, n);
            // Holds the alternating prime/star sequence built in step 3. Each step adds at most
            // one cell per row and column, so m*n slots bound it.
            var path = new MatrixCell[m * n];
            MatrixCell startZero = null;
            int step = 1;
            // Each step function returns the next step to run. Step 1 may return -1 to finish,
            // step 2 goes to 3 or 4, step 3 returns 1 and step 4 returns 2.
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

        /// <summary>
        /// After this, every row holds at least one zero and no negative entry. For example, row
        /// {4, 7, 5} becomes {0, 3, 1}.
        /// </summary>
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

        /// <summary>
        /// Covers each column that holds a star. When the number of covered columns equals the row
        /// count, every row has a star and the solver stops with -1.
        /// </summary>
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
            if (colCount == rows) return -1; else return 2;
        }

        /// <summary>
        /// Keeps priming uncovered zeros. If a prime's row already holds a star, the row is covered
        /// and the star's column is uncovered, which can expose new zeros to prime. A prime with no
        /// star in its row becomes the start of an augmenting path (step 3). If no uncovered zero
        /// is left, the matrix must be adjusted (step 4).
        /// </summary>
        public static int FindPrimeZeros(double[,] costs, byte[,] markers, bool[] rowCovered, bool[] colCovered, int cols, int rows, ref MatrixCell startZero)
        {
            while (true)
            {
                var zero = FindUncoveredZero(costs, rowCovered, colCovered, cols, rows);
                if (zero.Row == -1) return 4;
                markers[zero.Row, zero.Column] = 2;
                int starColumn = FindStarInRow(markers, cols, zero.Row);
                if (starColumn != -1)
                {
                    rowCovered[zero.Row] = true;
                    colCovered[starColumn] = false;
                }
                else
                {
                    startZero = zero;
                    return 3;
                }
            }
        }

        /// <summary>
        /// Builds the path prime, star in its column, prime in that star's row, and so on, until a
        /// column has no star. Flipping it then gives one more star than before. Covers and
        /// leftover primes are cleared so that step 1 recounts from a clean state.
        /// </summary>
        public static int AugmentPath(byte[,] markers, bool[] rowCovered, bool[] colCovered, int cols, int rows, MatrixCell[] path, MatrixCell startZero)
        {
            int count = 0;
            path[0] = startZero;
            while (true)
            {
                int row = FindStarInColumn(markers, rows, path[count].Column);
                if (row == -1) break;
                count++; path[count] = new MatrixCell() { Row = row, Column = path[count - 1].Column };
                int col = FindPrimeInRow(markers, cols, path[count].Row);
                count++; path[count] = new MatrixCell() { Row = path[count - 1].Row, Column = col };
            }
            FlipAugmentingPath(markers, path, count + 1);
            ResetCovers(rowCovered, colCovered, cols, rows);
            ClearPrimes(markers, cols, rows);
            return 1;
        }

        /// <summary>
        /// minVal is the smallest uncovered entry. Covered rows gain it and uncovered columns lose
        /// it, so a cell in neither loses minVal, a cell in both gains it, and the others keep
        /// their value. For example, with minVal 2, an uncovered 2 becomes a new zero for step 2,
        /// while covered zeros stay zero.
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
        /// A row with no star keeps the array default of column 0.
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

        /// <summary>
        /// Returns double.MaxValue when every cell is covered.
        /// </summary>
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

        /// <summary>
        /// These scans return the first matching column or row, or -1 when there is none.
        /// </summary>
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

        /// <summary>
        /// Scans row by row and returns the first uncovered zero. A Row of -1 means none was found.
        /// </summary>
        public static MatrixCell FindUncoveredZero(double[,] costs, bool[] rowCovered, bool[] colCovered, int cols, int rows)
        {
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    if (costs[row, col] == 0.0 && !rowCovered[row] && !colCovered[col]) return new MatrixCell() { Row = row, Column = col };
                }
            }
            return new MatrixCell() { Row = -1, Column = -1 };
        }

        /// <summary>
        /// Stars on the path are unstarred and primes become stars. Any other marker value is left
        /// unchanged.
        /// </summary>
        public static void FlipAugmentingPath(byte[,] markers, MatrixCell[] path, int length)
        {
            for (int z = 0; z < length; z++)
            {
                switch (markers[path[z].Row, path[z].Column])
                {
                    case 1: markers[path[z].Row, path[z].Column] = 0; break;
                    case 2: markers[path[z].Row, path[z].Column] = 1; break;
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

        /// <summary>
        /// Wraps the message in a ProgressStage and passes it to the logger.
        /// </summary>
        public static void ReportStage(string message)
        {
            AssemblyHooks.Logger.LogStage(new ProgressStage { Djv = message });
        }

        /// <summary>
        /// A cheaper candidate is always accepted; a worse one with probability exp(-delta/T). For
        /// example, delta 1 at T 1 gives about 0.37. An equal cost is never accepted.
        /// </summary>
        public static bool ShouldAccept(double candidateCost, double currentCost, double temperature, Random random) {
            // Starts as true only for a strictly cheaper candidate. Only a strictly worse one
            // reaches the random test below.
            bool accept = candidateCost < currentCost;
            if (candidateCost > currentCost)
            {
                double probability = double.NaN;
                double delta = candidateCost - currentCost;
                // If the probability cannot be computed, the candidate is rejected. With
                // temperature 0 the exponent is negative infinity and the probability is 0, which
                // never exceeds NextDouble, so the candidate is rejected too.
                try { probability = Math.Exp(-delta / temperature); }
                catch { return false; }
                if (!double.IsNaN(probability) && probability > random.NextDouble()) { accept = true; }
            }
            return accept;
        }

        /// <summary>
        /// Passes the event to Logger.LogListened only when its Djv text contains the string-table
        /// entry.
        /// </summary>
        public static void ForwardMatchingLog(object sender, LogEventArgs e) {
            if (e.Djv.Contains(StringTable.GetString879()))
            {
                AssemblyHooks.Logger.LogListened(e);
            }
        }

        /// <summary>
        /// Same as ForwardMatchingLog, except that any one of four string-table entries is enough.
        /// </summary>
        public static void ForwardFilteredLog(object sender, LogEventArgs e) {
            if (e.Djv.Contains(StringTable.aaO()) || e.Djv.Contains(StringTable.aao()) || e.Djv.Contains(StringTable.aaP()) || e.Djv.Contains(StringTable.aap()))
            {
                AssemblyHooks.Logger.LogListened(e);
            }
        }


        public static void ImproveSolution(this List<Fragment> items, List<List<Fragment>> options, Dictionary<IMaterialProperties, List<Intersection>> alternatives = null, List<Fragment> fixedItems = null)
        {
            ReportStage(StringTable.aaN());
            // Below 300 items a single ordered sweep is used; above that, the grid-parallel search
            // is used.
            if (items.Count == 0) return;
            if (items.Count < 300)
            {
                ImproveSequential(items, options, alternatives, fixedItems);
            }
            else
            {
                var mode = Runtime2.Instance.Search.SearchOptions.Mode;
                // In fast mode, items whose five state measures are all zero are skipped.
                var isFastMode = mode == default(CurveKind) || mode == CurveKind.Py;
                var gridRadius = 1;
                var cellSize = ComputeThreshold(items);
                // With gridRadius 1 there are (1+1)^2 = 4 phases, so a cell and any cell in its
                // 3x3 block are never handled in the same phase.
                int phaseCount = (gridRadius + 1) * (gridRadius + 1);
                var syncRoot = new object();
                // Null on the first pass, meaning all cells. Later passes revisit only the cells
                // that replacements moved into.
                HashSet<(int, int)> activeCells = null;
                int maxPasses = 3;
                for (int pass = 0; pass < maxPasses; pass++)
                {
                    var changed = false;
                    var changedCells = new ConcurrentDictionary<(int, int), byte>();
                    // Rebuilt on every pass because accepted replacements can land in a different
                    // cell.
                    var cellIndex = BuildCellIndex(items, cellSize);
                    for (int phase = 0; phase < phaseCount; phase++)
                    {
                        // Only cells of the current phase, and on later passes only those also in
                        // activeCells.
                        var cells = cellIndex.Keys.Where(c => (ComputeWrappedIndex(c.Item1, c.Item2, gridRadius) == phase) && ((activeCells == null) || activeCells.Contains(c))).ToList();
                        Parallel.ForEach(cells, cell =>
                        {
                            // Collects the item indexes of the 3x3 block. Every item in this cell
                            // is judged against this local list, not the whole item list.
                            var neighbourIndexes = new HashSet<int>();
                            foreach (var neighbour in EnumerateNeighborCells(cell, gridRadius))
                            {
                                if (cellIndex.TryGetValue(neighbour, out var indexes)) foreach (var index in indexes.ToList()) neighbourIndexes.Add(index);
                            }
                            if (neighbourIndexes.Count == 0) return;
                            var local = neighbourIndexes.ToList().Select(index => items[index]).ToList();
                            var positions = new Dictionary<Fragment, int>(local.Count);
                            // Maps each fragment to its slot in local, so replacements can be
                            // written into local at the right place.
                            for (int i = 0; i < local.Count; i++) positions[local[i]] = i;
                            if (!cellIndex.TryGetValue(cell, out var cellItems)) return;
                            var moved = false;
                            foreach (var itemIndex in cellItems)
                            {
                                var current = items[itemIndex];
                                if (isFastMode && IsEmptyState(current)) continue;
                                if (current is IntersectionResult2 && IsEmptyState(current)) continue;
                                if (!positions.TryGetValue(current, out var position)) continue;
                                var replaced = false;
                                // Once an earlier item of this cell has been replaced, the next
                                // item's cost is propagated against the updated local list before
                                // its metrics are read.
                                if (moved) RouteKernel.PropagateCost(current, local, mode, true);
                                var state = RouteKernel.ToMetrics(current, -1.0);
                                var snapshot = RouteKernel.ToSnapshot(local);
                                foreach (var option in options[itemIndex])
                                {
                                    if (!IsFeasibleReplacement(option, position, local, fixedItems, state, mode)) continue;
                                    var cost = RouteKernel.ComputeCost(option, Tolerance.pT);
                                    // An option must be feasible and strictly cheaper than the
                                    // current bar. After each acceptance, state is rebuilt from
                                    // the new option, so later options must beat it.
                                    if (!(cost < state.Dbx)) continue;
                                    var crossing = GetCrossingCell(current, option, cellSize);
                                    // Only the shared items list and the changed flag are touched
                                    // under the lock. local belongs to this cell's task.
                                    lock (syncRoot) { changed = true; items[itemIndex] = option; }
                                    local[position] = option; replaced = true; moved = true;
                                    state = RouteKernel.ToMetrics(option, cost);
                                    snapshot = RouteKernel.ToSnapshot(local);
                                    // Records the cell that the replacement moved into, if it
                                    // differs from the old one, as a target for the next pass.
                                    if (crossing.HasValue) changedCells.TryAdd(crossing.Value, 0);
                                    // This checks the item being replaced, not the option.
                                    if (isFastMode && IsEmptyState(current)) break;
                                }
                                // Alternatives are tried only when no ordinary option was
                                // accepted, and only for intersections that have a Owner key.
                                if ((!replaced) && (alternatives != null) && (current is Intersection intersection) && (intersection.Owner != null))
                                {
                                    // Without a candidate list for this owner, the loop moves on
                                    // to the next item of the cell.
                                    alternatives.TryGetValue(intersection.Owner, out var candidates);
                                    if (candidates == null) continue;
                                    foreach (var alternative in candidates)
                                    {
                                        if (!IsFeasibleReplacement(alternative, position, local, fixedItems, state, mode)) continue;
                                        var cost = RouteKernel.ComputeCost(alternative, Tolerance.pU);
                                        // Alternatives are priced with Tolerance.pU and compared
                                        // to DbY, not to Dbx. An accepted alternative inherits the
                                        // original intersection's dgE.
                                        if (!(cost < state.DbY)) continue;
                                        var crossing = GetCrossingCell(current, alternative, cellSize);
                                        lock (syncRoot) { changed = true; items[itemIndex] = alternative; }
                                        local[position] = alternative; replaced = true; moved = true;
                                        state = RouteKernel.ToMetrics(alternative, -1.0);
                                        snapshot = RouteKernel.ToSnapshot(local); alternative.dgE = intersection.dgE;
                                        if (crossing.HasValue) changedCells.TryAdd(crossing.Value, 0);
                                        if (isFastMode && IsEmptyState(current)) break;
                                    }
                                }
                            }
                        });
                    }
                    // The pass loop ends early when nothing changed, or when no replacement moved
                    // into another cell.
                    if (!changed) break;
                    var nextCells = changedCells.Keys.ToList();
                    if (nextCells.Count == 0) break;
                    activeCells = new HashSet<(int, int)>(nextCells);
                }
                // These run once after all passes, over the whole list.
                RefineItems(items); ApplyRelaxation(items, fixedItems, mode);
            }
        }

        /// <summary>
        /// Recomputes each item's cost against all items plus the fixed items. Fixed items are read
        /// but not updated.
        /// </summary>
        public static void ApplyRelaxation(this List<Fragment> items, List<Fragment> fixedItems, CurveKind mode)
        {
            var all = fixedItems != null ? items.Concat(fixedItems).ToList() : new List<Fragment>(items);
            Parallel.ForEach(items, item => RouteKernel.PropagateCost(item, all, mode, true));
        }

        /// <summary>
        /// Single in-order sweep over the list; options[index] must exist for every index. A
        /// replacement is written straight into items, so every later item sees it.
        /// </summary>
        public static void ImproveSequential(this List<Fragment> items, List<List<Fragment>> options, Dictionary<IMaterialProperties, List<Intersection>> alternatives = null, List<Fragment> fixedItems = null) {
            if (items.Count == 0) return;
            var mode = Runtime2.Instance.Search.SearchOptions.Mode; var isFastMode = mode == default(CurveKind) || mode == CurveKind.Py;
            var moved = false; var index = 0; while (index < items.Count)
            {
                var current = items[index];
                if (isFastMode && IsEmptyState(current)) { index++; continue; }
                if (current is IntersectionResult2 && IsEmptyState(current)) { index++; continue; }
                var replaced = false;
                // As in the parallel version, once an earlier item changed, this item's cost is
                // recomputed against the current list before its metrics are taken.
                if (moved) RouteKernel.PropagateCost(current, items, mode, true);
                var state = RouteKernel.ToMetrics(current, -1.0);
                var snapshot = RouteKernel.ToSnapshot(items);
                foreach (var option in options[index])
                {
                    if (!IsFeasibleReplacement(option, index, items, fixedItems, state, mode)) continue;
                    var cost = RouteKernel.ComputeCost(option, Tolerance.pT);
                    if (!(cost < state.Dbx)) continue;
                    items[index] = option; replaced = true; moved = true;
                    state = RouteKernel.ToMetrics(option, cost);
                    snapshot = RouteKernel.ToSnapshot(items);
                    if (isFastMode && IsEmptyState(current)) break;
                }
                // Alternatives come into play only when no ordinary option was taken, and only for
                // Intersection items with an Owner that has an entry in alternatives.
                if ((!replaced) && (alternatives != null) && (current is Intersection intersection) && (intersection.Owner != null) && alternatives.TryGetValue(intersection.Owner, out var candidates) && candidates != null)
                {
                    foreach (var alternative in candidates)
                    {
                        if (!IsFeasibleReplacement(alternative, index, items, fixedItems, state, mode)) continue;
                        var cost = RouteKernel.ComputeCost(alternative, Tolerance.pU);
                        if (!(cost < state.DbY)) continue;
                        items[index] = alternative; replaced = true; moved = true;
                        state = RouteKernel.ToMetrics(alternative, -1.0);
                        snapshot = RouteKernel.ToSnapshot(items); alternative.dgE = intersection.dgE;
                        if (isFastMode && IsEmptyState(current)) break;
                    }
                }
                index++;
            }
            RefineItems(items); ApplyRelaxation(items, fixedItems, mode);
        }

        /// <summary>
        /// Cheap check first: the candidate's cost under Tolerance.pt must not exceed Dbz. Then the
        /// candidate is placed among clones of every item and of the fixed items, so the live
        /// fragments stay untouched.
        /// </summary>
        public static bool IsFeasibleReplacement(this Fragment candidate, int index, List<Fragment> items, List<Fragment> fixedItems, ReplacementBars limits, CurveKind mode) {
            if (RouteKernel.ComputeCost(candidate, Tolerance.pt) > limits.Dbz) return false;
            var copies = items.Select(item => CloneItem(item)).ToList();
            var clone = CloneItem(candidate);
            copies[index] = clone;
            var all = copies;
            if (fixedItems != null)
            {
                all = new List<Fragment>(copies);
                all.AddRange(fixedItems.Select(item => CloneItem(item)));
            }
            LoopHelper.PlaceAmong(all, clone, mode);
            // Feasible when Collisions + DbN is at most Dby + DbZ. For example, a load of 1 + 0.5
            // against limits 1 + 0.5 passes, because 1.5 is not greater than 1.5.
            var load = clone.State.Collisions + clone.State.DbN;
            var limit = limits.Dby + limits.DbZ;
            return !(load > limit);
        }
        /// <summary>
        /// Returns null for null. The State is replaced by a new PlacementState with its own
        /// HashSets, so placing the copy cannot change the original's state collections. Other
        /// members are as Cloner.ShallowClone leaves them.
        /// </summary>
        public static Fragment CloneItem(this Fragment item) {
            if (item == null) return null;
            var copy = Cloner.ShallowClone(item);
            copy.State = new PlacementState{ Collisions = item.State.Collisions, LeaderLength = item.State.LeaderLength, Dbl = item.State.Dbl, DbL = item.State.DbL, DbN = item.State.DbN, CollidingPlacements = new HashSet<Fragment>(item.State.CollidingPlacements), CollidingElements = new HashSet<IMaterialProperties>(item.State.CollidingElements), Dbo = new HashSet<CurveInfo>(item.State.Dbo), DbO = new HashSet<CurveInfo>(item.State.DbO), Dbn = new HashSet<CurveInfo>(item.State.Dbn) };
            return copy;
        }

        /// <summary>
        /// True only when all five measures are exactly 0.0.
        /// </summary>
        public static bool IsEmptyState(this Fragment item) { return (item.State.DbL == 0.0) && (item.State.Dbl == 0.0) && (item.State.LeaderLength == 0.0) && (item.State.Collisions == 0.0) && (item.State.DbN == 0.0); }

        /// <summary>
        /// Repeatedly moves each eligible item halfway back along its Leader vector. Each step is kept
        /// only if the cost does not rise, the item does not leave its bounds, and it stays at
        /// least minDistance away. Otherwise the step is undone and refinement of that item stops.
        /// </summary>
        public static void RefineItems(this List<Fragment> items) {
            // Each sample gets its search settings from the hint or level that lists it; samples
            // with no entry are skipped.
            var settings = Runtime2.Instance.Network.Grid; var mode = Runtime2.Instance.Search.SearchOptions.Mode;
            var labels = BuildLabelMap(Runtime2.Instance.Network);
            // The list that each moved item's cost is propagated against. It holds the same
            // fragment objects as items.
            var all = new List<Fragment>(items);
            foreach (var item in items)
            {
                // Skips items without a Leader vector and items that have sub-fragments.
                if ((item?.Shape.Leader == null) || Enumerable.Any(item.Parts)) continue;
                var candidate = item as Candidate;
                if (candidate?.Owner == null) continue;
                var bounds = item.Owner?.Finish?.Outline;
                // An item whose box already touches its owner's finish outline is not moved at
                // all.
                if ((bounds != null) && GeometryExtensions.BoxTouchesOutline(bounds, item.Shape.BoundingBox, 0.000001)) continue;
                var sample = candidate.Owner as Sample;
                if (!labels.TryGetValue(sample, out var searchSettings)) continue;
                var points = item.Owner.Texture.PointSets.First();
                double minDistance = RouteKernel.TagClearance(searchSettings.TagTypes, points);
                // The clearance floor is the larger of the tag clearance and twice the text size.
                // For example, a clearance of 3 and a text size of 2 give 4.
                minDistance = Math.Max(minDistance, points.Size.TextSize * 2);
                // Computed once from the starting shape and reused for every step of this item.
                var span = ComputeSpan(item);
                while (true) {
                    // Half the current Leader, reversed. The loop stops once that step is shorter
                    // than 1e-6.
                    var offset = -GeometryExtensions.UnitVector(item.Shape.Leader, 0.000001) * GeometryExtensions.VectorLength(item.Shape.Leader) / 2.0;
                    if (GeometryExtensions.VectorLength(offset) < 0.000001) break;
                    // Saved so that a rejected step can restore the earlier measures together with
                    // the geometry.
                    var saved = Cloner.ShallowClone(item.State);
                    double before = RouteKernel.ComputeCost(item, Tolerance.pU);
                    LoopHelper.MovePlacement(item, span, offset, null, true);
                    RouteKernel.PropagateCost(item, all, mode, true);
                    LoopHelper.RefreshMeasures(item, Runtime2.Instance.Network, Runtime2.Instance.Search, null, null);
                    double after = RouteKernel.ComputeCost(item, Tolerance.pU);
                    // The step is rejected when the cost rose, the box now touches the outline,
                    // the Leader is shorter than minDistance, or ComputeMinCost is below
                    // minDistance.
                    if (!(!(after > before) && (bounds == null || !GeometryExtensions.BoxTouchesOutline(bounds, item.Shape.BoundingBox, 0.000001)) && !(GeometryExtensions.VectorLength(item.Shape.Leader) < minDistance)) || ComputeMinCost(item, sample, settings) < minDistance)
                    {
                        LoopHelper.MovePlacement(item, span, -offset, null, true);
                        item.State = saved;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns -1 with no Leader and 0 with no DbJ. Otherwise it applies ClampedAcos to the dot
        /// product of the two unit vectors, which is 1 for parallel vectors and 0 for perpendicular
        /// ones.
        /// </summary>
        public static double ComputeSpan(this Fragment item) {
            var first = item.Shape.Leader; var second = item.Shape.DbJ;
            if (first == null) return -1.0;
            if (second == null) return 0.0;
            return Angles.AngleMath.ClampedAcos(GeometryExtensions.DotProduct(GeometryExtensions.UnitVector(first, 0.000001), GeometryExtensions.UnitVector(second, 0.000001)));
        }

        public static Dictionary<Sample, SearchSettings> BuildLabelMap(this SolverConfig network) {
            var map = new Dictionary<Sample, SearchSettings>();
            // Levels are read after hints and overwrite them, so a sample listed in both gets its
            // level's settings, and a later level wins over an earlier one.
            foreach (var hint in network.Hints) { var label = hint.Settings; hint.Samples.ForEach(sample => map[sample] = label); }
            foreach (var level in network.Levels) { var label = level.Settings; level.Groups.ForEach(group => group.ForEach(sample => map[sample] = label)); }
            return map;
        }

        /// <summary>
        /// Returns 0 when the test on Outline and Outline holds. Otherwise it returns the smallest distance
        /// from any segment point to Outline, minus half the sample width. This can be negative when a
        /// point is closer than that half width.
        /// </summary>
        public static double ComputeMinCost(this Fragment item, Sample sample, GridSettings settings) {
            if (CurveGeometry.GeometryExtensions.OutlinesOverlap(item.Shape.Outline, sample.Outline, 0.000001)) return 0.0;
            // UseWidth chooses whether the sample's width or its height is halved.
            var halfWidth = 0.5 * (settings.UseWidth ? sample.Width : sample.Height);
            // Takes the end point of each outline edge. With no edges, Min throws
            // InvalidOperationException.
            var points = GeometryExtensions.OutlineEdges(item.Shape.Outline).Select(segment => segment.End).ToArray();
            return points.Min(point => GeometryExtensions.DistanceToOutline(point, sample.Outline) - halfWidth);
        }

        /// <summary>
        /// Cell size is twice the 80th-percentile extent of the fragments. Each fragment's extent
        /// is the larger of its box sizes along the two grid axes. For example, with 10 extents,
        /// position ceil(8) - 1 = 7 gives the 8th smallest; if that is 5.0, the cell size is 10.0.
        /// </summary>
        public static double ComputeThreshold(List<Fragment> items) { 
            var fragments = new List<Fragment>(); 
            foreach (var item in items)
            {
                // Items without Owner are represented by their sub-fragments.
                if (item.Owner == null) { fragments.AddRange(item.Parts); continue; }
                fragments.Add(item);
            }
            var distances = new List<double>();
            var settings = Runtime2.Instance.Network.Grid; foreach (var fragment in fragments)
            {
                // Fragments with no box or with zero extent are ignored. With none left the size
                // is 1.0, and the last line keeps it at least about 1e-5.
                var bounds = fragment != null ? fragment.Shape?.BoundingBox : null; if (bounds == null) continue;
                double first = GeometryExtensions.SizeAlong(bounds.Min, bounds.Max, settings.FirstAxis); double second = GeometryExtensions.SizeAlong(bounds.Min, bounds.Max, settings.SecondAxis); double d = Math.Max(first, second); if (d > 0.0) distances.Add(d);
            } if (distances.Count == 0) return 1.0; distances.Sort();
            int position = (int)Math.Ceiling(0.8 * distances.Count) - 1; position = Math.Max(0, Math.Min(position, distances.Count - 1));
            double percentile = distances[position];
            double cellSize = Math.Max(percentile * 2.0, 9.999999999999999E-06); return cellSize;
        }

        /// <summary>
        /// Maps each cell to the indexes of items whose RangeSeries box centre falls in it. Items
        /// without a RangeSeries are left out, so the parallel search never visits them.
        /// </summary>
        public static Dictionary<(int, int), List<int>> BuildCellIndex(List<Fragment> items, double cellSize) {
            var index = new Dictionary<(int, int), List<int>>();
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                var bounds = item.Shape?.Ranges is RangeSeries series ? RouteKernel.RangeBox(series) : null;
                if (bounds == null) continue;
                var cell = ToCellCoordinate(bounds, cellSize);
                if (index.TryGetValue(cell, out var list)) list.Add(i);
                else index[cell] = new List<int> { i };
            }
            return index;
        }

        /// <summary>
        /// Returns the replacement's cell only when it differs from the current item's cell. It
        /// returns null when they match or when either fragment lacks a RangeSeries.
        /// </summary>
        public static (int, int)? GetCrossingCell(Fragment current, Fragment replacement, double cellSize) {
            var currentBounds = current?.Shape?.Ranges is RangeSeries d1 ? RouteKernel.RangeBox(d1) : null;
            var replacementBounds = replacement?.Shape?.Ranges is RangeSeries d2 ? RouteKernel.RangeBox(d2) : null;
            if (currentBounds == null || replacementBounds == null) return null;
            var currentCell = ToCellCoordinate(currentBounds, cellSize);
            var replacementCell = ToCellCoordinate(replacementBounds, cellSize);
            if (currentCell != replacementCell) return replacementCell;
            return null;
        }

        public static List<Fragment> AnnealSolution(this List<List<Fragment>> options, List<Fragment> fixedItems = null) {
            ReportStage(StringTable.aan()); if (!options.Any()) return new List<Fragment>();
            // Each group is sorted by cost under Tolerance.pT.
            options = options.Select(group => group.OrderBy(item => RouteKernel.ComputeCost(item, Tolerance.pT)).ToList()).ToList();
            var config = Runtime2.Instance.Search.SearchOptions;
            // The start is the cheapest option of each group, ties broken by shorter leader, and
            // is relaxed once before the first cost is taken.
            var best = SelectRepresentatives(options);
            ApplyRelaxation(best, fixedItems, config.Mode);
            double bestCost = RouteKernel.ComputeCost(best);
            double currentCost = bestCost;
            var current = new List<Fragment>(best);
            var snapshot = RouteKernel.ToSnapshot(current);
            int failures = 0;
            var random = new Random();
            // Budget of non-improving steps, scaled by the number of groups. The failure count is
            // never reset by an improvement.
            var maxFailures = (options.Count() * config.Stats.FailuresPerGroup);
            var iterations = config.Stats.Iterations;
            var cooling = 0.99;
            for (int step = 0; step < iterations; step++)
            {
                // A total cost of zero cannot be beaten, so the search stops.
                if (bestCost == 0) break;
                int index = random.Next(current.Count);
                var existing = current[index];
                var replacement = PickDifferentItem(options[index], existing, random);
                if (replacement == null) continue;
                // Evaluated on a copied list that keeps the same fragment objects as current,
                // apart from the replaced slot.
                var candidate = BuildCandidate(current, index, replacement, fixedItems, config.Mode);
                double candidateCost = RouteKernel.ComputeCost(candidate);
                bool improved = candidateCost < bestCost;
                if (improved)
                {
                    best = candidate;
                    bestCost = candidateCost;
                }
                // Geometric cooling: with StartTemperature 1, the temperature first falls below
                // 1e-3 at step 688 (0.99^688 ≈ 0.00099), and the loop then ends on the next
                // non-improving step.
                double temperature = config.Stats.StartTemperature * Math.Pow(cooling, step);
                bool accepted = improved || ShouldAccept(candidateCost, currentCost, temperature, random);
                // On rejection, current is restored from the snapshot taken when it was last
                // accepted. The rejected candidate shared its fragments with current, so this
                // undoes the changes made while evaluating it.
                if (accepted) { currentCost = candidateCost; current = candidate; snapshot = RouteKernel.ToSnapshot(current); } else LoopHelper.RestoreSnapshot(current, snapshot);
                if (!improved) { failures++; if (failures > maxFailures || temperature < 1.0e-3) break; }
            }
            // The best list found is relaxed against the fixed items before it is returned.
            ApplyRelaxation(best, fixedItems, config.Mode);
            return best;
        }

        /// <summary>
        /// Skips empty groups. Within a group it takes the lowest cost under Tolerance.pT, and
        /// among equal costs the shortest LeaderLength.
        /// </summary>
        public static List<Fragment> SelectRepresentatives(this List<List<Fragment>> options) {
            var result = new List<Fragment>();
            foreach (var group in options)
            {
                if (!group.Any()) continue;
                var chosen = group.GroupBy(item => RouteKernel.ComputeCost(item, Tolerance.pT)).OrderBy(g => g.Key).First().OrderBy(item => RouteKernel.LeaderLength(item)).First();
                result.Add(chosen);
            }
            return result;
        }

        /// <summary>
        /// Returns null when there are fewer than two options. Otherwise it keeps drawing until the
        /// pick is a different object reference from current.
        /// </summary>
        public static Fragment PickDifferentItem(this List<Fragment> options, Fragment current, Random random) {
            Fragment picked = null;
            if (options.Count > 1) { do { picked = options[random.Next(options.Count)]; } while (ReferenceEquals(picked, current)); }
            return picked;
        }

        /// <summary>
        /// Copies the list of references, puts the replacement into its slot and places it among
        /// these items plus the fixed items. The returned list excludes the fixed items.
        /// </summary>
        public static List<Fragment> BuildCandidate(this List<Fragment> items, int index, Fragment replacement, List<Fragment> fixedItems, CurveKind mode) {
            var candidate = new List<Fragment>(items);
            candidate[index] = replacement;
            var all = candidate;
            if (fixedItems != null)
            {
                all = new List<Fragment>(candidate);
                all.AddRange(fixedItems);
            }
            LoopHelper.PlaceAmong(all, replacement, mode);
            return candidate;
        }
    }
}
