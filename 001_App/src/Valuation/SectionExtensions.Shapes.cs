using System;
using System.Collections.Generic;
using App.Geometry;
using App.Metrics;
using Geometry;

namespace Valuation
{
	public static partial class SectionExtensions
	{
		private static Curve2 BuildShape(this SeptetRecord section)
		{
			double offset = section.Value7 + section.Value6 / 2;
			Vector3D p1 = new Vector3D { X = -section.Value1 + offset + section.Value6 / 2 };
			Vector3D c1 = p1 + new Vector3 { Y = -offset };
			Vector3D p2 = c1 + new Vector3 { X = -offset };
			Vector3D p3 = p2 + new Vector3 { Y = -section.Value2 + 2 * section.Value7 + 2 * section.Value6 };
			Vector3D c2 = p3 + new Vector3 { X = offset };
			Vector3D p4 = c2 + new Vector3 { Y = -offset };
			Vector3D p5 = p4 + new Vector3 { X = section.Value3 - 2 * section.Value7 - 2 * section.Value6 };
			Vector3D c3 = p5 + new Vector3 { Y = offset };
			Vector3D p6 = c3 + new Vector3 { X = offset };
			Vector3D p7 = p6 + new Vector3 { Y = section.Value4 - 2 * section.Value7 - 2 * section.Value6 };
			Vector3D c4 = p7 + new Vector3 { X = -offset };
			Vector3D p8 = c4 + new Vector3 { Y = offset };

			LineSegment seg1 = new LineSegment { First = new Vector3D(), Second = p1 };
			CircularArc arc1 = GeometryFactory.CircleFromThreePoints(c1, p1, p2, 1e-06);
			LineSegment seg2 = new LineSegment { First = p2, Second = p3 };
			CircularArc arc2 = GeometryFactory.CircleFromThreePoints(c2, p3, p4, 1e-06);
			LineSegment seg3 = new LineSegment { First = p4, Second = p5 };
			CircularArc arc3 = GeometryFactory.CircleFromThreePoints(c3, p5, p6, 1e-06);
			LineSegment seg4 = new LineSegment { First = p6, Second = p7 };
			CircularArc arc4 = GeometryFactory.CircleFromThreePoints(c4, p7, p8, 1e-06);
			LineSegment seg5 = new LineSegment { First = p8, Second = p8 + new Vector3 { X = -section.Value5 + offset + section.Value6 / 2 } };

			return new CompositeCurve
			{
				Curves = new List<Curve2> { seg1, arc1, seg2, arc2, seg3, arc3, seg4, arc4, seg5 }
			};
		}

		private static Curve2 BuildShape(this SeptetSeries section)
		{
			double offset = section.Value7 + section.Value6 / 2;
			Vector3D p1 = new Vector3D { X = section.Value1 - offset - section.Value6 / 2 };
			Vector3D c1 = p1 + new Vector3 { Y = -offset };
			Vector3D p2 = c1 + new Vector3 { X = offset };
			Vector3D p3 = p2 + new Vector3 { Y = -section.Value2 + 2 * section.Value6 + 2 * section.Value7 };
			Vector3D c2 = p3 + new Vector3 { X = offset };
			Vector3D p4 = c2 + new Vector3 { Y = -offset };
			Vector3D p5 = p4 + new Vector3 { X = section.Value3 - 2 * section.Value6 - 2 * section.Value7 };
			Vector3D c3 = p5 + new Vector3 { Y = offset };
			Vector3D p6 = c3 + new Vector3 { X = offset };
			Vector3D p7 = p6 + new Vector3 { Y = section.Value4 - 2 * section.Value6 - 2 * section.Value7 };
			Vector3D c4 = p7 + new Vector3 { X = offset };
			Vector3D p8 = c4 + new Vector3 { Y = offset };

			LineSegment seg1 = new LineSegment { First = new Vector3D(), Second = p1 };
			CircularArc arc1 = GeometryFactory.CircleFromThreePoints(c1, p1, p2, 1e-06);
			LineSegment seg2 = new LineSegment { First = p2, Second = p3 };
			CircularArc arc2 = GeometryFactory.CircleFromThreePoints(c2, p3, p4, 1e-06);
			LineSegment seg3 = new LineSegment { First = p4, Second = p5 };
			CircularArc arc3 = GeometryFactory.CircleFromThreePoints(c3, p5, p6, 1e-06);
			LineSegment seg4 = new LineSegment { First = p6, Second = p7 };
			CircularArc arc4 = GeometryFactory.CircleFromThreePoints(c4, p7, p8, 1e-06);
			LineSegment seg5 = new LineSegment { First = p8, Second = p8 + new Vector3 { X = section.Value5 - offset - section.Value6 / 2 } };

			return new CompositeCurve
			{
				Curves = new List<Curve2> { seg1, arc1, seg2, arc2, seg3, arc3, seg4, arc4, seg5 }
			};
		}

