/*
 * Builds bent centerline profiles as CompositePath objects from blocks of dimensions, with one
 * private extension method per block type. Each method derives a corner offset from one dimension
 * plus half of another. It then walks a chain of points using Vector3 steps or CurveBuilder
 * rotations, and lists straight Segments and corner arcs in travel order, so each piece starts
 * where the one before ends. Arcs come from ArcBuilder.CreateArc, or from CurveBuilder.Split in
 * the straight turnout, always with a 1e-06 tolerance. The methods read only their argument and
 * share no state.
 */
using System;
using System.Collections.Generic;
using App.ValueBlocks;
using Geometry.Binding;
using Geometry.Shapes;

namespace Design.Checks
{
    public static partial class DesignExtensions
    {
        /// <summary>
        /// Traces a rounded loop with an arc at each of four corners. It runs left from the origin
        /// along Y = 0, down the left side, right along the bottom, up the right side, then left
        /// again along the top.
        /// </summary>
        static Detail BuildSwitchProfile(this SevenValues p)
        {
            // y_mid is the distance from each corner point (p1, p4, p7, p10) to both ends of its
            // arc. For example, Seventh = 10 and Sixth = 4 give 12.
            double y_mid = p.Seventh + p.Sixth / 2d;

            // The left side lies at p0.X - y_mid = -First + Sixth/2, so First reaches Sixth/2
            // beyond the path.
            Point2D p0 = new Point2D() { X = -p.First + y_mid + p.Sixth / 2d };
            Point2D p1 = p0 + new Vector3 { Y = -y_mid };
            Point2D p2 = p1 + new Vector3 { X = -y_mid };
            // Each straight side is its dimension less 2·Seventh + 2·Sixth. With Second = 100: 100
            // - 20 - 8 = 72, and the two arcs of 12 make the side span 96 = Second - Sixth. The
            // other three sides follow the same rule.
            Point2D p3 = p2 + new Vector3 { Y = -p.Second + 2 * p.Seventh + 2 * p.Sixth };
            Point2D p4 = p3 + new Vector3 { X = y_mid };
            Point2D p5 = p4 + new Vector3 { Y = -y_mid };
            Point2D p6 = p5 + new Vector3 { X = p.Third - 2 * p.Seventh - 2 * p.Sixth };
            Point2D p7 = p6 + new Vector3 { Y = y_mid };
            Point2D p8 = p7 + new Vector3 { X = y_mid };
            Point2D p9 = p8 + new Vector3 { Y = p.Fourth - 2 * p.Seventh - 2 * p.Sixth };
            Point2D p10 = p9 + new Vector3 { X = -y_mid };
            Point2D p11 = p10 + new Vector3 { Y = y_mid };


            // The last leg ends at X = -First + Third - Fifth, Y = Fourth - Second. For example,
            // First = 50, Third = 200, Fifth = 40 and Second = Fourth give (110, 0).
            CompositePath z = new CompositePath
            {
                Items = new List<Detail>
                {
                    new Segment { First = new Point2D(), Second = p0 },

                    ArcBuilder.CreateArc(p1, p0, p2, 1e-06),

                    new Segment { First = p2, Second = p3 },
                    ArcBuilder.CreateArc(p4, p3, p5, 1e-06),

                    new Segment { First = p5, Second = p6 },
                    ArcBuilder.CreateArc(p7, p6, p8, 1e-06),

                    new Segment { First = p8, Second = p9 },
                    ArcBuilder.CreateArc(p10, p9, p11, 1e-06),

                    new Segment { First = p11, Second = p11 + new Vector3 { X = -p.Fifth + y_mid + p.Sixth / 2d } }
                }
            };



            return z;
        }

