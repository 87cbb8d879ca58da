using System;
using System.Collections.Generic;
using System.Linq;
using App.Core;
using Contouring.Text;
using Diagnostics2;
using Geometry.Model;
using Microsoft.CSharp.RuntimeBinder;

namespace Geometry
{

    public static partial class GeometryExtensions3
    {
        #region Geometric


        /// <summary>
        /// Computes the derivatives of a nurb curve at a parameter
        /// </summary>
        /// <param name="inNurb">Nurb curve to evaluate</param>
        /// <param name="ptsPerKnot">Number of derivatives to compute</param>
        /// <param name="u">Parameter to evaluate at</param>
        /// <param name="useScale">If true, the parameter is remapped onto the knot domain first</param>
        /// <returns></returns>
        public static List<Vector> SampleCurve(this NurbsCurve inNurb, int ptsPerKnot, double u, bool useScale = true)
        {
            // A null curve gives an empty list rather than an exception, so callers must treat an
            // empty result as "nothing evaluated".
            if (inNurb == null) return new List<Vector>();
            int degree = GetSpanCount(inNurb);

            // The remapping must happen before the weighted rows are built, because the span
            // lookup inside BuildDerivativeRows uses the remapped value.
            if (useScale) u = CurveExtensions.LerpEndpoints(u, inNurb.Knots, degree);

            Pair<List<double[]>, bool> P = CurveExtensions.ToWeightedRows((IList<Point2>)inNurb.ControlPoints, (IList<double>)inNurb.Weights);
            List<double[]> pts = P.First;
            bool isRational = P.Second;

            // The rows hold weighted (homogeneous) coordinates. When the curve is rational,
            // ToTermVectors turns them back into Cartesian derivative vectors using the weight
            // column.
            return CurveExtensions.ToTermVectors(BuildDerivativeRows(inNurb.Knots, degree, pts, ptsPerKnot, u), isRational);
        }

