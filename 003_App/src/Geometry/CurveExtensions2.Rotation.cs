/*
 * Builds new geometry from existing objects: copies with coordinates rounded to a number of
 * decimal places, copies scaled about an origin by per-axis factors, and a rotation entry point.
 * RoundedCopy, TransformHh and RotateAround cast their argument to dynamic, so the overload is
 * chosen from the runtime type rather than the declared one. When rounding a Shape whose runtime
 * type has no overload of its own, the call reaches the private Shape fallback, which logs the
 * type name and returns null. Most rounding overloads rebuild the object from rounded parts. The
 * circle and group overloads recompute geometry so that the rounded result stays consistent. All
 * scaling overloads except the vector and frame ones build a scale with CurveFactory.CreateScale
 * and pass it to ApplyTransform.
 */
using Geometry.Model;
using System.Linq;
using System;
using Contouring.Text;
using Diagnostics2;
using Defaults;
namespace Geometry
{
	public static partial class CurveExtensions2
	{
		/// <summary>
		/// Dispatches on the runtime type of source through dynamic; RotateHh only accepts Shape, so a
		/// Surface that is not a Shape fails at run time.
		/// </summary>
		public static Surface RotateAround(this Surface source, Point2 center, Vector axis, double angle)
		{
			// The result of the dynamic call is converted back to Surface on return, so a null
			// from the chain below comes straight back to the caller.
			return RotateHh((dynamic)source, center, axis, angle);
		}

		private static Shape RotateHh(this Shape source, Point2 center, Vector axis, double angle)
		{
			// center is not used on this path. The call always ends in ReportUnsupportedHh, which
			// logs the runtime type name and returns null.
			return ReportUnsupportedHh((dynamic)source, angle, axis);
		}

		private static Shape ReportUnsupportedHh(this Shape source, double angle, Vector axis)
		{
			var message = StringTable.Text788() + source.GetType().Name;
			Logger.LogError(message);
			return null;
		}

		public static Shape RoundedCopy(this Shape source, int digits = 6)
		{
			// Overload resolution happens at run time against the RoundTo overloads in this class.
			// A Shape with no matching overload binds to the private RoundTo(Shape), which logs
			// and returns null.
			return RoundTo((dynamic)source, digits);
		}

		public static Curve3 RoundedCopy(this Curve3 source, int digits = 6)
		{
			return RoundTo((dynamic)source, digits);
		}

		/// <summary>
		/// digits is the number of decimal places, and Math.Round accepts 0 to 15 and throws outside
		/// that range. Rounding uses banker's rounding, so with digits = 0, 2.5 becomes 2.
		/// </summary>
		public static Point2 RoundTo(this Point2 source, int digits = 6)
		{
			// Writes into a fresh point, so the source's coordinates are left as they were.
			var rounded = new Point2();
			rounded.X = Math.Round(source.X, digits);
			rounded.Y = Math.Round(source.Y, digits);
			rounded.Z = Math.Round(source.Z, digits);
			return rounded;
		}

		public static Vector RoundTo(this Vector source, int digits = 6)
		{
			var rounded = new Vector();
			rounded.X = Math.Round(source.X, digits);
			rounded.Y = Math.Round(source.Y, digits);
			rounded.Z = Math.Round(source.Z, digits);
			return rounded;
		}

		public static Line2 RoundTo(this Line2 source, int digits = 6)
		{
			var rounded = new Line2();
			// Origin and direction are rounded with the same digits. The direction is not
			// renormalised afterwards, so its length can move slightly away from 1.
			rounded.Origin = RoundTo(source.Origin, digits);
			rounded.Direction = RoundTo(source.Direction, digits);
			return rounded;
		}

		public static Segment RoundTo(this Segment source, int digits = 6)
		{
			var rounded = new Segment();
			rounded.Start = RoundTo(source.Start, digits);
			rounded.End = RoundTo(source.End, digits);
			return rounded;
		}