        /// <summary>
        /// Same chain and arc pairing as BuildSwitchProfile, except that p0, p2, p10 and the last
        /// leg step toward +X where the switch steps toward -X. p4 and p8 still step toward +X.
        /// </summary>
        static Detail BuildCrossingProfile(this SevenLevels p)
        {
            double y_mid = p.Seventh + p.Sixth / 2d;

            Point2D p0 = new Point2D() { X = p.First - y_mid - p.Sixth / 2d };
            Point2D p1 = p0 + new Vector3 { Y = -y_mid };
            Point2D p2 = p1 + new Vector3 { X = y_mid };
            Point2D p3 = p2 + new Vector3 { Y = -p.Second + 2 * p.Sixth + 2 * p.Seventh };
            Point2D p4 = p3 + new Vector3 { X = y_mid };
            Point2D p5 = p4 + new Vector3 { Y = -y_mid };
            Point2D p6 = p5 + new Vector3 { X = p.Third - 2 * p.Sixth - 2 * p.Seventh };
            Point2D p7 = p6 + new Vector3 { Y = y_mid };
            Point2D p8 = p7 + new Vector3 { X = y_mid };
            Point2D p9 = p8 + new Vector3 { Y = p.Fourth - 2 * p.Sixth - 2 * p.Seventh };
            Point2D p10 = p9 + new Vector3 { X = y_mid };
            Point2D p11 = p10 + new Vector3 { Y = y_mid };

            // The path ends at X = First + Third + Fifth - 2·Sixth, Y = Fourth - Second. For
            // example, 50, 200, 40 with Sixth = 4 give X = 282.
            CompositePath crossing = new CompositePath
            {
                Items = new List<Detail>
                {
                    new Segment { First = new Point2D(), Second = p0 },
                    ArcBuilder.CreateArc(p1, p0, p2, 1e-06),
                    new Segment { First = p2, Second = p3 },
                    ArcBuilder.CreateArc(p4, p3, p5, 1e-06),
                    new Segment { First = p5, Second = p6 },
                    ArcBuilder.CreateArc(p7, p6, p8, 1e-06),
                    new Segment { First = p8, Second = p9 },
                    ArcBuilder.CreateArc(p10, p9, p11, 1e-06),
                    new Segment { First = p11, Second = p11 + new Vector3 { X = p.Fifth - y_mid - p.Sixth / 2d } }
                }
            };

            return crossing;
        }

        /// <summary>
        /// Traces a level line at Y = 0 that dips to Y = -height between two sloped legs. The
        /// nominal corners are at X = First and First + 2·Sixth + Third on top, and at First +
        /// Sixth and First + Sixth + Third below. Each corner is cut back by shift and rounded with
        /// an arc whose points lie f apart.
        /// </summary>
        static Detail BuildCurveProfile(this EightSteps p)
        {
            double height = p.Fourth - p.Seventh;
            // slope is the leg's angle from vertical (run Sixth over drop height), so sweep is the
            // turn at each corner. If Sixth = 0, then sweep = π/2, halfAngle = π/4 and shift = f,
            // which gives square corners.
            double slope = Math.Atan(p.Sixth / height);
            double halfAngle = slope / 2d + Math.PI / 4;
            double sweep = Math.PI / 2 - slope;
            double f = p.Eighth + p.Seventh / 2d;
            // shift is the tangent length f·tan(sweep/2) from each corner to its arc. Worked
            // example: with Sixth = height, slope = π/4, halfAngle = 3π/8 and sweep = π/4. With
            // f = 10, shift ≈ 4.142.
            double shift = f / Math.Tan(halfAngle);

            Point2D p0 = new Point2D() { X = p.First - shift };
            Point2D p1 = p0 + new Vector3 { Y = -f };
            // p2 is p0 turned by -sweep about p1, which puts it at the start of the down-slope.
            // p5, p8 and p11 are found the same way, with the angle's sign flipped on the rising
            // side.
            Point2D p2 = CurveBuilder.Rotate(p0, p1, Vector3.UnitZ, -sweep);
            Point2D p3 = new Point2D() { X = p.First + p.Sixth + shift, Y = -height };
            Point2D p4 = new Point2D() { X = p3.X, Y = p3.Y + f };
            Point2D p5 = CurveBuilder.Rotate(p3, p4, Vector3.UnitZ, -sweep);
            // The bottom run is Third, less shift at each end.
            Point2D p6 = new Point2D() { X = p3.X + p.Third - 2 * shift, Y = p3.Y };
            Point2D p7 = new Point2D() { X = p6.X, Y = p6.Y + f };
            Point2D p8 = CurveBuilder.Rotate(p6, p7, Vector3.UnitZ, sweep);
            // p9 is the last top corner, pushed right of its nominal X by shift; p10 lies f below
            // it.
            Point2D p9 = new Point2D() { X = p.First + p.Third + p.Sixth * 2 + shift };
            Point2D p10 = new Point2D() { X = p9.X, Y = p9.Y - f };
            Point2D p11 = CurveBuilder.Rotate(p9, p10, Vector3.UnitZ, sweep);

            // The sloped legs join p2 to p5 and p8 to p11 directly. The second and fourth arcs
            // take their ends as (p5, p3) and (p11, p9) so that they run in travel order. The
            // closing leg is Fifth less shift.
            CompositePath curve = new CompositePath
            {
                Items = new List<Detail>
                {
                    new Segment { First = new Point2D(), Second = p0 },
                    ArcBuilder.CreateArc(p1, p0, p2, 1e-06),
                    new Segment { First = p2, Second = p5 },
                    ArcBuilder.CreateArc(p4, p5, p3, 1e-06),
                    new Segment { First = p3, Second = p6 },
                    ArcBuilder.CreateArc(p7, p6, p8, 1e-06),
                    new Segment { First = p8, Second = p11 },
                    ArcBuilder.CreateArc(p10, p11, p9, 1e-06),
                    new Segment { First = p9, Second = p9 + new Vector3 { X = p.Fifth - shift } }
                }
            };

            return curve;
        }

