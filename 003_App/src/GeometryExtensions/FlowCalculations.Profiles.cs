/*
 * Builds outlines for seven profile kinds as private extension methods, each returning a Path2
 * whose curves alternate between straight Segments and circular corner arcs. Each method chains
 * its corner points from a start point by adding Vectors, then joins consecutive points with
 * Segments and turns each corner into an arc, mostly through CurveFactory.CreateArc.
 * ProfileSevenG, ProfileSevenH and CubicSpline start at the origin. The other four set their start
 * from half of Coefficient1 and Coefficient2. The methods share no state; LinearSegment and
 * QuadraticSegment also read ComputeRoundedValue.
 */
using System;
using System.Collections.Generic;
using App.Curves;
using Geometry;
using Geometry.Model;
using Portfolio2;

namespace GeometryExtensions
{
    public static partial class FlowCalculations
    {
        /// <summary>
        /// Produces a channel path: a lip running toward -X from the origin, a downward straight, a
        /// bottom straight, an upward straight and a closing lip also toward -X. For example, with
        /// Component1 = 20, Component2 = 60, Component3 = 100, Component4 = 60, Component5 = 20,
        /// Component6 = 2 and Component7 = 3, the left straight lies at X = -19, the bottom at Y =
        /// -58 and the right straight at X = 79, and the path ends at (60, 0).
        /// </summary>
        private static Curve3 BuildProfile(this ProfileSevenG profile)
        {
            // Every corner arc in this method has radius offset: each arc's first CreateArc
            // argument is offset away from both of its endpoints.
            double offset = profile.Component7 + profile.Component6 / 2.0;

            // This puts point1 at X = Component7 + Component6 - Component1, so the left straight,
            // one offset further on, lies at X = Component6/2 - Component1.
            Point2 point1 = new Point2 { X = -profile.Component1 + offset + profile.Component6 / 2.0 };

            Point2 point2 = point1 + new Vector { Y = -offset };

            Point2 point3 = point2 + new Vector { X = -offset };

            // Together with the two offsets above and below it, this leg brings the bottom
            // straight to Y = Component6 - Component2.
            Point2 point4 = point3 + new Vector { Y = -profile.Component2 + 2.0 * profile.Component7 + 2.0 * profile.Component6 };

            Point2 point5 = point4 + new Vector { X = offset };

            Point2 point6 = point5 + new Vector { Y = -offset };

            // The two walls end up Component3 - Component6 apart.
            Point2 point7 = point6 + new Vector { X = profile.Component3 - 2.0 * profile.Component7 - 2.0 * profile.Component6 };

            Point2 point8 = point7 + new Vector { Y = offset };

            Point2 point9 = point8 + new Vector { X = offset };

            Point2 point10 = point9 + new Vector { Y = profile.Component4 - 2.0 * profile.Component7 - 2.0 * profile.Component6 };

            Point2 point11 = point10 + new Vector { X = -offset };

            Point2 point12 = point11 + new Vector { Y = offset };

            Segment curve1 = new Segment { Start = new Point2(), End = point1 };

            // Argument order is centre, start, end: point2 sits one offset below point1, so the
            // lip bends down into the left wall.
            Circle curve2 = CurveFactory.CreateArc(point2, point1, point3, 1E-06);

            Segment curve3 = new Segment { Start = point3, End = point4 };

            Circle curve4 = CurveFactory.CreateArc(point5, point4, point6, 1E-06);

            Segment curve5 = new Segment { Start = point6, End = point7 };

            Circle curve6 = CurveFactory.CreateArc(point8, point7, point9, 1E-06);

            Segment curve7 = new Segment { Start = point9, End = point10 };

            Circle curve8 = CurveFactory.CreateArc(point11, point10, point12, 1E-06);

            // The closing lip ends at X = Component3 - Component1 - Component5 and Y = Component4
            // - Component2.
            Segment curve9 = new Segment { Start = point12, End = point12 + new Vector { X = -profile.Component5 + offset + profile.Component6 / 2.0 } };

            return new Path2 { Curves = new List<Curve3> { curve1, curve2, curve3, curve4, curve5, curve6, curve7, curve8, curve9 } };
        }