		private static Curve2 BuildShape(this OctetPanel section)
		{
			double depth = section.Value4 - section.Value7;
			double slope = Math.Atan(section.Value6 / depth);
			double halfAngle = slope / 2 + Math.PI / 4;
			double bend = Math.PI / 2 - slope;
			double radius = section.Value8 + section.Value7 / 2;
			double setback = radius / Math.Tan(halfAngle);

			Vector3D p1 = new Vector3D { X = section.Value1 - setback };
			Vector3D c1 = p1 + new Vector3 { Y = -radius };
			Vector3D p2 = GeometryExtensions2.RotateAroundAxis(p1, c1, Vector3.UnitZ, -bend);
			Vector3D p4 = new Vector3D { X = section.Value1 + section.Value6 + setback, Y = -depth };
			Vector3D c2 = new Vector3D { X = p4.X, Y = p4.Y + radius };
			Vector3D p3 = GeometryExtensions2.RotateAroundAxis(p4, c2, Vector3.UnitZ, -bend);
			Vector3D p5 = new Vector3D { X = p4.X + section.Value3 - 2 * setback, Y = p4.Y };
			Vector3D c3 = new Vector3D { X = p5.X, Y = p5.Y + radius };
			Vector3D p6 = GeometryExtensions2.RotateAroundAxis(p5, c3, Vector3.UnitZ, bend);
			Vector3D p8 = new Vector3D { X = section.Value1 + section.Value3 + section.Value6 * 2 + setback };
			Vector3D c4 = new Vector3D { X = p8.X, Y = p8.Y - radius };
			Vector3D p7 = GeometryExtensions2.RotateAroundAxis(p8, c4, Vector3.UnitZ, bend);

			LineSegment seg1 = new LineSegment { First = new Vector3D(), Second = p1 };
			CircularArc arc1 = GeometryFactory.CircleFromThreePoints(c1, p1, p2, 1e-06);
			LineSegment seg2 = new LineSegment { First = p2, Second = p3 };
			CircularArc arc2 = GeometryFactory.CircleFromThreePoints(c2, p3, p4, 1e-06);
			LineSegment seg3 = new LineSegment { First = p4, Second = p5 };
			CircularArc arc3 = GeometryFactory.CircleFromThreePoints(c3, p5, p6, 1e-06);
			LineSegment seg4 = new LineSegment { First = p6, Second = p7 };
			CircularArc arc4 = GeometryFactory.CircleFromThreePoints(c4, p7, p8, 1e-06);
			LineSegment seg5 = new LineSegment { First = p8, Second = p8 + new Vector3 { X = section.Value5 - setback } };

			return new CompositeCurve
			{
				Curves = new List<Curve2> { seg1, arc1, seg2, arc2, seg3, arc3, seg4, arc4, seg5 }
			};
		}