        /// <summary>
        /// Computes the derivatives of a nurb surface at a parameter pair
        /// </summary>
        /// <param name="ptsPerKnot">Number of derivatives to compute in each direction</param>
        /// <param name="paramU">Parameter in U direction</param>
        /// <param name="paramV">Parameter in V direction</param>
        /// <param name="useScale">If true, the parameters are remapped onto the knot domains first</param>
        /// <returns></returns>
        public static List<List<Vector>> SampleSurface(this Surface2 inNurb, int ptsPerKnot, double paramU, double paramV, bool useScale = true)
        {
            // A null surface yields an empty nested list, so indexing the result without checking
            // its count will fail.
            if (inNurb == null) return new List<List<Vector>>();

            if (useScale)
            {
                paramU = CurveExtensions.LerpEndpoints(paramU, inNurb.KnotsU, inNurb.DegreeU);
                paramV = CurveExtensions.LerpEndpoints(paramV, inNurb.KnotsV, inNurb.DegreeV);
            }

            List<List<double[]>> Ctlp = new List<List<double[]>>();
            List<int> dims = ControlPointCounts(inNurb);

            // This is the index of the first control point that affects the span containing the
            // parameter. For degree 3 and span 5 it is 5 - 3 + 1 = 3, so points 3 to 6 are read.
            int numCtlPU = FindSpan(inNurb.KnotsU, inNurb.DegreeU, paramU) - inNurb.DegreeU + 1;
            int numCtlPV = FindSpan(inNurb.KnotsV, inNurb.DegreeV, paramV) - inNurb.DegreeV + 1;

            for (int u = 0; u <= inNurb.DegreeU; u++)
            {
                var lst = new List<double[]>();

                // Control points are stored row by row with dims[1] points per U row. The flat
                // index is (row * dims[1]) + column, so row 2 with 4 points per row starts at
                // index 8.
                int tpu = (u + numCtlPU) * dims[1];
                for (int v = 0; v <= inNurb.DegreeV; v++)
                {
                    int i = tpu + (v + numCtlPV);
                    var mc = inNurb.ControlPoints[i];
                    double w = inNurb.Weights[i];
                    // Each point is premultiplied by its weight and the weight is kept as a fourth
                    // entry. The quotient rule below depends on that fourth column.
                    lst.Add(new double[] { mc.X * w, mc.Y * w, mc.Z * w, w });
                }

                Ctlp.Add(lst);
            }

            var nurp = CombineSurfaceDerivatives(inNurb.KnotsU, inNurb.KnotsV, inNurb.DegreeU, inNurb.DegreeV, Ctlp, ptsPerKnot, paramU, paramV);

            var result = new List<List<Vector>>();
            var denoms = new List<List<double>>();



            // The homogeneous derivatives are split into the weighted position part and the weight
            // part. This lets the rational derivatives be rebuilt from them.
            for (int v = 0; v < nurp.Count; v++)
            {
                List<Vector> rowPT = new List<Vector>();
                List<double> rowWT = new List<double>();
                for (int u = 0; u < nurp[v].Count; u++)
                {
                    rowPT.Add(new Vector() { X = nurp[v][u][0], Y = nurp[v][u][1], Z = nurp[v][u][2] });
                    rowWT.Add(nurp[v][u][3]);
                }

                result.Add(rowPT);
                denoms.Add(rowWT);
            }

            var ders = new List<List<Vector>>();
            // This applies the quotient rule for rational surfaces. Each derivative of order (k,
            // l) subtracts the binomially weighted lower-order derivatives and then divides by the
            // weight itself. For this reason ders must be filled in increasing k and l order.
            for (int k = 0; k <= ptsPerKnot; k++)
            {
                ders.Add(new List<Vector>());
                for (int l = 0; l <= ptsPerKnot - k; l++)
                {
                    // For a non-rational surface, mixed orders above a direction's degree are zero.
                    // They are stored as zero vectors so that ders[k] keeps one entry per l.
                    if ((k > inNurb.DegreeU || l > inNurb.DegreeV) && inNurb.Weights.All(w => w == 1.0))
                    {
                        ders[k].Add(new Vector());
                        continue;
                    }

                    Vector v = result[k][l];

                    for (int j = 1; j <= l; j++)
                        v -= Binomial(l, j) * denoms[0][j] * ders[k][l - j];

                    for (int i = 1; i <= k; i++)
                    {
                        v -= Binomial(k, i) * denoms[i][0] * ders[k - i][l];

                        Vector temp = new Vector();
                        for (int j = 1; j <= l; j++)
                            temp += Binomial(l, j) * denoms[i][j] * ders[k - i][l - j];

                        v -= (double)Binomial(k, i) * temp;
                    }

                    // denoms[0][0] is the surface weight at the parameter pair. It must be nonzero
                    // or the result becomes infinite or NaN.
                    ders[k].Add(v / denoms[0][0]);
                }
            }

            return ders;
        }

