/*
 * Extends, trims, reverses and mirrors curves and related objects, and also holds knot insertion
 * for parametric curves, a 4x4 matrix inverse and vertex merging. The Offset overloads first trim
 * any negative extension through ExtendCurve or Extend, then add length at the ends, recursing
 * once to handle the remaining positive side. ReverseAsSegment checks the runtime curve type and
 * hands off to the matching Invert or Reverse overload. Most Reflect overloads are built from the
 * point and vector reflections, applied to each part of the object. Resample turns control points
 * into arrays, clamps the insertion count in the outer ResampleCore, and does the insertion in the
 * inner one.
 */
namespace App.Geometry
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using App.Contracts3;
	using Analytics;
	using DataBuilders;
	using Diagnostics;
	using global::Geometry;
	using Mechanics;
	using Resources;

	public static partial class GeometryExtensions2
	{
		/// <summary>
		/// A negative extension trims that end and a positive one adds a line at that end;
		/// ExtendCurve gets false when trimming and true when extending. Example: arc length 10,
		/// start -3, end 2 trims 3 from the start, then extends the trimmed curve by 2 at the end.
		/// </summary>
		private static Curve2 Offset(this CircularArc arc, double startExtension = 0d, double endExtension = 0d, double tolerance = 1e-06)
		{
			// A trim longer than the whole arc would leave nothing, so it is logged and null is
			// returned. Example: length 5 and start -6 gives 6 > 5 and fails, while -5 passes.
			if (-startExtension > GeometryExtensions3.ArcLength(arc) || -endExtension > GeometryExtensions3.ArcLength(arc))
			{
				Logger.Log(StringTable.GetCachedText812());
				return null;
			}
			if (startExtension < 0d && endExtension < 0d)
			{
				return ExtendCurve(arc, startExtension, endExtension, false, tolerance);
			}
			if (startExtension < 0d)
			{
				Curve2 trimmed = ExtendCurve(arc, startExtension, 0d, false, tolerance);
				return ExtendCurve(trimmed, 0d, endExtension, true, tolerance);
			}
			if (endExtension < 0d)
			{
				Curve2 trimmed = ExtendCurve(arc, 0d, endExtension, false, tolerance);
				return ExtendCurve(trimmed, startExtension, 0d, true, tolerance);
			}

			Vector3D startPoint = GeometryExtensions3.PresentValue(arc);
			Vector3D endPoint = GeometryExtensions3.EndPoint(arc);
			// The vectors at fractions 0 and 1 are the directions the added lines follow out of
			// each end.
			Vector3 startTangent = GeometryExtensions3.ValueAtFraction(arc, 0d, tolerance);
			Vector3 endTangent = GeometryExtensions3.ValueAtFraction(arc, 1d, tolerance);
			List<Curve2> parts = new List<Curve2>();
			if (startExtension != 0d)
			{
				// The new line runs backwards from the start point along the start direction and
				// finishes on the arc's start, so the pieces stay joined in order.
				parts.Add(new LineSegment { First = startPoint - startTangent * startExtension, Second = startPoint, IsClosed = false });
			}
			parts.Add(arc);
			if (endExtension != 0d)
			{
				parts.Add(new LineSegment { First = endPoint, Second = endPoint + endTangent * endExtension, IsClosed = false });
			}
			// With both extensions zero only the arc is in the list, so the arc itself is returned
			// without a composite around it.
			if (parts.Count == 1)
			{
				return parts[0];
			}
			return new CompositeCurve { Curves = parts };
		}

		/// <summary>
		/// Same trim-then-extend scheme as the arc overload, checked against the summed length of
		/// all pieces.
		/// </summary>
		private static CompositeCurve Offset(this CompositeCurve curve, double startExtension = 0d, double endExtension = 0d, double tolerance = 1e-06)
		{
			if (-startExtension > GeometryExtensions3.TotalLength(curve) || -endExtension > GeometryExtensions3.TotalLength(curve))
			{
				Logger.Log(StringTable.GetCachedText812());
				return null;
			}
			if (startExtension < 0d && endExtension < 0d)
			{
				return Extend(curve, startExtension, endExtension, false, tolerance);
			}
			if (startExtension < 0d)
			{
				curve = Extend(curve, startExtension, 0d, false, tolerance);
				// Here start is negative and end is not, so the recursive call always goes
				// straight to the extension path.
				return Offset(curve, 0d, endExtension, tolerance);
			}
			if (endExtension < 0d)
			{
				curve = Extend(curve, 0d, endExtension, false, tolerance);
				return Offset(curve, startExtension, 0d, tolerance);
			}

			// Only the first and last flattened pieces are extended; inner pieces pass through
			// unchanged.
			List<Curve2> curves = GeometryExtensions3.FlattenInstruments(curve);
			if (curves.Count == 1)
			{
				// A single piece gets both extensions at once, and ExpandInstrument turns the
				// possibly composite result back into a list of pieces.
				return new CompositeCurve { Curves = GeometryExtensions3.ExpandInstrument(ExtendCurve(curves[0], startExtension, endExtension, true, tolerance)).ToList() };
			}
			curves[0] = ExtendCurve(curves[0], startExtension, 0d, true, tolerance);
			curves[curves.Count - 1] = ExtendCurve(curves[curves.Count - 1], 0d, endExtension, true, tolerance);
			return new CompositeCurve { Curves = curves };
		}

		/// <summary>
		/// The Y axis is negated and the angles are negated and swapped, so the same points are
		/// traced in the opposite direction. Example: angles 0 to π/2 become -π/2 to 0, and -π/2
		/// with the flipped Y axis lands on the old end point.
		/// </summary>
		public static CircularArc Invert(this CircularArc arc)
		{
			Frame2 frame = GeometryFactory.PlaneFromPoints(arc.Frame.Rotation, arc.Frame.AxisX, -arc.Frame.AxisY);
			return new CircularArc { Frame = frame, StartAngle = -arc.EndAngle, EndAngle = -arc.StartAngle, Radius = arc.Radius };
		}

		public static Circle Invert(this Circle circle)
		{
			// Only the axis is flipped; the origin and angle are kept.
			return new Circle { Origin = circle.Origin, Axis = -circle.Axis, Angle = circle.Angle };
		}

		public static Ellipse2 Invert(this Ellipse2 ellipse)
		{
			// A null ellipse is reported and gives null instead of an exception.
			if (GeometryExtensions3.ReportIfNull(ellipse, StringTable.Text010(), StringTable.GetCachedText813()))
			{
				return null;
			}
			return new Ellipse2 { MajorAxis = ellipse.MajorAxis, MinorAxis = -ellipse.MinorAxis, Center = ellipse.Center, MajorRadius = ellipse.MajorRadius, MinorRadius = ellipse.MinorRadius };
		}

		public static LineSegment Reverse(this LineSegment segment)
		{
			return new LineSegment { First = segment.Second, Second = segment.First };
		}

		public static ParametricCurve Reverse(this ParametricCurve curve)
		{
			// The deep clone keeps the caller's curve unchanged, because the three List.Reverse
			// calls below work in place.
			ParametricCurve reversed = Cloner.DeepClone<ParametricCurve>(curve);
			reversed.Points.Reverse();
			reversed.Weights.Reverse();
			reversed.Parameters.Reverse();
			// The reversed knots decrease, so they are negated to increase again. Example:
			// [0,0,1,2,2] reversed is [2,2,1,0,0], negated [-2,-2,-1,0,0], so the domain [a,b]
			// becomes [-b,-a].
			reversed.Parameters = reversed.Parameters.Select(DelegateCache.SharedInstance.Negate).ToList();
			return reversed;
		}

		public static CompositeCurve Reverse(this CompositeCurve curve)
		{
			// Every piece goes through the shared delegate before the order of the pieces is
			// reversed.
			return new CompositeCurve { Curves = curve.Curves.Select(DelegateCache.SharedInstance.ForwardPoint).Reverse().ToList() };
		}

		public static Polyline Reverse(this Polyline polyline)
		{
			// Enumerable.Reverse yields a new sequence, so the input's corner list stays in its
			// order.
			return new Polyline { Corners = Enumerable.Reverse(polyline.Corners).ToList() };
		}

		/// <summary>
		/// A null curve matches no type pattern and reaches the default branch, so it throws like
		/// an unsupported type.
		/// </summary>
		public static Curve2 ReverseAsSegment(this Curve2 curve)
		{
			switch (curve)
			{
				case CircularArc arc:
					return arc.Invert();
				case Circle circle:
					return circle.Invert();
				case Ellipse2 ellipse:
					return ellipse.Invert();
				case LineSegment segment:
					return segment.Reverse();
				case ParametricCurve parametric:
					return parametric.Reverse();
				case CompositeCurve composite:
					return composite.Reverse();
				case Polyline polyline:
					return polyline.Reverse();
				default:
					throw new ArgumentException("Unsupported curve type.", nameof(curve));
			}
		}

		/// <summary>
		/// Each side moves out by amount; a negative amount shrinks the box. Example:
		/// (0,0,0)-(1,1,1) with 0.5 becomes (-0.5,-0.5,-0.5)-(1.5,1.5,1.5).
		/// </summary>
		public static BoundingBox Inflate(this BoundingBox box, double amount)
		{
			Vector3 margin = new Vector3 { X = amount, Y = amount, Z = amount };
			return new BoundingBox { Min = box.Min - margin, Max = box.Max + margin };
		}

		/// <summary>
		/// Inserts parameter into the knot vector up to count times; the control points are worked
		/// on as arrays, with ToArrays also reporting whether weights make the curve rational, so
		/// ToPointsAndWeights can split them back.
		/// </summary>
		public static ParametricCurve Resample(this ParametricCurve curve, double parameter, int count)
		{
			if (curve == null)
			{
				return null;
			}
			PairHolder<List<double[]>, bool> arrays = CurveConversions.ToArrays(curve.Points, curve.Weights);
			List<double[]> controlPoints = arrays.First;
			bool rational = arrays.Second;
			// The value from GetSpanCount is passed to ResampleCore as its degree.
			PairHolder<List<double>, List<double[]>> refined = ResampleCore(GeometryExtensions3.GetSpanCount(curve), curve.Parameters, controlPoints, parameter, count);
			List<double[]> refinedPoints = refined.Second;
			PairHolder<List<Vector3D>, List<double>> converted = CurveConversions.ToPointsAndWeights(refinedPoints, rational);
			return new ParametricCurve { Points = converted.First, Parameters = refined.First, Weights = converted.Second };
		}

		/// <summary>
		/// Finds the span holding parameter and how often it already occurs as a knot. A
		/// multiplicity at or above the degree returns the input lists themselves, not copies.
		/// </summary>
		private static PairHolder<List<double>, List<double[]>> ResampleCore(int degree, List<double> knots, List<double[]> points, double parameter, int count)
		{
			int span = GeometryExtensions3.FindInterval(knots, degree, parameter);
			int multiplicity = GeometryExtensions3.CountValuesEqualTo(knots, parameter);
			if (multiplicity >= degree)
			{
				return new PairHolder<List<double>, List<double[]>> { First = knots, Second = points };
			}
			// Total multiplicity is capped at the degree. Example: degree 3, multiplicity 1, count
			// 5 gives count 2.
			if (count + multiplicity > degree)
			{
				count = degree - multiplicity;
			}
			return ResampleCore(degree, knots, points, parameter, count, span, multiplicity);
		}

		private static PairHolder<List<double>, List<double[]>> ResampleCore(int degree, List<double> knots, List<double[]> points, double parameter, int count, int span, int multiplicity)
		{
			// Knots through span are kept, count copies of parameter follow, and the rest move up
			// by count. Example: [0,0,0,0,1,2,2,2,2], span 3, parameter 0.5, count 1 gives
			// [0,0,0,0,0.5,1,2,2,2,2].
			List<double> newKnots = Enumerable.Repeat(0d, knots.Count + count).ToList();
			for (int i = 0; i <= span; i++)
			{
				newKnots[i] = knots[i];
			}
			for (int i = 1; i <= count; i++)
			{
				newKnots[span + i] = parameter;
			}
			for (int i = span + 1; i < knots.Count; i++)
			{
				newKnots[i + count] = knots[i];
			}

			int dimension = points.First().Length;
			List<double[]> newPoints = Enumerable.Repeat(new double[dimension], points.Count + count).ToList();
			// Points before the blended run keep their index, and those after it move up by count.
			for (int i = 0; i <= span - degree + 1; i++)
			{
				newPoints[i] = points[i];
			}
			for (int i = span - multiplicity + 1; i < points.Count; i++)
			{
				newPoints[i + count] = points[i];
			}

			// Collects the run of points starting at span - degree + 1 that the insertion blends.
			List<double[]> affected = new List<double[]>();
			for (int i = 0; i <= degree - multiplicity; i++)
			{
				affected.Add(points[span - degree + i + 1]);
			}

			int first = 0;
			// Each step blends neighbours with alpha = (parameter - low) / (high - low), so the
			// run shrinks by one. Example: low 0, high 1, parameter 0.5 gives alpha 0.5, the
			// midpoint. Its first and last blended points are then written out at that step's
			// positions.
			for (int step = 1; step <= count; step++)
			{
				first = span - degree + step;
				for (int i = 0; i <= degree - step - multiplicity; i++)
				{
					double low = knots[first + i];
					double high = knots[i + span + 1];
					double alpha = (parameter - low) / (high - low);
					affected[i] = Lerp(affected[i], affected[i + 1], alpha);
				}
				newPoints[first + 1] = affected[0];
				newPoints[span + count - step - multiplicity + 1] = affected[degree - step - multiplicity];
			}
			// Blended points not written during the steps fill the positions between the two
			// written ends.
			for (int i = first + 1; i < span - multiplicity; i++)
			{
				newPoints[i + 1] = affected[i - first];
			}
			return new PairHolder<List<double>, List<double[]>> { First = newKnots, Second = newPoints };
		}

		/// <summary>
		/// A new array is built, so the input points are never changed. Example: t 0.25 from [0] to
		/// [4] gives [1].
		/// </summary>
		private static double[] Lerp(double[] from, double[] to, double t)
		{
			double[] result = new double[from.Length];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = (1d - t) * from[i] + t * to[i];
			}
			return result;
		}

		/// <summary>
		/// Each entry is a cofactor placed transposed, so dividing the adjugate by the determinant
		/// gives the inverse. Example: for the identity, adjugate[0,0] is m11*m22*m33 = 1 and
		/// off-diagonal terms are 0, giving the identity back.
		/// </summary>
		public static Matrix4x4 Inverse(this Matrix4x4 matrix)
		{
			double[,] m = matrix.Elements;
			double m00 = m[0, 0], m01 = m[0, 1], m02 = m[0, 2], m03 = m[0, 3];
			double m10 = m[1, 0], m11 = m[1, 1], m12 = m[1, 2], m13 = m[1, 3];
			double m20 = m[2, 0], m21 = m[2, 1], m22 = m[2, 2], m23 = m[2, 3];
			double m30 = m[3, 0], m31 = m[3, 1], m32 = m[3, 2], m33 = m[3, 3];

			double[,] adjugate = new double[4, 4];
			adjugate[0, 0] = m12 * m23 * m31 - m13 * m22 * m31 + m13 * m21 * m32 - m11 * m23 * m32 - m12 * m21 * m33 + m11 * m22 * m33;
			adjugate[0, 1] = m03 * m22 * m31 - m02 * m23 * m31 - m03 * m21 * m32 + m01 * m23 * m32 + m02 * m21 * m33 - m01 * m22 * m33;
			adjugate[0, 2] = m02 * m13 * m31 - m03 * m12 * m31 + m03 * m11 * m32 - m01 * m13 * m32 - m02 * m11 * m33 + m01 * m12 * m33;
			adjugate[0, 3] = m03 * m12 * m21 - m02 * m13 * m21 - m03 * m11 * m22 + m01 * m13 * m22 + m02 * m11 * m23 - m01 * m12 * m23;
			adjugate[1, 0] = m13 * m22 * m30 - m12 * m23 * m30 - m13 * m20 * m32 + m10 * m23 * m32 + m12 * m20 * m33 - m10 * m22 * m33;
			adjugate[1, 1] = m02 * m23 * m30 - m03 * m22 * m30 + m03 * m20 * m32 - m00 * m23 * m32 - m02 * m20 * m33 + m00 * m22 * m33;
			adjugate[1, 2] = m03 * m12 * m30 - m02 * m13 * m30 - m03 * m10 * m32 + m00 * m13 * m32 + m02 * m10 * m33 - m00 * m12 * m33;
			adjugate[1, 3] = m02 * m13 * m20 - m03 * m12 * m20 + m03 * m10 * m22 - m00 * m13 * m22 - m02 * m10 * m23 + m00 * m12 * m23;
			adjugate[2, 0] = m11 * m23 * m30 - m13 * m21 * m30 + m13 * m20 * m31 - m10 * m23 * m31 - m11 * m20 * m33 + m10 * m21 * m33;
			adjugate[2, 1] = m03 * m21 * m30 - m01 * m23 * m30 - m03 * m20 * m31 + m00 * m23 * m31 + m01 * m20 * m33 - m00 * m21 * m33;
			adjugate[2, 2] = m01 * m13 * m30 - m03 * m11 * m30 + m03 * m10 * m31 - m00 * m13 * m31 - m01 * m10 * m33 + m00 * m11 * m33;
			adjugate[2, 3] = m03 * m11 * m20 - m01 * m13 * m20 - m03 * m10 * m21 + m00 * m13 * m21 + m01 * m10 * m23 - m00 * m11 * m23;
			adjugate[3, 0] = m12 * m21 * m30 - m11 * m22 * m30 - m12 * m20 * m31 + m10 * m22 * m31 + m11 * m20 * m32 - m10 * m21 * m32;
			adjugate[3, 1] = m01 * m22 * m30 - m02 * m21 * m30 + m02 * m20 * m31 - m00 * m22 * m31 - m01 * m20 * m32 + m00 * m21 * m32;
			adjugate[3, 2] = m02 * m11 * m30 - m01 * m12 * m30 - m02 * m10 * m31 + m00 * m12 * m31 + m01 * m10 * m32 - m00 * m11 * m32;
			adjugate[3, 3] = m01 * m12 * m20 - m02 * m11 * m20 + m02 * m10 * m21 - m00 * m12 * m21 - m01 * m10 * m22 + m00 * m11 * m22;

			return new Matrix4x4 { Elements = adjugate } / GeometryExtensions3.Determinant(matrix);
		}

		/// <summary>
		/// Positions within tolerance of each other are grouped, each group becomes one centroid,
		/// and every index in the ranges is renumbered to its group.
		/// </summary>
		public static PointIndexSet MergeVertices(this PointIndexSet set, double tolerance = 1e-06)
		{
			ComparisonFilter filter = new ComparisonFilter();
			if (set == null)
			{
				return null;
			}
			List<Tuple<Vector3D, int>> indexed = set.Positions.Select(DelegateCache.SharedInstance.PairWithIndex).ToList();
			filter.Tolerance = tolerance * tolerance;
			Func<Tuple<Vector3D, int>, IntervalVector> keyOf = DelegateCache.SharedInstance.ToIntervalSet;
			Func<IntervalVector, IntervalVector, bool> isNear = filter.IsWithinTolerance;
			Func<Tuple<Vector3D, int>, Tuple<Vector3D, int>, bool> accept = DelegateCache.SharedInstance.AlwaysTrue;
			// Grouping follows connectivity, so a chain of close points can form one group wider
			// than the tolerance.
			List<List<Tuple<Vector3D, int>>> clusters = GraphAlgorithms.ClusterByConnectivity<Tuple<Vector3D, int>>(indexed, keyOf, isNear, accept, 1);

			// Maps each original position index to its group. Example: if positions 0 and 2 fall
			// in the first group, both map to 0.
			Dictionary<int, int> remap = new Dictionary<int, int>();
			PointIndexSet merged = new PointIndexSet();
			for (int i = 0; i < clusters.Count; i++)
			{
				List<Tuple<Vector3D, int>> cluster = clusters[i];
				merged.Positions.Add(GeometryExtensions3.PointCentroid(cluster.Select(DelegateCache.SharedInstance.FirstOfPair)));
				foreach (Tuple<Vector3D, int> item in cluster)
				{
					remap[item.Item2] = i;
				}
			}

			// An index missing from the map leaves that field at the IndexRange default.
			foreach (IndexRange range in set.Ranges)
			{
				IndexRange mapped = new IndexRange();
				if (remap.TryGetValue(range.SourceIndex, out int sourceIndex))
				{
					mapped.SourceIndex = sourceIndex;
				}
				if (remap.TryGetValue(range.TargetIndex, out int targetIndex))
				{
					mapped.TargetIndex = targetIndex;
				}
				if (remap.TryGetValue(range.SourceOffset, out int sourceOffset))
				{
					mapped.SourceOffset = sourceOffset;
				}
				// A TargetOffset of -1 is kept as -1 instead of being looked up.
				if (range.TargetOffset != -1)
				{
					if (remap.TryGetValue(range.TargetOffset, out int targetOffset))
					{
						mapped.TargetOffset = targetOffset;
					}
				}
				else
				{
					mapped.TargetOffset = -1;
				}
				merged.Ranges.Add(mapped);
			}
			return merged;
		}

		/// <summary>
		/// Subtracts twice the signed distance from the plane along the normal; this is a true
		/// mirror image only for a unit normal. Example: plane through the origin, normal (0,0,1),
		/// point (1,2,3) gives (1,2,-3).
		/// </summary>
		public static Vector3D Reflect(this Vector3D point, Pose plane)
		{
			return point - 2d * GeometryExtensions3.Dot(plane.Normal, point - plane.Location) * plane.Normal;
		}

		/// <summary>
		/// Directions ignore the plane's location, so only the normal component is flipped.
		/// </summary>
		public static Vector3 Reflect(this Vector3 vector, Pose plane)
		{
			return vector - 2d * GeometryExtensions3.Dot(vector, plane.Normal) * plane.Normal;
		}

		public static Pose Reflect(this Pose pose, Pose plane)
		{
			return new Pose { Location = Reflect(pose.Location, plane), Normal = Reflect(pose.Normal, plane) };
		}

		public static AxisSet Reflect(this AxisSet axes, Pose plane)
		{
			return new AxisSet(Reflect(axes.AxisX, plane), Reflect(axes.AxisY, plane), Reflect(axes.AxisZ, plane));
		}

		public static Frame2 Reflect(this Frame2 frame, Pose plane)
		{
			return GeometryFactory.PlaneFromPoints(Reflect(frame.Rotation, plane), Reflect(frame.AxisX, plane), Reflect(frame.AxisY, plane));
		}

		public static CircularArc Reflect(this CircularArc arc, Pose plane)
		{
			// Angles are kept because they are measured in the reflected frame.
			return new CircularArc { Frame = Reflect(arc.Frame, plane), StartAngle = arc.StartAngle, EndAngle = arc.EndAngle, Radius = arc.Radius };
		}

		public static Circle Reflect(this Circle circle, Pose plane)
		{
			return new Circle { Origin = Reflect(circle.Origin, plane), Axis = Reflect(circle.Axis, plane), Angle = circle.Angle };
		}

		public static Ellipse2 Reflect(this Ellipse2 ellipse, Pose plane)
		{
			return new Ellipse2 { MajorAxis = Reflect(ellipse.MajorAxis, plane), MinorAxis = Reflect(ellipse.MinorAxis, plane), Center = Reflect(ellipse.Center, plane), MajorRadius = ellipse.MajorRadius, MinorRadius = ellipse.MinorRadius };
		}

		public static LineSegment Reflect(this LineSegment segment, Pose plane)
		{
			return new LineSegment { First = Reflect(segment.First, plane), Second = Reflect(segment.Second, plane) };
		}

		public static ParametricCurve Reflect(this ParametricCurve curve, Pose plane)
		{
			MirrorScope scope = new MirrorScope();
			scope.Pose = plane;
			// Only control points are mirrored; the same weight and knot lists are assigned to the
			// result.
			return new ParametricCurve { Points = curve.Points.Select(scope.ReflectPoint).ToList(), Weights = curve.Weights, Parameters = curve.Parameters };
		}

		public static CompositeCurve Reflect(this CompositeCurve curve, Pose plane)
		{
			MirrorChainScope scope = new MirrorChainScope();
			scope.Pose = plane;
			return new CompositeCurve { Curves = curve.Curves.Select(scope.ReflectCurve).ToList() };
		}

		public static Polyline Reflect(this Polyline polyline, Pose plane)
		{
			MirrorLoopScope scope = new MirrorLoopScope();
			scope.Pose = plane;
			return new Polyline { Corners = polyline.Corners.Select(scope.ReflectPoint).ToList() };
		}

		public static ConstraintSample Reflect(this ConstraintSample sample, Pose plane)
		{
			// The constraint goes through TransformPoint and the bias through Reflect; Enabled is
			// copied.
			return new ConstraintSample { Constraint = TransformPoint(sample.Constraint, plane), Bias = Reflect(sample.Bias, plane), Enabled = sample.Enabled };
		}

		public static ConstraintList Reflect(this ConstraintList list, Pose plane)
		{
			ProfileMirrorScope scope = new ProfileMirrorScope();
			scope.Pose = plane;
			return new ConstraintList { Constraints = list.Constraints.Select(scope.ReflectCurve).ToList() };
		}

		public static SampleSet Reflect(this SampleSet samples, Pose plane)
		{
			SweepMirrorScope scope = new SweepMirrorScope();
			scope.Pose = plane;
			List<CurvePair> segments = samples.Segments.Select(scope.ReflectSegment).ToList();
			List<CurvePair> edges = samples.Edges.Select(scope.ReflectSegment).ToList();
			// Points, segments and edges are mirrored; Xs, Ys, Zs, Width and Height pass through
			// unchanged.
			return new SampleSet(samples.Points.Select(scope.ReflectPoint), samples.Xs, samples.Ys, samples.Zs, samples.Width, samples.Height, segments, edges);
		}

		public static ToggleSample Reflect(this ToggleSample sample, Pose plane)
		{
			// The target goes through TransformPoint; priority and active state are copied as they
			// are.
			return new ToggleSample { Target = TransformPoint(sample.Target, plane), Priority = sample.Priority, Active = sample.Active };
		}
	}
}