        /// <summary>
        /// Builds a variant in which both lips and the bottom run toward +X. The lower two arcs
        /// have their centres on the +X side of the wall, so the walls turn outward into the
        /// following straight. With the same example values as the previous method, point1 is (15,
        /// 0), the first wall lies at X = 19, the bottom at Y = -58, and the path again ends at Y =
        /// Component4 - Component2.
        /// </summary>
        private static Curve3 BuildProfile(this ProfileSevenH profile)
        {
            double offset = profile.Component7 + profile.Component6 / 2.0;

            // The first wall, one offset past point1, lies at X = Component1 - Component6/2.
            Point2 point1 = new Point2 { X = profile.Component1 - offset - profile.Component6 / 2.0 };

            Point2 point2 = point1 + new Vector { Y = -offset };

            Point2 point3 = point2 + new Vector { X = offset };

            Point2 point4 = point3 + new Vector { Y = -profile.Component2 + 2.0 * profile.Component6 + 2.0 * profile.Component7 };

            Point2 point5 = point4 + new Vector { X = offset };

            Point2 point6 = point5 + new Vector { Y = -offset };

            Point2 point7 = point6 + new Vector { X = profile.Component3 - 2.0 * profile.Component6 - 2.0 * profile.Component7 };

            Point2 point8 = point7 + new Vector { Y = offset };

            Point2 point9 = point8 + new Vector { X = offset };

            Point2 point10 = point9 + new Vector { Y = profile.Component4 - 2.0 * profile.Component6 - 2.0 * profile.Component7 };

            Point2 point11 = point10 + new Vector { X = offset };

            Point2 point12 = point11 + new Vector { Y = offset };

            Segment curve1 = new Segment { Start = new Point2(), End = point1 };

            Circle curve2 = CurveFactory.CreateArc(point2, point1, point3, 1E-06);

            Segment curve3 = new Segment { Start = point3, End = point4 };

            Circle curve4 = CurveFactory.CreateArc(point5, point4, point6, 1E-06);

            Segment curve5 = new Segment { Start = point6, End = point7 };

            Circle curve6 = CurveFactory.CreateArc(point8, point7, point9, 1E-06);

            Segment curve7 = new Segment { Start = point9, End = point10 };

            Circle curve8 = CurveFactory.CreateArc(point11, point10, point12, 1E-06);

            Segment curve9 = new Segment { Start = point12, End = point12 + new Vector { X = profile.Component5 - offset - profile.Component6 / 2.0 } };

            return new Path2 { Curves = new List<Curve3> { curve1, curve2, curve3, curve4, curve5, curve6, curve7, curve8, curve9 } };
        }

