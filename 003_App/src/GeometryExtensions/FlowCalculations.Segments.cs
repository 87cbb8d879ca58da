/*
 * Builds profile paths as Path2 chains of straight Segments and arcs from
 * CurveFactory.ArcFromCenter. Each Create* method walks a chain of points, most of them offset
 * from the previous point by an axis-aligned vector, and places each arc centre one radius away
 * from both of its ends. In the flange, web and cap paths one segment drops the Z level by a
 * coefficient, and the curves after it continue or repeat the outline at that lower level.
 * Discretize samples a curve into a Polyline whose Z falls linearly, which gives the rounded and
 * dashed paths their pitch. The public methods at the end filter and cast lists, and sum
 * ComputeAmount over segments that rise above a shifted axis.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Geometry;
using App.Core;
using Charting.Panels;
using App.Curves;
using Geometry.Model;
using Charting.Filters;
using Portfolio2;
using Contouring.Text;
using Diagnostics2;
using Summaries;

namespace GeometryExtensions
{
    public static partial class FlowCalculations
    {
        /// <summary>
        /// Chains 11 curves so that each one starts where the previous one ends: from the origin,
        /// round a corner, along X, over a fillet and a tangent line to a second fillet, then down
        /// by Coefficient7 in Z and back to finish one level lower.
        /// </summary>
        private static Curve3 CreateFlangeSegments(
            this ControlPoints input)
        {
            // The fillet radius is measured to the middle of the wall, so half of Coefficient7 is
            // added. For example, Coefficient8 = 4 and Coefficient7 = 2 give a radius of 5.
            var radius = input.Coefficient8 + input.Coefficient7 / 2;

            // Math.Acos returns NaN when the ratio is outside [-1, 1], and the NaN then spreads
            // into inset and point11. With Coefficient1 = 30, Coefficient3 = 20, Coefficient2 = 29
            // and Coefficient7 = 2, the radius is 5 and the angle is acos(10 / 20) = π/3.
            var angle
                = Math.Acos((input.Coefficient1 - input.Coefficient3) / (input.Coefficient2 - input.Coefficient7 - radius - input.Coefficient7));
            // Continuing that example, inset = (4 + 2) · sin(π/3) / 2 ≈ 2.598, and it shortens the
            // X run to point11.
            var inset = (input.Coefficient8 + input.Coefficient7) * Math.Sin(angle) / 2;

            var origin = new Point2();

            var point1 = origin + new Vector
            {
                Y = -input.Coefficient6 + radius + input.Coefficient7 / 2
            };
            var point2 = point1 + new Vector
            {
                X = radius
            };
            var point3 = point2 + new Vector
            {
                Y = -radius
            };
            var point4 = point3 + new Vector
            {
                X = input.Coefficient1 - 2 * input.Coefficient7 - 2 * input.Coefficient8
            };
            var point5 = point4 + new Vector
            {
                Y = radius
            };
            // point6 sits one Coefficient7 below Z = 0. It is the far end of the final segment.
            var point6 = origin + new Vector
            {
                X = input.Coefficient5 - input.Coefficient7 / 2,
                Y = -input.Coefficient6 + input.Coefficient7 / 2,
                Z = -input.Coefficient7
            };
            // The X offset cancels point6.X down to radius, so point7 equals point3 lowered by
            // Coefficient7. The translated copy of arc1 therefore ends exactly where line6 starts.
            var point7 = point6 + new Vector
            {
                X = -input.Coefficient5 + radius + input.Coefficient7 / 2
            };
            // point8 and everything after it up to point10 lie on the lower Z level.
            var point8 = point1 + new Vector
            {
                Y = input.Coefficient2 - 2 * radius - input.Coefficient7,
                Z = -input.Coefficient7
            };
            var point9 = point8 + new Vector
            {
                X = radius
            };
            var point10 = point9 + new Vector
            {
                Y = radius
            };
            var point11 = point10 + new Vector
            {
                // The +Coefficient7 in Z brings point11, and so point12, back to Z = 0. As a
                // result, line4 from point11 to point10 is the segment that drops the path to the
                // lower level.
                X = input.Coefficient3 - input.Coefficient8 - input.Coefficient7 - inset,
                Z = input.Coefficient7
            };
            var point12 = point11 + new Vector
            {
                Y = -radius
            };

            // Both circles share the same radius. This is why the two rotated points below lie on
            // a common outer tangent.
            var circle1 = new Ray
            {
                Center = point5,
                Normal = Vector.UnitZ,
                Length = radius
            };
            var circle2 = new Ray
            {
                Center = point12,
                Normal = Vector.UnitZ,
                Length = radius
            };

            // The point on each circle nearest the other centre is rotated a quarter turn. The two
            // rotations end up offset by the same perpendicular vector, because rotating the
            // reversed direction by +π/2 equals rotating the forward direction by -π/2. line3
            // therefore runs parallel to the line between the centres and touches both circles.
            var tangent1 = CurveExtensions2.Rotate(GeometryExtensions3.ClosestPoint(circle1, point12, 1e-6), point5, Vector.UnitZ,
                -Math.PI / 2);
            var tangent2 = CurveExtensions2.Rotate(GeometryExtensions3.ClosestPoint(circle2, point5, 1e-6), point12, Vector.UnitZ,
                Math.PI / 2);

            var line1 = new Segment
            {
                Start = origin,
                End = point1
            };
            var arc1 = CurveFactory.ArcFromCenter(point2, point1, point3, 1e-6);
            var line2 = new Segment
            {
                Start = point3,
                End = point4
            };
            // arc2 runs from point4 to the tangent point on circle1. Both points lie one radius
            // from point5.
            var arc2 = CurveFactory.ArcFromCenter(point5, point4, tangent1, 1e-6);
            var line3 = new Segment
            {
                Start = tangent1,
                End = tangent2
            };
            var arc3 = CurveFactory.ArcFromCenter(point12, tangent2, point11, 1e-6);
            // line4 is the only curve that changes Z, stepping from 0 at point11 down to
            // -Coefficient7 at point10.
            var line4 = new Segment
            {
                Start = point11,
                End = point10
            };
            var arc4 = CurveFactory.ArcFromCenter(point9, point10, point8, 1e-6);
            // line5 ends at point1 lowered by Coefficient7, which is where the translated arc1 in
            // the list begins.
            var line5 = new Segment
            {
                Start = point8,
                End = point1 + new Vector
                {
                    Z = -input.Coefficient7
                }
            };
            var line6 = new Segment
            {
                Start = point7,
                End = point6
            };

            // The order of the list is the order of the path. Reordering it would break the
            // end-to-start continuity traced above.
            return new Path2
            {
                Curves = new List<Curve3>
                {
                    line1,
                    arc1,
                    line2,
                    arc2,
                    line3,
                    arc3,
                    line4,
                    arc4,
                    line5,
                    CurveExtensions2.Translate(arc1, new Vector { Z = -input.Coefficient7 }),
                    line6
                }
            };
        }

        /// <summary>
        /// Traces a rectangle with four rounded corners along the wall centreline, symmetric about
        /// both axes. It steps down by Coefficient5 on line4, closes the loop at that level,
        /// repeats the first corner and side, and ends with a short leg along Y.
        /// </summary>
        private static Curve3 CreateWebSegments(
            this RampSegment input)
        {
            // For example, Coefficient6 = 6 and Coefficient5 = 4 give a radius of 8.
            var radius = input.Coefficient6 + input.Coefficient5 / 2;

            // start lies half a wall in from the right edge at X = Coefficient2 / 2. With
            // Coefficient1 = 100 and Coefficient2 = 60, the corner centres work out to X = ±20 and
            // Y = ±40.
            var start = new Point2
            {
                X = input.Coefficient2 / 2 - input.Coefficient5 / 2,
                Y = input.Coefficient1 / 2 - input.Coefficient4
            };
            var point1 = start + new Vector
            {
                Y = input.Coefficient4 - input.Coefficient6 - input.Coefficient5
            };
            var point2 = point1 + new Vector
            {
                X = -radius
            };
            var point3 = point2 + new Vector
            {
                Y = radius
            };
            var point4 = point3 + new Vector
            {
                X = -input.Coefficient2 + 2 * input.Coefficient6 + 2 * input.Coefficient5
            };
            var point5 = point4 + new Vector
            {
                Y = -radius
            };
            var point6 = point5 + new Vector
            {
                X = -radius
            };
            var point7 = point6 + new Vector
            {
                // point6.Y equals Coefficient1 / 2 - Coefficient6 - Coefficient5, so this run ends
                // at the mirror height -(Coefficient1 / 2 - Coefficient6 - Coefficient5).
                Y = -input.Coefficient1 + 2 * input.Coefficient6 + 2 * input.Coefficient5
            };
            var point8 = point7 + new Vector
            {
                X = radius
            };
            var point9 = point8 + new Vector
            {
                Y = -radius
            };
            // The Z offset here makes line4 the segment that descends to the lower level. Every
            // point computed after point10 inherits that Z.
            var point10 = point9 + new Vector
            {
                X = input.Coefficient2 - 2 * input.Coefficient6 - 2 * input.Coefficient5,
                Z = -input.Coefficient5
            };
            var point11 = point10 + new Vector
            {
                Y = radius
            };
            var point12 = point11 + new Vector
            {
                X = radius
            };
            // point13 is point1 on the lower level, so line5 closes the loop directly under the
            // start of arc1.
            var point13 = point1 + new Vector
            {
                Z = -input.Coefficient5
            };
            // point14 ends at Y = Coefficient1 / 2 - Coefficient3 on the lower level.
            var point14 = point6 + new Vector
            {
                Y = -input.Coefficient3 + input.Coefficient6 + input.Coefficient5,
                Z = -input.Coefficient5
            };

            var line1 = new Segment
            {
                Start = start,
                End = point1
            };
            var arc1 = CurveFactory.ArcFromCenter(point2, point1, point3, 1e-6);
            var line2 = new Segment
            {
                Start = point3,
                End = point4
            };
            var arc2 = CurveFactory.ArcFromCenter(point5, point4, point6, 1e-6);
            var line3 = new Segment
            {
                Start = point6,
                End = point7
            };
            var arc3 = CurveFactory.ArcFromCenter(point8, point7, point9, 1e-6);
            var line4 = new Segment
            {
                Start = point9,
                End = point10
            };
            var arc4 = CurveFactory.ArcFromCenter(point11, point10, point12, 1e-6);
            var line5 = new Segment
            {
                Start = point12,
                End = point13
            };
            // This starts at point6 on the lower level, which is where the translated arc2 ends.
            var line6 = new Segment
            {
                Start = point6 + new Vector
                {
                    Z = -input.Coefficient5
                },
                End = point14
            };

            // The three translated curves repeat arc1, line2 and arc2 one level down, so the path
            // runs past its starting corner before line6.
            return new Path2
            {
                Curves = new List<Curve3>
                {
                    line1,
                    arc1,
                    line2,
                    arc2,
                    line3,
                    arc3,
                    line4,
                    arc4,
                    line5,
                    CurveExtensions2.Translate(arc1, new Vector { Z = -input.Coefficient5 }),
                    CurveExtensions2.Translate(line2, new Vector { Z = -input.Coefficient5 }),
                    CurveExtensions2.Translate(arc2, new Vector { Z = -input.Coefficient5 }),
                    line6
                }
            };
        }

        /// <summary>
        /// Starts with a run along X from the origin, then follows six rounded corners. Each arc
        /// centre lies one radius along both neighbouring runs. line5 drops the path by
        /// Coefficient7 in Z, and the last three curves stay at that level.
        /// </summary>
        private static Curve3 CreateCapSegments(
            this PolynomialCoefficients input)
        {
            // For example, Coefficient8 = 3 and Coefficient7 = 2 give a radius of 4.
            var radius = input.Coefficient8 + input.Coefficient7 / 2;

            // line1 runs from the origin in -X and stops one fillet short of X = -Coefficient1 +
            // Coefficient7 / 2, the X value that point2 reaches.
            var start = new Point2
            {
                X = -input.Coefficient1 + input.Coefficient7 + input.Coefficient8
            };
            var point1 = start + new Vector
            {
                Y = -radius
            };
            var point2 = point1 + new Vector
            {
                X = -radius
            };
            var point3 = point2 + new Vector
            {
                Y = -input.Coefficient2 + 2 * input.Coefficient7 + 2 * input.Coefficient8
            };
            var point4 = point3 + new Vector
            {
                X = radius
            };
            var point5 = point4 + new Vector
            {
                Y = -radius
            };
            var point6 = point5 + new Vector
            {
                X = input.Coefficient3 - 2 * input.Coefficient8 - 2 * input.Coefficient7
            };
            var point7 = point6 + new Vector
            {
                Y = radius
            };
            var point8 = point7 + new Vector
            {
                X = radius
            };
            var point9 = point8 + new Vector
            {
                Y = input.Coefficient4 - 2 * input.Coefficient7 - 2 * input.Coefficient8
            };
            var point10 = point9 + new Vector
            {
                X = -radius
            };
            var point11 = point10 + new Vector
            {
                Y = radius
            };
            // This Z offset makes line5 the descending segment, so point12 through point17 all sit
            // Coefficient7 lower.
            var point12 = point11 + new Vector
            {
                X = -input.Coefficient5 + 2 * input.Coefficient7 + 2 * input.Coefficient8,
                Z = -input.Coefficient7
            };
            var point13 = point12 + new Vector
            {
                Y = -radius
            };
            var point14 = point13 + new Vector
            {
                X = -radius
            };
            var point15 = point14 + new Vector
            {
                Y = -input.Coefficient4 + 2 * input.Coefficient8 + 2 * input.Coefficient7
            };
            var point16 = point15 + new Vector
            {
                X = radius
            };
            var point17 = point16 + new Vector
            {
                Y = -radius
            };

            var line1 = new Segment
            {
                Start = new Point2(),
                End = start
            };
            var arc1 = CurveFactory.ArcFromCenter(point1, start, point2, 1e-6);
            var line2 = new Segment
            {
                Start = point2,
                End = point3
            };
            var arc2 = CurveFactory.ArcFromCenter(point4, point3, point5, 1e-6);
            var line3 = new Segment
            {
                Start = point5,
                End = point6
            };
            var arc3 = CurveFactory.ArcFromCenter(point7, point6, point8, 1e-6);
            var line4 = new Segment
            {
                Start = point8,
                End = point9
            };
            var arc4 = CurveFactory.ArcFromCenter(point10, point9, point11, 1e-6);
            var line5 = new Segment
            {
                Start = point11,
                End = point12
            };
            var arc5 = CurveFactory.ArcFromCenter(point13, point12, point14, 1e-6);
            var line6 = new Segment
            {
                Start = point14,
                End = point15
            };
            var arc6 = CurveFactory.ArcFromCenter(point16, point15, point17, 1e-6);
            // The last leg runs in +X from point17, with a length of Coefficient6 - Coefficient7 -
            // Coefficient8.
            var line7 = new Segment
            {
                Start = point17,
                End = point17 + new Vector
                {
                    X = input.Coefficient6 - input.Coefficient7 - input.Coefficient8
                }
            };

            // Consecutive curves share endpoints in this order. Reordering the list would break
            // the chain.
            return new Path2
            {
                Curves = new List<Curve3>
                {
                    line1,
                    arc1,
                    line2,
                    arc2,
                    line3,
                    arc3,
                    line4,
                    arc4,
                    line5,
                    arc5,
                    line6,
                    arc6,
                    line7
                }
            };
        }

        /// <summary>
        /// Returns a single arc whose two ends are mirror images across the Y axis. Both ends are
        /// therefore equally far from a centre on that axis for any coefficients.
        /// </summary>
        private static Curve3 CreateDiagonalSegments(
            this EdgeValues input)
        {
            var angle = Math.PI / 4;
            // sin(π/4) ≈ 0.7071. With Coefficient2 = 10 and Coefficient5 = 4, start = (-6.414,
            // 1.414) and end = (6.414, 1.414).
            var start = new Point2
            {
                X = -input.Coefficient2 / 2 - input.Coefficient5 / 2 * Math.Sin(angle),
                Y = input.Coefficient5 / 2 * Math.Sin(angle)
            };
            var end = start + new Vector
            {
                X = input.Coefficient2 + input.Coefficient5 * Math.Sin(angle)
            };

            // The centre is on the Y axis at Y = Coefficient3 - Coefficient4, below or above the
            // ends depending on the sign.
            return CurveFactory.ArcFromCenter(
                new Point2
                {
                    Y = input.Coefficient3 - input.Coefficient4
                },
                start,
                end,
                1e-6);
        }

        /// <summary>
        /// Splits a circle at two points that are mirrored across the Y axis. One piece stays a
        /// flat arc, the other is sampled into a ramp that descends by Coefficient3, and a copy of
        /// the flat arc is shifted down by Coefficient3 so the ramp links the two levels.
        /// </summary>
        private static Curve3 CreateRoundedSegments(
            this PairValues input)
        {
            // Coefficient2 / Coefficient1 is used directly as an angle in radians. With doubles, a
            // zero Coefficient1 gives infinity or NaN rather than an exception.
            var ratio = input.Coefficient2 / input.Coefficient1;
            // For example, Coefficient1 = 20 and Coefficient3 = 2 give a radius of 9. With ratio =
            // 0.5, first = (9 · 0.479, -9 · 0.878) ≈ (4.31, -7.90), an angle of 0.5 measured from
            // the -Y direction.
            var radius = input.Coefficient1 / 2 - input.Coefficient3 / 2;
            var center = new Point2();
            var first = new Point2
            {
                X = radius * Math.Sin(ratio),
                Y = -radius * Math.Cos(ratio)
            };
            var second = CurveExtensions2.Mirror(first, Line2.YAxis);
            var pieces = CurveExtensions2.SplitCircle(
                new Ray
                {
                    Center = center,
                    Normal = Vector.UnitZ,
                    Length = radius
                },
                new List<Point2>
                {
                    first,
                    second
                },
                1e-6);
            // Indexes 0 and 1 assume SplitCircle returned at least two pieces. The second piece
            // gets 100 steps, which is 101 points.
            var arc = pieces[0];
            var sampled = Discretize(pieces[1], 100, -input.Coefficient3);

            return new Path2
            {
                Curves = new List<Curve3>
                {
                    arc,
                    sampled,
                    CurveExtensions2.TranslateDynamic(arc, new Vector { Z = -input.Coefficient3 })
                }
            };
        }

        /// <summary>
        /// Winds a circle down in Z by Coefficient2 per full turn, for Coefficient3 turns in total.
        /// The fractional part of the turn count is split into two equal partial arcs, one at each
        /// end of the whole turns.
        /// </summary>
        private static Curve3 CreateDashedSegments(
            this FiveValues input)
        {
            var origin = new Point2();
            // The radius is measured to the middle of the wall, so it is half of the difference
            // between the outer size and the wall thickness.
            var radius = input.Coefficient1 / 2 - input.Coefficient4 / 2;
            // For example, Coefficient3 = 2.5 gives fraction = 0.5 and radians = π/2, so the split
            // points lie a quarter turn either side of top.
            var fraction = input.Coefficient3 - Math.Floor(input.Coefficient3);
            var radians = Math.PI * fraction;
            var top = new Point2
            {
                Y = radius
            };
            List<Curve3> curves = new List<Curve3>();
            Curve3 firstCurve = null;
            Curve3 lastCurve = null;
            // With a whole number of turns, firstCurve and lastCurve stay null and are never added
            // to the list.
            if (fraction != 0)
            {
                var rotatedUp = CurveExtensions2.Rotate(top, origin, Vector.UnitZ, radians);
                var rotatedDown = CurveExtensions2.Rotate(top, origin, Vector.UnitZ, -radians);
                var pieces = CurveExtensions2.SplitCircle(
                    new Ray
                    {
                        Center = origin,
                        Normal = Vector.UnitZ,
                        Length = radius
                    },
                    new List<Point2>
                    {
                        rotatedUp,
                        top,
                        rotatedDown
                    },
                    1e-6);
                // The drop of Coefficient2 · fraction / 2 covers half the fractional turn. Each
                // arc between top and one rotated point spans π · fraction radians.
                firstCurve = Discretize(CurveExtensions2.ToPlanar(pieces[0]), 25, -input.Coefficient2 * fraction / 2);
                // Shifting to Z = -Coefficient2 · (Coefficient3 - fraction / 2) makes this piece
                // start where the last whole turn ends. With Coefficient2 = 10 and Coefficient3 =
                // 2.5, that is -22.5, and the piece then drops to -25, which equals -Coefficient2
                // · Coefficient3.
                lastCurve = Discretize(CurveExtensions2.TranslateDynamic(CurveExtensions2.ToPlanar(pieces[2]), new Vector
                {
                    Z = -input.Coefficient2 * (input.Coefficient3 - fraction / 2)
                }), 25, -input.Coefficient2 * fraction / 2);
                curves.Add(firstCurve);
            }

            // The whole turns start below the first partial arc. With a whole turn count, this Z
            // is 0.
            var center = origin + new Vector
            {
                Z = -input.Coefficient2 * fraction / 2
            };
            // Coefficient3 - fraction is the whole number of turns. For 2.5, the loop runs twice.
            for (var i = 0; i < input.Coefficient3 - fraction; i++)
            {
                var split = CurveExtensions2.SplitCircle(
                    new Ray
                    {
                        Center = center,
                        Normal = Vector.UnitZ,
                        Length = radius
                    },
                    new List<Point2>
                    {
                        center + new Vector { Y = radius }
                    },
                    1e-6);

                // The single split point opens the circle at its top, and 100 steps sample one
                // full turn falling by Coefficient2.
                var sampled = Discretize(CurveExtensions2.ToPlanar(split[0]),
                    100, -input.Coefficient2);
                curves.Add(sampled);
                // Moving the centre down one pitch makes the next turn start where this one ended.
                center = CurveExtensions2.Translate(center, new Vector
                {
                    Z = -input.Coefficient2
                });
            }

            // The closing partial arc is added only after the whole turns, which keeps the Z order
            // monotonic.
            if (fraction != 0) curves.Add(lastCurve);

            return new Path2
            {
                Curves = curves
            };
        }

        /// <summary>
        /// Builds a rounded path that leaves the XY plane. arc1 and arc4 turn in the YZ plane,
        /// while arc2 and arc3 turn in XY. Vertical legs at each end give it a U shape over the X-Y
        /// run.
        /// </summary>
        private static Curve3 CreateSlotSegments(
            this ShiftedValues input)
        {
            var radius = input.Coefficient6 + input.Coefficient5 / 2;
            // For example, Coefficient5 = 2 and Coefficient6 = 3 give a radius of 4. line1 rises
            // from the origin to Z = Coefficient3 - 5, where the first bend begins.
            var start = new Point2
            {
                Z = input.Coefficient3 - input.Coefficient5 - input.Coefficient6
            };
            var point1 = start + new Vector
            {
                Y = radius
            };
            // point1 is the centre of arc1. Going along Y and then along Z keeps both ends of arc1
            // one radius from that centre.
            var point2 = point1 + new Vector
            {
                Z = radius
            };
            var point3 = point2 + new Vector
            {
                Y = input.Coefficient2 - 2 * input.Coefficient5 - 2 * input.Coefficient6
            };
            var point4 = point3 + new Vector
            {
                X = radius
            };
            var point5 = point4 + new Vector
            {
                Y = radius
            };
            // This X run is shortened by two wall thicknesses and two fillets, one at each corner.
            var point6 = point5 + new Vector
            {
                X = input.Coefficient1 - 2 * input.Coefficient5 - 2 * input.Coefficient6
            };
            var point7 = point6 + new Vector
            {
                Y = -radius
            };
            var point8 = point7 + new Vector
            {
                X = radius
            };
            var point9 = point8 + new Vector
            {
                Y = -input.Coefficient2 + 2 * input.Coefficient5 + 2 * input.Coefficient6
            };
            var point10 = point9 + new Vector
            {
                Z = radius
            };
            var point11 = point10 + new Vector
            {
                Y = -radius
            };
            var line1 = new Segment
            {
                Start = new Point2(),
                End = start
            };
            var arc1 = CurveFactory.ArcFromCenter(point1, start, point2, 1e-6);
            var line2 = new Segment
            {
                Start = point2,
                End = point3
            };
            var arc2 = CurveFactory.ArcFromCenter(point4, point3, point5, 1e-6);
            var line3 = new Segment
            {
                Start = point5,
                End = point6
            };
            var arc3 = CurveFactory.ArcFromCenter(point7, point6, point8, 1e-6);
            var line4 = new Segment
            {
                Start = point8,
                End = point9
            };
            // point10 is one radius above point9, so arc4 turns from the Y direction back up into
            // Z.
            var arc4 = CurveFactory.ArcFromCenter(point10, point9, point11, 1e-6);
            // The final vertical leg rises by Coefficient4 - Coefficient5 - Coefficient6 from
            // point11.
            var line5 = new Segment
            {
                Start = point11,
                End = point11 + new Vector
                {
                    Z = input.Coefficient4 - input.Coefficient5 - input.Coefficient6
                }
            };

            return new Path2
            {
                Curves = new List<Curve3>
                {
                    line1,
                    arc1,
                    line2,
                    arc2,
                    line3,
                    arc3,
                    line4,
                    arc4,
                    line5
                }
            };
        }

        private static Curve3 GetSegment(this WeightedPosition input) => input.Instrument;

        /// <summary>
        /// Returns the two points where lines through targetPoint touch a circle of radius offset
        /// centred on origin. With origin (0,0), targetPoint (2,0) and offset 1, the angle is
        /// acos(0.5) = π/3, giving (0.5, ±0.866).
        /// </summary>
        private static List<Point2> TangentPoints(
            this Point2 origin, Point2 targetPoint, double offset)
        {
            var dist = GeometryExtensions3.Distance(
                origin,
                targetPoint);

            // The angle at the centre between the direction to the target and the direction to a
            // touching point has cosine offset / dist. It is NaN when the target lies inside the
            // circle or when dist is 0.
            var angleOffset = Math.Acos(offset / dist);

            var baseAngle = Math.Atan2(
                targetPoint.Y - origin.Y,
                targetPoint.X - origin.X);

            var firstAngle = baseAngle + angleOffset;
            var secondAngle = baseAngle - angleOffset;

            // The two points lie one radius from origin, symmetric about the direction to
            // targetPoint.
            var first = new Point2
            {
                X = origin.X + offset * Math.Cos(firstAngle),
                Y = origin.Y + offset * Math.Sin(firstAngle)
            };
            var second = new Point2
            {
                X = origin.X + offset * Math.Cos(secondAngle),
                Y = origin.Y + offset * Math.Sin(secondAngle)
            };

            // Potential solutions
            return new List<Point2>
            {
                first,
                second
            };
        }

        /// <summary>
        /// Samples steps + 1 points evenly from parameter 0 to 1. Each point's Z is lowered in
        /// proportion, so the last point is moved by exactly height. steps must be positive.
        /// </summary>
        private static Polyline Discretize(this Curve3 curve, int steps, double height)
        {
            // The cast to double avoids integer division. For steps = 4, t takes the values 0,
            // 0.25, 0.5, 0.75 and 1.
            IEnumerable<double> range = Enumerable.Range(0, steps + 1)
                .Select(i => (double)i / steps);

            List<Point2> points = new List<Point2>();
            foreach (double t in range)
            {
                // With height = -8 and steps = 4, the Z offsets are 0, -2, -4, -6 and -8, added to
                // each point on the curve.
                points.Add(GeometryExtensions3.PointAt(curve, t) + new Vector
                {
                    Z = t * height
                });
            }

            return new Polyline
            {
                Points = points
            };
        }

        /// <summary>
        /// Logs an error and returns null, so callers receive no curve for this element.
        /// </summary>
        private static Curve3 CreateEmptySegment(
            DetailedElement element)
        {
            Logger.LogError(StringTable.GetString3794());

            return null;
        }

        /// <summary>
        /// Keeps the entries whose MatchesTarget accepts typeName and returns them as a new list.
        /// The input list is not changed.
        /// </summary>
        public static List<EntryList> FilterByName(
            this List<EntryList> parameters,
            string typeName)
        {
            var filter = new TargetFilter
            {
                TargetId = typeName
            };
            return parameters.Where(filter.MatchesTarget).ToList();
        }

        /// <summary>
        /// The as cast gives null for any element that is not a FilteredTarget, so the output has
        /// one entry for each element that FilterByType returned.
        /// </summary>
        public static List<FilteredTarget> CastToRegions(
            this List<IResettable> profiles)
        {
            profiles = Cloner.FilterByType(
                profiles,
                typeof(FilteredTarget));

            List<FilteredTarget> output = new List<FilteredTarget>();
            foreach (var prof in profiles)
                output.Add(prof as FilteredTarget);

            return output;
        }

        /// <summary>
        /// Sums ComputeAmount over segments running from an axis up to each operation's selected
        /// point. Only points above their projection count, and every guard failure returns 0.
        /// </summary>
        public static double ComputeClippedArea(
            this OwnedFilter profile,
            List<DataItem> operations,
            double e = 1e-9)
        {
            // A null profile, a null or empty operations list, or any operation accepted by
            // IsRsEligible ends the method with 0.
            if (ReportIfNull(
                    profile,
                    StringTable.GetString1(),
                    StringTable.GetString3795()))
                return 0;

            if (Cloner.ReportIfNullOrEmpty(
                    operations,
                    StringTable.GetString1(),
                    StringTable.GetString3795()))
                return 0;

            // A single eligible operation makes the total 0, even when the other operations would
            // contribute.
            if (operations.Any(DelegateCache.Instance.IsRsEligible))
                return 0;

            if (!ValidateFitAgainstSamples(
                    profile,
                    operations,
                    e))
            {
                Logger.LogError(
                    StringTable.GetString3796());
                return 0;
            }

            var points = operations
                .Select(DelegateCache.Instance.SelectLastByDmu)
                .ToList();
            // Flipping the axis so that its Z component is non-negative makes moving the origin
            // along -Direction shift it in the same vertical sense for either input orientation.
            var axis = GeometryExtensions2.ToAxis(profile.Owner, 1e-6);
            if (axis.Direction.Z < 0)
                axis.Direction *= -1;

            // The origin moves back along the axis by the weight of the profile's filter, which
            // lowers the reference line.
            axis.Origin -= axis.Direction * ToWeight(profile.Filter);

            var offLoading = 0.0;

            // points was built with Select over operations, so index i pairs each point with its
            // own operation.
            for (int i = 0; i < points.Count; i++)
            {
                // Data is assigned on the value returned by Cloner.Clone rather than on
                // operations[i] itself.
                var item = Cloner.Clone(operations[i]);
                var pt = points[i];
                var ptOnLine = CurveExtensions2.ProjectPointOntoLine(pt, axis);

                // Points at or below their projection add nothing. Only the part above the axis
                // contributes.
                if (pt.Z > ptOnLine.Z)
                {
                    item.Data = new Segment
                    {
                        Start = ptOnLine,
                        End = pt
                    };
                    // The explicit cast throws InvalidCastException if the clone is not a
                    // BodyBase.
                    offLoading += ComputeAmount((BodyBase)item);
                }
            }

            return offLoading;
        }

        /// <summary>
        /// Casting to dynamic makes the runtime choose the ToCashFlows overload from the actual
        /// type of the argument. If no overload fits, a RuntimeBinderException is thrown.
        /// </summary>
        public static List<Polyline> ToSketchList(
            this SummaryInput wcsGeneralSchedule)
        {
            return FlowCalculations.ToCashFlows((dynamic)wcsGeneralSchedule);
        }
    }
}
