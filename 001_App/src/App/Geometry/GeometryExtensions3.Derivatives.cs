using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using Diagnostics;
using Geometry;
using Resources;
namespace App.Geometry
{
    //Geometry Extension Methods
    public static partial class GeometryExtensions3
    {
        #region BSplines

        #region Derivative Calculations

        /// <summary>
        /// Fills a (d+1) x (p+1) table: row k holds the k-th derivatives of the p+1 nonzero basis
        /// functions on span spanIndex at parameter_u. The knots from spanIndex+1-p to spanIndex+p
        /// must exist in knotVector, and a zero-length knot interval divides by zero.
        /// </summary>
        public static List<List<double>> BasisDerivativeCoefficients(this IList<double> knotVector, int spanIndex, int p, int d, double parameter_u)
        {
            // Slot 0 of both partial-sum arrays is never written, so the loops read them only from
            // index 1 up.
            var leftPartialSumArray = new double[p + 1];
            var rightPartialSumArray = new double[p + 1];
            // The triangle shares one square array. The lower part (row > column) keeps knot
            // differences for the derivative pass, and the upper part (column >= row) keeps basis
            // values of rising degree.
            var triangularArray = new double[p + 1, p + 1];
            triangularArray[0, 0] = 1;

            //Compute Basis Function
            for (var j = 1; j <= p; j++)
            {
                leftPartialSumArray[j] = parameter_u - knotVector[spanIndex + 1 - j];
                rightPartialSumArray[j] = knotVector[spanIndex + j] - parameter_u;
                var savedBasisFunction = 0.0;
                for (var r = 0; r < j; r++)
                {
                    // The knot difference goes below the diagonal because the derivative loop
                    // below divides by it again.
                    triangularArray[j, r] = rightPartialSumArray[r + 1] + leftPartialSumArray[j - r];
                    var tempBasisFunction = triangularArray[r, j - 1] / triangularArray[j, r];
                    triangularArray[r, j] = savedBasisFunction + rightPartialSumArray[r + 1] * tempBasisFunction;
                    // The left share of this basis function carries over to the next r, so each
                    // degree-j function gets both of its contributions.
                    savedBasisFunction = leftPartialSumArray[j - r] * tempBasisFunction;
                }

                triangularArray[j, j] = savedBasisFunction;
            }

            //Store Basis Functions
            var derivativeArray = new double[d + 1, p + 1];
            for (var i = 0; i <= p; i++)
            {
                // Column p of the triangle holds the degree-p basis values, which form derivative
                // order 0.
                derivativeArray[0, i] = triangularArray[i, p];
            }

            // Only two rows are kept. s1 holds the coefficients of order k-1 and s2 receives those
            // of order k, and the rows swap after each order so memory stays at 2 x (p+1).
            var a = new double[2, p + 1];
            for (var jj = 0; jj <= p; jj++)
            {
                var s1 = 0;
                var s2 = 1; //Alternate Rows
                // Row 0 is reset for each basis function jj, so the coefficients from the previous
                // jj do not leak in.
                a[0, 0] = 1;
                for (var k = 1; k <= d; k++)
                {
                    var derivativeTemp = 0.0;
                    var r = jj - k;
                    var pk = p - k;
                    // The first term exists only when jj >= k. Otherwise r is negative and
                    // triangularArray[pk + 1, r] would be out of range.
                    if (jj >= k)
                    {
                        a[s2, 0] = a[s1, 0] / triangularArray[pk + 1, r];
                        derivativeTemp = a[s2, 0] * triangularArray[r, pk];
                    }
                    // The limits cut the inner sum to the coefficients whose lower-degree basis
                    // functions are nonzero. For p = 3, k = 1, jj = 0 this gives r = -1, limit1 =
                    // 1, limit2 = 0, so the loop does not run.
                    var limit1 = r >= -1 ? 1 : -r;
                    var limit2 = jj - 1 <= pk ? k - 1 : p - jj;
                    for (var kk = limit1; kk <= limit2; kk++)
                    {
                        a[s2, kk] = (a[s1, kk] - a[s1, kk - 1]) / triangularArray[pk + 1, r + kk];
                        derivativeTemp = derivativeTemp + a[s2, kk] * triangularArray[r + kk, pk];
                    }

                    // The last term exists only while jj fits within the reduced degree pk.
                    if (jj <= pk)
                    {
                        a[s2, k] = -a[s1, k - 1] / triangularArray[pk + 1, jj];
                        derivativeTemp = derivativeTemp + a[s2, k] * triangularArray[jj, pk];
                    }

                    derivativeArray[k, jj] = derivativeTemp;
                    var saveRow = s1;
                    s1 = s2;
                    s2 = saveRow;
                }
            }

            //Multiply through by the correct factors
            var derivatives = new List<List<double>>();
            // r1 builds the falling factorial p!/(p-k)!. For p = 3 it is 1, 3, 6, 6 for k = 0..3.
            // It becomes 0 once q reaches p, which zeroes any row with d > p.
            var r1 = 1.0;
            for (var q = 0; q <= d; q++)
            {
                var tempDerivativeList = new List<double>();
                for (var jj = 0; jj <= p; jj++)
                {
                    tempDerivativeList.Add(derivativeArray[q, jj] * r1);
                }

                derivatives.Add(tempDerivativeList);
                r1 = r1 * (p - q);
            }

            return derivatives;
        }