        /// <summary>
        /// Returns derivatives of a curve at a specified list of knots
        /// </summary>
        /// <param name="curve">curve to compute the derivatives on</param>
        /// <param name="ptsPerKnot">maximum number of derivatives to compute</param>
        /// <param name="knots">A list of knot/parameter to compute the derivatives at</param>
        /// <param name="allowOutOfBounds">if true, the parameters are remapped before evaluation</param>
        /// <returns></returns>
        public static List<List<Vector>> EvaluateDerivatives(this NurbsCurve curve, int ptsPerKnot, List<double> knots, bool allowOutOfBounds = true)
        {
            if (curve == null) return new List<List<Vector>>();
            int degree = GetSpanCount(curve);

            // Derivatives above the degree are zero, so only this many are computed from the
            // basis. The rest are padded with zeros further down.
            int ptsPerKnotU = Math.Min(degree, ptsPerKnot);

            Pair<List<double[]>, bool> weighted = CurveExtensions.ToWeightedRows((IList<Point2>)curve.ControlPoints, (IList<double>)curve.Weights);
            List<double[]> pts = weighted.First;
            bool isRational = weighted.Second;

            var derU = ComputeLevelPoints((IList<double>)curve.Knots, pts, ptsPerKnotU, degree);

            int maxdegU = degree - 1;
            List<List<Vector>> DersDict = new List<List<Vector>>();
            int dim = isRational ? 4 : 3;


            // Remapping turns each input into a parameter inside the curve domain before any span
            // is searched.
            if (allowOutOfBounds) knots = knots.Select(x => MapToDomain(curve, x)).ToList();

            for (int g = 0; g < knots.Count; g++)
            {
                double u = knots[g];

                List<double[]> SKL = new List<double[]>();

                while (u > curve.Knots[maxdegU + 1] && maxdegU < curve.Knots.Count - degree) maxdegU++;

                // maxdegU only ever moves forward through the loop. The knot list is therefore
                // expected in increasing order so that earlier spans can be reused.
                var wderU = BlossomCoefficients(curve.Knots, maxdegU, degree, u);


                for (int k = 0; k <= ptsPerKnotU; k++)
                {
                    double[] SKx = new double[dim];

                    // Only degree - k terms contribute to the k-th derivative, because each
                    // differentiation lowers the number of nonzero basis terms by one.
                    for (int j = 0; j <= degree - k; j++)
                        AccumulateScaled(SKx, derU[k][maxdegU - degree + 1 + j], wderU[degree - k][j]);

                    SKL.Add(SKx);
                }

                // This padding keeps every entry at ptsPerKnot + 1 rows, whatever the degree.
                for (int k = ptsPerKnotU + 1; k <= ptsPerKnot; k++)
                    SKL.Add(new double[dim]);

                DersDict.Add(CurveExtensions.ToTermVectors(SKL, isRational));
            }

            return DersDict;
        }



        #region Surface

        /// <summary>
        /// Computes the weighted derivative rows of a curve at a parameter
        /// </summary>
        /// <param name="knots">Knot vector of the curve</param>
        /// <param name="degree">Degree of the curve</param>
        /// <param name="P">Weighted control points</param>
        /// <param name="ptsPerKnot">Maximum number of derivatives to compute</param>
        /// <param name="u">Parameter to evaluate at</param>
        /// <returns></returns>
        private static List<double[]> BuildDerivativeRows(this IList<double> knots, int degree, List<double[]> P, int ptsPerKnot, double u)
        {
            // U direction  
            int ptsPerKnotU = Math.Min(degree, ptsPerKnot);
            // Every weighted control point must have the same length as the first one, either 3 or
            // 4. An empty P throws here.
            int dim = P[0].Length; //dimensions of each control point

            //finding knot span
            int pU = FindSpan(knots, degree, u);

            //calculated weighted derivatives
            var wderU = ComputeBasisDerivatives(knots, pU, degree, ptsPerKnotU, u);

            List<double[]> Ckl = new List<double[]>();

            //set up control points and weights for u dir
            int pu = pU - degree + 1;

            // The k-th derivative is the sum of the degree + 1 active weighted points, each scaled
            // by the k-th derivative of its basis function.
            for (int k = 0; k <= ptsPerKnotU; k++)
            {
                double[] SKx = new double[dim];
                for (int j = 0; j <= degree; j++)
                    AccumulateScaled(SKx, P[pu + j], wderU[k][j]);

                Ckl.Add(SKx);
            }

            // Rows above the degree are zero vectors, so the list always holds ptsPerKnot + 1
            // rows.
            for (int k = degree + 1; k <= ptsPerKnot; k++) Ckl.Add(new double[dim]);

            return Ckl;

        }