        /// <summary>
        /// Builds a trough whose side walls slope by Coefficient6 over the depth, so the corners
        /// are not right angles. Sharp-corner positions are converted to arc tangent points using
        /// shift. The arc ends on the sloped walls are found by rotating a tangent point about its
        /// arc centre.
        /// </summary>
        private static Curve3 BuildProfile(this CubicSpline profile)
        {
            // If Coefficient4 equals Coefficient7, the division on the next line gives infinity,
            // or NaN when Coefficient6 is also zero, and that value reaches every point below.
            double depth = profile.Coefficient4 - profile.Coefficient7;
            // This is the wall's angle from vertical: the wall moves Coefficient6 sideways while
            // dropping depth.
            double slope = Math.Atan(profile.Coefficient6 / depth);
            double bisector = slope / 2.0 + 0.7853981633974483;
            // Each arc turns between a horizontal straight and a sloped wall. For example, with
            // Coefficient6 equal to depth, slope is π/4, so sweep is π/4, bisector is 3π/8 and
            // shift is about 0.414 times radius.
            double sweep = Math.PI / 2.0 - slope;
            // For example, Coefficient8 = 4 and Coefficient7 = 2 give a radius of 5.
            double radius = profile.Coefficient8 + profile.Coefficient7 / 2.0;
            // Distance from the sharp corner to each point where the arc meets a straight: radius
            // divided by tan of half the corner angle. With Coefficient6 = 0 the corners are
            // square and shift equals the radius.
            double shift = radius / Math.Tan(bisector);

            // point1 is set back by shift from the first sharp corner, at X = Coefficient1.
            Point2 point1 = new Point2 { X = profile.Coefficient1 - shift };
            Point2 point2 = point1 + new Vector { Y = -radius };
            // Rotating point1 clockwise by sweep about its centre point2 gives the tangent point
            // on the left wall. With Coefficient6 = 0 this takes (Coefficient1 - radius, 0) to
            // (Coefficient1, -radius).
            Point2 point3 = CurveExtensions2.Rotate(point1, point2, Vector.UnitZ, -sweep);
            // point4 is the tangent point on the bottom straight at Y = -depth. point5, one radius
            // above it, is the centre of the lower left arc.
            Point2 point4 = new Point2 { X = profile.Coefficient1 + profile.Coefficient6 + shift, Y = -depth };
            Point2 point5 = new Point2 { X = point4.X, Y = point4.Y + radius };
            Point2 point6 = CurveExtensions2.Rotate(point4, point5, Vector.UnitZ, -sweep);
            // The bottom straight is Coefficient3 - 2·shift long, so the sharp corners of the two
            // bottom arcs are Coefficient3 apart, the first at X = Coefficient1 + Coefficient6.
            Point2 point7 = new Point2 { X = point4.X + profile.Coefficient3 - 2.0 * shift, Y = point4.Y };
            Point2 point8 = new Point2 { X = point7.X, Y = point7.Y + radius };
            // On the right side the rotation is counter-clockwise, because the path turns the
            // other way there.
            Point2 point9 = CurveExtensions2.Rotate(point7, point8, Vector.UnitZ, sweep);
            // This sharp corner falls at X = Coefficient1 + Coefficient3 + 2·Coefficient6,
            // mirroring the left side.
            Point2 point10 = new Point2 { X = profile.Coefficient1 + profile.Coefficient3 + profile.Coefficient6 * 2.0 + shift };
            Point2 point11 = new Point2 { X = point10.X, Y = point10.Y - radius };
            Point2 point12 = CurveExtensions2.Rotate(point10, point11, Vector.UnitZ, sweep);

            Segment curve1 = new Segment { Start = new Point2(), End = point1 };
            Circle curve2 = CurveFactory.CreateArc(point2, point1, point3, 1E-06);
            // The straight from point3 to point6 is the sloped left wall.
            Segment curve3 = new Segment { Start = point3, End = point6 };
            // This arc is listed from point6 to point4, so it continues from the end of the wall.
            Circle curve4 = CurveFactory.CreateArc(point5, point6, point4, 1E-06);
            Segment curve5 = new Segment { Start = point4, End = point7 };
            Circle curve6 = CurveFactory.CreateArc(point8, point7, point9, 1E-06);
            Segment curve7 = new Segment { Start = point9, End = point12 };
            Circle curve8 = CurveFactory.CreateArc(point11, point12, point10, 1E-06);
            // Measured from the last sharp corner, this straight is Coefficient5 long.
            Segment curve9 = new Segment { Start = point10, End = point10 + new Vector { X = profile.Coefficient5 - shift } };

            return new Path2 { Curves = new List<Curve3> { curve1, curve2, curve3, curve4, curve5, curve6, curve7, curve8, curve9 } };
        }

