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
		/// Dispatches on the runtime type of au through dynamic; RotateHh only accepts Shape, so a
		/// Surface that is not a Shape fails at run time.
		/// </summary>
		public static Surface RotateAround(this Surface au, Point2 av, Vector aw, double ax)
		{
			return RotateHh((dynamic)au, av, aw, ax);
		}

		private static Shape RotateHh(this Shape au, Point2 av, Vector aw, double ax)
		{
			// The arguments passed on are the angle and the axis, and the point is dropped. Every
			// shape reaches the logger, and the caller gets null.
			return ReportUnsupportedHh((dynamic)au, ax, aw);
		}

		private static Shape ReportUnsupportedHh(this Shape au, double av, Vector aw)
		{
			var message = StringTable.Text788() + au.GetType().Name;
			Logger.LogError(message);
			return null;
		}

		/// <summary>
		/// Dynamic dispatch picks the most specific public RoundTo overload for the runtime type.
		/// Types without one fall to the private Shape overload, which logs and returns null.
		/// </summary>
		public static Shape RoundedCopy(this Shape au, int av = 6)
		{
			return RoundTo((dynamic)au, av);
		}

		public static Curve3 RoundedCopy(this Curve3 au, int av = 6)
		{
			return RoundTo((dynamic)au, av);
		}

		/// <summary>
		/// av is the number of decimal places, and Math.Round accepts 0 to 15 and throws outside
		/// that range. Rounding uses banker's rounding, so with av = 0, 2.5 becomes 2.
		/// </summary>
		public static Point2 RoundTo(this Point2 au, int av = 6)
		{
			var aw = new Point2();
			aw.X = Math.Round(au.X, av);
			aw.Y = Math.Round(au.Y, av);
			aw.Z = Math.Round(au.Z, av);
			return aw;
		}

		public static Vector RoundTo(this Vector au, int av = 6)
		{
			var aw = new Vector();
			aw.X = Math.Round(au.X, av);
			aw.Y = Math.Round(au.Y, av);
			aw.Z = Math.Round(au.Z, av);
			return aw;
		}

		public static Line2 RoundTo(this Line2 au, int av = 6)
		{
			var aw = new Line2();
			aw.Origin = RoundTo(au.Origin, av);
			aw.Direction = RoundTo(au.Direction, av);
			return aw;
		}

		public static Segment RoundTo(this Segment au, int av = 6)
		{
			var aw = new Segment();
			aw.Start = RoundTo(au.Start, av);
			aw.End = RoundTo(au.End, av);
			return aw;
		}

		/// <summary>
		/// Rounds only the two end points and rebuilds the arc through them, keeping the original
		/// span. The result has StartAngle 0 in a new frame.
		/// </summary>
		public static Circle RoundTo(this Circle au, int av = 6)
		{
			var aw = new ArcScope();
			aw.Arc = au;
			var ax = RoundTo(GeometryExtensions3.ComputeStartpoint(aw.Arc), av);
			var ay = RoundTo(GeometryExtensions3.ComputeEndpoint(aw.Arc), av);
			var az = GeometryExtensions3.ArcSpan(aw.Arc);
			var ba = GeometryExtensions3.Distance(ax, ay);
			// Rounded end points that coincide leave no chord to rebuild from, so the arc is
			// shifted by the rounding offset of its start point and otherwise kept.
			if (0 == ba) return new Circle() { Frame = Translate(aw.Arc.Frame, (ax - GeometryExtensions3.ComputeStartpoint(aw.Arc))), Radius = aw.Arc.Radius, StartAngle = aw.Arc.StartAngle, EndAngle = aw.Arc.EndAngle };
			// Radius from the chord c and span θ is sqrt((c / (2·tan(θ/2)))² + (c/2)²). For c = 2
			// and θ = π/2 this gives sqrt(1 + 1) ≈ 1.414.
			var bb = Math.Sqrt(Math.Pow((ba / (2 * Math.Tan(az / 2))), 2) + Math.Pow(ba / 2, 2));
			// In-plane direction perpendicular to the chord, used to aim both rays toward the
			// centre.
			var bc = Normalize(GeometryExtensions3.CrossProduct(GeometryExtensions3.CrossProduct(aw.Arc.Frame.ZAxis, ay - ax), ax - ay));
			var bn = new Ray
			{
				Normal = bc,
				Center = ax,
				Length = bb
			};
			var bd = new Ray() { Normal = bc, Center = ay, Length = bb };
			// Both rays have length r from each end point, so where they meet lies at distance r
			// from both, which is a centre candidate. Candidates are ordered by aw.Evaluate, so
			// the first accepted one is deterministic.
			var be = GeometryExtensions3.Intersect(bn, bd, 0.000001).OrderBy(aw.Evaluate).ToList();
			Point2 bf = null;
			// With no intersection, the chord midpoint becomes the centre and half the chord the
			// radius, as for a half circle.
			if (0 == be.Count)
			{
				bf = (ax + ay) / 2;
				bb = GeometryExtensions3.Distance(bf, ax);
			}
			else
			{
				var bj = Normalize(bc);
				// For spans over π the centre lies on the other side of the chord, so the expected
				// normal is flipped.
				bj *= ((az > Math.PI) ? -1 : 1);
				foreach (var bl in be)
				{
					// Accepts a candidate only if its turning normal does not cancel bj. If no
					// candidate passes, bf stays null.
					if (1 <= GeometryExtensions3.Magnitude(Normalize(GeometryExtensions3.CrossProduct(ax - bl, ay - bl)) + bj))
					{
						bf = bl;
						break;
					}
				}
			}
			var bg = Normalize(ax - bf);
			var bh = CurveFactory.CreateFrame(bf, bg, GeometryExtensions3.CrossProduct(bc, bg));
			var bi = GeometryExtensions3.ArcAngle(ax - bf, ay - bf);
			// ArcAngle yields the smaller angle between the end points, so spans over π are
			// restored as its complement.
			bi = az > Math.PI ? 2 * Math.PI - bi : bi;
			return new Circle { Frame = bh, Radius = bb, StartAngle = 0, EndAngle = bi };
		}

		public static Ray RoundTo(this Ray au, int av = 6)
		{
			var aw = new Ray();
			aw.Center = RoundTo(au.Center, av);
			aw.Length = Math.Round(au.Length, av);
			// The direction is copied unrounded, so it stays a unit vector. The same holds for the
			// axes of Arc below.
			aw.Normal = au.Normal;
			return aw;
		}

		public static Arc RoundTo(this Arc au, int av = 6)
		{
			var aw = new Arc();
			aw.Origin = RoundTo(au.Origin, av);
			aw.StartAngle = Math.Round(au.StartAngle, av);
			aw.EndAngle = Math.Round(au.EndAngle, av);
			aw.XAxis = au.XAxis;
			aw.YAxis = au.YAxis;
			return aw;
		}

		public static Polyline RoundTo(this Polyline au, int av = 6)
		{
			var aw = new PathScope();
			aw.Precision = av;
			var ax = new Polyline();
			ax.Points = au.Points.Select(aw.Evaluate).ToList();
			return ax;
		}

		public static Path2 RoundTo(this Path2 au, int av = 6)
		{
			var aw = new SegmentScope();
			aw.Precision = av;
			var ax = new Path2();
			ax.Curves = au.Curves.Select(aw.Evaluate).ToList();
			return ax;
		}

		public static NurbsCurve RoundTo(this NurbsCurve au, int av = 6)
		{
			var aw = new PolygonScope();
			aw.Precision = av;
			var ax = new NurbsCurve();
			ax.ControlPoints = au.ControlPoints.Select(aw.Evaluate).ToList();
			ax.Weights = au.Weights.ToList();
			ax.Knots = au.Knots.ToList();
			return ax;
		}

		public static Group RoundTo(this Group au, int av = 6)
		{
			var aw = new BoundaryScope();
			aw.Precision = av;
			var ax = GeometryExtensions2.ToAxis(au, 0.000001).Direction;
			// Only groups whose axis lies within 1e-6 of a coordinate axis take this path. The
			// axis is rounded to 0 places, which snaps it to exactly ±1 on that axis.
			if (Math.Abs(Math.Abs(ax.X) - 1.0) < 0.000001 || Math.Abs(Math.Abs(ax.Y) - 1.0) < 0.000001 || Math.Abs(Math.Abs(ax.Z) - 1.0) < 0.000001)
			{
				var ay = new BoundaryContext();
				ay.Boundary = aw;
				ay.Bounds = new Line2() { Origin = RoundTo(GeometryExtensions3.ReferencePoint(au.OuterLoop), ay.Boundary.Precision), Direction = RoundTo(ax, 0) };
				var be = au.OuterLoop.DynamicApplyContext(ay.Bounds).RoundedCopy(ay.Boundary.Precision);
				var az = au.InnerLoops.Select(ay.Evaluate).ToList();
				return CurveFactory.CreateGroup(be, az, 0.000001);
			}
			var bf = au.OuterLoop.RoundedCopy(aw.Precision);
			var ba = au.InnerLoops.Select(aw.RoundCurve).ToList();
			var result = CurveFactory.CreateGroup(bf, ba, 0.000001);
			// CreateGroup can return null for rounded loops it rejects, for example ones that
			// collapse. The unrounded group is then returned with a warning.
			if (result != null) return result;
			Logger.LogWarning(StringTable.Text789());
			return au;
		}

		public static Mesh2 RoundTo(this Mesh2 au, int av = 6)
		{
			var aw = new ContourScope();
			aw.Precision = av;
			if (GeometryExtensions3.ReportIfNull(au, StringTable.GetString1(), StringTable.Text790())) return null;
			// Faces are shared with the input rather than copied, and only the vertices are
			// rounded. Null vertices stay null.
			var ax = new Mesh2 { Faces = au.Faces };
			ax.Vertices = au.Vertices?.Select(aw.Evaluate).ToList();
			return ax;
		}

		private static Shape RoundTo(this Shape au, int av = 6)
		{
			var message = StringTable.Text791() + au.GetType().Name + StringTable.GetString96();
			Logger.LogError(message);
			return null;
		}

		public static Point2 TransformBy(this Point2 au, Point2 av, Vector aw)
		{
			var ax = CurveFactory.CreateScale(av, aw);
			return ApplyTransform(au, ax);
		}

		public static Vector TransformBy(this Vector au, Point2 av, Vector aw)
		{
			// Scales the components only. av is ignored because a direction has no position to
			// scale about.
			return new Vector { X = au.X * aw.X, Y = au.Y * aw.Y, Z = au.Z * aw.Z };
		}

		public static Line2 TransformBy(this Line2 au, Point2 av, Vector aw)
		{
			var ax = CurveFactory.CreateScale(av, aw);
			var bk = ApplyTransform(au, ax);
			return bk;
		}

		public static Curve3 TransformBy(this Circle au, Point2 av, Vector aw)
		{
			var ax = CurveFactory.CreateScale(av, aw);
			var bk = ApplyTransform(au, ax);
			return bk;
		}

		public static Curve3 TransformBy(this Ray au, Point2 av, Vector aw)
		{
			var ax = CurveFactory.CreateScale(av, aw);
			var bk = ApplyTransform(au, ax);
			return bk;
		}

		public static Curve3 TransformBy(this Arc au, Point2 av, Vector aw)
		{
			var ax = CurveFactory.CreateScale(av, aw);
			var bk = ApplyTransform(au, ax);
			return bk;
		}

		public static Segment TransformBy(this Segment au, Point2 av, Vector aw)
		{
			var ax = CurveFactory.CreateScale(av, aw);
			var bk = ApplyTransform(au, ax);
			return bk;
		}

		public static NurbsCurve TransformBy(this NurbsCurve au, Point2 av, Vector aw)
		{
			var ax = CurveFactory.CreateScale(av, aw);
			var bk = ApplyTransform(au, ax);
			return bk;
		}

		public static Path2 TransformBy(this Path2 au, Point2 av, Vector aw)
		{
			var ax = CurveFactory.CreateScale(av, aw);
			var bk = ApplyTransform(au, ax);
			return bk;
		}

		public static Polyline TransformBy(this Polyline au, Point2 av, Vector aw)
		{
			var ax = CurveFactory.CreateScale(av, aw);
			var bk = ApplyTransform(au, ax);
			return bk;
		}

		public static OffsetCurve TransformBy(this OffsetCurve au, Point2 av, Vector aw)
		{
			var ax = CurveFactory.CreateScale(av, aw);
			var bk = ApplyTransform(au, ax);
			return bk;
		}

		public static Composite TransformBy(this Composite au, Point2 av, Vector aw)
		{
			var ax = CurveFactory.CreateScale(av, aw);
			var bk = ApplyTransform(au, ax);
			return bk;
		}

		public static Surface2 TransformBy(this Surface2 au, Point2 av, Vector aw)
		{
			var ax = CurveFactory.CreateScale(av, aw);
			var bk = ApplyTransform(au, ax);
			return bk;
		}

		public static Extrusion TransformBy(this Extrusion au, Point2 av, Vector aw)
		{
			var ax = CurveFactory.CreateScale(av, aw);
			var bk = ApplyTransform(au, ax);
			return bk;
		}

		public static Group TransformBy(this Group au, Point2 av, Vector aw)
		{
			var ax = CurveFactory.CreateScale(av, aw);
			var bk = ApplyTransform(au, ax);
			return bk;
		}

		public static Blend TransformBy(this Blend au, Point2 av, Vector aw)
		{
			var ax = CurveFactory.CreateScale(av, aw);
			var bk = ApplyTransform(au, ax);
			return bk;
		}

		public static Mesh2 TransformBy(this Mesh2 au, Point2 av, Vector aw)
		{
			var ax = CurveFactory.CreateScale(av, aw);
			var bk = ApplyTransform(au, ax);
			return bk;
		}

		public static Frame TransformBy(this Frame au, Point2 av, Vector aw)
		{
			// Only the origin moves, and the axes are kept as they are, so non-uniform scaling
			// does not skew the frame.
			return new Frame(au.Origin.TransformBy(av, aw), au.XAxis, au.YAxis, au.ZAxis);
		}

		public static Face3 TransformBy(this Face3 au, Point2 av, Vector aw)
		{
			var ax = CurveFactory.CreateScale(av, aw);
			var bk = ApplyTransform(au, ax);
			return bk;
		}

		public static Shape TransformHh(this Shape au, Point2 av, Vector aw)
		{
			return TransformBy((dynamic)au, av, aw);
		}
	}
}