		private static Curve2 BuildShape(this SextetRecord section)
		{
			double depth = ComputeRoundedDepth(section);
			double radius = depth / 2 - section.Value5 / 2;
			double offset = section.Value6 + section.Value5 / 2;

			Vector3D p1 = new Vector3D { X = -section.Value2 / 2 + depth - section.Value5 / 2, Y = section.Value1 / 2 - section.Value3 };
			Vector3D p2 = p1 + new Vector3 { Y = section.Value3 - depth / 2 };
			Vector3D c1 = p2 + new Vector3 { X = -radius };
			Vector3D p3 = c1 + new Vector3 { X = -radius };
			Vector3D p4 = p3 + new Vector3 { Y = -section.Value1 + depth / 2 + offset + section.Value5 / 2 };
			Vector3D c2 = p4 + new Vector3 { X = offset };
			Vector3D p5 = c2 + new Vector3 { Y = -offset };
			Vector3D p6 = p5 + new Vector3 { X = section.Value2 - 2 * section.Value6 - 2 * section.Value5 };
			Vector3D c3 = p6 + new Vector3 { Y = offset };
			Vector3D p7 = c3 + new Vector3 { X = offset };
			Vector3D p8 = p7 + new Vector3 { Y = section.Value1 - depth / 2 - offset - section.Value5 / 2 };
			Vector3D c4 = p8 + new Vector3 { X = -radius };
			Vector3D p9 = c4 + new Vector3 { X = -radius };
			Vector3D p10 = p9 + new Vector3 { Y = -section.Value4 + depth / 2 };

			LineSegment seg1 = new LineSegment { First = p1, Second = p2 };
			Circle circle1 = new Circle
			{
				Origin = c1,
				Axis = Vector3.UnitZ,
				Angle = radius
			};
			Curve2 arc1 = GeometryExtensions2.SplitAtIntersections(circle1, new List<Vector3D> { p2, p3 }, 1e-06)[1];
			LineSegment seg2 = new LineSegment { First = p3, Second = p4 };
			CircularArc arc2 = GeometryFactory.CircleFromThreePoints(c2, p4, p5, 1e-06);
			LineSegment seg3 = new LineSegment { First = p5, Second = p6 };
			CircularArc arc3 = GeometryFactory.CircleFromThreePoints(c3, p6, p7, 1e-06);
			LineSegment seg4 = new LineSegment { First = p7, Second = p8 };
			Circle circle2 = new Circle
			{
				Origin = c4,
				Axis = Vector3.UnitZ,
				Angle = radius
			};
			Curve2 arc4 = GeometryExtensions2.SplitAtIntersections(circle2, new List<Vector3D> { p8, p9 }, 1e-06)[1];
			LineSegment seg5 = new LineSegment { First = p9, Second = p10 };

			return new CompositeCurve
			{
				Curves = new List<Curve2> { seg1, arc1, seg2, arc2, seg3, arc3, seg4, arc4, seg5 }
			};
		}

		private static Curve2 BuildShape(this SextetSeries section)
		{
			double depth = ComputeRoundedDepth(section);
			double radius = depth / 2 - section.Value5 / 2;
			double offset = section.Value6 + section.Value5 / 2;

			Vector3D p1 = new Vector3D { X = -section.Value2 / 2 + (section.Value3 - section.Value5 / 2) * Math.Cos(Math.PI / 4), Y = section.Value1 / 2 - Math.Sin(Math.PI / 4) * section.Value3 };
			LineSegment lip1 = GeometryExtensions2.RotateAroundAxis(new LineSegment { First = p1, Second = p1 + new Vector3 { X = -section.Value3 + depth / 2 } }, p1, Vector3.UnitZ, -Math.PI / 4);
			Vector3D p2 = lip1.Second;
			LineSegment bend1 = GeometryExtensions2.RotateAroundAxis(new LineSegment { First = p2, Second = p2 + new Vector3 { X = -radius } }, p2, Vector3.UnitZ, Math.PI / 4);
			Vector3D c1 = bend1.Second;
			Vector3D p3 = c1 + new Vector3 { X = -radius };
			Vector3D p4 = p3 + new Vector3 { Y = -section.Value1 + depth / 2 + offset + section.Value5 / 2 };
			Vector3D c2 = p4 + new Vector3 { X = offset };
			Vector3D p5 = c2 + new Vector3 { Y = -offset };
			Vector3D p6 = p5 + new Vector3 { X = section.Value2 - 2 * section.Value6 - 2 * section.Value5 };
			Vector3D c3 = p6 + new Vector3 { Y = offset };
			Vector3D p7 = c3 + new Vector3 { X = offset };
			Vector3D p8 = p7 + new Vector3 { Y = section.Value1 - depth / 2 - offset - section.Value5 / 2 };
			Vector3D c4 = p8 + new Vector3 { X = -radius };
			LineSegment bend2 = GeometryExtensions2.RotateAroundAxis(new LineSegment { First = c4, Second = c4 + new Vector3 { X = -radius } }, c4, Vector3.UnitZ, -Math.PI / 4);
			Vector3D p9 = bend2.Second;
			LineSegment lip2 = GeometryExtensions2.RotateAroundAxis(new LineSegment { First = p9, Second = p9 + new Vector3 { X = -section.Value4 + depth / 2 } }, p9, Vector3.UnitZ, Math.PI / 4);

			CircularArc arc1 = GeometryFactory.CircleFromThreePoints(c1, p2, p3, 1e-06);
			LineSegment seg1 = new LineSegment { First = p3, Second = p4 };
			CircularArc arc2 = GeometryFactory.CircleFromThreePoints(c2, p4, p5, 1e-06);
			LineSegment seg2 = new LineSegment { First = p5, Second = p6 };
			CircularArc arc3 = GeometryFactory.CircleFromThreePoints(c3, p6, p7, 1e-06);
			LineSegment seg3 = new LineSegment { First = p7, Second = p8 };
			CircularArc arc4 = GeometryFactory.CircleFromThreePoints(c4, p8, p9, 1e-06);

			return new CompositeCurve
			{
				Curves = new List<Curve2> { lip1, arc1, seg1, arc2, seg2, arc3, seg3, arc4, lip2 }
			};
		}