        /// <summary>
        /// P holds only the (degreeU + 1) x (degreeV + 1) block of weighted points that are active
        /// at (u, v), indexed as P[u][v]. The spans found here must match the spans used to cut
        /// that block.
        /// </summary>
        private static List<List<double[]>> CombineSurfaceDerivatives(this IList<double> knotsU, IList<double> knotsV, int degreeU, int degreeV, List<List<double[]>> P,
            int ptsPerKnot, double u, double v)
        {
            int dims = P[0][0].Length;

            //find the knot spans in u and v
            int ptsPerKnotU = FindSpan(knotsU, degreeU, u);
            int ptsPerKnotV = FindSpan(knotsV, degreeV, v);

            var wderU = ComputeBasisDerivatives(knotsU, ptsPerKnotU, degreeU, ptsPerKnot, u);
            var wderV = ComputeBasisDerivatives(knotsV, ptsPerKnotV, degreeV, ptsPerKnot, v);

            //set up Skl nested list
            var Skl = new List<List<double[]>>();
            for (int i = 0; i <= ptsPerKnot; i++) //set up sk
            {
                var row = new List<double[]>();
                for (int j = 0; j <= ptsPerKnot; j++)
                    row.Add(new double[dims]);

                Skl.Add(row);
            }

            // Derivatives above a direction's degree are zero, so both loops stop at the smaller
            // of the requested count and the degree.
            int minu = Math.Min(ptsPerKnot, degreeU); //loop should iterate up to min kl

            int minv = Math.Min(ptsPerKnot, degreeV); //loop should iterate up to min kl

            double[][] tempCcu = new double[degreeV + 1][];

            // The U direction is contracted first into tempCcu and then combined with the V basis.
            // This costs fewer multiplications than summing over both directions for every (k, l).
            for (int k = 0; k <= minu; k++)
            {
                //put all weighted control points in temp structures
                for (int i = 0; i <= degreeV; i++)
                {
                    tempCcu[i] = new double[dims]; //reset temp matrix every loop

                    for (int j = 0; j <= degreeU; j++)
                        AccumulateScaled(tempCcu[i], P[j][i], wderU[k][j]);
                }

                // Only entries with k + l <= ptsPerKnot are filled. The other cells of Skl stay
                // zero.
                int limitingValue = Math.Min(ptsPerKnot - k, minv);

                for (int l = 0; l <= limitingValue; l++)
                {
                    for (int j = 0; j <= degreeV; j++) //loop up through v
                    {
                        AccumulateScaled(Skl[k][l], tempCcu[j], wderV[l][j]);
                    }
                }
            }

            return Skl;
        }

        /// <summary>
        /// This adds source times factor into target element by element. The target length sets how
        /// many elements are used, so source must be at least that long.
        /// </summary>
        private static void AccumulateScaled(double[] target, double[] source, double factor)
        {
            for (int idim = 0; idim < target.Length; idim++)
                target[idim] += source[idim] * factor;
        }

        #endregion


        #region Matrix Operations


        public static double Determinant(this Transform2 inMat)
        {
            return inMat.Matrix.Determinant();
        }

        public static double Determinant(this double[,] inMat)
        {

            // An order of 0 means the full size of the matrix should be used.
            return inMat.Determinant(0);
        }
        /// <summary>
        /// Returns the detirminant of a n*n matrix computed recursively from index 0, skipping specified rows and columns
        /// </summary>
        /// <param name="inMat">Square matrix to compute the detirminant of</param>
        /// <param name="order">Reach order of the sub matrices used for the detirminant calculation i.e. order=0 means 0 and mainOrder=1 means the detirminant of 1 by 1</param>
        /// <returns>The detirminant</returns>
        private static double Determinant(this double[,] inMat, int order) //ie order = 0 means 0, mainOrder=1 means 1 by 1
        {

            int mainOrder = inMat.GetLength(0);
            // Only square matrices are accepted. Anything else throws.
            if (mainOrder != inMat.GetLength(1)) throw new System.Exception(StringTable.Text841());

            if (order == 0) order = mainOrder; //takes in the main order of the matrix


            double det = 0;

            // Recursion ends at a 1 x 1 minor, which is always kept in the top-left cell.
            if (order == 1)
                return inMat[0, 0];

            // The buffer is allocated at the full size, but only its top-left (order - 1) square
            // is used at each level.
            double[,] subM = new double[mainOrder, mainOrder];

            double sign = 1; //initial value of sign is +
            // This is a cofactor expansion along row 0, with signs alternating +, -, +. The cost
            // grows factorially with the size, so it is only practical for small matrices.
            for (int i = 0; i < order; i++)
            {
                inMat.CopyMinor(subM, 0, i, order);

                det += sign * inMat[0, i] * subM.Determinant(order - 1); //recursive

                sign = -sign; //inverts sign

            }

            return det;
        }