        /// <summary>
        /// Builds a profile laid out around the origin: the walls lie at X = ±(Coefficient2/2 -
        /// Coefficient5/2) and the bottom at Y = Coefficient5/2 - Coefficient1/2. Each top end
        /// curls over a half circle and drops into a straight. For example, Coefficient1 = 100,
        /// Coefficient2 = 60 and Coefficient5 = 2 give walls at X = ±29 and the bottom at Y = -49,
        /// whatever width is.
        /// </summary>
        private static Curve3 BuildProfile(this LinearSegment profile)
        {
            double width = ComputeRoundedValue((DetailedElement)profile);
            // The half circle spans 2·radius = width - Coefficient5, which brings point4 to X =
            // Coefficient5/2 - Coefficient2/2 independent of width.
            double radius = width / 2.0 - profile.Coefficient5 / 2.0;
            double offset = profile.Coefficient6 + profile.Coefficient5 / 2.0;

            // The first straight climbs from Y = Coefficient1/2 - Coefficient3 to Y =
            // Coefficient1/2 - width/2, so it is Coefficient3 - width/2 long.
            Point2 point1 = new Point2 { X = -profile.Coefficient2 / 2.0 + width - profile.Coefficient5 / 2.0, Y = profile.Coefficient1 / 2.0 - profile.Coefficient3 };

            Point2 point2 = point1 + new Vector { Y = profile.Coefficient3 - width / 2.0 };

            Point2 point3 = point2 + new Vector { X = -radius };

            Point2 point4 = point3 + new Vector { X = -radius };

            // point5 stops one offset above the bottom straight, where the lower left arc begins.
            Point2 point5 = point4 + new Vector { Y = -profile.Coefficient1 + width / 2.0 + offset + profile.Coefficient5 / 2.0 };

            Point2 point6 = point5 + new Vector { X = offset };

            Point2 point7 = point6 + new Vector { Y = -offset };

            // Adding the two offsets on either side makes the walls Coefficient2 - Coefficient5
            // apart.
            Point2 point8 = point7 + new Vector { X = profile.Coefficient2 - 2.0 * profile.Coefficient6 - 2.0 * profile.Coefficient5 };

            Point2 point9 = point8 + new Vector { Y = offset };

            Point2 point10 = point9 + new Vector { X = offset };

            Point2 point11 = point10 + new Vector { Y = profile.Coefficient1 - width / 2.0 - offset - profile.Coefficient5 / 2.0 };

            Point2 point12 = point11 + new Vector { X = -radius };

            Point2 point13 = point12 + new Vector { X = -radius };

            // The last straight drops from Y = Coefficient1/2 - width/2 to Y = Coefficient1/2 -
            // Coefficient4.
            Point2 point14 = point13 + new Vector { Y = -profile.Coefficient4 + width / 2.0 };

            Segment curve1 = new Segment { Start = point1, End = point2 };

            // point2 and point4 are opposite ends of a diameter of the circle around point3, so
            // either half joins them. Index 1 of the SplitCircle result selects the half that is
            // used.
            Curve3 curve2 = CurveExtensions2.SplitCircle(new Ray
            {
                Center = point3,
                Normal = Vector.UnitZ,
                Length = radius
            }, new List<Point2> { point2, point4 }, 1E-06)[1];

            Segment curve3 = new Segment { Start = point4, End = point5 };

            Circle curve4 = CurveFactory.CreateArc(point6, point5, point7, 1E-06);

            Segment curve5 = new Segment { Start = point7, End = point8 };

            Circle curve6 = CurveFactory.CreateArc(point9, point8, point10, 1E-06);

            Segment curve7 = new Segment { Start = point10, End = point11 };

            Curve3 curve8 = CurveExtensions2.SplitCircle(new Ray
            {
                Center = point12,
                Normal = Vector.UnitZ,
                Length = radius
            }, new List<Point2> { point11, point13 }, 1E-06)[1];

            Segment curve9 = new Segment { Start = point13, End = point14 };

            return new Path2 { Curves = new List<Curve3> { curve1, curve2, curve3, curve4, curve5, curve6, curve7, curve8, curve9 } };
        }