		private static Curve2 BuildShape(this SextetBlock section)
		{
			double offset = section.Value6 + section.Value5 / 2;

			Vector3D p1 = new Vector3D { X = section.Value2 / 2 - section.Value5 / 2, Y = section.Value1 / 2 - section.Value3 };
			Vector3D p2 = p1 + new Vector3 { Y = section.Value3 - section.Value6 - section.Value5 };
			Vector3D c1 = p2 + new Vector3 { X = -offset };
			Vector3D p3 = c1 + new Vector3 { Y = offset };
			Vector3D p4 = p3 + new Vector3 { X = -section.Value2 + 2 * section.Value6 + 2 * section.Value5 };
			Vector3D c2 = p4 + new Vector3 { Y = -offset };
			Vector3D p5 = c2 + new Vector3 { X = -offset };
			Vector3D p6 = p5 + new Vector3 { Y = -section.Value1 + 2 * section.Value6 + 2 * section.Value5 };
			Vector3D c3 = p6 + new Vector3 { X = offset };
			Vector3D p7 = c3 + new Vector3 { Y = -offset };
			Vector3D p8 = p7 + new Vector3 { X = section.Value2 - 2 * section.Value6 - 2 * section.Value5, Z = -section.Value5 };
			Vector3D c4 = p8 + new Vector3 { Y = offset };
			Vector3D p9 = c4 + new Vector3 { X = offset };
			Vector3D lipEnd = p3 + new Vector3 { X = -section.Value4 + section.Value6 + section.Value5, Z = -section.Value5 };

			LineSegment seg1 = new LineSegment { First = p1, Second = p2 };
			CircularArc arc1 = GeometryFactory.CircleFromThreePoints(c1, p2, p3, 1e-06);
			LineSegment seg2 = new LineSegment { First = p3, Second = p4 };
			CircularArc arc2 = GeometryFactory.CircleFromThreePoints(c2, p4, p5, 1e-06);
			LineSegment seg3 = new LineSegment { First = p5, Second = p6 };
			CircularArc arc3 = GeometryFactory.CircleFromThreePoints(c3, p6, p7, 1e-06);
			LineSegment seg4 = new LineSegment { First = p7, Second = p8 };
			CircularArc arc4 = GeometryFactory.CircleFromThreePoints(c4, p8, p9, 1e-06);
			LineSegment seg5 = new LineSegment { First = p9, Second = p2 + new Vector3 { Z = -section.Value5 } };
			LineSegment seg6 = new LineSegment { First = p3 + new Vector3 { Z = -section.Value5 }, Second = lipEnd };

			return new CompositeCurve
			{
				Curves = new List<Curve2> { seg1, arc1, seg2, arc2, seg3, arc3, seg4, arc4, seg5, GeometryExtensions2.Translate(arc1, new Vector3 { Z = -section.Value5 }), seg6 }
			};
		}

