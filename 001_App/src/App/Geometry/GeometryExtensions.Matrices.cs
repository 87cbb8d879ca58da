/*
 * Traces closed loops through planar networks of line segments, groups and lays out points, and
 * runs dense matrix routines: a scaled row-sum bound, Gauss-Jordan reduction, and a one-sided
 * Jacobi singular value decomposition built on small array helpers. Both loop tracers first build
 * a map from node to edges and then walk it. At each node they take the unused edge with the
 * sharpest left turn relative to the direction of travel, and fall back to the gentlest right
 * turn. Both map the walked edges back to the caller's list by position. The remaining methods
 * order points greedily or by distance to an arc or circle, and solve the closest-point parameters
 * of two lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Analytics;
using App.Contracts3;
using DataBuilders;
using Diagnostics;
using Geometry;
using Resources;

namespace App.Geometry
{
    public static partial class GeometryExtensions
    {
        /// <summary>
        /// Traces the outer loop of the edge network, starting at its leftmost node.
        /// Returns the merged loop and the edges that are not part of it.
        /// </summary>
        /// <param name="edges"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        private static PairHolder<Polyline, List<LineSegment>> SplitByShortestCycle
            (
            this List<LineSegment> edges,
            double tolerance
            )
        {
            List<LineSegment> keys = null;
            // All Edges must be unique(Geometry Overlap not allowed).
            var crossing = FindFirstCrossing(edges);
            // A null result from FindFirstCrossing ends the method here, after an error is logged
            // and before any network is built.
            if (crossing == null)
            {
                // Edge geometry overlapped
                Logger.Error(StringTable.GetCachedText730());
                return null;
            }
            // This is a shallow copy, so keys[i] is the same edge as edges[i]; the IndexOf lookup
            // after the walk relies on that to map loop edges back to the input list.
            keys = edges.Select(edge => edge).ToList();
            // Edges meeting at each node.
            Dictionary<Vector3D, List<LineSegment>> network = new Dictionary<Vector3D, List<LineSegment>>();
            // Leftmost node.
            Vector3D leftmost;
            // Current edge of the loop.
            LineSegment currentEdge = null;
            // This holds the unit direction of travel along currentEdge, pointing away from the
            // node the walk just left, and not the stored orientation of the edge.
            Vector3 currentDirection = null;
            // Edges of the traced loop.
            List<LineSegment> loop = new List<LineSegment>();
            Vector3D currentNode;
            List<LineSegment> loopEdges;
            Polyline boundary;
            List<LineSegment> remaining;

            // Form edge network.
            foreach (LineSegment ed in keys)
            {
                // Each edge is registered under both of its endpoints, so the network is
                // undirected. Which endpoints count as one node depends on Vector3D equality and
                // hashing.
                if (!network.ContainsKey(ed.First)) network.Add(ed.First, new List<LineSegment>());
                if (!network.ContainsKey(ed.Second)) network.Add(ed.Second, new List<LineSegment>());
                network[ed.First].Add(ed);
                network[ed.Second].Add(ed);
            }
            // Finding the leftmost node.
            leftmost = network.Keys.First();
            // Only X is compared, so when several nodes share the smallest X, the first one
            // enumerated is kept.
            foreach (Vector3D node in network.Keys)
            {
                if (node.X < leftmost.X) leftmost = node;
            }
            // Finding the most anti-clockwise edge of the leftmost node.
            // Direction should be adjusted toward to outside.
            foreach (LineSegment ed in network[leftmost])
            {
                // Each direction is flipped when needed so that it points away from the leftmost
                // node; every such direction then has X >= 0.
                Vector3 _direction = GeometryExtensions3.UnitEdgeVector(ed, 1e-6);
                if (ed.First != leftmost) _direction = GeometryExtensions2.NegateVector(_direction);
                // Keeps the outgoing direction with the largest Y. For example, from (0,0) with
                // edges to (1,1) and (1,-1), the directions are (0.707,0.707) and (0.707,-0.707),
                // so the upward edge is chosen.
                if (currentDirection == null || currentDirection.Y < _direction.Y)
                {
                    currentEdge = ed;
                    currentDirection = _direction;
                }
            }
            // Start loop ordering.
            // A start node with a single edge cannot be reached again by the walk.
            if (network[leftmost].Count < 2)
            {
                Logger.Warning(StringTable.GetCachedText731());
                return null;
            }
            // The walk starts on the chosen edge with currentNode at its far end; it finishes only
            // when currentNode returns to leftmost, which a single-edge start node could never
            // allow.
            loop = new List<LineSegment> { currentEdge };
            currentNode = leftmost == currentEdge.First ?
                currentEdge.Second :
                currentEdge.First;
            do
            {
                #region Finding an edge with minimal right-turn angle relative to the current edge.
                // Edge directions should be adjusted on node.
                List<Vector3> directions = new List<Vector3>();
                // The directions list is parallel to network[currentNode], so index i refers to
                // the same edge in both lists, and every direction points away from currentNode.
                foreach (LineSegment ed in network[currentNode])
                {
                    Vector3 _direction = GeometryExtensions3.UnitEdgeVector(ed, 1e-6);
                    if (ed.First != currentNode)
                        _direction = GeometryExtensions2.NegateVector(_direction);
                    directions.Add(_direction);
                }
                Vector3 bestDirection = null;
                LineSegment _edge = null;
                // This is the travel direction rotated 90 degrees counterclockwise in the XY plane
                // (its left-hand perpendicular); Z is not set, so turns are judged in plan.
                Vector3 _opposite = new Vector3 { X = -currentDirection.Y, Y = currentDirection.X };
                for (int i = 0; i < directions.Count; i++)
                {
                    // The first pass keeps edges on the left of travel (or straight ahead) and
                    // picks the one whose dot product with travel is smallest. For travel (1,0),
                    // the candidates (0,1) at 0 and (-0.707,0.707) at -0.707 give the latter, the
                    // sharpest left turn. Without the currentEdge check, the reverse of the
                    // incoming edge, with dot product -1, would always win.
                    if (network[currentNode][i] != currentEdge &&
                        GeometryExtensions3.Dot(_opposite, directions[i]) >= 0)
                    {
                        if (bestDirection == null ||
                            GeometryExtensions3.Dot(directions[i], currentDirection) <
                            GeometryExtensions3.Dot(bestDirection, currentDirection))
                        {
                            bestDirection = directions[i];
                            _edge = network[currentNode][i];
                        }
                    }
                }
                if (_edge == null)
                {
                    // No right-turn was found.
                    for (int i = 0; i < directions.Count; i++)
                    {
                        // This pass runs only when no left-side edge exists. It picks the
                        // right-side edge with the largest dot product, the gentlest right turn:
                        // for travel (1,0), (0.707,-0.707) beats (0,-1).
                        if (network[currentNode][i] != currentEdge &&
                            GeometryExtensions3.Dot(_opposite, directions[i]) < 0)
                        {
                            if (bestDirection == null ||
                                GeometryExtensions3.Dot(directions[i], currentDirection) >
                                GeometryExtensions3.Dot(bestDirection, currentDirection))
                            {
                                bestDirection = directions[i];
                                _edge = network[currentNode][i];
                            }
                        }
                    }
                }
                #endregion

                // A dead end means the edges do not form a closed loop.
                if (_edge == null)
                {
                    Logger.Warning(StringTable.GetCachedText731());
                    return null;
                }
                // The chosen direction already points away from the old node, so it becomes the
                // new travel direction unchanged.
                currentEdge = _edge;
                currentDirection = bestDirection;
                currentNode = currentNode == currentEdge.First ?
                    currentEdge.Second :
                    currentEdge.First;
                loop.Add(currentEdge);
            } while (currentNode != leftmost/*Continue until back to the start node*/);

            // Map the loop back to the given edges.
            loopEdges = loop.Select(edge => edges[keys.IndexOf(edge)]).ToList();
            // Only the first polyline returned by MergeChains is used as the boundary. Except then
            // yields the input edges not on the loop, without duplicates.
            boundary = MergeChains(loopEdges, tolerance).First();
            // Set of edges excluded from the loop.
            remaining = edges.Except(loopEdges).ToList();

            return new PairHolder<Polyline, List<LineSegment>>
            {
                First = boundary,
                Second = remaining,
            };
        }
        /// <summary>
        /// <para>Splits the polyline together with the given edges into closed loops</para>
        /// <para>Edges must be unique</para>
        /// </summary>
        /// <param name="polyline"></param>
        /// <param name="edges"></param>
        /// <param name="tolerance"></param>
        /// <returns>Returns the closed loops</returns>
        private static List<Polyline> DecomposeCycleClasses
            (
            this Polyline polyline,
            List<LineSegment> edges,
            double tolerance
            )
        {
            // This is compared against 1 + cos of the turn, so it rejects candidates that run
            // almost exactly back along the travel direction. For example, tolerance 1e-3 gives
            // 1e-6, and a full U-turn gives 1 + (-1) = 0, which is skipped.
            double squaredTolerance = tolerance * tolerance;

            // The transform returned here is applied to a copy only to test winding. When that
            // copy's normal has negative Z, the untransformed polyline is reversed.
            var resolver = FindFirstCrossing(GeometryExtensions3.ToPeriods(polyline));
            if (resolver == null)
            {
                // Degenerated edges found.
                Logger.Error(StringTable.GetCachedText730());
                return null;
            }
            Polyline resolved = GeometryExtensions2.TransformBy(polyline, resolver);
            if (GeometryExtensions3.PolygonNormal((Contour)resolved, 1e-6).Z < 0) polyline = GeometryExtensions2.Reverse(polyline);

            // The polyline's segments appear in one direction only, while each extra edge appears
            // in both directions, so every interior edge can border two loops. Union drops
            // duplicates by segment equality.
            List<LineSegment> allEdges = GeometryExtensions3.ToPeriods(polyline).Union(edges).Union(edges.Select(edge => GeometryExtensions2.Reverse(edge))).ToList();
            // Consider the external(new) edges as well.
            List<LineSegment> resolvedEdges = allEdges.Select(edge => edge).ToList();
            // Record edge directions.
            Dictionary<LineSegment, Vector3> edgeDirections = resolvedEdges.ToDictionary(edge => edge, edge => GeometryExtensions3.UnitEdgeVector(edge, 1e-6));
            // Edge networks after each node.
            Dictionary<Vector3D, List<LineSegment>> outgoing = new Dictionary<Vector3D, List<LineSegment>>();
            // Edges are directed here and are filed only under their start node, unlike the
            // undirected network of the outer-loop tracer.
            foreach (LineSegment ed in resolvedEdges)
            {
                if (!outgoing.ContainsKey(ed.First)) outgoing.Add(ed.First, new List<LineSegment>());
                outgoing[ed.First].Add(ed);
            }
            #region Step1-Finding counter-clockwise loops of the edge network.
            List<List<LineSegment>> loops = new List<List<LineSegment>>();
            // Each pass consumes one loop's worth of directed edges from outgoing. Empty node
            // entries are deleted, so the loop ends once every directed edge has been used exactly
            // once.
            while (outgoing.Count != 0)
            {
                // Any remaining directed edge can seed a loop. It is removed at once, so no later
                // walk can reuse it.
                Vector3D ln_query = outgoing.Keys.First();
                LineSegment end_query = outgoing[ln_query].First();
                outgoing[ln_query].Remove(end_query);
                if (outgoing[ln_query].Count == 0) outgoing.Remove(ln_query);
                Vector3 direction = edgeDirections[end_query];
                Vector3D ln_target = end_query.Second;
                List<LineSegment> loopEdges = new List<LineSegment> { end_query };
                // The walk follows Second endpoints until it reaches the seed's start node. Each
                // node it reaches must still be a key of outgoing, because the indexer throws
                // KeyNotFoundException for a missing key.
                while (ln_target != ln_query) //-- Start counter-clockwise search.
                {
                    List<Vector3> candidates = outgoing[ln_target].Select(edge => edgeDirections[edge]).ToList();
                    Vector3 bestDirection = null;
                    LineSegment bestEdge = null;
                    Vector3 _opposite = new Vector3 { X = -direction.Y, Y = direction.X };
                    for (int i = 0; i < candidates.Count; i++)
                    {
                        // Candidates are skipped when they are the incoming edge itself or a
                        // near-reversal of travel. The two passes then apply the same
                        // sharpest-left, then gentlest-right rule as the outer-loop tracer.
                        if (outgoing[ln_target][i] == end_query || 1 + GeometryExtensions3.Dot(direction, candidates[i]) < squaredTolerance) continue;
                        if (GeometryExtensions3.Dot(_opposite, candidates[i]) >= 0)
                        {
                            if (bestDirection == null || GeometryExtensions3.Dot(candidates[i], direction) < GeometryExtensions3.Dot(bestDirection, direction))
                            {
                                bestDirection = candidates[i];
                                bestEdge = outgoing[ln_target][i];
                            }
                        }
                    }
                    if (bestEdge == null)
                    {
                        for (int i = 0; i < candidates.Count; i++)
                        {
                            if (outgoing[ln_target][i] == end_query || 1 + GeometryExtensions3.Dot(direction, candidates[i]) < squaredTolerance) continue;
                            if (GeometryExtensions3.Dot(_opposite, candidates[i]) < 0)
                            {
                                if (bestDirection == null || GeometryExtensions3.Dot(candidates[i], direction) > GeometryExtensions3.Dot(bestDirection, direction))
                                {
                                    bestDirection = candidates[i];
                                    bestEdge = outgoing[ln_target][i];
                                }
                            }
                        }
                    }
                    if (bestEdge == null)
                    {
                        Logger.Warning(StringTable.GetCachedText731());
                        return null;
                    }
                    // The chosen directed edge is consumed so that no other loop walks it in the
                    // same direction.
                    outgoing[ln_target].Remove(bestEdge);
                    if (outgoing[ln_target].Count == 0) outgoing.Remove(ln_target);
                    end_query = bestEdge;
                    direction = bestDirection;
                    ln_target = bestEdge.Second;
                    loopEdges.Add(end_query);
                }
                // resolvedEdges is a copy of allEdges in the same order, so IndexOf maps each
                // walked edge to the matching element of allEdges.
                loops.Add(loopEdges.Select(edge => allEdges[resolvedEdges.IndexOf(edge)]).ToList());
            }
            #endregion

            // One polyline is built per traced loop, in the order the loops were found.
            return loops.Select(loop => new Polyline(loop)).ToList();
        }

        /// <summary>
        /// Groups points into connected clusters.
        /// <para>
        /// Coordinates need not to be sorted
        /// </para>
        /// </summary>
        /// <param name="points">List of points</param>
        /// <param name="tolerance"></param>
        /// <param name="searchIteration"></param>
        /// <returns></returns>
        public static List<List<Vector3D>> ClusterPoints
            (
            this List<Vector3D> points,
            double tolerance,
            int searchIteration = 1
            )
        {
            // Comparing squared distances avoids a square root. For example, tolerance 0.5 gives
            // 0.25, and points (0,0) and (0.3,0.3) are at squared distance 0.18, so they count as
            // close.
            double squaredTolerance = tolerance * tolerance;

            // The key swaps the coordinates: the interval vector's Y takes the point's X and its X
            // takes the point's Y. Z is dropped, so closeness is judged in plan only.
            Func<Vector3D, IntervalVector> toKey = point => new IntervalVector { Y = point.X, X = point.Y };
            // The test is strict: points exactly at the tolerance distance are not considered
            // close.
            Func<IntervalVector, IntervalVector, bool> isCloser = (first, second) =>
                (first.X - second.X) * (first.X - second.X) + (first.Y - second.Y) * (first.Y - second.Y) < squaredTolerance;
            // Every pair may connect, so distance alone decides which points ClusterByConnectivity
            // groups together.
            Func<Vector3D, Vector3D, bool> canConnect = (first, second) => true;
            return GraphAlgorithms.ClusterByConnectivity(points, toKey, isCloser, canConnect, searchIteration);
        }

        /// <summary>
        /// Builds a grid of points from an origin and two step vectors.
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="rowStep"></param>
        /// <param name="columnStep"></param>
        /// <param name="rows"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        public static List<List<Vector3D>> MakeGrid
            (
            Vector3D origin,
            Vector3 rowStep,
            Vector3 columnStep,
            int rows,
            int columns
            )
        {
            // Point [i][j] is origin + i*rowStep + j*columnStep. For example, rows 2 and columns 3
            // give two lists of three points. A non-positive row count gives an empty outer list.
            List<List<Vector3D>> loc = new List<List<Vector3D>>();
            for (int i = 0; i < rows; i++)
            {
                List<Vector3D> _ = new List<Vector3D>();
                for (int j = 0; j < columns; j++)
                {
                    _.Add(origin + i * rowStep + j * columnStep);
                }
                loc.Add(_);
            }
            return loc;
        }

        /// <summary>
        /// Returns tolerance * max(rows, cols) * (largest absolute row sum), clamped below 1. For
        /// example, a 2x3 matrix whose largest absolute row sum is 4, with tolerance 1e-6, gives
        /// 1e-6 * 3 * 4 = 1.2e-5.
        /// </summary>
        public static double ContractionBound
            (
            this double[,] matrix,
            double tolerance = (double)1e-6
            )
        {
            int _m = matrix.GetLength(0);
            int _n = matrix.GetLength(1);

            // Starting at zero means an empty matrix yields a bound of 0.
            double _max_sum = 0;
            for (int _ = 0; _ < _m; _++)
            {
                double row_sum = 0.0;
                for (int j = 0; j < _n; j++)
                {
                    row_sum += Math.Abs(matrix[_, j]);
                }
                _max_sum = Math.Max(_max_sum, row_sum);
            }

            double nu_global = tolerance * Math.Max(_m, _n) * _max_sum;
            // Any value of 1 or more is replaced by 1 - tolerance, so the result always stays
            // below 1.
            if (nu_global >= 1)
            {
                nu_global = 1.0 - tolerance;
            }
            return nu_global;
        }
        /// <summary>
        /// Reduces a copy to row echelon form with unit pivots, or to reduced row echelon form when
        /// fullReduction is true. For example, [[0,2],[1,3]] swaps its rows to [[1,3],[0,2]],
        /// scales row 1 to [0,1], and clears the 3 above it, giving the identity. Entries below
        /// tolerance count as zero for pivoting but are not overwritten.
        /// </summary>
        public static double[,] GaussJordanReduce
            (
            this double[,] source,
            bool fullReduction = true,
            double tolerance = (double)1e-6
            )
        {
            // The clone keeps the caller's array unchanged, since every step below writes in
            // place.
            double[,] matrix = (double[,])source.Clone();
            int currentColumn = 0;

            int rows = matrix.GetLength(0);
            int cols = matrix.GetLength(1);

            for (int currentRow = 0; currentRow < rows; currentRow++)
            {
                if (cols == currentColumn)
                {
                    break;
                }

                int pivotRow = currentRow;
                // Scans down the current column for an entry of at least tolerance. When the
                // column is exhausted, the scan restarts at currentRow in the next column.
                while (Math.Abs(matrix[pivotRow, currentColumn]) < tolerance)
                {
                    pivotRow++;
                    if (pivotRow == rows)
                    {
                        pivotRow = currentRow;
                        currentColumn++;
                        // When no usable pivot remains in any column, the scan steps back to the
                        // last column and stops with pivotRow equal to currentRow. The increment
                        // at the end of the iteration then makes cols == currentColumn, which ends
                        // the outer loop.
                        if (cols == currentColumn)
                        {
                            currentColumn--;
                            break;
                        }
                    }
                }

                // This swaps entire rows; when pivotRow equals currentRow it swaps a row with
                // itself and changes nothing.
                for (int i = 0; i < cols; i++)
                {
                    double temp = matrix[currentRow, i];
                    matrix[currentRow, i] = matrix[pivotRow, i];
                    matrix[pivotRow, i] = temp;
                }

                double pivotValue = matrix[currentRow, currentColumn];
                // Scaling is skipped for a pivot below tolerance, which only happens after the
                // column search ran out.
                if (Math.Abs(pivotValue) >= tolerance)
                {
                    for (int i = 0; i < cols; i++)
                    {
                        matrix[currentRow, i] /= pivotValue;
                    }
                }

                // With fullReduction, rows above the pivot are cleared too. Otherwise only rows
                // below it are, leaving a row echelon form.
                int start = fullReduction ? 0 : currentRow + 1;
                for (int i = start; i < rows; i++)
                {
                    if (i != currentRow)
                    {
                        double factor = matrix[i, currentColumn];
                        for (int j = 0; j < cols; j++)
                        {
                            matrix[i, j] -= factor * matrix[currentRow, j];
                        }
                    }
                }

                currentColumn++;
            }

            return matrix;
        }

        /// <summary>
        /// Orders points by greedy nearest neighbour: it starts from the first input point and
        /// repeatedly appends the closest unvisited point. A null or empty input returns null.
        /// </summary>
        public static List<Vector3D> OrderNearestChain
            (
            List<Vector3D> points
            )
        {
            if (points == null || points.Count == 0) return null;

            List<Vector3D> ordered = new List<Vector3D>();
            List<Vector3D> remaining = points.ToList();

            ordered.Add(remaining[0]);
            remaining.RemoveAt(0);

            while (remaining.Count > 0)
            {
                // Each step searches all remaining points, so the ordering takes quadratic time in
                // the point count.
                Vector3D _ = GeometryExtensions3.ClosestPoint(ordered.Last(), remaining);
                if (_ == null)
                {
                    // If ClosestPoint returns null, the chain built so far is returned and any
                    // remaining points are left out.
                    break;
                }
                ordered.Add(_);
                // Remove deletes only the first equal element, so duplicate points are each
                // visited separately.
                remaining.Remove(_);
            }

            return ordered;
        }
        /// <summary>
        /// Calculates the singular value decomposition of the matrix using the Jacobi algorithm.
        /// </summary>
        /// <param name="matrix">The matrix to decompose.</param>
        /// <returns>The singular value decomposition of the matrix.</returns>
        public static TripleHolder<double[,], double[], double[,]> SingularValueDecomposition
            (
            this double[,] matrix
            )
        {
            // Machine epsilon
            const double epsilon = 1e-15;
            // Columns of this copy are rotated in place until they are mutually orthogonal. Their
            // norms become the singular values and their normalized forms become the left singular
            // vectors.
            var inputMatrix = (double[,])matrix.Clone();
            var rows = inputMatrix.GetLength(0);
            var cols = inputMatrix.GetLength(1);
            // v starts as the cols x cols identity and receives every rotation applied to the
            // columns, so it accumulates the right singular vectors.
            var v = CreateIdentity(cols);

            double[] eigenvalues = new double[cols];
            // Each entry starts as 1e-15 times its column's norm. The rotations update it, and it
            // acts as a per-column threshold below which a column is treated as negligible.
            for (int i = 0; i < cols; i++)
            {
                var column = inputMatrix.GetColumn(i);
                var sqNorm = column.EuclideanNorm();
                eigenvalues[i] = epsilon * sqNorm;
            }

            var rotationCount = 1;
            var sweeps = 0;
            //Convergence
            double cf = 10 * rows * epsilon;
            // The sweep limit is max(5 * cols, 12). For example, 3 columns allow 15 sweeps, and 2
            // columns allow 12.
            const int maxSweeps = 5;

            //Main iterations
            while (rotationCount > 0 && sweeps < Math.Max(maxSweeps * cols, 12))
            {
                // The counter starts at the number of column pairs, 3 for 3 columns, and drops by
                // one for each pair skipped. It reaches zero only in a sweep that rotates nothing,
                // which ends the iterations.
                rotationCount = cols * (cols - 1) / 2;

                for (int j = 0; j < cols - 1; j++)
                {
                    for (int k = j + 1; k < cols; k++)
                    {
                        var c = 0d;
                        var s = 0d;
                        var x = inputMatrix.GetColumn(j);
                        var y = inputMatrix.GetColumn(k);
                        // p is twice the dot product of the two columns and a is the difference of
                        // their squared norms. p2 = hypot(p, a) is always at least |a|, which
                        // keeps the rotation formulas well defined.
                        var p = 2d * DotProduct(x, y);
                        var xNorm = x.EuclideanNorm();
                        var yNorm = y.EuclideanNorm();
                        var a = xNorm * xNorm - yNorm * yNorm;
                        var p2 = Hypotenuse(p, a);

                        var indI = eigenvalues[j];
                        var indJ = eigenvalues[k];

                        var eigenValueOne = xNorm >= yNorm;
                        var smallP = Math.Abs(p) <= cf * (xNorm * yNorm);
                        var rotationThresholdJ = xNorm < indI;
                        var rotationThresholdK = yNorm < indJ;

                        // A pair is skipped only when column j is already at least as long as
                        // column k, and when the pair is also nearly orthogonal or one column is
                        // below its threshold.
                        if ((eigenValueOne && (smallP || rotationThresholdJ || rotationThresholdK)))
                        {
                            rotationCount--;
                            continue;
                        }

                        // c = 0, s = 1 replaces column j with column k and column k with the
                        // negated column j. This swap makes longer columns move toward lower
                        // indices, which the finalization relies on.
                        if (p2 == 0 || !eigenValueOne)
                        {
                            c = 0;
                            s = 1;
                        }
                        else
                        {
                            // Here xNorm >= yNorm, so a >= 0 and c >= sqrt(1/2), which makes the
                            // division by c safe. For x = (1,1), y = (1,0): p = 2, a = 1, p2 =
                            // 2.236, c = 0.851, s = 0.526, and the rotated columns (1.376,0.851)
                            // and (0.325,-0.526) have a dot product of about 0.
                            c = Math.Sqrt((p2 + a) / (2d * p2));
                            s = p / (2d * p2 * c);
                        }

                        // Both new values are computed from the saved old entries, because writing
                        // column j first would corrupt the value needed for column k.
                        for (int i = 0; i < rows; i++)
                        {
                            var aip = inputMatrix[i, k];
                            var aiq = inputMatrix[i, j];

                            inputMatrix[i, j] = aiq * c + aip * s;
                            inputMatrix[i, k] = -aiq * s + aip * c;
                        }

                        // The thresholds are mixed with the same rotation weights, so each one
                        // keeps tracking its rotated column.
                        eigenvalues[j] = Math.Abs(c) * indI + Math.Abs(s) * indJ;
                        eigenvalues[k] = Math.Abs(s) * indI + Math.Abs(c) * indJ;

                        // The same rotation is applied to v across its cols rows, keeping v
                        // consistent with the column operations.
                        for (int i = 0; i < cols; i++)
                        {
                            var vip = v[i, k];
                            var viq = v[i, j];

                            v[i, j] = viq * c + vip * s;
                            v[i, k] = -viq * s + vip * c;
                        }
                    }
                }
                sweeps++;
            }

            //Finalize the results
            var diagonal = -1d;
            // The columns are visited in order, and the previous nonzero norm is carried in
            // diagonal. It starts at -1 so that the first column is never dropped for being small
            // relative to it.
            for (int i = 0; i < cols; i++)
            {
                var column = inputMatrix.GetColumn(i);
                var norm = column.EuclideanNorm();

                // A column is zeroed when its norm is 0, when it is at most cf times the previous
                // kept norm, or when an earlier column was zeroed. Once diagonal is 0, every later
                // column is therefore zeroed too.
                if ((norm == 0 || diagonal == 0) || ((i > 0) && (norm <= cf * diagonal)))
                {
                    eigenvalues[i] = 0;
                    for (int j = 0; j < rows; j++)
                    {
                        inputMatrix[j, i] = 0;
                    }
                    diagonal = 0;
                }
                else
                {
                    eigenvalues[i] = norm;
                    for (int j = 0; j < rows; j++)
                    {
                        inputMatrix[j, i] = inputMatrix[j, i] / norm;
                    }
                    diagonal = norm;
                }
            }

            // Finalization has already run by this point, but if the last sweep still rotated some
            // pair, the result is discarded and null is returned.
            if (rotationCount > 0)
            {
                // Failed to converge
                Logger.Warning(StringTable.GetCachedText732());
                return null;
            }

            //To give meaningful results out of the decomposition,
            //we transpose the v matrix

            var u = GeometryExtensions2.Transpose(v);

            // With fewer rows than columns, only the first `rows` columns, values and rows are
            // kept. The result is then rows x rows, a vector of length rows, and rows x cols.
            if (rows < cols)
            {
                //Failsafe, if by accident more columns than rows, clear noise from values.
                inputMatrix = inputMatrix.TakeColumns(rows);
                eigenvalues = eigenvalues.TakeFirst(rows);
                u = u.TakeRows(rows);
            }

            // The input is reproduced as First * diag(Second) * Third, where Third is the
            // transpose of the accumulated v.
            return new TripleHolder<double[,], double[], double[,]>
            {
                First = inputMatrix,
                Second = eigenvalues,
                Third = u,
            };
        }

        /// <summary>
        /// Computes sqrt(x² + y²) as max * sqrt(1 + (min/max)²), so squaring cannot overflow. For
        /// example, (3,4) gives 4 * sqrt(1.5625) = 5, and (0,0) returns 0 through the min == 0
        /// branch.
        /// </summary>
        private static double Hypotenuse
            (
            double x,
            double y
            )
        {
            double absa = Math.Abs(x);
            double absb = Math.Abs(y);
            double min;
            double max;

            if (absa < absb)
            {
                min = absa;
                max = absb;
            }
            else
            {
                min = absb;
                max = absa;
            }

            if (min == 0) return max;
            double ratio = min / max;
            return max * Math.Sqrt(1 + ratio * ratio);
        }

        private static double[,] CreateIdentity
            (
            int size
            )
        {
            var m = new double[size, size];
            for (int i = 0; i < size; i++)
            {
                m[i, i] = 1;
            }
            return m;
        }

        /// <summary>
        /// Square root of the sum of squared entries; an empty array gives 0.
        /// </summary>
        private static double EuclideanNorm
            (
            this double[] vector
            )
        {
            double _ = 0d;
            for (int i = 0; i < vector.Length; i++)
            {
                _ += vector[i] * vector[i];
            }
            return Math.Sqrt(_);
        }

        /// <summary>
        /// Iterates over left's length, so right must have at least as many entries.
        /// </summary>
        private static double DotProduct
            (
            double[] left,
            double[] right
            )
        {
            double _ = 0;
            for (int i = 0; i < left.Length; i++)
            {
                _ += left[i] * right[i];
            }
            return _;
        }

        /// <summary>
        /// Returns a new array, so changes to the column do not affect the matrix.
        /// </summary>
        private static double[] GetColumn
            (
            this double[,] matrix,
            int columnIndex
            )
        {
            var m = matrix.GetLength(0);
            var column = new double[m];

            for (int i = 0; i < m; i++)
            {
                column[i] = matrix[i, columnIndex];
            }

            return column;
        }

        /// <summary>
        /// Copies the leading count columns into a new matrix; count must not exceed the source's
        /// column count.
        /// </summary>
        private static double[,] TakeColumns
            (
            this double[,] matrix,
            int count
            )
        {
            var rows = matrix.GetLength(0);
            var u = new double[rows, count];

            for (var i = 0; i < rows; i++)
            {
                for (var j = 0; j < count; j++)
                {
                    u[i, j] = matrix[i, j];
                }
            }

            return u;
        }

        /// <summary>
        /// Copies the leading count rows into a new matrix; count must not exceed the source's row
        /// count.
        /// </summary>
        private static double[,] TakeRows
            (
            this double[,] matrix,
            int count
            )
        {
            var cols = matrix.GetLength(1);
            var u = new double[count, cols];

            for (var i = 0; i < count; i++)
            {
                for (var j = 0; j < cols; j++) u[i, j] = matrix[i, j];
            }

            return u;
        }

        /// <summary>
        /// Copies the first count values into a new array; count must not exceed the array length.
        /// </summary>
        private static double[] TakeFirst
            (
            this double[] values,
            int count
            )
        {
            var w = new double[count];

            for (var i = 0; i < count; i++)
            {
                w[i] = values[i];
            }

            return w;
        }

        // Parameters of the closest points of two non-parallel lines.
        public static PairHolder<double, double> FindIntersectionParameters
            (
            this LineSegment first,
            LineSegment second,
            double tolerance = (double)1e-6
            )
        {
            // The directions are not normalized, so the returned parameters are fractions of each
            // segment: 0 is First, 1 is Second.
            Vector3 firstDirection = first.Second - first.First;
            Vector3 secondDirection = second.Second - second.First;
            Vector3 firstUnit = GeometryExtensions2.Normalize(firstDirection);
            Vector3 secondUnit = GeometryExtensions2.Normalize(secondDirection);
            // Returns null when either direction cannot be normalized or the lines are nearly
            // parallel. With tolerance 1e-6, lines within about 0.08 degrees of parallel are
            // rejected.
            if ((firstUnit == null || secondUnit == null) || (1 - Math.Abs(GeometryExtensions3.Dot(firstUnit, secondUnit)) <= tolerance)) return null;

            Vector3D firstStart = first.First;
            Vector3D secondStart = second.First;
            // Each plane normal belongs to a plane that contains one line and the common
            // perpendicular; the other line's parameter comes from intersecting it with that
            // plane.
            Vector3 normal = GeometryExtensions3.Cross(firstDirection, secondDirection);
            Vector3 firstPlaneNormal = GeometryExtensions3.Cross(firstDirection, -normal);
            Vector3 secondPlaneNormal = GeometryExtensions3.Cross(secondDirection, normal);

            // For a first segment from (0,0,0) to (2,0,0) and a second from (1,-1,0) to (1,1,0):
            // the plane normals are (8,0,0) and (0,8,0), and both parameters are 8/16 = 0.5. Both
            // points are therefore (1,0,0).
            double firstParameter = (secondStart - firstStart) * secondPlaneNormal / (firstDirection * secondPlaneNormal);
            double secondParameter = (firstStart - secondStart) * firstPlaneNormal / (secondDirection * firstPlaneNormal);

            return new PairHolder<double, double>
            {
                First = firstParameter,
                Second = secondParameter
            };
        }

        public static List<Vector3D> OrderAlongDirection
            (
            this List<Vector3D> points,
            CircularArc arc,
            double tolerance = (double)1e-6,
            double sweepTolerance = (double)1e-6
            )
        {
            // At or below the sweep tolerance, the same list instance is returned, unsorted.
            if (GeometryExtensions3.ArcSweep(arc) <= sweepTolerance) return points;

            // Each point is paired with its distance to the arc, and the closest point found is
            // discarded.
            List<Tuple<Vector3D, double>> weighted = points.Select(point => new Tuple<Vector3D, double>(point, arc.DistanceTo(point, out Vector3D _))).ToList();
            // Points are sorted by descending distance, farthest first. List.Sort is not stable,
            // so the order of equal distances can change.
            weighted.Sort((first, second) => second.Item2.CompareTo(first.Item2));
            return weighted.Select(item => item.Item1).ToList();
        }
        public static List<Vector3D> OrderAlongDirection
            (
            this List<Vector3D> points,
            Circle circle,
            double tolerance = 1e-6,
            double sweepTolerance = 1e-6
            )
        {
            // This overload compares the circle's Angle against tolerance, not sweepTolerance.
            // When the angle is at or below it, the input list is returned as is; otherwise points
            // are sorted farthest first, as for the arc.
            if (circle.Angle <= tolerance) return points;

            List<Tuple<Vector3D, double>> weighted = points.Select(point => new Tuple<Vector3D, double>(point, circle.DistanceTo(point, out Vector3D _))).ToList();
            weighted.Sort((first, second) => second.Item2.CompareTo(first.Item2));
            return weighted.Select(item => item.Item1).ToList();
        }
    }
}