        /// <summary>
        /// Gives the d-th derivative of basis function i of degree p through the recursion
        /// p*(N_{i,p-1}/(u_{i+p}-u_i) - N_{i+1,p-1}/(u_{i+p+1}-u_{i+1})). Each level calls itself
        /// twice, so the work grows as 2^d.
        /// </summary>
        private static double BasisDerivativeRecursive(List<double> knots, int i, int p, double u, int d = 1)
        {
            if (d == 0)
            {
                return SplineBasisProbability(knots, i, p, u); //basis function
            }

            var term1 = InverseKnotSpan(knots, i, p) * BasisDerivativeRecursive(knots, i, p - 1, u, d - 1);
            var term2 = InverseKnotSpan(knots, i + 1, p) * BasisDerivativeRecursive(knots, i + 1, p - 1, u, d - 1);
            return p * (term1 - term2);
        }

        private static double InverseKnotSpan(List<double> knots, int i, int p)
        {
            // Knot indices are clamped to the list, so the end functions read the first or last
            // knot and do not throw.
            var val1 = knots[Math.Max(Math.Min(i, knots.Count - 1), 0)];
            var val2 = knots[Math.Max(Math.Min(i + p, knots.Count - 1), 0)];
            // When knots repeat, the span has zero length and the term becomes 0 under the 0/0 = 0
            // convention.
            return val2 == val1 ? 0 : 1 / (val2 - val1);
        }

        #endregion Derivative Calculations

        /// <summary>
        /// Generate the sequence of derivative control points and weights of a curve up to the given order.
        /// </summary>
        /// <param name="curve">Input curve</param>
        /// <param name="order">Highest derivative order</param>
        public static PairHolder<List<List<Vector3D>>, List<List<double>>> SplitIntoSegments(this ParametricCurve curve, int order)
        {
            var projector = new PathProjector();
            // The value from GetSpanCount is used as the curve degree both here and in
            // ComputeDividedDifferences.
            var degree = GetSpanCount(curve);
            projector.Projection = CurveConversions.ToArrays(curve.Points, curve.Weights); //Get the homogeneous control points and check if they are rational
            var controlPointSequence = ComputeDividedDifferences(curve.Parameters, projector.Projection.First, order, degree); //Generate the sequence of derivative control points
            // Select is lazy, so the two projections below each run ProjectPaths over every level
            // again.
            var projected = controlPointSequence.Select(projector.ProjectPaths); //Extract the control points and weights from the homogeneous form
            return new PairHolder<List<List<Vector3D>>, List<List<double>>>
            {
                First = projected.Select(x => x.First).ToList(),
                Second = projected.Select(x => x.Second).ToList()
            };
        }

        /// <summary>
        /// Generate the homogeneous control points of the derivative curves up to order pMax.
        /// </summary>
        /// <param name="knotVector">Knot vector of the curve</param>
        /// <param name="controlPoints">Homogeneous control points of the curve</param>
        /// <param name="pMax">Highest derivative order</param>
        /// <param name="n">Degree of the curve</param>
        public static List<List<double[]>> ComputeDividedDifferences(this IList<double> knotVector, List<double[]> controlPoints, int pMax, int n)
        {
            // Each level k has count - k points. The loop reads knotVector up to index count - 1 +
            // n, so the knot vector must hold at least count + n entries.
            var count = controlPoints.Count; //number of control points
            var sequence = new List<List<double[]>> { controlPoints }; //initial control points
            for (var k = 1; k <= pMax; k++)
            {
                // The factor is the degree of the level k-1 curve. For n = 3 the factors are 3, 2,
                // 1 for k = 1, 2, 3.
                double factor = n - k + 1; //the degree decreases by 1 each iteration
                var derivativeControlPoints = new List<double[]>(); //control points of each sequence
                for (var i = 0; i < count - k; i++)
                {
                    // Knots that repeat make this denominator zero and give an infinite or NaN
                    // scale.
                    var scale = factor / (knotVector[i + n] - knotVector[i + k - 1]);
                    derivativeControlPoints.Add(ScaledDifference(sequence[k - 1][i + 1], sequence[k - 1][i], scale));
                }
                sequence.Add(derivativeControlPoints);
            }
            return sequence; //return the entire sequence of control points
        }