        private static Curve3 BuildProfile(this QuadraticSegment profile)
        {
            // The same width, radius and offset formulas as the previous method. Here the end
            // straights are tilted, so the top arcs turn through more than a half circle.
            double width = ComputeRoundedValue((DetailedElement)profile);
            double radius = width / 2.0 - profile.Coefficient5 / 2.0;
            double offset = profile.Coefficient6 + profile.Coefficient5 / 2.0;

            // 0.7853981633974483 is π/4 to double precision, the same angle used in the rotations
            // below.
            Point2 point1 = new Point2
            {
                X = -profile.Coefficient2 / 2.0 + (profile.Coefficient3 - profile.Coefficient5 / 2.0) * Math.Cos(0.7853981633974483),
                Y = profile.Coefficient1 / 2.0 - Math.Sin(0.7853981633974483) * profile.Coefficient3
            };

            // The lip is built as a segment of length Coefficient3 - width/2 pointing along -X.
            // Rotating it by -π/4 about its start turns its direction to (-1/√2, 1/√2), up and to
            // the left, without changing its length.
            Segment curve1 = CurveExtensions2.Rotate(new Segment
            {
                Start = point1,
                End = point1 + new Vector { X = -profile.Coefficient3 + width / 2.0 }
            }, point1, Vector.UnitZ, -0.7853981633974483);

            // point2 is read from curve1, so curve1 has to be built before the arc points. The
            // arcs themselves are created further down, once every point exists.
            Point2 point2 = curve1.End;

            // This places the centre point3 at point2 + radius·(-1/√2, -1/√2). Since point4 is one
            // radius along -X from point3, the arc runs from 45° to 180° around its centre, a 135°
            // turn.
            Point2 point3 = CurveExtensions2.Rotate(new Segment
            {
                Start = point2,
                End = point2 + new Vector { X = -radius }
            }, point2, Vector.UnitZ, 0.7853981633974483).End;

            Point2 point4 = point3 + new Vector { X = -radius };

            Point2 point5 = point4 + new Vector { Y = -profile.Coefficient1 + width / 2.0 + offset + profile.Coefficient5 / 2.0 };

            Point2 point6 = point5 + new Vector { X = offset };

            Point2 point7 = point6 + new Vector { Y = -offset };

            Point2 point8 = point7 + new Vector { X = profile.Coefficient2 - 2.0 * profile.Coefficient6 - 2.0 * profile.Coefficient5 };

            Point2 point9 = point8 + new Vector { Y = offset };

            Point2 point10 = point9 + new Vector { X = offset };

            Point2 point11 = point10 + new Vector { Y = profile.Coefficient1 - width / 2.0 - offset - profile.Coefficient5 / 2.0 };

            Point2 point12 = point11 + new Vector { X = -radius };

            // point13 = point12 + radius·(-1/√2, 1/√2), so the closing arc runs from point11, due
            // +X of its centre, to 135°.
            Point2 point13 = CurveExtensions2.Rotate(new Segment
            {
                Start = point12,
                End = point12 + new Vector { X = -radius }
            }, point12, Vector.UnitZ, -0.7853981633974483).End;

            // Rotating by +π/4 points this lip along (-1/√2, -1/√2), down and to the left. Its
            // length is Coefficient4 - width/2.
            Segment curve9 = CurveExtensions2.Rotate(new Segment
            {
                Start = point13,
                End = point13 + new Vector { X = -profile.Coefficient4 + width / 2.0 }
            }, point13, Vector.UnitZ, 0.7853981633974483);

            Circle curve2 = CurveFactory.CreateArc(point3, point2, point4, 1E-06);

            Segment curve3 = new Segment { Start = point4, End = point5 };

            Circle curve4 = CurveFactory.CreateArc(point6, point5, point7, 1E-06);

            Segment curve5 = new Segment { Start = point7, End = point8 };

            Circle curve6 = CurveFactory.CreateArc(point9, point8, point10, 1E-06);

            Segment curve7 = new Segment { Start = point10, End = point11 };

            Circle curve8 = CurveFactory.CreateArc(point12, point11, point13, 1E-06);

            return new Path2 { Curves = new List<Curve3> { curve1, curve2, curve3, curve4, curve5, curve6, curve7, curve8, curve9 } };
        }