        /// <summary>
        /// Rises from p0, hooks left, runs down the side at X = -Second/2 + Fifth/2, along the
        /// bottom at Y = -First/2 + Fifth/2, and up the side at X = Second/2 - Fifth/2. It then
        /// hooks inward and drops to p13. Third and Fourth set how far the two legs reach below Y =
        /// First/2.
        /// </summary>
        static Detail BuildTurnoutProfile(this SixValues p)
        {
            // Each hook spans 2·d2 = load - Fifth in X. f1 is the bottom-corner offset, Sixth plus
            // half of Fifth.
            double load = GetRoundedLoad(p);
            double d2 = load / 2d - p.Fifth / 2d;
            double f1 = p.Sixth + p.Fifth / 2d;

            // Stepping 2·d2 left from p0's X lands p3 on the left side. p12 ends at -p0.X,
            // mirroring the start leg.
            Point2D p0 = new Point2D() { X = -p.Second / 2d + load - p.Fifth / 2d, Y = p.First / 2d - p.Third };
            Point2D p1 = p0 + new Vector3 { Y = p.Third - load / 2d };
            Point2D p2 = p1 + new Vector3 { X = -d2 };
            Point2D p3 = p2 + new Vector3 { X = -d2 };
            // p4.Y = -First/2 + f1 + Fifth/2, so after the arc the bottom p6 sits at -First/2 +
            // Fifth/2.
            Point2D p4 = p3 + new Vector3 { Y = -p.First + load / 2d + f1 + p.Fifth / 2d };
            Point2D p5 = p4 + new Vector3 { X = f1 };
            Point2D p6 = p5 + new Vector3 { Y = -f1 };
            Point2D p7 = p6 + new Vector3 { X = p.Second - 2 * p.Sixth - 2 * p.Fifth };
            Point2D p8 = p7 + new Vector3 { Y = f1 };
            Point2D p9 = p8 + new Vector3 { X = f1 };
            // p10 returns to p1.Y = First/2 - load/2, so both hooks sit at the same height.
            Point2D p10 = p9 + new Vector3 { Y = p.First - load / 2d - f1 - p.Fifth / 2d };
            Point2D p11 = p10 + new Vector3 { X = -d2 };
            Point2D p12 = p11 + new Vector3 { X = -d2 };
            Point2D p13 = p12 + new Vector3 { Y = -p.Fourth + load / 2d };

            // p2 and p11 are the midpoints of their hooks, d2 from each hook end, matching each
            // Ray's Scale.
            Ray firstBend = new Ray { Origin = p2, Direction = Vector3.UnitZ, Scale = d2 };
            Ray secondBend = new Ray { Origin = p11, Direction = Vector3.UnitZ, Scale = d2 };

            // Each hook is the piece at index 1 of splitting its Ray at the two hook ends; the
            // other pieces are dropped.
            CompositePath turnout = new CompositePath
            {
                Items = new List<Detail>
                {
                    new Segment { First = p0, Second = p1 },
                    CurveBuilder.Split(firstBend, new List<Point2D> { p1, p3 }, 1e-06)[1],
                    new Segment { First = p3, Second = p4 },
                    ArcBuilder.CreateArc(p5, p4, p6, 1e-06),
                    new Segment { First = p6, Second = p7 },
                    ArcBuilder.CreateArc(p8, p7, p9, 1e-06),
                    new Segment { First = p9, Second = p10 },
                    CurveBuilder.Split(secondBend, new List<Point2D> { p10, p12 }, 1e-06)[1],
                    new Segment { First = p12, Second = p13 }
                }
            };

            return turnout;
        }