        //Helper method to calculate the scaled subtraction of two arrays
        private static double[] ScaledDifference(double[] first, double[] second, double scale)
        {
            // The result takes the length of first, so second must be at least as long.
            var result = new double[first.Length];
            for (var i = 0; i < first.Length; i++)
            {
                result[i] = scale * (first[i] - second[i]);
            }
            return result;
        }
        #endregion BSplines

        #region Surfaces

        public static List<Vector3> EvaluateDerivatives(this ParametricCurve curve, int order, double parameter, bool normalized = true) //Compute the derivatives of a curve at a single parameter
        {
            // A null curve gives an empty list and not an exception.
            if (curve == null) return new List<Vector3>();
            var degree = GetSpanCount(curve);
            // A normalized parameter is mapped into the knot range before the span search. The
            // search in BuildDerivativeRows expects a value in knot space.
            if (normalized) parameter = CurveConversions.Interpolate(parameter, curve.Parameters, degree);

            var temp = CurveConversions.ToArrays(curve.Points, curve.Weights); //Get the Control Points and Rational characteristic
            var homogenizedControlPoints = temp.First;
            var isRational = temp.Second;
            // The derivatives are computed on homogeneous points. ToVec3List then turns them into
            // 3D vectors using isRational.
            var derivatives = curve.Parameters.BuildDerivativeRows(degree, homogenizedControlPoints, order, parameter);
            return CurveConversions.ToVec3List(derivatives, isRational);
        }

        /// <summary>
        /// Derivative Calculations for surface point evaluations
        /// </summary>
        /// <param name="surface">Input surface</param>
        /// <param name="order">Highest derivative order</param>
        /// <param name="parameter_u">parameter u value</param>
        /// <param name="parameter_v">parameter v value</param>
        /// <param name="normalized">whether the parameters are given in normalized space</param>
        public static List<List<Vector3>> EvaluateSurfaceDerivatives(this SampleSet surface, int order, double parameter_u, double parameter_v, bool normalized = true)
        {
            //u direction is along each constant u patch
            //v direction is along each constant v path
            if (surface == null) return new List<List<Vector3>>();

            //convert the parameters from reference uv space to normal space
            if (normalized)
            {
                // Ys and Zs are the knot vectors in u and v, and Width and Height are the degrees
                // used in each direction.
                parameter_u = CurveConversions.Interpolate(parameter_u, surface.Ys, surface.Width);
                parameter_v = CurveConversions.Interpolate(parameter_v, surface.Zs, surface.Height);
            }

            var homogenizedControlPoints = new List<List<double[]>>(); //Convert the control points back to Homogeneous Form to be used in dehomogenizing algorithm
            var controlPointMeshWidths = GetGridCounts(surface); //Mesh widths in the u and v directions

            //n and m are the 2D element indices corresponding to the spans
            var n = FindInterval(surface.Ys, surface.Width, parameter_u) - surface.Width + 1;
            var m = FindInterval(surface.Zs, surface.Height, parameter_v) - surface.Height + 1;

            for (var i = 0; i <= surface.Width; i++)
            {
                var spanControlPoints = new List<double[]>(); //Control Points for a single u-span
                // Points are stored row after row, controlPointMeshWidths[1] to a row, so (row *
                // stride + column) gives the flat index.
                var listIteratorValue = (i + n) * controlPointMeshWidths[1]; //The stride between consecutive rows
                for (var j = 0; j <= surface.Height; j++)
                {
                    var index = listIteratorValue + j + m; //The offset to the next mesh in a u direction span
                    var point3D = surface.Points[index];
                    // Xs holds the weight for each control point, and it multiplies the
                    // coordinates below.
                    var weight = surface.Xs[index];
                    //The control points must be weighted in homogeneous coordinates
                    spanControlPoints.Add(new[] { point3D.X * weight, point3D.Y * weight, point3D.Z * weight, weight });
                }

                homogenizedControlPoints.Add(spanControlPoints);
            }

            // The grid holds homogeneous derivatives A(k,l) in slots 0..2 and weight derivatives
            // w(k,l) in slot 3, for 0 <= k, l <= order.
            var dehonogenizedControlPoints = surface.Ys.ComputeSurfaceDerivativeGrid(surface.Zs, surface.Width, surface.Height, homogenizedControlPoints, order, parameter_u, parameter_v);

            //Convert to a Vector3 array
            var point3DList = new List<List<Vector3>>();
            var doubleList = new List<List<double>>();
            //For each n
            for (var i = 0; i < dehonogenizedControlPoints.Count; i++) //dehonogenizedControlPoints.Count = n
            {
                var spanPoint3DList = new List<Vector3>(); //Vector3 list for each n
                var spanWeightList = new List<double>(); //Weights for each ijmn point
                for (var j = 0; j < dehonogenizedControlPoints[i].Count; j++) //dehonogenizedControlPoints[i].Count = i
                {
                    spanPoint3DList.Add(new Vector3 { X = dehonogenizedControlPoints[i][j][0], Y = dehonogenizedControlPoints[i][j][1], Z = dehonogenizedControlPoints[i][j][2] });
                    spanWeightList.Add(dehonogenizedControlPoints[i][j][3]);
                }

                point3DList.Add(spanPoint3DList);
                doubleList.Add(spanWeightList);
            }

            //Move to a full 2D grid
            var point3DListAdjusted = new List<List<Vector3>>(); //List of Vector3s where each list is the points at row i
            // The rational quotient rule runs for all i + j <= order, in increasing i and then
            // increasing j. Each entry reads only entries already found in rows i-k and in earlier
            // columns of row i.
            for (var i = 0; i <= order; i++)
            {
                point3DListAdjusted.Add(new List<Vector3>()); //Create a sublist to hold the first single i row
                var j = 0;
                while (j <= order - i)
                {
                    // For a non-rational surface, mixed derivatives higher than the degree in a
                    // direction are set to zero vectors, keeping the triangle shape.
                    if ((i > surface.Width || j > surface.Height) && surface.Xs.All(w => w == 1.0))
                    {
                        point3DListAdjusted[i].Add(new Vector3());
                        j++;
                        continue;
                    }

                    //x(u,y)(i,j) = Aij(u,v)h(i,j) - Sum(l = 1 To j){Cl*wil*x(i)(j-l)} - Sum(k = 1 To i){Ck*wkj*x(k)(j)} - Sum(k = 1 To i){Ck*Sum(l = 1  To j){Cl*wkl*x(k)(j-l)}}
                    var derivativeResult = point3DList[i][j];
                    for (var l = 1; l <= j; l++) //for(int l = 1; l <= v; l++)
                    {
                        //Sum(l = 1 To j){Cl*wil*x(i)(j-l)}
                        derivativeResult -= BinomialCoefficient(j, l) * doubleList[0][l] * point3DListAdjusted[i][j - l];
                    }

                    for (var k = 1; k <= i; k++) //for(int k = 1; k <= u; k++)
                    {
                        //Sum(k = 1 To i){Ck*wkj*x(k)(j)}
                        derivativeResult -= BinomialCoefficient(i, k) * doubleList[k][0] * point3DListAdjusted[i - k][j];
                        var subtotalSummand = new Vector3(); //Sum(l = 1  To j){Cl*wkl*x(k)(j-l)} (i.e. the inner summation)
                        for (var l = 1; l <= j; l++) //for(int l = 1; l <= v; l++)
                        {
                            //Calculates the inner summation
                            subtotalSummand += BinomialCoefficient(j, l) * doubleList[k][l] * point3DListAdjusted[i - k][j - l];
                        }

                        //Sum(k = 1 To i){Ck*(Sum(l = 1  To j){Cl*wkl*x(k)(j-l)})}
                        derivativeResult -= BinomialCoefficient(i, k) * subtotalSummand;
                    }

                    //x(u)(v)(i,j) = Aij(u,v)/wij
                    point3DListAdjusted[i].Add(derivativeResult / doubleList[0][0]);

                    j++;
                }
            }

            return point3DListAdjusted;
        }

