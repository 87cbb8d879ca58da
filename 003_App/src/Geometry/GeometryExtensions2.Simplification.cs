/*
 * Gathers planar segment-graph routines and small dense linear-algebra helpers, most of which
 * report failure by logging and returning null. SplitLoop and DecomposeIntoCycles both walk a
 * graph of segments keyed by endpoint. At each vertex they take the sharpest left turn that is not
 * the edge just used, and fall back to the gentlest right turn. DecomposeSvd is a one-sided Jacobi
 * SVD built on the private array helpers further down (Hypot, Identity, Norm, Dot, Column and the
 * Take methods). The remaining methods cluster, grid, chain or sort points, row-reduce a matrix
 * and compute intersection parameters for two segments.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Geometry.Model; using App.Core;
using Diagnostics2;
using Indexing; using Factories; using Contouring.Text;

namespace Geometry {
    public static partial class GeometryExtensions2 {
        /// <summary>
        /// Trace the outer loop of the list of edges.
        /// </summary>
        /// <returns>Null = error, otherwise the loop and the edges that are not part of it</returns>
        static Pair<Polyline, List<Segment>> SplitLoop(this List<Segment> edges, double tolerance) {
            // The frame is only tested for null here; its value is not used further in this
            // method.
            var frame = ComputeLoopFrame(edges);
            if (frame == null) { Logger.LogWarning(StringTable.Text678()); return null; } //error
            List<Segment> oriented = edges.Select(p => (p.End.X < p.Start.X) ? p : CurveExtensions2.Reverse(p)).ToList(); //set the surface to be to the left of the curve
            // Each endpoint maps to every oriented edge touching it at either end, so the map
            // works as an undirected adjacency list.
            Dictionary<Point2, List<Segment>> map = new Dictionary<Point2, List<Segment>>();
            foreach (Segment edge in oriented) {
                if (!map.ContainsKey(edge.Start)) map.Add(edge.Start, new List<Segment>());
                if (!map.ContainsKey(edge.End)) map.Add(edge.End, new List<Segment>());
                map[edge.Start].Add(edge);
                map[edge.End].Add(edge);
            }
            // The walk starts at the vertex with the smallest X; on ties the first such key in
            // dictionary order wins.
            Point2 start = map.Keys.First();
            foreach (Point2 point in map.Keys)
                if (point.X < start.X) start = point;
            Segment current = null;
            Vector currentDirection = null;
            // Directions are taken as leaving the start vertex. Because no vertex lies further
            // left, the edge pointing most upward (largest Y) becomes the first edge of the loop.
            foreach (Segment edge in map[start]) {
                Vector direction = GeometryExtensions3.SegmentDirection(edge, 1e-6);
                if (edge.Start != start) direction = CurveExtensions2.Reverse(direction);
                if (currentDirection == null || (currentDirection.Y < direction.Y)) { current = edge; currentDirection = direction; }
            }
            // A start vertex with a single edge cannot be reached again by the walk.
            if (map[start].Count < 2) { Logger.LogError(StringTable.Text679()); return null; } //dead end
            List<Segment> loop = new List<Segment>() { current };
            // vertex is always the far end of current, the point where the next turn is decided.
            Point2 vertex = start == current.Start ? current.End : current.Start;
            do {
                List<Vector> directions = new List<Vector>();
                foreach (Segment edge in map[vertex]) {
                    Vector direction = GeometryExtensions3.SegmentDirection(edge, 1e-6);
                    if (edge.Start != vertex) direction = CurveExtensions2.Reverse(direction);
                    directions.Add(direction);
                }
                Vector nextDirection = null;
                Segment next = null;
                // left is currentDirection rotated a quarter turn counterclockwise, e.g. direction
                // (1,0) gives left (0,1), so a non-negative dot with left means the candidate goes
                // left or straight on.
                Vector left = new Vector() { X = -currentDirection.Y, Y = currentDirection.X }; //left of current
                // Among left-side candidates, the smallest dot with the current direction is the
                // sharpest left turn, which keeps the walk on the outer boundary; the current edge
                // itself is excluded by reference.
                for (int i = 0; i < directions.Count; i++)
                    if (!ReferenceEquals(map[vertex][i], current) && (!(GeometryExtensions3.Dot(left, directions[i]) < 0)))
                        if (nextDirection == null || (GeometryExtensions3.Dot(directions[i], currentDirection) < GeometryExtensions3.Dot(nextDirection, currentDirection))) { nextDirection = directions[i]; next = map[vertex][i]; }
                if (next == null) //if there are no curves to the left, choose the curve with the largest dot product on the right
                    for (int i = 0; i < directions.Count; i++)
                        if (!ReferenceEquals(map[vertex][i], current) && (!(GeometryExtensions3.Dot(left, directions[i]) >= 0)))
                            if (nextDirection == null || (GeometryExtensions3.Dot(directions[i], currentDirection) > GeometryExtensions3.Dot(nextDirection, currentDirection))) { nextDirection = directions[i]; next = map[vertex][i]; }
                // A dead end means the edges do not form a closed loop.
                if (next == null) { Logger.LogError(StringTable.Text679()); return null; } //dead end
                current = next;
                currentDirection = nextDirection;
                // The do-while ends once the far end of the newly added edge is the start vertex
                // again.
                vertex = vertex == current.Start ? current.End : current.Start;
                loop.Add(current);
            } while (vertex != start);
            List<Segment> chain = loop.Select(p => p.GetReversedIndex() == 1 ? p : CurveExtensions2.Reverse(p)).ToList();
            // Only the first polyline produced by MergeOverlaps is kept as the loop.
            Polyline merged = MergeOverlaps(chain, tolerance).First();
            // The remainder is every input edge that Except does not find in the traced chain.
            List<Segment> rest = edges.Except(chain).ToList();
            return new Pair<Polyline, List<Segment>>() { First = merged, Second = rest };
        }

        /// <summary>
        /// Split the polyline with the given edges into closed cycles.
        /// </summary>
        /// <returns>null = error, otherwise the cycles</returns>
        static List<Polyline> DecomposeIntoCycles(this Polyline polyline, List<Segment> edges, double tolerance) {
            double toleranceSquared = tolerance * tolerance;
            var frame = ComputeLoopFrame(GeometryExtensions3.Edges(polyline));
            if (frame == null) { Logger.LogWarning(StringTable.Text678()); return null; } //error
            // Flipping the polyline when its normal has a negative Z gives the boundary one
            // consistent orientation before the walk.
            if (GeometryExtensions3.PolygonNormal(CurveExtensions2.ToCurve(polyline, frame), 1e-6).Z < 0) polyline = CurveExtensions2.Flip(polyline); //reverse surface
            // The extra edges are added in both directions so a cycle on each side can use them
            // once; the polyline's own edges are added only in their own direction.
            List<Segment> all = GeometryExtensions3.Edges(polyline).Union(edges).Union(edges.Select(p => CurveExtensions2.Reverse(p))).ToList();
            // The edges keep their direction, and the outgoing map is keyed by start points only.
            List<Segment> oriented = all;
            // These cached slopes are only read for the first edge of each cycle; later steps
            // recompute slopes from the outgoing lists.
            Dictionary<Segment, Vector> slopes = oriented.ToDictionary(p => p, p => p.Slope());
            Dictionary<Point2, List<Segment>> outgoing = new Dictionary<Point2, List<Segment>>();
            foreach (Segment edge in oriented) {
                if (!outgoing.ContainsKey(edge.Start)) outgoing.Add(edge.Start, new List<Segment>());
                outgoing[edge.Start].Add(edge);
            }
            List<List<Segment>> cycles = new List<List<Segment>>();
            // Each directed edge is removed from outgoing once used, and a vertex key is dropped
            // when its list empties, so the outer loop ends when every edge belongs to some cycle.
            while (outgoing.Count != 0) {
                Point2 start = outgoing.Keys.First();
                Segment current = outgoing[start].First();
                outgoing[start].Remove(current);
                if (outgoing[start].Count == 0) outgoing.Remove(start);
                Vector currentDirection = slopes[current];
                Point2 vertex = current.End;
                List<Segment> cycle = new List<Segment>() { current };
                // A cycle closes when the walk returns to the start point of its first edge.
                while (vertex != start) {
                    List<Vector> directions = outgoing[vertex].Select(p => p.Slope()).ToList();
                    Vector nextDirection = null;
                    Segment next = null;
                    Vector left = new Vector() { X = -currentDirection.Y, Y = currentDirection.X }; //left of current
                    // Candidates nearly opposite the current direction are skipped. For unit
                    // directions (1,0) and (-1,0) the test gives 1 + (-1) = 0 < toleranceSquared,
                    // so the walk never steps straight back along an edge's reverse twin.
                    for (int i = 0; i < directions.Count; i++)
                        if (!ReferenceEquals(outgoing[vertex][i], current) && !(1 + GeometryExtensions3.Dot(currentDirection, directions[i]) < toleranceSquared) && !(GeometryExtensions3.Dot(left, directions[i]) < 0))
                            if (nextDirection == null || (GeometryExtensions3.Dot(directions[i], currentDirection) < GeometryExtensions3.Dot(nextDirection, currentDirection))) { nextDirection = directions[i]; next = outgoing[vertex][i]; }
                    // Among right-side candidates, the largest dot with the current direction is
                    // the gentlest right turn.
                    if (next == null) //go right if there are no more curves on the left
                        for (int i = 0; i < directions.Count; i++)
                            if (!ReferenceEquals(outgoing[vertex][i], current) && !(1 + GeometryExtensions3.Dot(currentDirection, directions[i]) < toleranceSquared) && !(GeometryExtensions3.Dot(left, directions[i]) >= 0))
                                if (nextDirection == null || (GeometryExtensions3.Dot(directions[i], currentDirection) > GeometryExtensions3.Dot(nextDirection, currentDirection))) { nextDirection = directions[i]; next = outgoing[vertex][i]; }
                    if (next == null) { Logger.LogError(StringTable.Text679()); return null; } //dead end
                    // Removing the chosen edge here ensures no later cycle can reuse it.
                    outgoing[vertex].Remove(next);
                    if (outgoing[vertex].Count == 0) outgoing.Remove(vertex);
                    current = next;
                    currentDirection = nextDirection;
                    vertex = next.End;
                    cycle.Add(current);
                }
                // Each segment is passed through Oriented before the cycle becomes a polyline.
                cycles.Add(cycle.Select(p => p.Oriented()).ToList());
            }
            return cycles.Select(p => new Polyline(p)).ToList();
        }

        /// <summary>
        /// Group the points into clusters of points that lie within the given distance of each other.
        /// </summary>
        public static List<List<Point2>> ClusterByDistance(this List<Point2> points, double distance, int minCount = 1) {
            // Points are near when their squared distance is strictly below distance squared. With
            // distance 2, a pair 1.9 apart is near and a pair exactly 2 apart is not. isSame
            // accepts every pair, so distance alone decides grouping, and minCount is passed on
            // unchanged.
            double distanceSquared = distance * distance;
            Func<Point2, Node> toEnvelope = v => v.ToEnvelope(); Func<Node, Node, bool> isNear = (p1, p2) => (p1.DistanceSquared(p2) < distanceSquared); Func<Point2, Point2, bool> isSame = (p1, p2) => true;
            return ClusterExtensions.ClusterByDistance(points, toEnvelope, isNear, isSame, minCount);
        }

        /// <summary>
        /// Create a grid of points: grid[i][j] = origin + i*stepI + j*stepJ.
        /// </summary>
        public static List<List<Point2>> MakeGrid(Point2 origin, Vector stepI, Vector stepJ, int countI, int countJ) {
            List<List<Point2>> grid = new List<List<Point2>>(); //grid[i][j] = origin + i*stepI + j*stepJ
            for (int i = 0; i < countI; i++) {
                List<Point2> row = new List<Point2>();
                // With origin (0,0), stepI (1,0) and stepJ (0,2), the entry grid[2][1] is (2,2); a
                // zero or negative countJ gives empty rows, and a zero or negative countI gives no
                // rows.
                for (int j = 0; j < countJ; j++) row.Add(origin + i * stepI + j * stepJ);
                grid.Add(row);
            }
            return grid;
        }

        /// <summary>
        /// Returns a tolerance rather than the norm itself: the largest absolute row sum, scaled by
        /// epsilon and the larger dimension. For [[1,-2],[3,4]] the row sums are 3 and 7, so the
        /// result is 1e-6 * 2 * 7 = 1.4e-5; an empty matrix gives 0.
        /// </summary>
        public static double InfinityNorm(this double[,] matrix, double epsilon = 1e-6) {
            int rows = matrix.GetLength(0);
            int columns = matrix.GetLength(1);
            double norm = 0;
            for (int i = 0; i < rows; i++) {
                double sum = 0;
                for (int j = 0; j < columns; j++) sum += Math.Abs(matrix[i, j]); //row sum
                norm = Math.Max(norm, sum);
            }
            double result = epsilon * Math.Max(rows, columns) * norm;
            // Any value reaching 1 is replaced by 1 - epsilon, so the result always stays below 1.
            if (result >= 1) result = 1 - epsilon;
            return result;
        }

        /// <summary>
        /// Gauss-Jordan elimination with row swapping. Columns without a pivot are skipped.
        /// </summary>
        public static double[,] ReducedRowEchelon(this double[,] matrix, bool eliminateAbove = true, double tolerance = 1e-6) { //eliminateAbove clears the pivot column above and below the current row.
            // Work is done on a copy, so the caller's matrix is left unchanged.
            double[,] result = (double[,])matrix.Clone();
            int lead = 0;
            int rows = result.GetLength(0);
            int columns = result.GetLength(1);
            // Example: [[0,2],[1,1]] swaps its rows, normalizes to [1,1], then pivots on 2 in the
            // second column and clears above it, giving the identity.
            for (int row = 0; row < rows; row++) {
                if (columns == lead) break;
                int pivot = row;
                // Searches down the lead column for an entry of at least tolerance; when none is
                // found below, the search restarts at this row in the next column.
                while (Math.Abs(result[pivot, lead]) < tolerance) {
                    pivot++;
                    if (pivot == rows) {
                        pivot = row;
                        lead++;
                        // If no column to the right has a usable entry, lead steps back to the
                        // last column and pivot stays at row, so the swap below changes nothing.
                        if (columns == lead) { lead--; break; }
                    }
                }
                for (int k = 0; k < columns; k++) {
                    double swap = result[row, k];
                    result[row, k] = result[pivot, k];
                    result[pivot, k] = swap;
                }
                double pivotValue = result[row, lead];
                // The division is skipped when the search found no pivot, which leaves a row of
                // near-zero entries.
                if (Math.Abs(pivotValue) >= tolerance)
                    for (int k = 0; k < columns; k++) result[row, k] /= pivotValue;
                // Starting at 0 clears the pivot column in rows above as well, giving reduced
                // form; starting at row + 1 clears only below.
                for (int other = eliminateAbove ? 0 : row + 1; other < rows; other++)
                    if (other != row) {
                        double factor = result[other, lead];
                        for (int k = 0; k < columns; k++) result[other, k] -= factor * result[row, k];
                    }
                lead++;
            }
            return result;
        }

        /// <summary>
        /// Reorder an unordered set of vertices into a list where each vertex is followed by the closest remaining one.  May produce a segmented closed polyline
        /// </summary>
        public static List<Point2> OrderChain(List<Point2> points) {
            if (points == null || points.Count == 0) return null;
            List<Point2> ordered = new List<Point2>();
            // The copy keeps the caller's list intact while points are removed.
            List<Point2> remaining = points.ToList();
            ordered.Add(remaining[0]);
            remaining.RemoveAt(0);
            while (remaining.Count > 0) {
                // Greedy nearest-neighbour ordering: each step scans all remaining points, so the
                // whole pass is quadratic in the point count.
                Point2 closest = GeometryExtensions3.ClosestPoint(ordered.Last(), remaining);  //find the closest item not already added in the list.
                if (closest == null) break; //There are no more points left before there is a significant gap, so we exit. Probably dealing with multiple loops. Work with one for now.
                ordered.Add(closest);
                // Remove drops only the first equal point, so duplicates are each placed once.
                remaining.Remove(closest);
            }
            return ordered;
        }

        public static Triple<double[,], double[], double[,]> DecomposeSvd(this double[,] matrix) { //one-sided Jacobi rotations
            double epsilon = 1e-15; //smallest decimal allowed
            double[,] u = (double[,])matrix.Clone();
            int rows = u.GetLength(0);
            int columns = u.GetLength(1);
            // v starts as the identity and receives every column rotation applied to u, so that at
            // the end the input equals u times the singular values times the transpose of v.
            double[,] v = Identity(columns); //initialize with identity matrix
            double[] values = new double[columns];
            // Starting at 1 only makes the first sweep run; each sweep resets the count.
            int remaining = 1;
            int iteration = 0; //iterations
            double threshold = 10 * rows * epsilon;
            // For 3 columns this allows max(15, 12) = 15 sweeps.
            int maxIterations = Math.Max(5 * columns, 12);
            for (int col = 0; col < columns; col++) {
                // values first holds a per-column negligibility limit, epsilon times the column
                // norm. The rotations carry these limits along, and the final loop overwrites them
                // with the singular values.
                double norm = u.Column(col).Norm();
                values[col] = epsilon * norm;
            }
            for (; (remaining > 0) && (iteration < maxIterations); iteration++) { //continue until convergence or max iterations reached
                remaining = columns * (columns - 1) / 2; //number of column pairs
                for (int j = 0; j < columns - 1; j++) { //for each pair of columns
                    for (int k = j + 1; k < columns; k++) {
                        double cos = 0;
                        double sin = 0;
                        double[] columnJ = u.Column(j);
                        double[] columnK = u.Column(k);
                        // offDiagonal is twice the scalar product of the two columns, and
                        // difference is the gap between their squared norms. Together they define
                        // the rotation angle that makes the pair orthogonal.
                        double offDiagonal = 2 * Dot(columnJ, columnK);
                        double normJ = columnJ.Norm();
                        double normK = columnK.Norm();
                        double difference = normJ * normJ - normK * normK;
                        double hypotenuse = Hypot(offDiagonal, difference);
                        double limitJ = values[j];
                        double limitK = values[k];
                        bool ordered = normJ >= normK;
                        bool orthogonal = Math.Abs(offDiagonal) <= threshold * (normJ * normK); //off-diagonal is ~0
                        bool smallJ = normJ < limitJ;
                        bool smallK = normK < limitK;
                        // A pair counts as done only when it is already in descending norm order
                        // and is either orthogonal or has a negligible column.
                        if (ordered && (orthogonal || smallJ || smallK)) { remaining--; } //sufficiently diagonal or column is negligible
                        else {
                            // cos 0 and sin 1 make column j the old column k and column k the
                            // negated old j. This puts the larger norm first, which is why the
                            // final values come out in descending order.
                            if (hypotenuse == 0 || !ordered) { cos = 0; sin = 1; } //swap the columns
                            else {
                                // Example: columns (1,1) and (1,0) give offDiagonal 2 and
                                // difference 1, so hypotenuse is about 2.236, cos about 0.851 and
                                // sin about 0.526. The rotated columns (1.377,0.851) and
                                // (0.325,-0.526) then have a scalar product of about 0.
                                cos = Math.Sqrt((hypotenuse + difference) / (2 * hypotenuse));
                                sin = offDiagonal / (2 * hypotenuse * cos);
                            }
                            for (int r = 0; r < rows; r++) {
                                double valueK = u[r, k];
                                double valueJ = u[r, j];
                                u[r, j] = valueJ * cos + valueK * sin;
                                u[r, k] = -valueJ * sin + valueK * cos;
                            } //new A'
                            // The limits are rotated with the columns so they stay tied to the
                            // same column contents.
                            values[j] = Math.Abs(cos) * limitJ + Math.Abs(sin) * limitK;
                            values[k] = Math.Abs(sin) * limitJ + Math.Abs(cos) * limitK;
                            for (int r = 0; r < columns; r++) {
                                double valueJ = v[r, j];
                                double valueK = v[r, k];
                                v[r, j] = valueJ * cos + valueK * sin;
                                v[r, k] = -valueJ * sin + valueK * cos;
                            } //new v
                        }
                    }
                }
            }
            double previous = -1;
            for (int col = 0; col < columns; col++) {
                double norm = u.Column(col).Norm();
                // A column is zeroed when its norm is 0, or falls to at most threshold times the
                // previous norm, or follows a zeroed column. Once one column is zeroed, every
                // later column is zeroed too, marking the reduced rank.
                if (norm == 0 || previous == 0 || (col > 0 && norm <= threshold * previous)) { values[col] = 0; for (int r = 0; r < rows; r++) u[r, col] = 0; previous = 0; } //output is zero -> rank is reduced.  
                else { values[col] = norm; for (int r = 0; r < rows; r++) u[r, col] /= norm; previous = norm; }
            }
            // Non-convergence is reported only after normalization, and in that case none of the
            // results are returned.
            if (remaining > 0) { Logger.LogError(StringTable.Text680()); return null; }
            double[,] vt = CurveExtensions2.Transpose(v);
            // With fewer rows than columns, only the first rows singular triplets are kept, giving
            // the thin form.
            if (rows < columns) { u = u.TakeColumns(rows); values = values.TakeFirst(rows); vt = vt.TakeRows(rows); }
            return new Triple<double[,], double[], double[,]>() { First = u, Second = values, Third = vt };
        }

        /// <summary>
        /// Dividing by the larger magnitude keeps the squaring from overflowing. For (3,4), ratio
        /// 0.75 gives 4 * sqrt(1.5625) = 5.
        /// </summary>
        static double Hypot(double a, double b) { //hypotenuse computation with error checking
            double absA = Math.Abs(a);
            double absB = Math.Abs(b);
            double small, large;
            if (absA < absB) { small = absA; large = absB; } else { small = absB; large = absA; }
            // This also covers both inputs being zero, which returns 0 without dividing.
            if (small == 0) return large;
            double ratio = small / large;
            return large * Math.Sqrt(1 + ratio * ratio);
        }

        static double[,] Identity(int size) {
            double[,] identity = new double[size, size];
            for (int i = 0; i < size; i++) identity[i, i] = 1;
            return identity;
        }

        static double Norm(this double[] vector) => Math.Sqrt(vector.Sum(p => p * p));

        /// <summary>
        /// The loop runs over a's length, so b must be at least as long as a.
        /// </summary>
        static double Dot(double[] a, double[] b) {
            double sum = 0;
            for (int i = 0; i < a.Length; i++) sum += a[i] * b[i];
            return sum;
        }

        static double[] Column(this double[,] matrix, int index) {
            int rows = matrix.GetLength(0);
            double[] column = new double[rows];
            for (int r = 0; r < rows; r++) column[r] = matrix[r, index];
            return column;
        }

        /// <summary>
        /// count must not exceed the column count; 0 gives a matrix with no columns.
        /// </summary>
        static double[,] TakeColumns(this double[,] matrix, int count) { //number of columns to keep
            int rows = matrix.GetLength(0);
            double[,] result = new double[rows, count];
            for (int r = 0; r < rows; r++) {
                for (int c = 0; c < count; c++) result[r, c] = matrix[r, c];
            }
            return result;
        }

        /// <summary>
        /// count must not exceed the row count.
        /// </summary>
        static double[,] TakeRows(this double[,] matrix, int count) { //number of rows to keep
            int columns = matrix.GetLength(1);
            double[,] result = new double[count, columns];
            for (int r = 0; r < count; r++) {
                for (int c = 0; c < columns; c++) result[r, c] = matrix[r, c];
            }
            return result;
        }

        static double[] TakeFirst(this double[] values, int count) { //number of elements
            double[] result = new double[count];
            for (int i = 0; i < count; i++) result[i] = values[i];
            return result;
        }

        public static Pair<double, double> Intersect(this Segment first, Segment second, double tolerance = 1e-6) { //Calculate the intersection of two edge vectors. edges are not supposed to overlap or be parallel.
            Vector firstVector = first.End - first.Start;
            Vector secondVector = second.End - second.Start;
            Vector firstUnit = CurveExtensions2.Normalize(firstVector);
            Vector secondUnit = CurveExtensions2.Normalize(secondVector);
            // Null is returned when either vector cannot be normalized, or when the absolute
            // cosine of the angle between the directions is within tolerance of 1.
            if (firstUnit == null || secondUnit == null || (1 - Math.Abs(GeometryExtensions3.Dot(firstUnit, secondUnit)) <= tolerance)) return null; //dot product = cos(wedge), wedge in [0,pi]
            Point2 firstStart = first.Start;
            Point2 secondStart = second.Start;
            Vector normal = GeometryExtensions3.Cross(firstVector, secondVector);
            Vector firstPerpendicular = GeometryExtensions3.Cross(firstVector, -normal);
            Vector secondPerpendicular = GeometryExtensions3.Cross(secondVector, normal);
            // Each parameter is the position along one segment where it meets the other line,
            // using a perpendicular of the other segment built with Cross. For first (0,0)-(2,0)
            // and second (1,-1)-(1,1), both are 0.5. They are not clamped, so values outside [0,1]
            // place the crossing beyond a segment's ends.
            double firstParameter = (secondStart - firstStart) * secondPerpendicular / (firstVector * secondPerpendicular);
            double secondParameter = (firstStart - secondStart) * firstPerpendicular / (secondVector * firstPerpendicular);
            return new Pair<double, double>() { First = firstParameter, Second = secondParameter };
        }

        /// <summary>
        /// Sort the points by their parameter on the circle.
        /// </summary>
        public static List<Point2> SimplifyByFunction(this List<Point2> points, Circle circle, double tolerance = 1e-6, double angleTolerance = 1e-6) {
            // A circle with negligible span returns the same list instance; otherwise a new list
            // sorted by circle parameter is returned, with no guaranteed order among equal
            // parameters.
            if (GeometryExtensions3.ArcSpan(circle) <= angleTolerance) return points;
            List<Tuple<Point2, double>> weighted = points.Select(p => new Tuple<Point2, double>(p, circle.ParameterAt(p))).ToList();
            weighted.Sort((t1, t2) => t1.Item2.CompareTo(t2.Item2));
            return weighted.Select(t => t.Item1).ToList();
        }

        public static List<Point2> SimplifyByThreshold(this List<Point2> points, Ray ray, double tolerance = 1e-6, double angleTolerance = 1e-6) {
            // A negligible ray returns the same list instance; otherwise points are sorted by
            // their parameter along the ray.
            if (ray.Length <= tolerance) return points;
            List<Tuple<Point2, double>> weighted = points.Select(p => new Tuple<Point2, double>(p, ray.ParameterAt(p))).ToList();
            weighted.Sort((t1, t2) => (t1.Item2).CompareTo(t2.Item2));
            return weighted.Select(t => t.Item1).ToList();
        }

        //Sort points by their position relative to the arc.
        public static List<Point2> SimplifyByBox(this List<Point2> points, Arc arc, double tolerance = 1e-6, double angleTolerance = 1e-6) {
            if (points == null) return null;
            if (points.Count == 0) return new List<Point2>();
            if (GeometryExtensions3.ReportIfNull(arc, StringTable.GetString1(), StringTable.Text681())) return null;
            // When both angles are within tolerance of zero or below, the input list is returned
            // as is.
            if ((arc.StartAngle <= tolerance) && (arc.EndAngle <= tolerance)) return points;
            // The small tolerance * LengthSquared term breaks ties: with equal parameters 0.3 and
            // squared lengths 1 and 4, the keys are 0.3 + 1e-6 and 0.3 + 4e-6, so the shorter
            // point sorts first.
            List<Tuple<Point2, double>> weighted = points.Select(p => new Tuple<Point2, double>(p, p.ParameterOn(arc) + tolerance * p.LengthSquared)).ToList();
            weighted.Sort((t1, t2) => (t1.Item2).CompareTo(t2.Item2));
            return weighted.Select(t => t.Item1).ToList();
        }
    }
}