        /// <summary>
        /// Same chain as BuildTurnoutProfile from p3 through p11, but both end legs are tilted by
        /// 45°. Each hook is an ArcBuilder arc whose ends come from rotating a d2-long step.
        /// </summary>
        static Detail BuildCurvedTurnoutProfile(this SixLevels p)
        {
            double load = GetRoundedLoad(p);
            double d2 = load / 2d - p.Fifth / 2d;
            double f1 = p.Sixth + p.Fifth / 2d;

            Point2D p0 = new Point2D() { X = -p.Second / 2d + (p.Third - p.Fifth / 2d) * Math.Cos(Math.PI / 4), Y = p.First / 2d - Math.Sin(Math.PI / 4) * p.Third };
            // start is a step of Third - load/2 along -X from p0, turned by -π/4 about p0.
            Segment start = CurveBuilder.Rotate(new Segment { First = p0, Second = p0 + new Vector3 { X = -p.Third + load / 2d } }, p0, Vector3.UnitZ, -Math.PI / 4);
            Point2D p1 = start.Second;
            // p2 is d2 from p1, and p3 is d2 further left, so p2 is equidistant from both arc
            // ends.
            Segment bend = CurveBuilder.Rotate(new Segment { First = p1, Second = p1 + new Vector3 { X = -d2 } }, p1, Vector3.UnitZ, Math.PI / 4);
            Point2D p2 = bend.Second;
            Point2D p3 = p2 + new Vector3 { X = -d2 };
            Point2D p4 = p3 + new Vector3 { Y = -p.First + load / 2d + f1 + p.Fifth / 2d };
            Point2D p5 = p4 + new Vector3 { X = f1 };
            Point2D p6 = p5 + new Vector3 { Y = -f1 };
            Point2D p7 = p6 + new Vector3 { X = p.Second - 2 * p.Sixth - 2 * p.Fifth };
            Point2D p8 = p7 + new Vector3 { Y = f1 };
            Point2D p9 = p8 + new Vector3 { X = f1 };
            Point2D p10 = p9 + new Vector3 { Y = p.First - load / 2d - f1 - p.Fifth / 2d };
            Point2D p11 = p10 + new Vector3 { X = -d2 };
            // The end hook mirrors the start: a d2 step from p11 turned by -π/4 gives p12, and the
            // Fourth - load/2 leg is turned by +π/4.
            Segment endBend = CurveBuilder.Rotate(new Segment { First = p11, Second = p11 + new Vector3 { X = -d2 } }, p11, Vector3.UnitZ, -Math.PI / 4);
            Point2D p12 = endBend.Second;
            Segment end = CurveBuilder.Rotate(new Segment { First = p12, Second = p12 + new Vector3 { X = -p.Fourth + load / 2d } }, p12, Vector3.UnitZ, Math.PI / 4);

            CompositePath turnout = new CompositePath
            {
                Items = new List<Detail>
                {
                    start,
                    ArcBuilder.CreateArc(p2, p1, p3, 1e-06),
                    new Segment { First = p3, Second = p4 },
                    ArcBuilder.CreateArc(p5, p4, p6, 1e-06),
                    new Segment { First = p6, Second = p7 },
                    ArcBuilder.CreateArc(p8, p7, p9, 1e-06),
                    new Segment { First = p9, Second = p10 },
                    ArcBuilder.CreateArc(p11, p10, p12, 1e-06),
                    end
                }
            };

            return turnout;
        }