        /// <summary>
        /// Evaluate the derivatives of a curve at each of the given parameters
        /// </summary>
        /// <param name="curve">Input curve</param>
        /// <param name="maxOrder">Maximum Derivative Order</param>
        /// <param name="parameters">Parameters to evaluate at</param>
        /// <param name="normalized">whether the parameters are given in normalized space</param>
        public static List<List<Vector3>> EvaluateDerivativesAtParameters(this ParametricCurve curve, int maxOrder, List<double> parameters, bool normalized = true)
        {
            // The evaluator turns normalized parameters into knot-space values when normalized is
            // true.
            var evaluator = new ArcLengthEvaluator();
            evaluator.Curve = curve;
            if (evaluator.Curve == null) return new List<List<Vector3>>();
            var degree = GetSpanCount(evaluator.Curve);
            // Derivatives above the degree are zero, so only orders up to the degree are computed.
            // The rest are padded below.
            var orderToUse = Math.Min(degree, maxOrder);

            var temp = CurveConversions.ToArrays(evaluator.Curve.Points, evaluator.Curve.Weights); //Check if the Curve is Rational, i.e. if any of the weights != 1
            var homogenizedControlPoints = temp.First;
            var isRational = temp.Second;
            var controlPoints = ComputeDividedDifferences(evaluator.Curve.Parameters, homogenizedControlPoints, orderToUse, degree); //Compute the Homogeneous control points for the curve
            // n is the span index. It only moves forward over the loop, so the parameters must be
            // in ascending order or a later one can be evaluated in a span that is too high.
            var n = degree - 1;

            var derivativePoints = new List<List<Vector3>>();
            var resultLength = isRational ? 4 : 3;
            //Change the Normalized Parameter space to the Reference Parameter space
            if (normalized) parameters = parameters.Select(x => evaluator.EvaluateArcLength(x)).ToList();
            foreach (var parameter_u in parameters)
            {
                var dehomogenizedPoints = new List<double[]>(); //dehomogenized control points
                while (parameter_u > evaluator.Curve.Parameters[n + 1] && n < evaluator.Curve.Parameters.Count - degree) n++;
                // Row degree-k of this table is read as the degree-(degree-k) basis values on span
                // n. Row m is indexed by i in 0..m.
                var basisFunctionResult = BlossomTable(evaluator.Curve.Parameters, n, degree, parameter_u);
                for (var k = 0; k <= orderToUse; k++)
                {
                    var derivativeResult = new double[resultLength];
                    for (var i = 0; i <= degree - k; i++)
                    {
                        //derivativeResult = x(u)(v)(i,j) = x(u)(v)(i,j) + x(k)(j)*Nik(u)
                        AccumulateScaled(derivativeResult, controlPoints[k][n - degree + 1 + i], basisFunctionResult[degree - k][i]);
                    }
                    dehomogenizedPoints.Add(derivativeResult);
                }

                //Derivatives higher than the p_order are given 0, i.e. they dont provide any useful information.
                for (var m = orderToUse + 1; m <= maxOrder; m++)
                {
                    // The padding keeps every result list at maxOrder + 1 entries whatever the
                    // degree.
                    dehomogenizedPoints.Add(new double[resultLength]);
                }
                derivativePoints.Add(CurveConversions.ToVec3List(dehomogenizedPoints, isRational));
            }
            return derivativePoints;
        }