        public static double DiagonalLength(this BoundingBox box) => Distance(box.Min, box.Max);



        /// <summary>
        /// Returns the submatrix of an inputted matrix inMat[,]; exludes a row and column specified by the user
        /// </summary>
        /// <param name="inMat"></param> Matrix which will be replicated without the specified row and column
        /// <param name="destMat"></param> This will be the matrix which submatrix is created in 
        /// <param name="excludedRow"></param>
        /// <param name="excludedCol"></param>
        /// <param name="order"></param>
        private static void CopyMinor(this double[,] inMat, double[,] destMat, int excludedRow, int excludedCol, int order) //order is already known
        {
            int rowSub = 0, colSub = 0; //1st index of sub

            for (int row = 0; row < order; row++)
            {
                for (int col = 0; col < order; col++)
                {
                    // The minor is written packed into the top-left corner of destMat. The column
                    // counter wraps after order - 1 entries to start the next row.
                    if (row != excludedRow && col != excludedCol)
                    {
                        destMat[rowSub, colSub++] = inMat[row, col];

                        if (colSub == order - 1)
                        {
                            colSub = 0;
                            rowSub = rowSub + 1; //goes to the next row
                        }
                    }
                }
            }
        }

        #endregion
        #region Cleaner Methods

        /// <summary>
        /// Returns the unit direction of a segment, or a zero vector if the segment is shorter than the tolerance
        /// </summary>
        public static Vector SegmentDirection(this Segment segment, double tolerance = 1.0 / 1000000)
        {
            // Comparing squared lengths avoids a square root. A segment shorter than the tolerance
            // returns a zero vector instead of being normalized.
            if (SquaredDistance(segment.Start, segment.End) <= tolerance * tolerance) return new Vector() { X = 0, Y = 0, Z = 0 };

            return CurveExtensions2.Normalize(new Vector() { X = segment.End.X - segment.Start.X, Y = segment.End.Y - segment.Start.Y, Z = segment.End.Z - segment.Start.Z });
        }

        public static List<Point2> GetVertices(this Circle inCurve, double tolLength = 1.0 / 1000000, double tolAngle = 0.000001) //compare
        {
            // For a circle, the start and end points are returned as its vertices.
            if (inCurve == null) { Logger.LogError(StringTable.Text842()); return new List<Point2>(); }

            var Xyz = new List<Point2>
            {
                ComputeStartPoint(inCurve),
                ComputeEndpoint(inCurve)
            };

            return Xyz;
        }

        public static List<Point2> GetVertices(this Ray inCurve, double tolLength = 1.0 / 1000000, double tolAngle = 0.000001) => new();

        public static List<Point2> GetVertices(this Arc inCurve, double tolLength = 1.0 / 1000000, double tolAngle = 0.000001) => new List<Point2>();

        public static List<Point2> GetVertices(this Segment line, double tolLength = 1.0 / 1000000, double tolAngle = 0.000001)
        {
            if (line == null) { Logger.LogError(StringTable.Text842()); return new List<Point2>(); }

            List<Point2> Xyz = new List<Point2>
        {
            line.Start, line.End,
        };

            return Xyz;
        }