        /// <summary>
        /// Traces a loop that overlaps itself. The path goes round four corners, back up the right
        /// side, repeats the corner p1..p3 and ends with a top leg. Everything after p9 is lowered
        /// by Fifth in Z, so the second lap lies one Fifth below the first.
        /// </summary>
        static Detail BuildScissorsProfile(this SixSteps p)
        {
            // For example, Sixth = 10 and Fifth = 8 give f = 14.
            double f = p.Sixth + p.Fifth / 2d;

            // The sides lie Fifth/2 inside ±Second/2 and ±First/2. p1 stops Sixth + Fifth below
            // First/2; for example, First = 200 gives p1.Y = 82, then p3.Y = 96.
            Point2D p0 = new Point2D() { X = p.Second / 2d - p.Fifth / 2d, Y = p.First / 2d - p.Third };
            Point2D p1 = p0 + new Vector3 { Y = p.Third - p.Sixth - p.Fifth };
            Point2D p2 = p1 + new Vector3 { X = -f };
            Point2D p3 = p2 + new Vector3 { Y = f };
            Point2D p4 = p3 + new Vector3 { X = -p.Second + 2 * p.Sixth + 2 * p.Fifth };
            Point2D p5 = p4 + new Vector3 { Y = -f };
            Point2D p6 = p5 + new Vector3 { X = -f };
            Point2D p7 = p6 + new Vector3 { Y = -p.First + 2 * p.Sixth + 2 * p.Fifth };
            Point2D p8 = p7 + new Vector3 { X = f };
            Point2D p9 = p8 + new Vector3 { Y = -f };
            // The Z drop happens along the bottom run, so this segment slopes in Z.
            Point2D p10 = p9 + new Vector3 { X = p.Second - 2 * p.Sixth - 2 * p.Fifth, Z = -p.Fifth };
            Point2D p11 = p10 + new Vector3 { Y = f };
            Point2D p12 = p11 + new Vector3 { X = f };
            // p13 ends the second lap's top leg, Fourth - Sixth - Fifth along -X from p3, at Z =
            // -Fifth.
            Point2D p13 = p3 + new Vector3 { X = -p.Fourth + p.Sixth + p.Fifth, Z = -p.Fifth };

            // Kept in a variable so the second lap can reuse this arc shifted by -Fifth in Z.
            Circle firstArc = ArcBuilder.CreateArc(p2, p1, p3, 1e-06);

            CompositePath scissors = new CompositePath
            {
                Items = new List<Detail>
                {
                    new Segment { First = p0, Second = p1 },
                    firstArc,
                    new Segment { First = p3, Second = p4 },
                    ArcBuilder.CreateArc(p5, p4, p6, 1e-06),
                    new Segment { First = p6, Second = p7 },
                    ArcBuilder.CreateArc(p8, p7, p9, 1e-06),
                    new Segment { First = p9, Second = p10 },
                    ArcBuilder.CreateArc(p11, p10, p12, 1e-06),
                    new Segment { First = p12, Second = p1 + new Vector3 { Z = -p.Fifth } },
                    CurveBuilder.Translate(firstArc, new Vector3 { Z = -p.Fifth }),
                    new Segment { First = p3 + new Vector3 { Z = -p.Fifth }, Second = p13 }
                }
            };

            return scissors;
        }