        private static List<double[]> BuildDerivativeRows(this IList<double> knotVector, int degree, List<double[]> controlPoints, int order, double parameter)
        {
            // Orders above the degree are not sent to BasisDerivativeCoefficients. They come back
            // as zero rows at the end.
            var maxOrder = Math.Min(degree, order);
            var dimension = controlPoints[0].Length;

            var span = FindInterval(knotVector, degree, parameter); //find the span index that the point lives within
            var basisDerivatives = knotVector.BasisDerivativeCoefficients(span, degree, maxOrder, parameter); //evaluate the basis function and derivatives and store in a 2d array

            var rows = new List<double[]>();
            // For span s the nonzero control points are s - degree + 1 to s + 1. This offset
            // assumes FindInterval returns the index of the upper knot of the interval.
            var index = span - degree + 1; //the 1D element index corresponding to the span
            for (var k = 0; k <= maxOrder; k++)
            {
                var row = new double[dimension];
                for (var j = 0; j <= degree; j++) //for each control point of the span
                {
                    AccumulateScaled(row, controlPoints[index + j], basisDerivatives[k][j]);
                }

                rows.Add(row);
            }

            //Set the remaining point derivatives to zero
            for (var k = degree + 1; k <= order; k++)
            {
                rows.Add(new double[dimension]);
            }

            return rows;
        }

        /// <summary>
        /// Compute the derivatives of the homogeneous surface point
        /// </summary>
        /// <param name="knotVectorU">Knot Vector for u direction.</param>
        /// <param name="knotVectorV">Knot Vector for v direction.</param>
        /// <param name="p">Degree for u direction.</param>
        /// <param name="q">Degree for v direction.</param>
        /// <param name="controlPoints">A 2D List (u_direction,v_direction) where each element is a homogeneous point.</param>
        /// <param name="derivativeOrder">Highest derivative order</param>
        /// <param name="parameter_u">parameter u value</param>
        /// <param name="parameter_v">parameter v value</param>
        private static List<List<double[]>> ComputeSurfaceDerivativeGrid(this IList<double> knotVectorU, IList<double> knotVectorV, int p, int q, List<List<double[]>> controlPoints, int derivativeOrder, double parameter_u, double parameter_v)
        {
            //Get the dimension of the input Control Points
            var dimension = controlPoints[0][0].Length;

            //Find the span.
            var spanU = FindInterval(knotVectorU, p, parameter_u);
            var spanV = FindInterval(knotVectorV, q, parameter_v);

            //Calculate the basis function and derivatives
            var basisU = knotVectorU.BasisDerivativeCoefficients(spanU, p, derivativeOrder, parameter_u);
            var basisV = knotVectorV.BasisDerivativeCoefficients(spanV, q, derivativeOrder, parameter_v);

            //Create the Surface Derivative Matrix
            var derivativeGrid = new List<List<double[]>>();
            // The full (order+1)^2 grid is allocated with zeros. Entries with k + l > order or
            // above the degree stay zero.
            for (var k = 0; k <= derivativeOrder; k++)
            {
                var row = new List<double[]>();
                for (var l = 0; l <= derivativeOrder; l++)
                {
                    row.Add(new double[dimension]);
                }
                derivativeGrid.Add(row);
            }

            // Orders above a degree are not computed and remain zero.
            var maxU = Math.Min(derivativeOrder, p); //Max Differential In U
            var maxV = Math.Min(derivativeOrder, q); //Max Differential In V

            //Temporary storage for intermediate calculations
            var temp = new double[q + 1][];

            // The u direction comes first. temp[s] holds the k-th u-derivative contracted over the
            // rows, and it is reused for every v order l, which saves work over a full double sum.
            for (var k = 0; k <= maxU; k++)
            {
                for (var s = 0; s <= q; s++)
                {
                    temp[s] = new double[dimension];
                    for (var r = 0; r <= p; r++)
                    {
                        // controlPoints is indexed from 0 within the block, so it must be the
                        // (p+1) x (q+1) block chosen for these spans.
                        AccumulateScaled(temp[s], controlPoints[r][s], basisU[k][r]);
                    }
                }
                var limitV = Math.Min(derivativeOrder - k, maxV); //cap the v differentials by derivativeOrder - k
                for (var l = 0; l <= limitV; l++)
                {
                    for (var s = 0; s <= q; s++)
                    {
                        AccumulateScaled(derivativeGrid[k][l], temp[s], basisV[l][s]);
                    }
                }
            }

            return derivativeGrid;
        }