		public static Circle RoundTo(this Circle source, int digits = 6)
		{
			// The scope holds the arc so that its Evaluate can act as the sort key for centre
			// candidates further down.
			var scope = new ArcScope();
			scope.Arc = source;
			// Only the end points are rounded. Span, radius and centre are then rebuilt from them,
			// so the result still passes through the rounded points exactly.
			var start = RoundTo(GeometryExtensions3.ComputeStartpoint(scope.Arc), digits);
			var end = RoundTo(GeometryExtensions3.ComputeEndpoint(scope.Arc), digits);
			var span = GeometryExtensions3.ArcSpan(scope.Arc);
			var chord = GeometryExtensions3.Distance(start, end);
			// A zero chord means the rounded start and end coincide, as on a closed circle. The
			// original shape is kept and only its frame is shifted by the start point's rounding
			// offset.
			if (0 == chord) return new Circle() { Frame = Translate(scope.Arc.Frame, (start - GeometryExtensions3.ComputeStartpoint(scope.Arc))), Radius = scope.Arc.Radius, StartAngle = scope.Arc.StartAngle, EndAngle = scope.Arc.EndAngle };
			// The radius comes from the half-angle relation r = c / (2 sin(s/2)). For example,
			// with chord √2 and span π/2, tan(π/4) = 1, so the result is √(0.5 + 0.5) = 1.
			var radius = Math.Sqrt(Math.Pow((chord / (2 * Math.Tan(span / 2))), 2) + Math.Pow(chord / 2, 2));
			// If the chord d lies in the arc's plane, (Z × d) × (−d) simplifies to Z|d|². After
			// normalising, this vector is the plane normal, and it is used below to pick the
			// centre and to build the frame.
			var inward = Normalize(GeometryExtensions3.CrossProduct(GeometryExtensions3.CrossProduct(scope.Arc.Frame.ZAxis, end - start), start - end));
			var startRay = new Ray
			{
				Normal = inward,
				Center = start,
				Length = radius
			};
			var endRay = new Ray() { Normal = inward, Center = end, Length = radius };
			// Both rays have length r from each end point, so where they meet lies at distance r
			// from both, which is a centre candidate. Candidates are ordered by scope.Evaluate, so
			// the first accepted one is deterministic.
			var candidates = GeometryExtensions3.Intersect(startRay, endRay, 0.000001).OrderBy(scope.Evaluate).ToList();
			Point2 center = null;
			if (0 == candidates.Count)
			{
				// With no candidate, the centre falls back to the chord midpoint and the radius to
				// half the chord, which gives a half circle through both points.
				center = (start + end) / 2;
				radius = GeometryExtensions3.Distance(center, start);
			}
			else
			{
				var expectedNormal = Normalize(inward);
				// For a major arc the centre lies on the other side of the chord, so the expected
				// turning direction is reversed.
				expectedNormal *= ((span > Math.PI) ? -1 : 1);
				foreach (var candidate in candidates)
				{
					// Accepts a candidate only if its turning normal does not cancel expectedNormal. If no
					// candidate passes, center stays null.
					if (1 <= GeometryExtensions3.Magnitude(Normalize(GeometryExtensions3.CrossProduct(start - candidate, end - candidate)) + expectedNormal))
					{
						center = candidate;
						break;
					}
				}
			}
			// center is null here when no candidate passed the normal test.
			var xAxis = Normalize(start - center);
			// The frame's X axis points from the centre to the rounded start, which is why the
			// result's StartAngle is 0.
			var frame = CurveFactory.CreateFrame(center, xAxis, GeometryExtensions3.CrossProduct(inward, xAxis));
			var endAngle = GeometryExtensions3.ArcAngle(start - center, end - center);
			// For a major arc, the angle between the two radius vectors is replaced by its
			// complement, for example π/2 becomes 3π/2.
			endAngle = span > Math.PI ? 2 * Math.PI - endAngle : endAngle;
			return new Circle { Frame = frame, Radius = radius, StartAngle = 0, EndAngle = endAngle };
		}

		public static Ray RoundTo(this Ray source, int digits = 6)
		{
			var rounded = new Ray();
			rounded.Center = RoundTo(source.Center, digits);
			rounded.Length = Math.Round(source.Length, digits);
			// Only Center and Length are rounded. Normal is assigned unchanged.
			rounded.Normal = source.Normal;
			return rounded;
		}

		public static Arc RoundTo(this Arc source, int digits = 6)
		{
			var rounded = new Arc();
			rounded.Origin = RoundTo(source.Origin, digits);
			rounded.StartAngle = Math.Round(source.StartAngle, digits);
			rounded.EndAngle = Math.Round(source.EndAngle, digits);
			// Origin and both angles are rounded, while XAxis and YAxis are assigned unchanged.
			rounded.XAxis = source.XAxis;
			rounded.YAxis = source.YAxis;
			return rounded;
		}