        /// <summary>
        /// Like BuildScissorsProfile with Value1..Value6 in place of First..Sixth, but the start
        /// leg is tilted by +45°. The second lap runs up to p13, arcs to p14 and ends on a leg also
        /// tilted by 45°.
        /// </summary>
        static Detail BuildDoubleCurveProfile(this SixValueBlock p)
        {
            double f = p.Value6 + p.Value5 / 2d;

            // start is a step of Value3 - Value6 - Value5 along +X from p0, turned by +π/4 about
            // p0.
            Point2D p0 = new Point2D() { X = p.Value2 / 2d - (p.Value3 - p.Value5 / 2d) * Math.Cos(Math.PI / 4), Y = p.Value1 / 2d - p.Value3 * Math.Sin(Math.PI / 4) };
            Segment start = CurveBuilder.Rotate(new Segment { First = p0, Second = p0 + new Vector3 { X = p.Value3 - p.Value6 - p.Value5 } }, p0, Vector3.UnitZ, Math.PI / 4);
            Point2D p1 = start.Second;
            // p2 is f from p1 after the -π/4 turn and f below p3, so it is equidistant from both
            // ends of the first arc.
            Segment bend = CurveBuilder.Rotate(new Segment { First = p1, Second = p1 + new Vector3 { X = -f } }, p1, Vector3.UnitZ, -Math.PI / 4);
            Point2D p2 = bend.Second;
            Point2D p3 = p2 + new Vector3 { Y = f };
            Point2D p4 = p3 + new Vector3 { X = -p.Value2 + 2 * p.Value6 + 2 * p.Value5 };
            Point2D p5 = p4 + new Vector3 { Y = -f };
            Point2D p6 = p5 + new Vector3 { X = -f };
            Point2D p7 = p6 + new Vector3 { Y = -p.Value1 + 2 * p.Value6 + 2 * p.Value5 };
            Point2D p8 = p7 + new Vector3 { X = f };
            Point2D p9 = p8 + new Vector3 { Y = -f };
            // From p10 on, every point carries Z = -Value5, the lowered second lap.
            Point2D p10 = p9 + new Vector3 { X = p.Value2 - 2 * p.Value6 - 2 * p.Value5, Z = -p.Value5 };
            Point2D p11 = p10 + new Vector3 { Y = f };
            Point2D p12 = p11 + new Vector3 { X = f };
            Point2D p13 = p12 + new Vector3 { Y = p.Value1 - 2 * p.Value6 - 2 * p.Value5 };
            // p14 is p3 lowered by Value5 and turned by π/4 about p2; it ends the closing arc.
            Point2D p14 = CurveBuilder.Rotate(CurveBuilder.Translate(p3, new Vector3 { Z = -p.Value5 }), p2, Vector3.UnitZ, Math.PI / 4);
            // p15 is built along X and the segment is rotated 45° afterwards. It keeps the Z of
            // p14.
            Point2D p15 = p14 + new Vector3 { X = -p.Value4 + p.Value6 + p.Value5 };

            // The closing arc uses p2 lowered by Value5, matching the Z of p13 and p14.
            CompositePath doubleCurve = new CompositePath
            {
                Items = new List<Detail>
                {
                    start,
                    ArcBuilder.CreateArc(p2, p1, p3, 1e-06),
                    new Segment { First = p3, Second = p4 },
                    ArcBuilder.CreateArc(p5, p4, p6, 1e-06),
                    new Segment { First = p6, Second = p7 },
                    ArcBuilder.CreateArc(p8, p7, p9, 1e-06),
                    new Segment { First = p9, Second = p10 },
                    ArcBuilder.CreateArc(p11, p10, p12, 1e-06),
                    new Segment { First = p12, Second = p13 },
                    ArcBuilder.CreateArc(p2 + new Vector3 { Z = -p.Value5 }, p13, p14, 1e-06),
                    CurveBuilder.Rotate(new Segment { First = p14, Second = p15 }, p14, Vector3.UnitZ, Math.PI / 4)
                }
            };

            return doubleCurve;
        }
    }
}