        //Helper method to calculate a[i] + multiple*b[i]
        private static void AccumulateScaled(double[] target, double[] source, double multiple)
        {
            // source must be at least as long as target.
            for (var i = 0; i < target.Length; i++)
            {
                target[i] += source[i] * multiple;
            }
        }

        #endregion Surfaces

        public static double Determinant(this Matrix4x4 matrix) => ComputeDeterminant(matrix.Elements, 0);

        public static double Determinant(this double[,] matrix) => ComputeDeterminant(matrix, 0);

        //Calculates the determinant of a square matrix using a method of cofactor expansion and recursion
        //Somewhat Inefficient due to recursion
        private static double ComputeDeterminant(double[,] matrix, int size)
        {
            int length = matrix.GetLength(0);
            // A non-square matrix is rejected before the expansion.
            if (length != matrix.GetLength(1)) throw new Exception(StringTable.CachedString892());
            // The size is 0 only on the first call, where it stands for the full matrix. Recursive
            // calls pass the order of the minor.
            if (size == 0) size = length;
            double determinant = 0;
            if (size == 1) return matrix[0, 0];

            // Each level allocates a full length x length buffer, and only its top-left (size-1)
            // square is used.
            double[,] minor = new double[length, length];
            double sign = 1.0;
            // Expansion along the top row takes O(n!) time, so it only suits small matrices like
            // 4x4.
            for (int column = 0; column < size; column++) //varies columns to traverse the top row and get the multiplier
            {
                //Obtain a submatrix from the original matrix by ignoring the top row and the varying column
                FillMinor(matrix, minor, 0, column, size);

                //Determinant is calculated by multiplying a[0,i] by the determinant of a submatrix of a
                determinant += sign * matrix[0, column] * ComputeDeterminant(minor, size - 1);
                sign = -sign;
            }

            return determinant;
        }

        //Recomputed every time that the Determinant is computed
        private static void FillMinor(double[,] matrix, double[,] minor, int skipRow, int skipColumn, int size)
        {
            int row = 0, column = 0;
            for (var i = 0; i < size; i++)
            {
                //Loop through the original array, skipping the i-th row and j-th column during each iteration
                for (var j = 0; j < size; j++)
                {
                    if (i == skipRow || j == skipColumn) continue;

                    //Store results in the submatrix
                    minor[row, column++] = matrix[i, j];

                    //After adding a row or column move to the next
                    if (column != size - 1) continue;
                    column = 0;
                    row++;
                }
            }
        }

        /// <summary>
        /// Unit direction vector of a line segment
        /// </summary>
        /// <param name="segment">Input line segment</param>
        /// <param name="tol">distance tolerance</param>
        public static Vector3 UnitEdgeVector(this LineSegment segment, double tol = 1e-06)
        {
            // Degenerate segments within tol give a zero vector, so callers must handle zero
            // length.
            return DistanceSquared(segment.First, segment.Second) <= tol * tol ? new Vector3 { X = 0d, Y = 0.0d, Z = 0.0d } : GeometryExtensions2.Normalize(new Vector3 { X = segment.Second.X - segment.First.X, Y = segment.Second.Y - segment.First.Y, Z = segment.Second.Z - segment.First.Z });
        } //if points are really close then approximate the direction as 0 vector