		public static Polyline RoundTo(this Polyline source, int digits = 6)
		{
			var scope = new PathScope();
			scope.Precision = digits;
			var rounded = new Polyline();
			// The scope carries the precision, so each point is passed through scope.Evaluate with
			// the same digits.
			rounded.Points = source.Points.Select(scope.Evaluate).ToList();
			return rounded;
		}

		public static Path2 RoundTo(this Path2 source, int digits = 6)
		{
			var scope = new SegmentScope();
			scope.Precision = digits;
			var rounded = new Path2();
			rounded.Curves = source.Curves.Select(scope.Evaluate).ToList();
			return rounded;
		}

		public static NurbsCurve RoundTo(this NurbsCurve source, int digits = 6)
		{
			var scope = new PolygonScope();
			scope.Precision = digits;
			var rounded = new NurbsCurve();
			rounded.ControlPoints = source.ControlPoints.Select(scope.Evaluate).ToList();
			// Weights and knots go into new lists without rounding. Only the control points are
			// rounded.
			rounded.Weights = source.Weights.ToList();
			rounded.Knots = source.Knots.ToList();
			return rounded;
		}

		public static Group RoundTo(this Group source, int digits = 6)
		{
			var scope = new BoundaryScope();
			scope.Precision = digits;
			var axis = GeometryExtensions2.ToAxis(source, 0.000001).Direction;
			// This case applies when the group's axis lies within 0.000001 of a coordinate axis on
			// any component.
			if (Math.Abs(Math.Abs(axis.X) - 1.0) < 0.000001 || Math.Abs(Math.Abs(axis.Y) - 1.0) < 0.000001 || Math.Abs(Math.Abs(axis.Z) - 1.0) < 0.000001)
			{
				var context = new BoundaryContext();
				context.Boundary = scope;
				// Rounding the axis to 0 digits snaps it onto that coordinate axis, for example
				// (0.9999999, 0.0000003, 0) becomes (1, 0, 0).
				context.Bounds = new Line2() { Origin = RoundTo(GeometryExtensions3.ReferencePoint(source.OuterLoop), context.Boundary.Precision), Direction = RoundTo(axis, 0) };
				// The outer loop is first passed through DynamicApplyContext with the snapped line
				// and then rounded. Inner loops go through context.Evaluate instead.
				var snappedOuter = source.OuterLoop.DynamicApplyContext(context.Bounds).RoundedCopy(context.Boundary.Precision);
				var snappedInner = source.InnerLoops.Select(context.Evaluate).ToList();
				return CurveFactory.CreateGroup(snappedOuter, snappedInner, 0.000001);
			}
			var outer = source.OuterLoop.RoundedCopy(scope.Precision);
			var inner = source.InnerLoops.Select(scope.RoundCurve).ToList();
			var result = CurveFactory.CreateGroup(outer, inner, 0.000001);
			// If CreateGroup cannot build a group from the rounded loops, a warning is logged and
			// the unrounded source is returned rather than null.
			if (result != null) return result;
			Logger.LogWarning(StringTable.Text789());
			return source;
		}

		public static Mesh2 RoundTo(this Mesh2 source, int digits = 6)
		{
			var scope = new ContourScope();
			scope.Precision = digits;
			// Returns null once ReportIfNull reports a null source, before any field of source is
			// read.
			if (GeometryExtensions3.ReportIfNull(source, StringTable.GetString1(), StringTable.Text790())) return null;
			// Faces is assigned from the source, not rebuilt. A null Vertices list stays null
			// through the ?. operator.
			var rounded = new Mesh2 { Faces = source.Faces };
			rounded.Vertices = source.Vertices?.Select(scope.Evaluate).ToList();
			return rounded;
		}

		private static Shape RoundTo(this Shape source, int digits = 6)
		{
			// Fallback reached by RoundedCopy(Shape) for runtime types that have no more specific
			// RoundTo overload.
			var message = StringTable.Text791() + source.GetType().Name + StringTable.GetString96();
			Logger.LogError(message);
			return null;
		}

		public static Point2 TransformBy(this Point2 source, Point2 origin, Vector factors)
		{
			var scale = CurveFactory.CreateScale(origin, factors);
			return ApplyTransform(source, scale);
		}