        public static List<Point2> GetVertices(this Surface3 inCurve, double tolLength = 1.0 / 1000000, double tolAngle = 0.000001)
        {
            if (inCurve == null)
            {
                Logger.LogError(StringTable.Text842());
                return new List<Point2>();
            }

            var xyz = new List<Point2>();
            // Only the NURBS sub-curves are considered. If there are none, the result is empty,
            // even when the curve has other pieces.
            var crvs = GetSubCurves((Curve3)inCurve).Where(x => x is NurbsCurve).ToList();
            bool isClosed = IsClosedCurve(inCurve, tolLength);

            if (crvs.Count == 0) return xyz;
            int prevIdx;
            for (int i = 0; i < crvs.Count; ++i)
            {
                // The previous index wraps around, so the first sub-curve of a closed curve is
                // compared with the last one.
                prevIdx = (i - 1 + crvs.Count) % crvs.Count;
                if (i > 0 || isClosed)
                {
                    // A start point is kept only where the tangent changes across the joint.
                    // Smooth joints are dropped. The first point of an open curve is always kept.
                    if (!IsNearlyEqualMeasure(DynamicTangent(crvs[prevIdx]), StartTangent(crvs[i]), tolLength))
                        xyz.Add(GetFirstPoint(crvs[i]));
                }
                else
                    xyz.Add(GetFirstPoint(crvs[i]));
            }

            // An open curve also ends with its last point. A closed curve already starts there.
            if (isClosed == false)
                xyz.Add(GetLastPoint(inCurve));

            return xyz;
        }

        public static List<Point2> GetVertices(this Curve2 inCurve, double tolLength = 1.0 / 1000000, double tolAngle = 0.000001)
        {
            if (inCurve == null)
            {
                Logger.LogError(StringTable.Text842());
                return new List<Point2>();
            }

            var uniquePoints = new List<Point2>(SamplePoints(inCurve));
            // With fewer than three points, no middle point can be tested, so all of them are
            // returned.
            if (uniquePoints.Count < 3) return uniquePoints;

            double angTol2 = tolLength * tolLength;
            int start = 0;
            // Open curves start at 2 so that the first tested triple is points 0, 1 and 2 and no
            // wraparound is used. Closed curves start at 0, so the last point is tested as the
            // middle of (n-2, n-1, 0).
            if (IsClosedCurve(inCurve, tolLength) == false) start += 2;

            for (int i = start; i < uniquePoints.Count; i++)
            {
                int cnt = uniquePoints.Count;
                int curIdx = (i - 1 + cnt) % cnt;
                int prevIdx = (i - 2 + cnt) % cnt;

                Vector vec1 = uniquePoints[curIdx] - uniquePoints[prevIdx];
                Vector vec2 = uniquePoints[i] - uniquePoints[curIdx];
                double ang = ArcAngle(vec1, vec2);

                // The middle point is removed when the turn angle is within tolAngle of 0 or 2π,
                // meaning the points are collinear in the same direction. It is also removed when
                // it lies within tolLength of the previous point.
                if (ang <= tolAngle || ang >= 2 * Math.PI - tolAngle || uniquePoints[prevIdx].SquaredDistance(uniquePoints[curIdx]) <= angTol2)
                {
                    uniquePoints.RemoveAt(curIdx);
                    i--; // the next item shifts into our index position; stay on this index to iterate the next item
                }
            }

            return uniquePoints;
        }

        /// <summary>
        /// Returns the vertices of a curve, chosen by its runtime type
        /// </summary>
        /// <param name="inCurve"></param>
        /// <returns></returns>
        public static List<Point2> GetVerticesDynamic(this Curve3 inCurve, double tolLength = 1.0 / 1000000, double tolAngle = 0.000001)
        {
            if (inCurve == null)
            {
                Logger.LogError(StringTable.Text842());
                return new List<Point2>();
            }

            try
            {
                // The runtime type chooses the most specific GetVertices overload. Types without a
                // matching overload land in the catch.
                return GetVertices((dynamic)inCurve, tolLength, tolAngle);
            }
            catch (RuntimeBinderException)
            {
                // Unsupported curve types log an error and give null rather than an empty list.
                return ReportUnsupportedVertices(inCurve, tolLength, tolAngle);
            }
        }
        private static List<Point2> ReportUnsupportedVertices(this Curve3 inCurve, double tolLength = 1.0 / 1000000, double tolAngle = 0.000001)
        {
            Logger.LogError(StringTable.Text843() + inCurve.GetType().Name + StringTable.GetString96());
            return null;
        }
        #endregion


