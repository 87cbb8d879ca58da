/*
 * Extension methods for curves, splines, surfaces and square arrays: curve intersection, vertex
 * extraction, point and curve distances, rational derivatives and a cofactor determinant. Several
 * public entry points cast to dynamic, so the overload is chosen from the argument's run-time
 * type. Point extraction has a private CurveSegment fallback that logs and returns null. The
 * spline and surface derivative methods call themselves for lower orders and use EvaluateBasis,
 * which maps a parameter in [0, 1] onto the knot range before BasisDerivative recurses down to
 * order zero. Null or undefined input mostly gives an empty list, null or NaN, while Determinant
 * throws on a non-square array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Resources;
using x0656fa0a0eba7c1b;
using ShapeModels;
using ModelBases;

namespace Geometry.Extensions
{
    // 007's geometry model, named inside the namespace so that 001's Geometry types (the
    // enclosing namespace) do not hide it.
    using ShapeModels;

    public static partial class GeometryExtensions
    {
		/// <summary>
		/// Splits both curves into simple pieces and takes each piece's Anchor bounds. The exact
		/// Intersect runs only on pairs whose bounds overlap within tolerance, so n×m pieces cost
		/// n×m cheap box tests plus the real intersections of overlapping pairs.
		/// </summary>
		public static List<Caption> FindIntersections(this CurveSegment first, CurveSegment second, double tolerance = 1E-06)
		{
			//=========================	VÝPOČET

			//---	inicializace
			List<Caption> points = new List<Caption>() { };
			List<CurveSegment> firstParts = Decompose(first).ToList();
			List<CurveSegment> secondParts = Decompose(second).ToList();
			// Bounds are computed once per piece here, not inside the double loop where each would
			// be rebuilt for every partner.
			List<Anchor> firstBounds = (from part in firstParts select part.GetAnchor()).ToList();
			List<Anchor> secondBounds = (from part in secondParts select part.GetAnchor()).ToList();
			//---	Bounding box test
			for (int i = 0; i < firstParts.Count; i++)
			{
				for (int j = 0; j < secondParts.Count; j++)
				{
					if (Overlaps(firstBounds[i], secondBounds[j], tolerance))
					{
						// The dynamic casts make the runtime pick the Intersect overload for both
						// pieces' concrete types, so a pair with no matching overload fails when
						// it runs, not when it compiles.
						points.AddRange(Intersect((dynamic)firstParts[i], (dynamic)secondParts[j], tolerance));
					}
				}
			}
			// Points from all overlapping pairs are merged within tolerance, so a point reported
			// by more than one pair appears once.
			return SolidOps.RemoveDuplicates(points, tolerance);
		}

		/// <summary>
		/// A null chain gives null instead of an exception, so callers must check the result.
		/// </summary>
		public static List<CurveSegment> GetSegments(this CurveChain2 chain)
		{
            if (chain is null)
            {
                return null;
            }

            return chain.Segments;
		}
		/// <summary>
		/// A null set and a set whose Curves is null both give null; otherwise ToList builds a new
		/// list from Curves.
		/// </summary>
		public static List<CurveSegment> GetSegments(this ShapeSet shapes)
		{
			if (shapes is null)
            {
				return null;
            }
			else
            {
				var curves = shapes.Curves;
				if (curves is null)
                {
                    return null;
				}
				else
                {
					return curves.ToList();
				}
            }
		}
		public static List<CurveSegment> ToEdgeList(this Polygon polygon)
		{
			if (polygon is null) return null;
			// The dynamic cast binds GetSegments on polygon's run-time type rather than the static
			// Polygon type.
			return GetSegments((dynamic)polygon);
		}


		/// <summary>
		/// Degree is knots minus control points plus one; e.g. 5 knots and 4 control points give
		/// degree 2, and EvaluateBasis uses that degree to pick its start and end knots.
		/// </summary>
		public static int GetDegree(this Spline spline)
		{
			return spline.Knots.Count - spline.ControlPoints.Count + 1;
		}
		/// <summary>
		/// Rational derivative of the given order at t: weighted basis derivatives, minus
		/// corrections built from lower orders by recursion, divided by the weighted basis sum.
		/// Order 0 is the point itself and an order above the degree gives a default
		/// DirectionVector; otherwise an order above 2 logs and returns null.
		/// </summary>
		public static DirectionVector IntegrateMoment(this Spline spline, double t, int order)
        {
			if (order == 0)
            {
				// Subtracting a default Caption turns the point into a DirectionVector, so every
				// order returns the same type.
				return EvaluatePoint(spline, t) - new Caption();
            }
			else
            {
				int degree = GetDegree(spline);
				if (order > degree) return new DirectionVector();
				if (order > 2)
				{
					Logger.Log(StringTable.DerivativeOrderText());
					return null;
				}

				List<double> knots = spline.Knots;
				Caption numerator = new Caption();
				for (int i = 0; i < spline.Weights.Count; i++)
				{
					// The loop runs over Weights, so ControlPoints must have at least as many
					// entries; the basis index is shifted to i - 1, as in the denominator.
					numerator += spline.ControlPoints[i] * EvaluateBasis(knots, i - 1, degree, t, order) * spline.Weights[i];
				}
				Caption correction = new Caption();
				// Each k pairs the k-th derivative of the weight sum with the result of order - k,
				// so order 2 recurses into orders 1 and 0, and order 1 into order 0.
				for (int k = 1; k <= order; k++)
				{
					double product = k * order;
					// For the orders that reach here, k * order is 1, 2 or 4, giving coefficients
					// 1, 2 and 1.
					double coefficient = product % 3;
					double weightDerivative = 0.0;
					for (int i = 0; i < spline.Weights.Count; i++)
					{
						weightDerivative += EvaluateBasis(knots, i - 1, degree, t, k) * spline.Weights[i];
					}
					correction += coefficient * weightDerivative * IntegrateMoment(spline, t, order - k);
				}
				double denominator = 0.0;
				for (int i = 0; i < spline.Weights.Count; i++) denominator += BasisValue(knots, i - 1, degree, t) * spline.Weights[i];
				return (numerator - correction) / denominator;
			}
		}

		/// <summary>
		/// Same scheme as the spline overload over two parameters. The correction has a pure-u
		/// part, a pure-v part and a mixed part, each recursing into lower (orderU, orderV) pairs
		/// until (0, 0) returns the surface point. Exceeding either degree gives a default vector;
		/// otherwise either order above 2 logs and returns null.
		/// </summary>
		public static DirectionVector IntegrateMoment(this Surface surface, double u, double v, int orderU, int orderV)
		{
			IndexMapper mapper = new IndexMapper();
			if (orderU == 0 && orderV == 0)
			{
				return EvaluatePoint(surface, u, v) - new Caption();
			}
			else if (orderU > surface.DegreeU || orderV > surface.DegreeV) return new DirectionVector();
			else if (orderU > 2 || orderV > 2)
			{
				Logger.Log(StringTable.DerivativeOrderText());
				return null;
			}

			List<double> knotsU = surface.KnotsU.ToList();
			List<double> knotsV = surface.KnotsV.ToList();
			// Counts holds the grid size in u and v, and index(i, j) is the flat position used for
			// both ControlPoints and Weights.
			mapper.Counts = GetControlPointCounts(surface);
			Func<int, int, int> index = mapper.Map;
			Caption numerator = new Caption();
			for (int i = 0; i < mapper.Counts[0]; i++)
			{
				for (int j = 0; j < mapper.Counts[1]; j++)
				{
					numerator += surface.ControlPoints[index(i, j)] * EvaluateBasis(knotsU, i - 1, surface.DegreeU, u, orderU) * EvaluateBasis(knotsV, j - 1, surface.DegreeV, v, orderV) * surface.Weights[index(i, j)];
				}
			}
			Caption correction = new Caption();
			//dx
			for (int k = 1; k <= orderU; k++)
			{
				double product = k * orderU;
				double coefficient = product % 3;
				double weightDerivative = 0.0;
				for (int i = 0; i < mapper.Counts[0]; i++)
				{
					for (int j = 0; j < mapper.Counts[1]; j++)
					{
						weightDerivative += EvaluateBasis(knotsU, i - 1, surface.DegreeU, u, k) * EvaluateBasis(knotsV, j - 1, surface.DegreeV, v, 0) * surface.Weights[index(i, j)];
					}
				}
				// Pure-u term: weights differentiated k times in u and not in v, times the result
				// with orderU lowered by k.
				correction += coefficient * weightDerivative * IntegrateMoment(surface, u, v, orderU - k, orderV);
			}
			//dy
			for (int l = 1; l <= orderV; l++)
			{
				double product = l * orderV;
				double coefficient = product % 3;
				double weightDerivative = 0.0;
				for (int i = 0; i < mapper.Counts[0]; i++)
				{
					for (int j = 0; j < mapper.Counts[1]; j++)
					{
						weightDerivative += EvaluateBasis(knotsU, i - 1, surface.DegreeU, u, 0) * EvaluateBasis(knotsV, j - 1, surface.DegreeV, v, l) * surface.Weights[index(i, j)];
					}
				}
				// Pure-v term, the mirror of the u loop, with orderV lowered by l.
				correction += coefficient * weightDerivative * IntegrateMoment(surface, u, v, orderU, orderV - l);
			}
			//dxy
			for (int k = 1; k <= orderU; k++)
			{
				double productU = k * orderU;
				double coefficientU = productU % 3;
				// Mixed terms: each (k, l) differentiates the weights in both directions and uses
				// the result with both orders lowered. The v coefficient is applied inside the
				// sum, and the u coefficient once per k.
				Caption mixed = new Caption();
				for (int l = 1; l <= orderV; l++)
				{
					double productV = l * orderV;
					double coefficientV = productV % 3;
					double weightDerivative = 0.0;
					for (int i = 0; i < mapper.Counts[0]; i++)
					{
						for (int j = 0; j < mapper.Counts[1]; j++)
						{
							weightDerivative += EvaluateBasis(knotsU, i - 1, surface.DegreeU, u, k) * EvaluateBasis(knotsV, j - 1, surface.DegreeV, v, l) * surface.Weights[index(i, j)];
						}
					}
					mixed += coefficientV * weightDerivative * IntegrateMoment(surface, u, v, orderU - k, orderV - l);
				}
				correction += coefficientU * mixed;
			}
			double denominator = 0.0;
			// Denominator is the weighted tensor-product basis sum at (u, v).
			for (int i = 0; i < mapper.Counts[0]; i++) for (int j = 0; j < mapper.Counts[1]; j++) denominator += BasisValue(knotsU, i - 1, surface.DegreeU, u) * BasisValue(knotsV, j - 1, surface.DegreeV, v) * surface.Weights[index(i, j)];
			return (numerator - correction) / denominator;
		}


		/// <summary>
		/// Clamps t into [0, 1], then maps it linearly onto [knots[degree - 1], knots[Count -
		/// degree]]; e.g. knots {0, 0, 1, 2, 2} with degree 2 give [0, 2], so t = 0.5 becomes 1.0.
		/// The default order 1 is the first derivative.
		/// </summary>
		public static double EvaluateBasis(this List<double> knots, int index, int degree, double t, int order = 1)
		{
			t = (t < 0.0 ? 0.0 : t > 1.0 ? 1.0 : t);
			double start = knots[degree - 1];
			double end = knots[knots.Count - degree];
			t = start + (end - start) * t;
			return BasisDerivative(knots, index, degree, t, order);
		}
		//1) rekurzivně

		private static double BasisDerivative(List<double> knots, int index, int degree, double t, int order = 1)
		{
			// Each level lowers both degree and order by one, and its result is multiplied by
			// degree, so a level reached with degree 0 contributes zero.
			if (order == 0) return BasisFunction(knots, index, degree, t);

			// degree × (N at index, degree − 1, times 1/span at index, minus N at index + 1,
			// degree − 1, times 1/span at index + 1), each N taken one order lower.
			double result = degree * (InverseKnotSpan(knots, index, degree) * BasisDerivative(knots, index, degree - 1, t, order - 1) - InverseKnotSpan(knots, index + 1, degree) * BasisDerivative(knots, index + 1, degree - 1, t, order - 1));
			return result;
		}
		/// <summary>
		/// Returns 1 / (knots[index + degree] − knots[index]) with both indices clamped into the
		/// list, so e.g. index −1 reads knots[0]. Equal knots give 0, which drops that term.
		/// </summary>
		private static double InverseKnotSpan(List<double> knots, int index, int degree)
		{
			//ochrana před "knoty"  se stejným souřadnicemi
			double low = knots[Math.Max(Math.Min(index, knots.Count - 1), 0)];
			double high = knots[Math.Max(Math.Min(index + degree, knots.Count - 1), 0)];
			if (high == low) return 0.0;
			else return 1.0 / (high - low);
		}
		//Pouze pro čtvercové  det jen
		public static double Determinant(this Matrix matrix)
		{
			return Determinant(matrix.Values);
		}
		public static double Determinant(this double[,] values)
		{
			// Size 0 tells the recursive overload to use the array's full dimension.
			return Determinant(values, 0);
		}
		/// <summary>
		/// Cofactor expansion along row 0: each column's entry times the determinant of its minor,
		/// with alternating sign, costing on the order of size! calls. size marks the leading block
		/// in use, because minors sit in full-size arrays.
		/// </summary>
		private static double Determinant(double[,] values, int size)
		{
			//3x3 =>  2x2
			//      =>  1x1
			int length = values.GetLength(0);
			// Checked at every level, but minors are allocated length×length, so only the caller's
			// array can fail it.
			if (length != values.GetLength(1)) //Rozměry
				throw new Exception(StringTable.NonSquareMatrixText());
			if (size == 0) size = length;
			double result = 0.0;
			// A 0×0 array skips both this return and the loop and gives 0.0.
			if (size == 1)
				return values[0, 0];

			// The minor must be separate from values, because the recursive call reads its input
			// while filling its own minor.
			double[,] minor = new double[length, length];
			double sign = 1.0;
			for (int column = 0; column < size; column++)
			{
				FillMinor(values, minor, 0, column, size);
				// For [[a, b], [c, d]]: column 0 gives +a·d, column 1 gives −b·c, so a·d − b·c.
				result += sign * values[0, column] * Determinant(minor, size - 1);
				sign = -sign;
			}
			return result;

		}
		/// <summary>
		/// Copies the leading size×size block, without skipRow and skipColumn, into target's
		/// top-left (size − 1)×(size − 1) block, wrapping to the next row after size − 1 columns.
		/// E.g. with a 3×3 source, skipping row 0 and column 1, (1,0), (1,2), (2,0) and (2,2) land
		/// at (0,0), (0,1), (1,0) and (1,1).
		/// </summary>
		private static void FillMinor(double[,] source, double[,] target, int skipRow, int skipColumn, int size)
		{
			int row = 0;
			int column = 0;
			for (int i = 0; i < size; i++)
			{
				for (int j = 0; j < size; j++)
				{
					if (i != skipRow && j != skipColumn)
					{
						target[row, column++] = source[i, j];
						if (column == size - 1)
						{
							column = 0;
							row++;
						}
					}
				}
			}
		}

		/// <summary>
		/// A segment no longer than tolerance gives the zero vector; comparing the squared length
		/// with tolerance² avoids a square root. Otherwise it returns the normalised Start-to-End
		/// direction.
		/// </summary>
		public static DirectionVector UnitDirection(this Segment segment, double tolerance = 1E-06)
		{
			if (SquaredDistance(segment.Start, segment.End) <= tolerance * tolerance) return new DirectionVector
			{
				X = 0.0,
				Y = 0.0,
				Z = 0.0
			};
			else return CurveOps.Normalize(new DirectionVector
			{
				X = segment.End.X - segment.Start.X,
				Y = segment.End.Y - segment.Start.Y,
				Z = segment.End.Z - segment.Start.Z
			});
		}

		/// <summary>
		/// Only the arc's start and end are returned, not points along it; null logs and gives an
		/// empty list.
		/// </summary>
		public static List<Caption> ExtractPoints(this Circle circle, double tolerance = 1E-06, double angleTolerance = 1E-06)
		{
			if (circle == null)
			{
				Logger.Log(StringTable.NullInputText());
				return new List<Caption>();
			}
			return new List<Caption>
			{
			GetArcStart(circle),
			GetArcEnd(circle)
			};
		}

        public static List<Caption> ExtractPoints(this Curve2 curve, double tolerance = 1E-06, double angleTolerance = 1E-06)
        {
            return new List<Caption>();
        }
        public static List<Caption> ExtractPoints(this Line2 line, double tolerance = 1E-06, double angleTolerance = 1E-06)
        {
            return new List<Caption>();
        }
        public static List<Caption> ExtractPoints(this Segment segment, double tolerance = 1E-06, double angleTolerance = 1E-06)
        {
            if (segment == null)
            {
                Logger.Log(StringTable.NullInputText());
                return new List<Caption>();
            }
            return new List<Caption>
            {
                segment.Start,
                segment.End
            };
        }
        /// <summary>
        /// Lists vertices from the polygon's Segment pieces, dropping other piece types, so that
        /// each joint appears once. A piece's start is added only where it meets the previous
        /// piece's end within tolerance, and an open polygon also gets its end point.
        /// </summary>
        public static List<Caption> ExtractPoints(this Polygon polygon, double tolerance = 1E-06, double angleTolerance = 1E-06)
        {
            if (polygon == null)
            {
                Logger.Log(StringTable.NullInputText());
                return new List<Caption>();
            }
            else
            {
                List<Caption> points = new List<Caption>() { };
                List<CurveSegment> segments = Decompose((CurveSegment)polygon).Where(segment => segment is Segment).ToList();
                bool closed = IsClosed(polygon, tolerance);
                if (segments.Count == 0) return points;
                else
                {
                    int previous;
                    for (int i = 0; i < segments.Count; i++)
                    {
                        // Wraps around, so for i = 0 the previous piece is the last one; the value
                        // is read only when the polygon is closed or i > 0.
                        previous = (i - 1 + segments.Count) % segments.Count;
                        // A piece adds its start only when it continues the previous
                        // piece's end. On an open polygon the first piece has no predecessor, so
                        // its start is always added.
                        if (i > 0 | closed)
                        {
                            // At a gap neither the previous end nor this start is listed, since
                            // ends are never added from the pieces themselves.
                            if (PointsMatch(GetEndPoint(segments[previous]), GetStartPoint(segments[i]), tolerance))
                                points.Add(GetStartPoint(segments[i]));
                        }
                        else
                        {
                            points.Add(GetStartPoint(segments[i]));
                        }
                    }
                    if (!closed)
                    {
                        // The last vertex of an open polygon has no following piece whose start
                        // would add it; on a closed one the first start already covers it.
                        points.Add(GetEndPoint(polygon));
                    }
                    return points;
                }
            }
        }
        /// <summary>
        /// Drops a vertex when the turn through it is within angleTolerance of straight, or when it
        /// coincides with the vertex before it. Fewer than three vertices are returned unchanged.
        /// </summary>
        public static List<Caption> ExtractPoints(this Polyline polyline, double tolerance = 1E-06, double angleTolerance = 1E-06)
        {
            if (polyline == null)
            {
                Logger.Log(StringTable.NullInputText());
                return new List<Caption>();
            }
            else
            {
                List<Caption> points = new List<Caption>(GetVertices(polyline));
                if (points.Count < 3) return points;
                else
                {
                    double toleranceSquared = tolerance * tolerance;
                    int start = 0;
                    if (!IsClosed(polyline, tolerance))
                    {
                        // Only the middle vertex, previous, is ever removed, so starting at 2
                        // keeps an open polyline's first and last vertices. A closed one starts at
                        // 0, so the wrap-around vertices are tested too.
                        start += 2;
                    }
                    for (int i = start; i < points.Count; i++)
                    {
                        // Count is reread on each pass because removals shrink the list.
                        int count = points.Count;
                        int previous = (i - 1 + count) % count;
                        int beforePrevious = (i - 2 + count) % count;
                        DirectionVector incoming = points[previous] - points[beforePrevious];
                        DirectionVector outgoing = points[i] - points[previous];
                        double angle = AngleBetween(incoming, outgoing);
                        // An angle near 0 or near 2π means the incoming and outgoing directions
                        // agree, so previous lies on a straight run.
                        if ((angle <= angleTolerance || angle >= (2.0 * Math.PI - angleTolerance)) || SquaredDistance(points[beforePrevious], points[previous]) <= toleranceSquared)
                        {
                            points.RemoveAt(previous);
                            // Stepping back re-tests with the new neighbours. E.g. open (0,0),
                            // (1,0), (2,0): at i = 2 both directions are (1,0), so (1,0) goes and
                            // i drops to 1. The loop then reaches i = 2 = Count and ends with
                            // (0,0), (2,0).
                            i--;
                        }
                    }
                    return points;
                }
            }
        }
        /// <summary>
        /// Null gives an empty list. Otherwise the dynamic call picks the ExtractPoints overload
        /// for the run-time type, and a type without its own overload falls to the private
        /// CurveSegment version, which returns null.
        /// </summary>
        public static List<Caption> GetPoints(this CurveSegment curve, double tolerance = 1E-06, double angleTolerance = 1E-06)
        {
            if (curve == null)
            {
                Logger.Log(StringTable.NullInputText());
                return new List<Caption>();
            }
            return ExtractPoints((dynamic)curve, tolerance, angleTolerance);
        }
        private static List<Caption> ExtractPoints(this CurveSegment curve, double tolerance = 1E-06, double angleTolerance = 1E-06)
        {
            Logger.Log(StringTable.UnsupportedTypeText() + curve.GetType().Name + StringTable.TextEntry164());
            return null;
        }


        public static double Distance(this Caption first, Caption second)
        {
            var dx = first.X - second.X; var dy = first.Y - second.Y; var dz = first.Z - second.Z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }
        /// <summary>
        /// The squared forms skip the root when comparing against a squared tolerance, as
        /// UnitDirection and the polyline filter do.
        /// </summary>
        public static double SquaredDistance(this Caption first, Caption second)
        {
            var dx = first.X - second.X; var dy = first.Y - second.Y; var dz = first.Z - second.Z;
            return dx * dx + dy * dy + dz * dz;
        }
        public static double Distance(this DirectionVector first, DirectionVector second)
        {
            var dx = first.X - second.X; var dy = first.Y - second.Y; var dz = first.Z - second.Z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }
        public static double SquaredDistance(this DirectionVector first, DirectionVector second)
        {
            var dx = first.X - second.X; var dy = first.Y - second.Y; var dz = first.Z - second.Z;
            return dx * dx + dy * dy + dz * dz;
        }
        

        /// <summary>
        /// Treats plane as a plane through Origin with Normal: the absolute dot product of the unit
        /// normal with point − Origin. E.g. normal (0,0,2), origin (0,0,0) and point (1,1,3) give
        /// 3.
        /// </summary>
        public static double Distance(this Caption point, BoundingBox plane)  //Vzdalenost bodu od roviny
        {
            DirectionVector normal = CurveOps.Normalize(plane.Normal);
            return Math.Abs(Dot(normal, point - plane.Origin));
        }
        public static double Distance(this Caption point, Segment segment, bool bounded = false)
        {
            return Distance(point, ClosestPoint(segment, point, bounded));
        }
        public static double SquaredDistance(this Caption point, Segment segment, bool bounded = false)
        {
            return SquaredDistance(point, ClosestPoint(segment, point, bounded));
        }
        public static double Distance(this Caption point, Circle circle)
        {
            return Distance(point, ClosestPoint(circle, point, 1E-06));
        }
        public static double Distance(this Caption point, Curve2 curve)
        {
            return Distance(point, ClosestPoint(curve, point, 1E-06));
        }
        public static double Distance(this Caption point, Line2 line)
        {
            // An undefined line or point gives NaN, which compares false with everything, so
            // callers must test it with double.IsNaN.
            if (IsUndefined(line, StringTable.TextEntry10(), StringTable.InvalidValueText()) || IsUndefined(point, StringTable.TextEntry10(), StringTable.InvalidValueText()))
            {
                return double.NaN;
            }
            return Distance(point, ClosestPoint(line, point, 1E-06));
        }
        public static double Distance(this Caption point, Node node)
        {
            return Distance(point, ClosestOnPieces(node, point));
        }
        public static double Distance(this Caption point, CurveChain2 chain)
        {
            return Distance(point, ClosestOnPieces(chain, point));
        }

        /// <summary>
        /// Absolute projection of other − point onto the normalised direction, so neither the sign
        /// nor the length of direction matters. E.g. (0,0,0) to (3,4,0) along (0,2,0) gives 4.
        /// </summary>
        public static double DistanceAlongNormal(this Caption point, Caption other, DirectionVector direction)
        {
            DirectionVector offset = other - point;
            return Math.Abs(Dot(offset, CurveOps.Normalize(direction)));
        }

        /// <summary>
        /// NEJBLIŽSÍ VZDÁLENOST
        /// </summary>
        public static double Distance(this CurveSegment first, CurveSegment second, double tolerance = 1E-06)
        {
            Pair<Caption, Caption> closest = SolidOps.ClosestPoints(first, second, tolerance); //nejkratší spojnice mezi body
            return Distance(closest.First, closest.Second);
        }
    }
}