		private static Curve2 BuildShape(this Sextet section)
		{
			double offset = section.Value6 + section.Value5 / 2;

			Vector3D p1 = new Vector3D { X = section.Value2 / 2 - (section.Value3 - section.Value5 / 2) * Math.Cos(Math.PI / 4), Y = section.Value1 / 2 - section.Value3 * Math.Sin(Math.PI / 4) };
			LineSegment lip1 = GeometryExtensions2.RotateAroundAxis(new LineSegment { First = p1, Second = p1 + new Vector3 { X = section.Value3 - section.Value6 - section.Value5 } }, p1, Vector3.UnitZ, Math.PI / 4);
			Vector3D p2 = lip1.Second;
			LineSegment bend1 = GeometryExtensions2.RotateAroundAxis(new LineSegment { First = p2, Second = p2 + new Vector3 { X = -offset } }, p2, Vector3.UnitZ, -Math.PI / 4);
			Vector3D c1 = bend1.Second;
			Vector3D p3 = c1 + new Vector3 { Y = offset };
			Vector3D p4 = p3 + new Vector3 { X = -section.Value2 + 2 * section.Value6 + 2 * section.Value5 };
			Vector3D c2 = p4 + new Vector3 { Y = -offset };
			Vector3D p5 = c2 + new Vector3 { X = -offset };
			Vector3D p6 = p5 + new Vector3 { Y = -section.Value1 + 2 * section.Value6 + 2 * section.Value5 };
			Vector3D c3 = p6 + new Vector3 { X = offset };
			Vector3D p7 = c3 + new Vector3 { Y = -offset };
			Vector3D p8 = p7 + new Vector3 { X = section.Value2 - 2 * section.Value6 - 2 * section.Value5, Z = -section.Value5 };
			Vector3D c4 = p8 + new Vector3 { Y = offset };
			Vector3D p9 = c4 + new Vector3 { X = offset };
			Vector3D p10 = p9 + new Vector3 { Y = section.Value1 - 2 * section.Value6 - 2 * section.Value5 };
			Vector3D p11 = GeometryExtensions2.RotateAroundAxis(GeometryExtensions2.TranslateBy(p3, new Vector3 { Z = -section.Value5 }), c1, Vector3.UnitZ, Math.PI / 4);
			Vector3D lipEnd = p11 + new Vector3 { X = -section.Value4 + section.Value6 + section.Value5 };

			CircularArc arc1 = GeometryFactory.CircleFromThreePoints(c1, p2, p3, 1e-06);
			LineSegment seg1 = new LineSegment { First = p3, Second = p4 };
			CircularArc arc2 = GeometryFactory.CircleFromThreePoints(c2, p4, p5, 1e-06);
			LineSegment seg2 = new LineSegment { First = p5, Second = p6 };
			CircularArc arc3 = GeometryFactory.CircleFromThreePoints(c3, p6, p7, 1e-06);
			LineSegment seg3 = new LineSegment { First = p7, Second = p8 };
			CircularArc arc4 = GeometryFactory.CircleFromThreePoints(c4, p8, p9, 1e-06);
			LineSegment seg4 = new LineSegment { First = p9, Second = p10 };
			CircularArc arc5 = GeometryFactory.CircleFromThreePoints(c1 + new Vector3 { Z = -section.Value5 }, p10, p11, 1e-06);
			LineSegment lip2 = GeometryExtensions2.RotateAroundAxis(new LineSegment { First = p11, Second = lipEnd }, p11, Vector3.UnitZ, Math.PI / 4);

			return new CompositeCurve
			{
				Curves = new List<Curve2> { lip1, arc1, seg1, arc2, seg2, arc3, seg3, arc4, seg4, arc5, lip2 }
			};
		}
	}
}