        #region Control Points (line)

        public static double Distance(this Point2 point, Point2 other)
        {
            double dx = point.X - other.X;
            double dy = point.Y - other.Y;
            double dz = point.Z - other.Z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        public static double SquaredDistance(this Point2 point, Point2 other)
        {
            double dx = point.X - other.X;
            double dy = point.Y - other.Y;
            double dz = point.Z - other.Z;
            return dx * dx + dy * dy + dz * dz;
        }

        public static double Distance(this Vector vector, Vector other)
        {
            double dx = vector.X - other.X;
            double dy = vector.Y - other.Y;
            double dz = vector.Z - other.Z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        public static double SquaredDistance(this Vector vector, Vector other)
        {
            double dx = vector.X - other.X;
            double dy = vector.Y - other.Y;
            double dz = vector.Z - other.Z;
            return dx * dx + dy * dy + dz * dz;
        }

        public static double Distance(this Point2 point, Line2 line) => Math.Abs(Dot(CurveExtensions2.Normalize(line.Direction), point - line.Origin));

        public static double Distance(this Point2 point, Segment segment, bool clamp = false) => Distance(point, ClosestPoint(segment, point, clamp));

        public static double SquaredDistance(this Point2 point, Segment segment, bool clamp = false) => SquaredDistance(point, ClosestPoint(segment, point, clamp));

        public static double Distance(this Point2 point, Circle circle) => Distance(point, ClosestPoint(circle, point, 1.0 / 1000000));

        public static double Distance(this Point2 point, Ray ray) => Distance(point, ClosestPoint(ray, point, 1.0 / 1000000));

        public static double Distance(this Point2 point, Arc arc)
        {
            // A null arc or null point logs the problem and gives NaN instead of throwing.
            if (ReportIfNull(arc, StringTable.GetString1(), StringTable.StringAt844()) || ReportIfNull(point, StringTable.GetString1(), StringTable.StringAt844())) return double.NaN;

            return Distance(point, ClosestPoint(arc, point, 1.0 / 1000000));
        }

        public static double Distance(this Point2 point, Polyline polyline) => Distance(point, ClosestPoint(polyline, point));

        public static double Distance(this Point2 point, Path2 path) => Distance(point, ClosestPoint(path, point));

        /// <summary>
        /// Returns the distance between two points measured along a direction
        /// </summary>
        public static double ProjectedDistance(this Point2 point, Point2 other, Vector direction) => Math.Abs(Dot(other - point, CurveExtensions2.Normalize(direction)));

        public static double Distance(this Curve3 curve, Curve3 other, double tolerance = 1.0 / 1000000)
        {
            Pair<Point2, Point2> pair = GeometryExtensions2.NormalizeTransform(curve, other, tolerance);
            return Distance(pair.First, pair.Second);
        }

        public static double DistanceDynamic(this Point2 xyz, Curve3 curve)
        {
            try
            {
                // The overload is chosen by the runtime type of the curve. When no Distance
                // overload matches, the result is NaN after logging.
                return Distance(xyz, (dynamic)curve);
            }
            catch (RuntimeBinderException)
            {
                return ReportUnsupportedDistance(xyz, curve);
            }
        }

        private static double ReportUnsupportedDistance(this Point2 xyz, Curve3 curve)
        {
            Logger.LogError(StringTable.StringAt845() + curve.GetType().Name + StringTable.GetString96());
            return double.NaN;
        }
        #endregion
        #region FacePoints
        /// <summary>
        /// Returns the parameter domain of a nurb curve
        /// </summary>
        /// <param name="joint"></param>
        /// <returns></returns>
        public static double[] GetDomain(this NurbsCurve joint)
        {
            if (joint == null) { Logger.LogError(StringTable.StringAt846()); return null; }
            return GetKnotDomain((IList<double>)joint.Knots, GetSpanCount(joint));
        }

        /// <summary>
        /// Returns the parameter domain of a surface in U direction
        /// </summary>
        /// <param name="inMS"></param>
        /// <returns></returns>
        public static double[] GetDomainU(this Surface2 inMS)
        {
            if (inMS == null) { Logger.LogError(StringTable.StringAt847()); return null; }
            return GetKnotDomain((IList<double>)inMS.KnotsU, inMS.DegreeU);
        }

        /// <summary>
        /// Returns the parameter domain of a surface in V direction
        /// </summary>
        /// <param name="inMS"></param>
        /// <returns></returns>
        public static double[] GetDomainV(this Surface2 inMS)
        {
            if (inMS == null) { Logger.LogError(StringTable.StringAt847()); return null; }
            return GetKnotDomain((IList<double>)inMS.KnotsV, inMS.DegreeV);
        }
        /// <summary>
        /// Returns the first and last knot of the domain of a knot vector
        /// </summary>
        /// <param name="knots"></param>
        /// <param name="degree"></param>
        /// <returns></returns>
        public static double[] GetKnotDomain(this IList<double> knots, int degree)
        {

            // The domain is read from the knot vector at positions degree - 1 and Count - degree.
            return new double[2] { knots[degree - 1], knots[knots.Count - degree] };
        }

        #endregion
        #endregion Geometric
        #region convert
        /// <summary>
        /// Returns the twelve edges of a bounding box
        /// </summary>
        /// <param name="inPlane"></param>
        /// <returns></returns>
        public static List<Segment> BoxEdges(this BoundingBox inPlane)
        {
            //corners of bounding box

            var pbbmin = inPlane.Min;
            // The first four corners all have X = Min.X and form the face at minimum X.
            var pa = new Point2 { X = inPlane.Min.X, Y = inPlane.Min.Y, Z = inPlane.Max.Z };
            var pbbminadj = new Point2 { X = inPlane.Min.X, Y = inPlane.Max.Y, Z = inPlane.Max.Z };

            var pbbmincross = new Point2 { X = inPlane.Min.X, Y = inPlane.Max.Y, Z = inPlane.Min.Z };


            var pbbmax = inPlane.Max;
            // The next four corners all have X = Max.X and form the face at maximum X.
            var pc = new Point2 { X = inPlane.Max.X, Y = inPlane.Min.Y, Z = inPlane.Min.Z };

            var pbbmaxadj = new Point2 { X = inPlane.Max.X, Y = inPlane.Max.Y, Z = inPlane.Min.Z };
            var pbbmaxcross = new Point2 { X = inPlane.Max.X, Y = inPlane.Min.Y, Z = inPlane.Max.Z };

            //create edges of box
            var outEdges = new List<Segment>
        {
            new Segment() { Start = pbbmin, End = pa },
            new Segment() { Start = pa, End = pbbminadj },
            new Segment() { Start = pbbminadj, End = pbbmincross },
            new Segment() { Start = pbbmincross, End = pbbmin },

            new Segment() { Start = pc, End = pbbmaxadj },
            new Segment() { Start = pbbmaxadj, End = pbbmax },
            new Segment() { Start = pbbmax, End = pbbmaxcross },
            new Segment() { Start = pbbmaxcross, End = pc },


            new Segment() { Start = pc, End = pbbmin },
            new Segment() { Start = pa, End = pbbmaxcross },
            new Segment() { Start = pbbmax, End = pbbminadj },
            new Segment() { Start = pbbmincross, End = pbbmaxadj },
        };

            return outEdges;
        }
        #endregion convert
    }

}