        /// <summary>
        /// Discretize a circular arc into its boundary points
        /// </summary>
        /// <param name="arc">Input arc</param>
        /// <param name="tol">distance tolerance</param>
        /// <param name="sag">unused argument for polymorphic purposes</param>
        public static List<Vector3D> ToPoints(this CircularArc arc, double tol = 0.000001, double sag = 0.000001)
        {
            if (arc == null)
            {
                Logger.Log(StringTable.CachedString893());
                return new List<Vector3D>();
            }

            // Only the two ends are returned. No inner arc points are sampled.
            return new List<Vector3D>
            {
                PresentValue(arc),
                EndPoint(arc)
            };
        }

        public static List<Vector3D> ToPoints(this Circle circle, double tol = 0.000001, double sag = 0.000001)
        {
            return new List<Vector3D>();
        }
        public static List<Vector3D> ToPoints(this Ellipse2 ellipse, double tol = 0.000001, double sag = 0.000001)
        {
            return new List<Vector3D>();
        }

        /// <summary>
        /// Discretize a line segment into its end points
        /// </summary>
        /// <param name="segment">Input line segment</param>
        /// <param name="tol">distance tolerance</param>
        /// <param name="sag">unused argument for polymorphic purposes</param>
        public static List<Vector3D> ToPoints(this LineSegment segment, double tol = 0.000001, double sag = 0.000001)
        {
            if (segment == null)
            {
                Logger.Log(StringTable.CachedString893());
                return new List<Vector3D>();
            }

            return new List<Vector3D>
            {
                segment.First,
                segment.Second
            };
        }

        /// <summary>
        /// Discretize a polygon into its unique vertices
        /// </summary>
        /// <param name="polygon">Input polygon</param>
        /// <param name="tol">padding tolerance</param>
        /// <param name="sag">unused argument for polymorphic purposes</param>
        public static List<Vector3D> ToPoints(this Polygon polygon, double tol = 0.000001, double sag = 0.000001)
        {
            if (polygon == null)
            {
                Logger.Log(StringTable.CachedString893());
                return new List<Vector3D>();
            }

            var uniqueVertexList = new List<Vector3D>();
            // Only elements that pass IsPlainElement are kept as vertices.
            var controlPoints = ExpandInstrument(polygon).Where(DelegateCache.Instance.IsPlainElement).ToList();
            var isClosed = IsClosedLoop(polygon, tol);
            // The closed test runs before the empty check, so it also runs on polygons with no
            // usable points.
            if (controlPoints.Count == 0) return uniqueVertexList;

            for (var i = 0; i < controlPoints.Count; i++)
            {
                // j is the cyclic predecessor. At i = 0 it is the last point, which only matters
                // for closed loops.
                var j = (i - 1 + controlPoints.Count) % controlPoints.Count;
                // The non-short-circuit | evaluates both sides. Both are plain bool values, so the
                // result is the same as ||.
                if (i > 0 | isClosed)
                {
                    //isClose Condition to wrap around the points at the end
                    //remove the points that are close together
                    if (!IsAlmostEqual(TangentDynamic(controlPoints[j]), ToAmount(controlPoints[i]), tol))
                        uniqueVertexList.Add(GetValue(controlPoints[i]));
                }
                else
                {
                    uniqueVertexList.Add(GetValue(controlPoints[i])); //all vertices for open curve are unique
                }
            }

            if (!isClosed)
                uniqueVertexList.Add(EndPoint(polygon)); //force add the end point for open curves

            return uniqueVertexList;
        }

        /// <summary>
        /// Discretize a contour into its vertices, removing collinear and coincident points
        /// </summary>
        /// <param name="contour">Input contour</param>
        /// <param name="tol">distance tolerance</param>
        /// <param name="sag">angle tolerance</param>
        public static List<Vector3D> ToPoints(this Contour contour, double tol = 0.000001, double sag = 0.000001)
        {
            if (contour == null)
            {
                Logger.Log(StringTable.CachedString893());
                return new List<Vector3D>();
            }

            var uniqueVertexList = new List<Vector3D>(AsPointList(contour));
            // Fewer than three points cannot hold a middle point, so nothing is removed.
            if (uniqueVertexList.Count < 3) return uniqueVertexList;
            var tolSq = tol * tol;
            var index = 0; //include this offset to account for removed points
            if (!IsClosedLoop(contour, tol))
                index += 2; //if the curve is open, skip the first two points
            for (var i = index; i < uniqueVertexList.Count; i++)
            {
                //Calculate the Angle between the points and compare it to a tolerance ( i.e. 0.0000001)
                //If falls under it too small, then remove one of the points

                var numOfVerts = uniqueVertexList.Count; //number of points
                var j = (i - 1 + numOfVerts) % numOfVerts; //wrap around the list so it is described cyclically
                var k = (i - 2 + numOfVerts) % numOfVerts; //wrap around the list so it is described cyclically
                var e1 = uniqueVertexList[j] - uniqueVertexList[k];
                var e2 = uniqueVertexList[i] - uniqueVertexList[j];
                // When the turning angle is within sag of 0 or 2*pi, point j is collinear and gets
                // removed. A short edge k to j also removes j.
                var angle = VectorAngle(e1, e2);

                //Check if no information would be lost if the middle point were to be deleted
                //This is calculated by determining the length of the vector between j-1 and j with a squared length tolerance
                if (!(angle <= sag) && !(angle >= 2.0 * Math.PI - sag) &&
                    DistanceSquared(uniqueVertexList[k], uniqueVertexList[j]) > tolSq) continue;

                //Remove the middle point
                uniqueVertexList.RemoveAt(j);
                // Stepping back tests the new triple at the same position again, since removing j
                // shifted the later points down.
                i--; //A point was removed, therefore step the iterator back by one
            }

            return uniqueVertexList;
        }

