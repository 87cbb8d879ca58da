/*
 * Geometric predicates and length measures, written as extension methods on the app's curve,
 * vector and matrix types. The shape tests flatten a composite curve and reject it if any
 * component fails a per-curve predicate. They then take vertices from GetVertices and check the
 * vertex count, planarity and, through ToEdgeVectors and ComputeCornerAngles, the corner angles.
 * Self-intersection and length queries pick an overload from the runtime curve type in
 * IsSelfIntersectingDynamic and LengthDynamic, and the composite overloads call back into those
 * dispatchers for each component. The only shared state is a static coefficient cache for the
 * ellipse series, which GetCoefficients extends under a lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Diagnostics;
using Geometry;
using Resources;

namespace App.Geometry
{
	public static partial class GeometryExtensions3
	{
		/// <summary>
		/// Returns true when any entry of curve.Weights matches DelegateCache.Instance.IsNotOne. An
		/// empty Weights sequence gives false, and a null curve is logged and gives false.
		/// </summary>
		public static bool HasAnyFlaggedValue(this ParametricCurve curve)
		{
			bool result;
			if (curve == null)
			{
				Logger.LogError(StringTable.CachedString956());
				result = false;
			}
			else
			{
				result = curve.Weights.Any(DelegateCache.Instance.IsNotOne);
			}
			return result;
		}
		/// <summary>
		/// Works in stages and returns false at the first that fails: every flattened component
		/// must pass the IsNotNearOneB filter, GetVertices must give exactly four planar vertices,
		/// and no corner angle may match IsNotHalfPi. A null curve gives false without logging.
		/// </summary>
		public static bool IsConvexQuadrilateral(this CompositeCurve curve)
		{
			bool result;
			if (curve == null)
			{
				result = false;
			}
			else
			{
				bool flag = curve.FlattenInstruments().Any(DelegateCache.Instance.IsNotNearOneB);
				if (flag)
				{
					result = false;
				}
				else
				{
					// GetVertices gets 1e-06 for both tolerance arguments, the same values used by
					// IsRectangle and IsTriangle.
					List<Vector3D> list = GetVertices((Polygon)curve, 1e-06, 1e-06);
					bool flag2 = list.Count != 4;
					if (flag2)
					{
						result = false;
					}
					else
					{
						bool flag3 = !IsPlanar(list, 1e-06);
						if (flag3)
						{
							result = false;
						}
						else
						{
							// Edge i runs from vertex i to vertex i+1 and wraps, so four vertices
							// give four edges and four corner angles.
							List<Vector3> list2 = list.ToEdgeVectors();
							List<double> list3 = list2.ComputeCornerAngles();
							result = !list3.Any(DelegateCache.Instance.IsNotHalfPi);
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Builds closed-loop edge vectors: entry i is points[(i+1)%n] - points[i], so the last
		/// edge runs from the final point back to the first. For points A, B, C the result is B-A,
		/// C-B, A-C. An empty list gives an empty list, and a single point gives one zero vector.
		/// </summary>
		static List<Vector3> ToEdgeVectors(this List<Vector3D> points)
		{
			List<Vector3> list = new List<Vector3>();
			int i = 0;
			while (i < points.Count)
			{
				int index = (i + 1) % points.Count;
				list.Add(points[index] - points[i]);
				i++;
			}
			return list;
		}
		/// <summary>
		/// Pairs each edge with the next one, wrapping, and stores VectorAngle of the two, so n
		/// edges give n angles. Angle i belongs to the vertex shared by edge i and edge i+1.
		/// </summary>
		static List<double> ComputeCornerAngles(this List<Vector3> edges)
		{
			List<double> list = new List<double>();
			int i = 0;
			while (i < edges.Count)
			{
				int index = (i + 1) % edges.Count;
				list.Add(edges[i].VectorAngle(edges[index]));
				i++;
			}
			return list;
		}
		/// <summary>
		/// Copies the upper-left 3x3 block R, forms R times its transpose with an explicit triple
		/// loop, and accepts when that product equals the identity within tolerance and the
		/// determinant is within tolerance of 1. The determinant test rejects reflections, which
		/// also give the identity product but have determinant -1. A matrix rejected by IsFinite is
		/// logged and gives false.
		/// </summary>
		public static bool IsRotationMatrix(this Matrix4x4 matrix, double tolerance = 1e-06)
		{
            if (!matrix.IsFinite())
            {
                Logger.LogError(StringTable.CachedString957());
                return false;
            }
            else
            {
                double[,] array = new double[3, 3];

                for (int i = 0; i < 3; i++)
                {
                    for (int i2 = 0; i2 < 3; i2++)
                    {
                        array[i, i2] = matrix.Elements[i, i2];
                    }
                }

                double[,] a = GeometryExtensions2.Transpose(array);
                // A new double array starts at zero, so the += below adds up each row-by-column
                // dot product.
                double[,] a2 = new double[3, 3];

                for (int i3 = 0; i3 < 3; i3++)
                {
                    for (int i4 = 0; i4 < 3; i4++)
                    {
                        for (int i5 = 0; i5 < 3; i5++)
                        {
                            a2[i3, i4] += array[i3, i5] * a[i5, i4];
                        }
                    }
                }

                double[,] b = new double[,]
                {
                    { 1.0, 0.0, 0.0 },
                    { 0.0, 1.0, 0.0 },
                    { 0.0, 0.0, 1.0 }
                };

                return IsAlmostEqual(a2, b, tolerance) && Math.Abs(1.0 - array.Determinant()) <= tolerance;
            }
        }
		/// <summary>
		/// Computes normal·(p - location) for both points and returns true only when both values
		/// lie beyond tolerance on the same side. A point inside the tolerance band makes the
		/// result false. With normal (0,0,1) at the origin, z=2 and z=5 give true, and z=2 and z=0
		/// give false.
		/// </summary>
		public static bool PointsOnSameSide(this Vector3D point, Pose plane, Vector3D other, double tolerance = 1e-06)
		{
			double num = plane.Normal.Dot(point - plane.Location);
			double num2 = plane.Normal.Dot(other - plane.Location);
			return (num < -tolerance && num2 < -tolerance) || (num > tolerance && num2 > tolerance);
		}
		/// <summary>
		/// Fewer than two points counts as true. Otherwise the first point's value sets the
		/// reference side, and it must lie outside the tolerance band. Every later point must have
		/// the same sign and also lie outside the band, or the method returns false at once.
		/// </summary>
		public static bool AllPointsOnOneSide(this IList<Vector3D> points, Pose plane, double tolerance = 1e-06)
		{
			bool result;
			if (points.Count<Vector3D>() < 2)
			{
				result = true;
			}
			else
			{
				double num = plane.Normal.Dot(points[0] - plane.Location);
				bool flag = num >= -tolerance && num <= tolerance;
				if (flag)
				{
					result = false;
				}
				else
				{
					for (int i = 1; i < points.Count; i++)
					{
						double num2 = plane.Normal.Dot(points[i] - plane.Location);
						// A negative product means the sign changed. The band test catches values
						// too close to zero to trust their sign.
						bool flag2 = num2 * num < 0.0 || (num2 >= -tolerance && num2 <= tolerance);
						if (flag2)
						{
							return false;
						}
					}
					result = true;
				}
			}
			return result;
		}
		public static bool IsSelfIntersecting(this LineSegment segment, double tolerance = 1e-06)
		{
			return false;
		}
		/// <summary>
		/// Treats the arc as overlapping itself only when |StartAngle - EndAngle| is more than a
		/// full turn of 2π. Start 0 and end 7 give true.
		/// </summary>
		public static bool IsSelfIntersecting(this CircularArc arc, double tolerance = 1e-06)
		{
			return Math.Abs(arc.StartAngle - arc.EndAngle) > 6.283185307179586;
		}
		public static bool IsSelfIntersecting(this Circle circle, double tolerance = 1e-06)
		{
			return false;
		}
		public static bool IsSelfIntersecting(this Ellipse2 ellipse, double tolerance = 1e-06)
		{
			return false;
		}
		/// <summary>
		/// Drops segments that fail the SquaredToleranceBox filter, then tests every pair of the
		/// remaining segments: a bounding-box overlap first, then an exact intersection. A hit that
		/// is only the shared vertex of neighbouring segments is ignored, as is the closing vertex
		/// between the first and last segment when the polyline is closed. Any other hit returns
		/// true. With fewer than two segments left the answer is false. The work grows with the
		/// square of the segment count.
		/// </summary>
		public static bool IsSelfIntersecting(this Polyline polyline, double tolerance = 1e-06)
		{
			SquaredToleranceBox box = new SquaredToleranceBox();
			// The threshold holds the squared tolerance so the joint checks compare squared
			// distances without square roots; tolerance 0.001 becomes 1e-6.
			box.Threshold = tolerance * tolerance;
			List<LineSegment> list = (from l in polyline.ToPeriods()
			where box.ExceedsValueThreshold(l)
			select l).ToList<LineSegment>();
			bool result;
			if (list.Count < 2)
			{
				result = false;
			}
			else
			{
				List<BoundingBox> list2 = (from l
				in list
				select DelegateCache.Instance.BoundsOfSegment(l)).ToList<BoundingBox>();
				bool flag = polyline.IsClosed2(tolerance);
				int i = 0;
				while (i < list.Count - 1)
				{
					int j = i + 1;
					while (j < list.Count)
					{
						bool flag2 = list2[i].Intersects(list2[j], tolerance);
						if (flag2)
						{
							foreach (Vector3D current in list[i].IntersectSegment(list[j], false, tolerance))
							{
								// For neighbours i and i+1 a hit is skipped only if it lies within
								// tolerance of both the end of segment i and the start of segment
								// j, which is their common vertex.
								bool flag3 = j == i + 1 && current.DistanceSquared(list[i].Second) <= box.Threshold && current.DistanceSquared(list[j].First) <= box.Threshold;
								if (!flag3)
								{
									// In a closed polyline the first and last segments meet at the
									// start of the first and the end of the last. continue skips
									// just that hit, so any other hits for the pair are still
									// checked.
									bool flag4 = flag && i == 0 && j == list.Count - 1 && current.DistanceSquared(list[i].First) <= box.Threshold && current.DistanceSquared(list[j].Second) <= box.Threshold;
									if (flag4)
									{
										continue;
									}
									else
									{
								        return true;
									}
								}
							}
						}
						j++;
					}
					i++;
				}
				result = false;
			}
			return result;
		}
		/// <summary>
		/// Uses the same pair scheme as the polyline overload, but on flattened component curves
		/// filtered by ToleranceHolder.ExceedsValueThresholdB. A single component goes to
		/// IsSelfIntersectingDynamic, which can come back into this overload for a nested
		/// composite. EndPoint and GetValue take the places that Second and First have in the
		/// polyline joint checks.
		/// </summary>
		public static bool IsSelfIntersecting(this CompositeCurve composite, double tolerance = 1e-06)
		{
			ToleranceHolder holder = new ToleranceHolder();
			holder.Threshold = tolerance;
			List<Curve2> list = (from l in composite.FlattenInstruments()
            where holder.ExceedsValueThresholdB(l)
			select l).ToList<Curve2>();
			bool result;
			if (list.Count == 0)
			{
				result = false;
			}
			else
			{
				bool flag = list.Count == 1;
				if (flag)
				{
					result = list[0].IsSelfIntersectingDynamic(holder.Threshold);
				}
				else
				{
					List<BoundingBox> list2 = (from l
					in list
					select DelegateCache.Instance.BoundsOfCurve(l)).ToList<BoundingBox>();
					bool flag2 = composite.IsClosed2(holder.Threshold);
					// num is the squared tolerance, used by the joint checks below.
					double num = holder.Threshold * holder.Threshold;
					int i = 0;
					while (i < list.Count - 1)
					{
						int j = i + 1;
						while (j < list.Count)
						{
							// The bounding-box test here passes a fixed 1e-06, while the
							// intersection and joint tests use the caller's tolerance.
							bool flag3 = list2[i].Intersects(list2[j], 1e-06);
							if (flag3)
							{
								foreach (Vector3D current in list[i].IntersectPaths(list[j], holder.Threshold))
								{
									bool flag4 = j == i + 1 && current.DistanceSquared(list[i].EndPoint()) <= num && current.DistanceSquared(list[j].GetValue()) <= num;
									if (!flag4)
									{
										bool flag5 = flag2 && i == 0 && j == list.Count - 1 && current.DistanceSquared(list[i].GetValue()) <= num && current.DistanceSquared(list[j].EndPoint()) <= num;
										if (flag5)
										{
											continue;
										}
										else
										{
									        return true;
										}
									}
								}
							}
							j++;
						}
						i++;
					}
					result = false;
				}
			}
			return result;
		}
		public static bool IsSelfIntersecting(this PointSequence sequence, double tolerance = 1e-06)
		{
			return false;
		}
		public static bool IsSelfIntersecting(this Polycurve polycurve, double tolerance = 1e-06)
		{
			return false;
		}
		/// <summary>
		/// Picks the overload by pattern matching on the runtime type; the first case that matches
		/// wins. Any type not listed reaches IsSelfIntersectingUnsupported, which throws
		/// NotImplementedException.
		/// </summary>
		public static bool IsSelfIntersectingDynamic(this Curve2 curve, double tolerance = 1e-06)
		{
			switch (curve)
			{
				case LineSegment segment:
					return segment.IsSelfIntersecting(tolerance);
				case CircularArc arc:
					return arc.IsSelfIntersecting(tolerance);
				case Circle circle:
					return circle.IsSelfIntersecting(tolerance);
				case Ellipse2 ellipse:
					return ellipse.IsSelfIntersecting(tolerance);
				case Polyline polyline:
					return polyline.IsSelfIntersecting(tolerance);
				case CompositeCurve composite:
					return composite.IsSelfIntersecting(tolerance);
				case PointSequence sequence:
					return sequence.IsSelfIntersecting(tolerance);
				case Polycurve polycurve:
					return polycurve.IsSelfIntersecting(tolerance);
				default:
					return curve.IsSelfIntersectingUnsupported(tolerance);
			}
		}
		/// <summary>
		/// The exception message is two string-table entries placed around the runtime type name.
		/// </summary>
		private static bool IsSelfIntersectingUnsupported(this Curve2 curve, double tolerance = 1e-06)
		{
			throw new NotImplementedException(StringTable.CachedString958() + curve.GetType().Name + StringTable.Text166());
		}
		/// <summary>
		/// Runs the same vertex stages as IsConvexQuadrilateral with its own predicates
		/// (IsNotNearOneC, IsNotHalfPiB). It then also requires every edge length to pass
		/// MagnitudeCheck.IsNearTarget against the first edge's length.
		/// </summary>
		public static bool IsRectangle(this CompositeCurve curve)
		{
			MagnitudeCheck check = new MagnitudeCheck();
			bool result;
			if (curve == null)
			{
				result = false;
			}
			else
			{
				bool flag = curve.FlattenInstruments().Any(DelegateCache.Instance.IsNotNearOneC);
				if (flag)
				{
					result = false;
				}
				else
				{
					List<Vector3D> list = GetVertices((Polygon)curve, 1e-06, 1e-06);
					bool flag2 = list.Count != 4;
					if (flag2)
					{
						result = false;
					}
					else
					{
						bool flag3 = !IsPlanar(list, 1e-06);
						if (flag3)
						{
							result = false;
						}
						else
						{
							List<Vector3> list2 = list.ToEdgeVectors();
							List<double> source = list2.ComputeCornerAngles();
							bool flag4 = source.Any(DelegateCache.Instance.IsNotHalfPiB);
							if (flag4)
							{
								result = false;
							}
							else
							{
								// Target must be set before All runs, because each IsNearTarget
								// call compares against it. Skip(0) keeps every edge, so the first
								// edge is also checked against itself.
								check.Target = list2.First<Vector3>().Magnitude();
								result = list2.Skip(0).All(new Func<Vector3, bool>(check.IsNearTarget));
							}
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Null or empty points, or a null plane, are reported by the two helper checks and give
		/// false. Otherwise each point is mapped with GeometryExtensions2.Reflect and the plane,
		/// and the nearest input point to the result is found. If any such nearest point is farther
		/// than tolerance, the answer is false.
		/// </summary>
		public static bool IsCoplanar(this List<Vector3D> points, Pose plane, double tolerance = 1e-06)
		{
			bool result;
            if (Cloner.IsNullOrEmpty<Vector3D>(points, StringTable.Text010(), StringTable.CachedString959()) || plane.ReportIfNull(StringTable.Text010(), StringTable.CachedString959()))
            {
                result = false;
            }
            else
            {
                foreach (Vector3D current in points)
                {
                    Vector3D reflected = GeometryExtensions2.Reflect(current, plane);
                    Vector3D other = points.ClosestPoint(reflected);
                    if (reflected.Distance(other) > tolerance)
                    {
                        return false;
                    }
                }
                result = true;
            }
            return result;
		}
		/// <summary>
		/// Passes when no flattened component matches IsNotNearOneD and GetVertices gives exactly
		/// three vertices. No planarity or angle test follows, since any three points lie in one
		/// plane.
		/// </summary>
		public static bool IsTriangle(this CompositeCurve curve)
		{
			bool result;
			if (curve == null)
			{
				result = false;
			}
			else
			{
				bool flag = curve.FlattenInstruments().Any(DelegateCache.Instance.IsNotNearOneD);
				if (flag)
				{
					result = false;
				}
				else
				{
					List<Vector3D> list = GetVertices((Polygon)curve, 1e-06, 1e-06);
					bool flag2 = list.Count != 3;
					if (flag2)
					{
						result = false;
					}
					else
					{
						result = true;
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Returns false when any coordinate is NaN.
		/// </summary>
		public static bool IsFinite(this Vector3D point)
		{
			return !double.IsNaN(point.X) && !double.IsNaN(point.Y) && !double.IsNaN(point.Z);
		}
		public static bool IsFinite(this Vector3 vector)
		{
			return !double.IsNaN(vector.X) && !double.IsNaN(vector.Y) && !double.IsNaN(vector.Z);
		}
		/// <summary>
		/// True when the matrix and its Elements exist and Elements is 4 by 4; the entries
		/// themselves are not inspected. This keeps the 3x3 copy in IsRotationMatrix within bounds.
		/// </summary>
		public static bool IsFinite(this Matrix4x4 matrix)
		{
			return matrix?.Elements != null && matrix.Elements.GetLength(0) == 4 && matrix.Elements.GetLength(1) == 4;
		}
		public static bool IsFinite(this Component component)
		{
			return true;
		}
		public static bool IsFinite(this CircularArc arc, double tolerance = 1e-06)
		{
			return true;
		}
		/// <summary>
		/// Going through dynamic moves overload resolution to run time, so a component whose
		/// runtime type has a more specific IsFinite overload here reaches it. Other types fall to
		/// the Component overload, which returns true.
		/// </summary>
		public static bool IsFiniteDynamic(this Component component)
		{
			dynamic obj = component;
			return IsFinite(obj);
		}
		public static bool HasCoincidentEnds(this LineSegment segment)
		{
			return GeometryExtensions3.AreCoincident(segment.First, segment.Second);
		}
		/// <summary>
		/// Compares only X and Y: two points count as coincident when their planar distance is
		/// below 0.0001, whatever their Z. For (0,0,0) and (0.00005,0.00005,9) the distance is
		/// about 7.07e-5, so the result is true. A null point on either side gives false.
		/// </summary>
		static bool AreCoincident(Vector3D first, Vector3D second)
		{
			bool result;
			if (first == null || second == null)
			{
				result = false;
			}
			else
			{
				double num = first.X - second.X;
				double num2 = first.Y - second.Y;
				result = (Math.Sqrt(num * num + num2 * num2) < 0.0001);
			}
			return result;
		}
		/// <summary>
		/// Visits indices count-1 through values.Count-count, which skips count-1 entries at each
		/// end, and merges runs of exactly equal values. For 0,0,0,1,2,2,3,3,3 with count 3 it
		/// visits indices 2..6 (0,1,2,2,3) and returns 0,1,2,3. When the range is empty, the result
		/// is empty.
		/// </summary>
		public static List<double> DistinctConsecutive(this IList<double> values, int count)
		{
			List<double> list = new List<double>();
			for (int i = count - 1; i <= values.Count - count; i++)
			{
				double item = values[i];
				if (list.Count == 0)
				{
					list.Add(item);
				}
				else
				{
					bool flag = list.Last<double>() != item;
					if (flag)
					{
						list.Add(item);
					}
				}
			}
			return list;
		}
		/// <summary>
		/// The threshold is double.Epsilon, the smallest positive double, so an entry is counted
		/// only when it equals value exactly.
		/// </summary>
		public static int CountValuesEqualTo(this IList<double> values, double value)
		{
			double num = double.Epsilon;
			int num2 = 0;
			for (int i = 0; i < values.Count; i++)
			{
				bool flag = Math.Abs(values[i] - value) < num;
				if (flag)
				{
					num2++;
				}
			}
			return num2;
		}
		/// <summary>
		/// Binary search for the index k with knots[k] &lt;= value &lt; knots[k+1], between
		/// degree-1 and knots.Count-degree; it assumes the knots do not decrease. A value at or
		/// above knots[Count-degree] is clamped to Count-degree-1. A value below knots[degree-1] is
		/// logged and gives -1. For knots 0,0,0,1,2,3,3,3 with degree 3, value 1.5 starts at mid 3
		/// and returns 3 at once, and value 3 returns 4.
		/// </summary>
		public static int FindInterval(this IList<double> knots, int degree, double value)
		{
			int result;
			int i = knots.Count - degree;
			bool flag = value >= knots[i];
			if (flag)
			{
				result = i - 1;
			}
			else
			{
					int num = degree - 1;
					int num2 = i;
					int num3 = (num + num2) / 2;
					
					bool flag2 = value < knots[num];
					if (flag2)
					{
						Logger.LogError(StringTable.CachedString960());
						result = -1;
					}
					else
					{
						// Each pass moves the upper bound down or the lower bound up to the
						// midpoint, keeping value inside [knots[num], knots[num2]).
						while (value < knots[num3] || value >= knots[num3 + 1])
						{
							bool flag3 = value < knots[num3];
							if (flag3)
							{
								num2 = num3;
							}
							else
							{
								num = num3;
							}
							num3 = (num + num2) / 2;
						}
						result = num3;
					}
			}
			return result;
		}
		/// <summary>
		/// Returns end - start reduced to its dominant single-axis part. Start (0,0,0) and end
		/// (3,-5,1) give (0,-5,0). A null point is logged and gives null.
		/// </summary>
		public static Vector3 VectorBetweenPoints(this Vector3D start, Vector3D end)
		{
			bool flag = start == null || end == null;
			Vector3 result;
			if (flag)
			{
				Logger.LogError(StringTable.CachedString961());
				result = null;
			}
			else
			{
				result = (end - start).DominantAxisVector();
			}
			return result;
		}
		/// <summary>
		/// Builds the three single-axis projections and takes the one ranked highest by
		/// SquaredLengthOf. OrderByDescending is a stable sort, so on a tie the earlier axis wins
		/// (X before Y before Z): (2,-2,1) gives (2,0,0).
		/// </summary>
		public static Vector3 DominantAxisVector(this Vector3 vector)
		{
			bool flag = vector == null;
			Vector3 result;
			if (flag)
			{
				Logger.LogError(StringTable.CachedString962());
				result = null;
			}
			else
			{
				List<Vector3> list = new List<Vector3>
				{
					new Vector3
					{
						X = vector.X,
						Y = 0.0,
						Z = 0.0
					},
					new Vector3
					{
						X = 0.0,
						Y = vector.Y,
						Z = 0.0
					},
					new Vector3
					{
						X = 0.0,
						Y = 0.0,
						Z = vector.Z
					}
				};
				result = list.OrderByDescending(new Func<Vector3, double>(DelegateCache.Instance.SquaredLengthOf)).First<Vector3>();
			}
			return result;
		}
		public static double Magnitude(this Vector3 vector)
		{
			return Math.Sqrt(vector.X * vector.X + vector.Y * vector.Y + vector.Z * vector.Z);
		}
		public static double SquaredMagnitude(this Vector3 vector)
		{
			return vector.X * vector.X + vector.Y * vector.Y + vector.Z * vector.Z;
		}
		/// <summary>
		/// Multiplies ArcSweep by Radius; a sweep of π/2 with radius 2 gives π. A null arc is
		/// logged and gives NaN.
		/// </summary>
		public static double ArcLength(this CircularArc arc)
		{
			bool flag = arc == null;
			double result;
			if (flag)
			{
				Logger.LogError(StringTable.CachedString963());
				result = double.NaN;
			}
			else
			{
				result = arc.ArcSweep() * arc.Radius;
			}
			return result;
		}
		/// <summary>
		/// Returns 2π times circle.Angle; a null circle is logged and gives NaN.
		/// </summary>
		public static double Circumference(this Circle circle)
		{
			bool flag = circle == null;
			double result;
			if (flag)
			{
				Logger.LogError(StringTable.CachedString963());
				result = double.NaN;
			}
			else
			{
				result = 6.283185307179586 * circle.Angle;
			}
			return result;
		}
		/// <summary>
		/// Sorts the radii into the larger a and the smaller b, sets h = ((a-b)/(a+b))², and sums
		/// π(a+b)·Σ cᵢhⁱ, the Gauss–Kummer series, with cᵢ from GetCoefficients. A very flat
		/// ellipse (1-h &lt; 1e-6) skips the series. With b exactly 0 it returns 4a; otherwise it
		/// logs a warning and returns 4√(a²+b²). This early branch also keeps b = 0 out of the
		/// series branch, where a/b sets the number of terms.
		/// </summary>
		public static double EllipsePerimeter(this Ellipse2 ellipse)
		{
			bool flag = ellipse == null;
			double result;
			if (flag)
			{
				Logger.LogError(StringTable.CachedString963());
				result = double.NaN;
			}
			else
			{
				double num = Math.Max(ellipse.MajorRadius, ellipse.MinorRadius);
				double num2 = Math.Min(ellipse.MajorRadius, ellipse.MinorRadius);
				double num3 = (num - num2) / (num + num2);
				num3 *= num3;
				bool flag2 = 1.0 - num3 < 1e-06;
				if (flag2)
				{
					flag2 = (num2 == 0.0);
					if (flag2)
					{
						result = 4.0 * num;
					}
					else
					{
						Logger.LogWarning(StringTable.CachedString964());
						double num4 = Math.Sqrt(num * num + num2 * num2);
						result = 4.0 * num4;
					}
				}
				else
				{
					double num5 = 0.0;
					// The term count is round(10·a/b), then capped by the cache length; a=3, b=1
					// gives 30 terms with h=0.25.
					int num6 = (int)Math.Round(10.0 * (num / num2));
					List<double> list = GeometryExtensions3.GetCoefficients(num6);
					num6 = (int)Math.Round(Math.Min(10.0 * (num / num2), (double)list.Count));
					for (int i = 0; i < num6; i++)
					{
						num5 += Math.Pow(num3, (double)i) * list[i];
					}
					double num7 = 3.141592653589793 * (num + num2) * num5;
					// A real ellipse perimeter is never below 4a, so a smaller series sum is
					// logged and replaced by the same 4√(a²+b²) fallback.
					flag2 = (num7 < 4.0 * num);
					if (flag2)
					{
						Logger.LogWarning(StringTable.CachedString965());
						double num8 = Math.Sqrt(num * num + num2 * num2);
						result = 4.0 * num8;
					}
					else
					{
						result = num7;
					}
				}
			}
			return result;
		}
		public static double SegmentLength(this LineSegment segment)
		{
			return (segment.First - segment.Second).Magnitude();
		}
		public static double SquaredSegmentLength(this LineSegment segment)
		{
			return (segment.First - segment.Second).SquaredMagnitude();
		}
		/// <summary>
		/// Estimates arc length by quadrature. GetCompositeRule builds nodes and weights from the
		/// parameters, the span count and 100. The curve is evaluated at each node with derivative
		/// order 1, and the magnitude of entry 1 of each result, times its weight, is added up. A
		/// null curve is logged and gives NaN.
		/// </summary>
		public static double IntegrateCurve(this ParametricCurve curve)
		{
			bool flag = curve == null;
			double result;
			if (flag)
			{
				Logger.LogError(StringTable.CachedString966());
				result = double.NaN;
			}
			else
			{
				int count = 100;
				var rule = curve.Parameters.GetCompositeRule(curve.GetSpanCount(), count);
				List<double> nodes = rule.First;
				List<double> weights = rule.Second;
				List<List<Vector3>> list = curve.EvaluateDerivativesAtParameters(1, nodes, false);
				double num = 0.0;
				for (int i = 0; i < weights.Count; i++)
				{
					num += list[i][1].Magnitude() * weights[i];
				}
				result = num;
			}
			return result;
		}
		/// <summary>
		/// Adds LengthOfCurve over Curves. An empty composite gives 0, and a NaN from any component
		/// makes the total NaN.
		/// </summary>
		public static double TotalLength(this CompositeCurve curve)
		{
			bool flag = curve == null;
			double result;
			if (flag)
			{
				Logger.LogError(StringTable.CachedString963());
				result = double.NaN;
			}
			else
			{
					result = curve.Curves.Sum(new Func<Curve2, double>(DelegateCache.Instance.LengthOfCurve));
			}
			return result;
		}
		/// <summary>
		/// Adds the distances between consecutive corners; fewer than two corners give 0.
		/// </summary>
		public static double PathLength(this Polyline polyline)
		{
			bool flag = polyline == null;
			double result;
			if (flag)
			{
				Logger.LogError(StringTable.CachedString963());
				result = double.NaN;
			}
			else
			{
				double num = 0.0;
				List<Vector3D> corners = polyline.Corners;
				for (int i = 1; i < corners.Count; i++)
				{
					num += (corners[i] - corners[i - 1]).Magnitude();
				}
				result = num;
			}
			return result;
		}
		/// <summary>
		/// Picks the length method by runtime type. An unlisted type is logged and gives NaN,
		/// whereas IsSelfIntersectingDynamic throws in that case.
		/// </summary>
		public static double LengthDynamic(this Curve2 curve)
		{
			bool flag = curve == null;
			double result;
			if (flag)
			{
				Logger.LogError(StringTable.CachedString963());
				result = double.NaN;
			}
			else
			{
				switch (curve)
				{
					case CircularArc arc:
						result = arc.ArcLength();
						break;
					case Circle circle:
						result = circle.Circumference();
						break;
					case Ellipse2 ellipse:
						result = ellipse.EllipsePerimeter();
						break;
					case LineSegment segment:
						result = segment.SegmentLength();
						break;
					case ParametricCurve parametric:
						result = parametric.IntegrateCurve();
						break;
					case CompositeCurve composite:
						result = composite.TotalLength();
						break;
					case Polyline polyline:
						result = polyline.PathLength();
						break;
					default:
						result = curve.LengthUnsupported();
						break;
				}
			}
			return result;
		}
		static double LengthUnsupported(this Curve2 curve)
		{
			Logger.LogError(StringTable.CachedString967() + curve.GetType().Name + StringTable.Text166());
			return double.NaN;
		}
		/// <summary>
		/// Extends the static coefficientCache under cacheLock until it holds at least count
		/// entries, capped at 100000, so concurrent callers cannot append the same index twice. It
		/// returns the shared list itself, which may hold more than count entries; EllipsePerimeter
		/// therefore limits its term count by Count. Entry n is (binomial(1/2, n))².
		/// </summary>
		static List<double> GetCoefficients(int count)
		{
			object lockObject;
			Monitor.Enter(lockObject = GeometryExtensions3.cacheLock);
			try
			{
				bool flag = count > GeometryExtensions3.coefficientCache.Count;
				if (flag)
				{
					int val = 100000;
					double num = (double)Math.Min(count, val);
					int cached = GeometryExtensions3.coefficientCache.Count;
					for (double num2 = (double)cached; num2 < num; num2 += 1.0)
					{
						double num3 = 1.0;
						List<double> list = new List<double>();
						// The factor list always holds 1..n exactly once. Pairs k and n-k+1 cover
						// it for even n, and for odd n the middle value (n+1)/2 is added after the
						// pairs.
						bool flag2 = num2 % 2.0 == 0.0;
						if (flag2)
						{
							double num4 = 1.0;
							while (list.Count < num2)
							{
								list.Add(num4);
								list.Add(num2 - num4 + 1.0);
								num4 += 1.0;
							}
						}
						else
						{
							double num5 = 1.0;
							while (list.Count < num2 - 1.0)
							{
								list.Add(num5);
								list.Add(num2 - num5 + 1.0);
								num5 += 1.0;
							}
							list.Add(num2 / 2.0 + 0.5);
						}
						foreach (double num6 in list)
						{
							// The product of (0.5-(n-k))/k over k = 1..n is binomial(1/2, n). For
							// n=2 the factors are -1/2 and 1/4, giving -1/8, which squares to
							// 1/64.
							num3 *= (0.5 - (num2 - num6)) / num6;
						}
						num3 *= num3;
						GeometryExtensions3.coefficientCache.Add(num3);
					}
				}
			}
			finally
			{
				Monitor.Exit(lockObject);
			}
			return GeometryExtensions3.coefficientCache;
		}
	}
}