        /// <summary>
        /// Walks a rounded rectangle with walls at X = ±(Coefficient2/2 - Coefficient5/2) and top
        /// and bottom at Y = ±(Coefficient1/2 - Coefficient5/2). It then keeps going past its start
        /// for one more corner and part of the top. From the bottom straight onward the path drops
        /// by Coefficient5 in Z, so the second pass lies under the first instead of on it.
        /// </summary>
        private static Curve3 BuildProfile(this SplineSegment profile)
        {
            double offset = profile.Coefficient6 + profile.Coefficient5 / 2.0;

            // The path starts on the right wall, Coefficient3 below Y = Coefficient1/2.
            Point2 point1 = new Point2 { X = profile.Coefficient2 / 2.0 - profile.Coefficient5 / 2.0, Y = profile.Coefficient1 / 2.0 - profile.Coefficient3 };

            Point2 point2 = point1 + new Vector { Y = profile.Coefficient3 - profile.Coefficient6 - profile.Coefficient5 };

            Point2 point3 = point2 + new Vector { X = -offset };

            Point2 point4 = point3 + new Vector { Y = offset };

            Point2 point5 = point4 + new Vector { X = -profile.Coefficient2 + 2.0 * profile.Coefficient6 + 2.0 * profile.Coefficient5 };

            Point2 point6 = point5 + new Vector { Y = -offset };

            Point2 point7 = point6 + new Vector { X = -offset };

            Point2 point8 = point7 + new Vector { Y = -profile.Coefficient1 + 2.0 * profile.Coefficient6 + 2.0 * profile.Coefficient5 };

            Point2 point9 = point8 + new Vector { X = offset };

            Point2 point10 = point9 + new Vector { Y = -offset };

            // The Z term makes curve7 run from Z = 0 down to Z = -Coefficient5. point12 and
            // point13 inherit that Z.
            Point2 point11 = point10 + new Vector { X = profile.Coefficient2 - 2.0 * profile.Coefficient6 - 2.0 * profile.Coefficient5, Z = -profile.Coefficient5 };

            Point2 point12 = point11 + new Vector { Y = offset };

            Point2 point13 = point12 + new Vector { X = offset };

            // point14 is point4 lowered by Coefficient5 and moved Coefficient4 - Coefficient6 -
            // Coefficient5 toward -X along the top.
            Point2 point14 = point4 + new Vector { X = -profile.Coefficient4 + profile.Coefficient6 + profile.Coefficient5, Z = -profile.Coefficient5 };

            Segment curve1 = new Segment { Start = point1, End = point2 };

            Circle curve2 = CurveFactory.CreateArc(point3, point2, point4, 1E-06);

            Segment curve3 = new Segment { Start = point4, End = point5 };

            Circle curve4 = CurveFactory.CreateArc(point6, point5, point7, 1E-06);

            Segment curve5 = new Segment { Start = point7, End = point8 };

            Circle curve6 = CurveFactory.CreateArc(point9, point8, point10, 1E-06);

            Segment curve7 = new Segment { Start = point10, End = point11 };

            Circle curve8 = CurveFactory.CreateArc(point12, point11, point13, 1E-06);

            // curve9 ends under point2, the end of curve1, so the repeated corner that follows
            // starts there.
            Segment curve9 = new Segment { Start = point13, End = point2 + new Vector { Z = -profile.Coefficient5 } };

            Segment curve10 = new Segment { Start = point4 + new Vector { Z = -profile.Coefficient5 }, End = point14 };

            // Eleven curves: the translated copy of curve2 repeats the first corner Coefficient5
            // lower, and curve10 then continues along the top.
            return new Path2 { Curves = new List<Curve3> { curve1, curve2, curve3, curve4, curve5, curve6, curve7, curve8, curve9, CurveExtensions2.Translate(curve2, new Vector { Z = -profile.Coefficient5 }), curve10 } };
        }

