/*
 * Defines circle, chain, ray, arc and segment curve types, plus explicit conversions among them;
 * most conversions return null when the source has no exact counterpart. Circle and Arc convert to
 * each other by way of Ray. A circle becomes a ray only when it spans a full turn, and an arc only
 * when its start and end angles agree. A ray is turned back into a circle or arc by building a
 * unit frame around its normal. The Path2 conversions accept only single-curve paths, dispatch on
 * the contained curve's type and unwrap nested paths recursively.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using App.Core;
using Geometry.Core;
using Defaults;
using Annotations4;
namespace Geometry.Model
{
	/// <summary>
	/// The conversions treat a circle as complete only when EndAngle − StartAngle equals 2π within
	/// 1e-6.
	/// </summary>
	public class Circle : Curve3,Shape,App.Core.IValued,Geometry.Core.Coordinate,Geometry.Core.IGeometryItem
	{
		private Frame frame = new Frame();
		private double radius;
		private double startAngle;
		private double endAngle;
		public virtual Frame Frame
		{
			get { return frame; }
			set { frame = value; }
		}
		[IndexLabelTag]
		public virtual double Radius
		{
			get { return radius; }
			set { radius = value; }
		}
		[LabelRecord]
		public virtual double StartAngle
		{
			get { return startAngle; }
			set { startAngle = value; }
		}
		[LabelRecord]
		public virtual double EndAngle
		{
			get { return endAngle; }
			set { endAngle = value; }
		}
		/// <summary>
		/// Builds a full-turn circle whose frame takes the normalized ray normal as its Z axis and
		/// ray.Length as its radius. The X axis is a reference vector with its normal component
		/// removed.
		/// </summary>
		public static explicit operator Circle(Ray ray)
		{
			double length;
			length = Math.Sqrt(ray.Normal.X * ray.Normal.X + ray.Normal.Y * ray.Normal.Y + ray.Normal.Z * ray.Normal.Z);
			Vector normal = new Vector { X = ray.Normal.X / length, Y = ray.Normal.Y / length, Z = ray.Normal.Z / length };
			Vector xAxis;
			// The reference is chosen by whether both Y and Z of the normal are nonzero. If that
			// choice turns out parallel to the normal, the other reference is tried below.
			if (normal.Y != 0 && normal.Z != 0)
                xAxis = Vector.DefaultReference;
			else
                xAxis = Vector.AlternateReference;
			// Removes the component along the unit normal, r − (r·n)n; for example r=(1,1,0)
			// against n=(1,0,0) leaves (0,1,0), which is perpendicular to n.
			xAxis = xAxis - (xAxis.X * normal.X + xAxis.Y * normal.Y + xAxis.Z * normal.Z) * normal;
			length = Math.Sqrt(xAxis.X * xAxis.X + xAxis.Y * xAxis.Y + xAxis.Z * xAxis.Z);
			// A zero remainder means the reference lay along the normal and could not be divided
			// by its length, so the opposite reference is projected instead.
			if (length == 0)
			{
				xAxis = (normal.Y != 0 && normal.Z != 0) ? Vector.AlternateReference : Vector.DefaultReference;
				xAxis = xAxis - (xAxis.X * normal.X + xAxis.Y * normal.Y + xAxis.Z * normal.Z) * normal;
				length = Math.Sqrt(xAxis.X * xAxis.X + xAxis.Y * xAxis.Y + xAxis.Z * xAxis.Z);
			}
			xAxis = xAxis / length;
			// Computes normal × xAxis, giving a right-handed (xAxis, yAxis, normal) frame;
			// n=(0,0,1) and x=(1,0,0) give y=(0,1,0). Both inputs are unit and perpendicular, so
			// the result needs no normalizing.
			Vector yAxis = new Vector { X = normal.Y * xAxis.Z - normal.Z * xAxis.Y, Y = normal.Z * xAxis.X - normal.X * xAxis.Z, Z = normal.X * xAxis.Y - normal.Y * xAxis.X };
			return new Circle
			{
				Frame = new Frame(ray.Center, xAxis, yAxis, normal),
				Radius = ray.Length, StartAngle = 0,
				EndAngle = 2 * Math.PI
			};
		}
		/// <summary>
		/// Only a path with exactly one curve converts; any other count, or a curve of a type not
		/// listed, yields null.
		/// </summary>
		public static explicit operator Circle(Path2 path)
		{
			if (path.Curves.Count != 1)
				return null;
			var curve = path.Curves[0];
			// A nested Path2 recurses through this same operator until it reaches a non-path curve
			// or a null.
			if (curve is Circle)
				return curve as Circle;
			else if (curve is Ray)
				return (Circle) (curve as Ray);
			else if (curve is Arc)
				return (Circle) (curve as Arc);
			else if (curve is Path2)
				return (Circle) (curve as Path2);
			return null;
		}
		/// <summary>
		/// Goes through Ray(Arc), so it succeeds only when the arc's start and end angles match
		/// within 1e-6.
		/// </summary>
		public static explicit operator Circle(Arc arc)
		{
			Ray ray = (Ray) arc;
			if (ray == null)
				return null;
			return (Circle) ray;
		}
	}

	public class Chain : Curve3,Shape,App.Core.IValued,Geometry.Core.Coordinate,Geometry.Core.IGeometryItem,Surface3,PlanarShape,App.Core.IAmount
	{
		private readonly IReadOnlyList<Curve3> items;
		public virtual IReadOnlyList<Curve3> Items
		{
			get { return items; }
		}
		/// <summary>
		/// Copies the input with ToList, so later changes to the source sequence do not show in
		/// Items; a null input gives an empty chain.
		/// </summary>
		public Chain(IEnumerable<Curve3> curves)
        { items = new ReadOnlyCollection<Curve3>(curves == null ? new List<Curve3>() : curves.ToList()); }
		/// <summary>
		/// Produces a Path2 holding a new mutable list of the same curve references.
		/// </summary>
		public static implicit operator Path2(Chain chain)
			=> new Path2 { Curves = chain.Items.ToList() };
	}

	/// <summary>
	/// The Normal defaults to +Z, and the conversions read Length as a circle radius.
	/// </summary>
	public class Ray : Curve3,Shape,App.Core.IValued,Geometry.Core.Coordinate,Geometry.Core.IGeometryItem,PlanarShape
	{
		private double length;
		private Point2 center = new Point2();
		private Vector normal = new Vector { X = 0, Y = 0, Z = 1 };
		public virtual Point2 Center
		{
			get { return center; }
			set { center = value; }
		}
		public virtual Vector Normal
		{
			get { return normal; }
			set { normal = value; }
		}
		[IndexLabelTag]
		public virtual double Length
		{
			get { return length; }
			set { length = value; }
		}
		public static explicit operator Ray(Path2 path)
		{
			if (path.Curves.Count != 1)
				return null;
			var curve = path.Curves[0];
			if (curve is Ray)
				return curve as Ray;
			else if (curve is Circle)
				return (Ray) (curve as Circle);
			else if (curve is Arc)
				return (Ray) (curve as Arc);
			else if (curve is Path2)
				return (Ray) (curve as Path2);
			return null;
		}
		public static explicit operator Ray(Arc arc)
		{
			// Arcs whose two angles differ by more than 1e-6 have no Ray form and give null.
			if (Math.Abs(arc.StartAngle - arc.EndAngle) > 1E-06)
				return null;
			Vector xAxis = arc.XAxis;
			Vector yAxis = arc.YAxis;
			// Takes XAxis × YAxis. For an arc built by Arc(Ray), this recovers the unit normal,
			// since x × (n × x) = n for perpendicular unit vectors.
			Vector normal = new Vector { X = xAxis.Y * yAxis.Z - xAxis.Z * yAxis.Y, Y = xAxis.Z * yAxis.X - xAxis.X * yAxis.Z, Z = xAxis.X * yAxis.Y - xAxis.Y * yAxis.X };
			// StartAngle becomes Length, which matches Arc(Ray) storing the length in both angles.
			// A Ray → Arc → Ray round trip therefore keeps Center and Length and leaves Normal
			// normalized.
			return new Ray { Center = arc.Origin, Length = arc.StartAngle, Normal = normal };
		}
		public static explicit operator Ray(Circle circle)
		{
			// For example, StartAngle 0 with EndAngle π fails this check and gives null.
			if (Math.Abs(circle.EndAngle - circle.StartAngle - 2 * Math.PI) > 1E-06)
				return null;
			return new Ray { Center = circle.Frame.Origin, Normal = circle.Frame.ZAxis, Length = circle.Radius };
		}
	}

	public class Arc : Curve3,Shape,App.Core.IValued,Geometry.Core.Coordinate,Geometry.Core.IGeometryItem,PlanarShape
	{
		private double startAngle;
		private double endAngle;
		private Point2 origin = new Point2();
		private Vector xAxis = new Vector { X = 1, Y = 0, Z = 0 };
		private Vector yAxis = new Vector { X = 0, Y = 1, Z = 0 };
		public virtual Point2 Origin
		{
			get { return origin; }
			set { origin = value; }
		}
		public virtual Vector XAxis
		{
			get { return xAxis; }
			set { xAxis = value; }
		}
		public virtual Vector YAxis
		{
			get { return yAxis; }
			set { yAxis = value; }
		}
		[IndexLabelTag]
		public virtual double StartAngle
		{
			get { return startAngle; }
			set { startAngle = value; }
		}
		[IndexLabelTag]
		public virtual double EndAngle
		{
			get { return endAngle; }
			set { endAngle = value; }
		}
		/// <summary>
		/// Uses the same frame construction as Circle(Ray), but stores ray.Length in both
		/// StartAngle and EndAngle.
		/// </summary>
		public static explicit operator Arc(Ray ray)
		{
			double length;
			length = Math.Sqrt(ray.Normal.X * ray.Normal.X + ray.Normal.Y * ray.Normal.Y + ray.Normal.Z * ray.Normal.Z);
			Vector normal = new Vector { X = ray.Normal.X / length, Y = ray.Normal.Y / length, Z = ray.Normal.Z / length };
			Vector xAxis;
			if (normal.Y != 0 && normal.Z != 0)
                xAxis = Vector.DefaultReference;
			else
                xAxis = Vector.AlternateReference;
			xAxis = xAxis - (xAxis.X * normal.X + xAxis.Y * normal.Y + xAxis.Z * normal.Z) * normal;
			length = Math.Sqrt(xAxis.X * xAxis.X + xAxis.Y * xAxis.Y + xAxis.Z * xAxis.Z);
			if (length == 0)
			{
				xAxis = (normal.Y != 0 && normal.Z != 0) ? Vector.AlternateReference : Vector.DefaultReference;
				xAxis = xAxis - (xAxis.X * normal.X + xAxis.Y * normal.Y + xAxis.Z * normal.Z) * normal;
				length = Math.Sqrt(xAxis.X * xAxis.X + xAxis.Y * xAxis.Y + xAxis.Z * xAxis.Z);
			}
			xAxis = xAxis / length;
			Vector yAxis = new Vector { X = normal.Y * xAxis.Z - normal.Z * xAxis.Y, Y = normal.Z * xAxis.X - normal.X * xAxis.Z, Z = normal.X * xAxis.Y - normal.Y * xAxis.X };
			return new Arc { Origin = ray.Center, XAxis = xAxis, YAxis = yAxis, StartAngle = ray.Length, EndAngle = ray.Length };
		}
		public static explicit operator Arc(Path2 path)
		{
			if (path.Curves.Count != 1)
				return null;
			var curve = path.Curves[0];
			if (curve is Arc)
				return curve as Arc;
			else if (curve is Ray)
				return (Arc) (curve as Ray);
			else if (curve is Circle)
				return (Arc) (curve as Circle);
			else if (curve is Path2)
				return (Arc) (curve as Path2);
			return null;
		}
		/// <summary>
		/// Only full-turn circles pass through Ray. The arc's axes are rebuilt from the circle's Z
		/// axis, so they can differ from the circle's X and Y axes.
		/// </summary>
		public static explicit operator Arc(Circle circle)
		{
			Ray ray = (Ray) circle;
			if (ray == null)
				return null;
			return (Arc) ray;
		}
	}

	public class Segment : Curve3,Shape,App.Core.IValued,Geometry.Core.Coordinate,Geometry.Core.IGeometryItem
	{
		private Point2 start = new Point2();
		private Point2 end = new Point2();
		private bool flipped;
		public virtual Point2 Start
		{
			get { return start; }
			set { start = value; }
		}
		public virtual Point2 End
		{
			get { return end; }
			set { end = value; }
		}
		public virtual bool Flipped
		{
			get { return flipped; }
			set { flipped = value; }
		}
		/// <summary>
		/// Requires exactly two points; the new segment's Flipped stays false.
		/// </summary>
		public static explicit operator Segment(Polyline polyline)
		{
			if (polyline.Points.Count != 2)
				return null;
			return new Segment { Start = polyline.Points[0], End = polyline.Points[1] };
		}
		/// <summary>
		/// Requires exactly two control points and uses them as the endpoints; any other count
		/// gives null.
		/// </summary>
		public static explicit operator Segment(NurbsCurve nurbs)
		{
			if (nurbs.ControlPoints.Count != 2)
				return null;
			return new Segment { Start = nurbs.ControlPoints[0], End = nurbs.ControlPoints[1] };
		}
		/// <summary>
		/// Applies the same single-curve dispatch as the other Path2 conversions, over the types
		/// that can become a segment.
		/// </summary>
		public static explicit operator Segment(Path2 path)
		{
			if (path.Curves.Count != 1)
				return null;
			var curve = path.Curves[0];
			if (curve is Segment)
				return curve as Segment;
			else if (curve is Polyline)
				return (Segment) (curve as Polyline);
			else if (curve is NurbsCurve)
				return (Segment) (curve as NurbsCurve);
			else if (curve is Path2)
				return (Segment) (curve as Path2);
			return null;
		}
	}
}