		public static Vector TransformBy(this Vector source, Point2 origin, Vector factors)
		{
			// Scales the components only. origin is ignored because a direction has no position to
			// scale about.
			return new Vector { X = source.X * factors.X, Y = source.Y * factors.Y, Z = source.Z * factors.Z };
		}

		public static Line2 TransformBy(this Line2 source, Point2 origin, Vector factors)
		{
			var scale = CurveFactory.CreateScale(origin, factors);
			var result = ApplyTransform(source, scale);
			return result;
		}

		public static Curve3 TransformBy(this Circle source, Point2 origin, Vector factors)
		{
			var scale = CurveFactory.CreateScale(origin, factors);
			var result = ApplyTransform(source, scale);
			return result;
		}

		public static Curve3 TransformBy(this Ray source, Point2 origin, Vector factors)
		{
			var scale = CurveFactory.CreateScale(origin, factors);
			var result = ApplyTransform(source, scale);
			return result;
		}

		public static Curve3 TransformBy(this Arc source, Point2 origin, Vector factors)
		{
			var scale = CurveFactory.CreateScale(origin, factors);
			var result = ApplyTransform(source, scale);
			return result;
		}

		public static Segment TransformBy(this Segment source, Point2 origin, Vector factors)
		{
			var scale = CurveFactory.CreateScale(origin, factors);
			var result = ApplyTransform(source, scale);
			return result;
		}

		public static NurbsCurve TransformBy(this NurbsCurve source, Point2 origin, Vector factors)
		{
			var scale = CurveFactory.CreateScale(origin, factors);
			var result = ApplyTransform(source, scale);
			return result;
		}

		public static Path2 TransformBy(this Path2 source, Point2 origin, Vector factors)
		{
			var scale = CurveFactory.CreateScale(origin, factors);
			var result = ApplyTransform(source, scale);
			return result;
		}

		public static Polyline TransformBy(this Polyline source, Point2 origin, Vector factors)
		{
			var scale = CurveFactory.CreateScale(origin, factors);
			var result = ApplyTransform(source, scale);
			return result;
		}

		public static OffsetCurve TransformBy(this OffsetCurve source, Point2 origin, Vector factors)
		{
			var scale = CurveFactory.CreateScale(origin, factors);
			var result = ApplyTransform(source, scale);
			return result;
		}

		public static Composite TransformBy(this Composite source, Point2 origin, Vector factors)
		{
			var scale = CurveFactory.CreateScale(origin, factors);
			var result = ApplyTransform(source, scale);
			return result;
		}

		public static Surface2 TransformBy(this Surface2 source, Point2 origin, Vector factors)
		{
			var scale = CurveFactory.CreateScale(origin, factors);
			var result = ApplyTransform(source, scale);
			return result;
		}

		public static Extrusion TransformBy(this Extrusion source, Point2 origin, Vector factors)
		{
			var scale = CurveFactory.CreateScale(origin, factors);
			var result = ApplyTransform(source, scale);
			return result;
		}

		public static Group TransformBy(this Group source, Point2 origin, Vector factors)
		{
			var scale = CurveFactory.CreateScale(origin, factors);
			var result = ApplyTransform(source, scale);
			return result;
		}

		public static Blend TransformBy(this Blend source, Point2 origin, Vector factors)
		{
			var scale = CurveFactory.CreateScale(origin, factors);
			var result = ApplyTransform(source, scale);
			return result;
		}

		public static Mesh2 TransformBy(this Mesh2 source, Point2 origin, Vector factors)
		{
			var scale = CurveFactory.CreateScale(origin, factors);
			var result = ApplyTransform(source, scale);
			return result;
		}

		public static Frame TransformBy(this Frame source, Point2 origin, Vector factors)
		{
			// Only the origin is scaled. The axes are passed through unchanged, even when the
			// factors differ per axis.
			return new Frame(source.Origin.TransformBy(origin, factors), source.XAxis, source.YAxis, source.ZAxis);
		}

		public static Face3 TransformBy(this Face3 source, Point2 origin, Vector factors)
		{
			var scale = CurveFactory.CreateScale(origin, factors);
			var result = ApplyTransform(source, scale);
			return result;
		}

		public static Shape TransformHh(this Shape source, Point2 origin, Vector factors)
		{
			// The runtime type picks one of the TransformBy overloads above. If no overload
			// applies to that type, the dynamic binder throws at run time.
			return TransformBy((dynamic)source, origin, factors);
		}
	}
}