        /// <summary>
        /// Builds the same loop and overlap as the previous method. Here the opening lip rises at
        /// 45° into a 135° arc, and the overlap ends in a closing arc and a lip tilted the other
        /// way.
        /// </summary>
        private static Curve3 BuildProfile(this BezierSegment profile)
        {
            double offset = profile.Coefficient6 + profile.Coefficient5 / 2.0;

            Point2 point1 = new Point2
            {
                X = profile.Coefficient2 / 2.0 - (profile.Coefficient3 - profile.Coefficient5 / 2.0) * Math.Cos(0.7853981633974483),
                Y = profile.Coefficient1 / 2.0 - profile.Coefficient3 * Math.Sin(0.7853981633974483)
            };

            // The straight of length Coefficient3 - Coefficient6 - Coefficient5 is rotated by +π/4
            // about its start, so it runs along (1/√2, 1/√2).
            Segment curve1 = CurveExtensions2.Rotate(new Segment
            {
                Start = point1,
                End = point1 + new Vector { X = profile.Coefficient3 - profile.Coefficient6 - profile.Coefficient5 }
            }, point1, Vector.UnitZ, 0.7853981633974483);

            Point2 point2 = curve1.End;

            // This places the centre point3 at point2 + offset·(-1/√2, 1/√2). point4 then sits
            // directly above the centre, so the first arc turns 135°.
            Point2 point3 = CurveExtensions2.Rotate(new Segment
            {
                Start = point2,
                End = point2 + new Vector { X = -offset }
            }, point2, Vector.UnitZ, -0.7853981633974483).End;

            Point2 point4 = point3 + new Vector { Y = offset };

            Point2 point5 = point4 + new Vector { X = -profile.Coefficient2 + 2.0 * profile.Coefficient6 + 2.0 * profile.Coefficient5 };

            Point2 point6 = point5 + new Vector { Y = -offset };

            Point2 point7 = point6 + new Vector { X = -offset };

            Point2 point8 = point7 + new Vector { Y = -profile.Coefficient1 + 2.0 * profile.Coefficient6 + 2.0 * profile.Coefficient5 };

            Point2 point9 = point8 + new Vector { X = offset };

            Point2 point10 = point9 + new Vector { Y = -offset };

            Point2 point11 = point10 + new Vector { X = profile.Coefficient2 - 2.0 * profile.Coefficient6 - 2.0 * profile.Coefficient5, Z = -profile.Coefficient5 };

            Point2 point12 = point11 + new Vector { Y = offset };

            Point2 point13 = point12 + new Vector { X = offset };

            // point14 climbs the right wall at Z = -Coefficient5, inherited from point11.
            Point2 point14 = point13 + new Vector { Y = profile.Coefficient1 - 2.0 * profile.Coefficient6 - 2.0 * profile.Coefficient5 };

            // point4 is lowered by Coefficient5 and then turned +π/4 about point3. This puts
            // point15 at 135° around the lowered centre and leaves its Z unchanged.
            Point2 point15 = CurveExtensions2.Rotate(CurveExtensions2.Translate(point4, new Vector { Z = -profile.Coefficient5 }), point3, Vector.UnitZ, 0.7853981633974483);

            Point2 point16 = point15 + new Vector { X = -profile.Coefficient4 + profile.Coefficient6 + profile.Coefficient5 };

            Circle curve2 = CurveFactory.CreateArc(point3, point2, point4, 1E-06);

            Segment curve3 = new Segment { Start = point4, End = point5 };

            Circle curve4 = CurveFactory.CreateArc(point6, point5, point7, 1E-06);

            Segment curve5 = new Segment { Start = point7, End = point8 };

            Circle curve6 = CurveFactory.CreateArc(point9, point8, point10, 1E-06);

            Segment curve7 = new Segment { Start = point10, End = point11 };

            Circle curve8 = CurveFactory.CreateArc(point12, point11, point13, 1E-06);

            Segment curve9 = new Segment { Start = point13, End = point14 };

            // The closing arc reuses the first arc's centre, lowered by Coefficient5, and runs
            // from point14 to point15.
            Circle curve10 = CurveFactory.CreateArc(point3 + new Vector { Z = -profile.Coefficient5 }, point14, point15, 1E-06);

            // The segment of length Coefficient4 - Coefficient6 - Coefficient5 along -X is rotated
            // by +π/4, so it leaves point15 along (-1/√2, -1/√2).
            Segment curve11 = CurveExtensions2.Rotate(new Segment { Start = point15, End = point16 }, point15, Vector.UnitZ, 0.7853981633974483);

            return new Path2 { Curves = new List<Curve3> { curve1, curve2, curve3, curve4, curve5, curve6, curve7, curve8, curve9, curve10, curve11 } };
        }
    }
}