        /// <summary>
        /// Discretize a curve into points, dispatching on its runtime type
        /// </summary>
        /// <param name="curve">Input curve</param>
        /// <param name="tol">distance tolerance</param>
        /// <param name="sag">angle tolerance</param>
        public static List<Vector3D> ToPointsDispatch(this Curve2 curve, double tol = 0.000001, double sag = 0.000001)
        {
            if (curve == null)
            {
                Logger.Log(StringTable.CachedString893());
                return new List<Vector3D>();
            }

            //Call the correct method implementation
            return ToPoints((dynamic)curve, tol, sag);
        }

        /// <summary>
        /// Fallback for curve types that cannot be discretized
        /// </summary>
        /// <param name="curve">Input curve</param>
        /// <param name="tol">distance tolerance</param>
        /// <param name="sag">unused argument for polymorphic purposes</param>
        /// <returns>null</returns>
        private static List<Vector3D> ToPoints(this Curve2 curve, double tol = 0.000001, double sag = 0.000001)
        {
            Logger.Log(StringTable.CachedString894() + curve.GetType().Name + StringTable.Text166());
            // Callers of ToPointsDispatch must expect null for types it does not support, unlike
            // the empty list given for null input.
            return null;
        }

        //The distance between the points
        public static double Distance(this Vector3D first, Vector3D second)
        {
            var tempX = first.X - second.X;
            var tempY = first.Y - second.Y;
            var tempZ = first.Z - second.Z;
            return Math.Sqrt(tempX * tempX + tempY * tempY + tempZ * tempZ);
        }

        public static double DistanceSquared(this Vector3D first, Vector3D second) //Square distance between points
        {
            var tempX = first.X - second.X;
            var tempY = first.Y - second.Y;
            var tempZ = first.Z - second.Z;
            return tempX * tempX + tempY * tempY + tempZ * tempZ;
        }

        public static double Distance(this Vector3 first, Vector3 second) //Distance between points
        {
            var tempX = first.X - second.X;
            var tempY = first.Y - second.Y;
            var tempZ = first.Z - second.Z;
            return Math.Sqrt(tempX * tempX + tempY * tempY + tempZ * tempZ);
        }

        //The squared distance between the points
        public static double DistanceSquared(this Vector3 first, Vector3 second) //Square distance between points
        {
            var tempX = first.X - second.X;
            var tempY = first.Y - second.Y;
            var tempZ = first.Z - second.Z;
            return tempX * tempX + tempY * tempY + tempZ * tempZ;
        }

        /// <summary>
        /// Compute the distance between a point and a plane
        /// </summary>
        /// <param name="point">Point to find the distance from</param>
        /// <param name="plane">Plane given by its location and direction</param>
        public static double DistanceToPlane(this Vector3D point, Pose plane)
        {
            var orthUnitVec = GeometryExtensions2.Normalize(plane.Direction); //Get the unit vector representing the plane direction
            // Abs gives an unsigned distance, so the side of the plane is lost. A zero direction
            // makes the normalize step fail.
            return Math.Abs(Dot(orthUnitVec, point - plane.Location)); //projection of the offset onto the unit direction
        }

        /// <summary>
        /// Calculate the minimum distance between a point and a line segment
        /// </summary>
        /// <param name="point">Point to find the distance to</param>
        /// <param name="segment">Line segment</param>
        /// <param name="flag">passed through to the closest point search</param>
        public static double DistanceToEdge(this Vector3D point, LineSegment segment, bool flag = false)
        {
            // The closest point on the segment is used, so the distance to the nearer endpoint
            // counts beyond the ends.
            var closest = ClosestPoint(segment, point, flag);
            return Distance(point, closest);
        }

        public static double DistanceSquaredToEdge(this Vector3D point, LineSegment segment, bool flag = false)
        {
            var closest = ClosestPoint(segment, point, flag);
            return DistanceSquared(point, closest);
        }

        //The distance between a point and a circular arc
        public static double DistanceToRay(this Vector3D point, CircularArc arc)
        {
            var closest = ClosestPoint(arc, point, 1e-06);
            return Distance(point, closest);
        }
    }
}
