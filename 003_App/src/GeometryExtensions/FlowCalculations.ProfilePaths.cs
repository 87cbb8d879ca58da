/*
 * Builds centre paths as chains of straight segments and circular arcs from the numbered
 * components of several profile types. Each private extension method derives its key points with
 * trigonometry and point/vector offsets, makes arcs with CurveFactory.CreateArc or
 * CurveExtensions2.SplitCircle, and returns the pieces in running order as a Path2 sequence. The
 * methods share no state and do not call one another. All but TrapezoidTabPath begin or end at the
 * origin, and TrapezoidTabPath is the only one that moves off Z = 0.
 */
using System;
using System.Collections.Generic;
using App.Curves;
using Geometry;
using Geometry.Model;

namespace GeometryExtensions
{
    public static partial class FlowCalculations
    {
        /// <summary>
        /// Runs from the origin along X to a first fillet, up a slanted straight of angle theta,
        /// through a second fillet, then along X at height rise to endP. Both fillets use radius b
        /// and are swept by the same angle beta, so the slanted straight meets each fillet at a
        /// matching tangent angle.
        /// </summary>
        static Curve3 CurvedFlangePath(this ProfileSevenC profile)
        {
            // Component5 / rise is the slope's run over rise, so theta is measured from the
            // vertical; rise of zero divides by zero.
            var rise = profile.Component4 - profile.Component6;
            var theta = Math.Atan(profile.Component5 / rise);
            // Example: rise 8, Component5 8 gives theta π/4, halfTheta 3π/8 and beta π/4; with
            // Component7 1 and Component6 2, b is 2.
            var halfTheta = theta / 2 + Math.PI / 4;
            var beta = Math.PI / 2 - theta;
            var b = profile.Component7 + profile.Component6 / 2;
            // tan(π/4 + θ/2) inverted equals tan(β/2), so yq = b·tan(β/2); with b 2 and β π/4 this
            // is about 0.828.
            var yq = b / Math.Tan(halfTheta);
            var inscribedR = Math.Sqrt(b * b + yq * yq);
            var inscribedY = inscribedR - b;
            var inscribedXq = yq / inscribedR * inscribedY;
            // Algebraically inscribedX reduces to yq·b / inscribedR; the example gives 0.828 · 2 /
            // 2.165 ≈ 0.765, which pulls the first fillet start back from Component1.
            var inscribedX = yq - inscribedXq;
            var inscribedP = new Point2() { X = profile.Component1 - inscribedX };
            // The fillet centre sits b above its start point, so the first segment, which lies on
            // Y = 0, ends tangent to this arc.
            var inscribedP0 = inscribedP + new Vector() { Y = b };
            var inscribedPA = CurveExtensions2.RotateHh(inscribedP, inscribedP0, Vector.UnitZ, beta);
            // Placed symmetric to inscribedP: inscribedX past the top of the slope, with its
            // centre b below at tangentP0.
            var tangentP = new Point2() { X = profile.Component1 + profile.Component5 + inscribedX, Y = rise };
            var tangentP0 = new Point2() { X = tangentP.X, Y = tangentP.Y - b };
            var tangentPA = CurveExtensions2.RotateHh(tangentP, tangentP0, Vector.UnitZ, beta);
            // The top straight keeps tangentP's height and ends Component3 beyond the slope's end.
            var endP = new Point2() { X = profile.Component1 + profile.Component5 + profile.Component3, Y = tangentP.Y };
            var pro = new Segment
            {
                Start = new Point2(),
                End = inscribedP
            };
            // Arc endpoints come from the rotations above, so the arc ends where the slanted
            // straight begins.
            var arcL = CurveFactory.CreateArc(inscribedP0, inscribedP, inscribedPA, .000001);
            var tan0 = new Segment
            {
                Start = inscribedPA,
                End = tangentPA
            };
            var arcL1 = CurveFactory.CreateArc(tangentP0, tangentPA, tangentP, .000001);
            var tan = new Segment
            {
                Start = tangentP,
                End = endP
            };
            return new Path2 { Sequence = new List<Curve3> { pro, arcL, tan0, arcL1, tan } };
        }
        /// <summary>
        /// Runs toward the origin: a straight from entryP touches the inner fillet, which leads
        /// into a straight along the top, an outer fillet and a final segment down to the origin.
        /// The acos needs |Component5| ≤ |Component1| or theta is NaN and every point derived from
        /// it is too.
        /// </summary>
        static Curve3 RoundedEndPath(this ProfileSevenD o)
        {
            var r = o.Component7 + o.Component6 / 2;
            var theta = Math.Acos(o.Component5 / o.Component1);
            // chord is the straight distance across an arc of angle theta at radius Component7 +
            // Component6, and it lengthens the top straight by that amount.
            var chord = (o.Component7 + o.Component6) * Math.Sin(theta / 2);
            // The outer fillet starts on the Y axis at Component3 less Component7 and Component6,
            // its centre r to the left and its end r above the centre.
            var outerStartP = new Point2() { Y = o.Component3 - r - o.Component6 / 2 };
            var outerCenterP = CurveExtensions2.Translate(outerStartP, new Vector() { X = -r });
            var outerEndP = CurveExtensions2.Translate(outerCenterP, new Vector() { Y = r });
            // Moves left by Component2 less the fillet allowance and less chord; the inner centre
            // then drops r below that start.
            var innerStartP = CurveExtensions2.Translate(outerEndP, new Vector() { X = -o.Component2 + r + o.Component6 / 2 + chord });
            var innerCenterP = CurveExtensions2.Translate(innerStartP, new Vector() { Y = -r });
            // The entry point is fixed from the profile, not from the fillets, so the entry
            // straight's direction comes from where it touches the inner fillet.
            var entryP = new Point2() { X = -o.Component2 - o.Component5 + o.Component6 / 2 * (1 + Math.Cos(theta)), Y = o.Component3 - o.Component4 + o.Component6 / 2 * Math.Sin(theta) };
            // Index 1 picks the second of the points TangentPoints returns for a line from entryP
            // to the circle of radius r about innerCenterP; changing the index swaps which side
            // the entry straight touches.
            var tangentP = TangentPoints(innerCenterP, entryP, r)[1];
            var entry = new Segment { Start = entryP, End = tangentP };
            var innerArc = CurveFactory.CreateArc(innerCenterP, tangentP, innerStartP, .000001);
            var straight = new Segment { Start = innerStartP, End = outerEndP };
            var outerArc = CurveFactory.CreateArc(outerCenterP, outerEndP, outerStartP, .000001);
            // The path always closes at the origin, so callers that chain paths can rely on this
            // end.
            var exit = new Segment { Start = outerStartP, End = new Point2() };
            return new Path2 { Sequence = new List<Curve3> { entry, innerArc, straight, outerArc, exit } };
        }
        /// <summary>
        /// Built step for step like RoundedEndPath; it differs in the sign of the outer start's Y,
        /// the outer end's offset from its centre, and the Component3 term of the entry point's Y.
        /// </summary>
        static Curve3 MirroredRoundedEndPath(this ProfileSevenE o)
        {
            var r = o.Component7 + o.Component6 / 2;
            var theta = Math.Acos(o.Component5 / o.Component1);
            var chord = (o.Component7 + o.Component6) * Math.Sin(theta / 2);
            var outerStartP = new Point2() { Y = -o.Component3 + r + o.Component6 / 2 };
            var outerCenterP = CurveExtensions2.Translate(outerStartP, new Vector() { X = -r });
            var outerEndP = CurveExtensions2.Translate(outerCenterP, new Vector() { Y = -r });
            var innerStartP = CurveExtensions2.Translate(outerEndP, new Vector() { X = -o.Component2 + r + o.Component6 / 2 + chord });
            var innerCenterP = CurveExtensions2.Translate(innerStartP, new Vector() { Y = -r });
            var entryP = new Point2() { X = -o.Component2 - o.Component5 + o.Component6 / 2 * (1 + Math.Cos(theta)), Y = -o.Component3 - o.Component4 + o.Component6 / 2 * Math.Sin(theta) };
            var tangentP = TangentPoints(innerCenterP, entryP, r)[1];
            var entry = new Segment { Start = entryP, End = tangentP };
            var innerArc = CurveFactory.CreateArc(innerCenterP, tangentP, innerStartP, .000001);
            var straight = new Segment { Start = innerStartP, End = outerEndP };
            var outerArc = CurveFactory.CreateArc(outerCenterP, outerEndP, outerStartP, .000001);
            var exit = new Segment { Start = outerStartP, End = new Point2() };
            return new Path2 { Sequence = new List<Curve3> { entry, innerArc, straight, outerArc, exit } };
        }
        /// <summary>
        /// Runs from the origin along X into a fillet, across a straight to a second fillet, then a
        /// final straight at height Component4 − Component6 ending at endAccXposxP.
        /// </summary>
        static Curve3 ShoulderedArmPath(this ProfileSevenF triangle)
        {
            var r = triangle.Component7 + triangle.Component6 / 2;
            // The angle is taken against Component4 less Component6 and twice Component7; if that
            // denominator is zero, Math.Atan receives an infinity and returns ±π/2 rather than
            // throwing.
            var thetaposx = Math.Atan(triangle.Component5 / (triangle.Component4 - triangle.Component6 - 2 * triangle.Component7));
            // Because the sine and cosine share the angle π/4 − t/2, this equals (Component7 +
            // Component6)·cos(t); at t = 0 it is the full Component7 + Component6.
            var accXposx = 2 * (r + triangle.Component6 / 2) * Math.Sin((Math.PI / 2 - thetaposx) / 2) * Math.Cos(Math.PI / 4 - thetaposx / 2);
            var rightBottomArcStartP = new Point2() { X = triangle.Component1 - r - triangle.Component6 / 2 };
            var rightBottomArcP = rightBottomArcStartP + new Vector() { Y = r };
            // A Ray with centre, normal and length serves as a circle of radius r for the Closest
            // calls below.
            var rightBottomCircle = new Ray { Center = rightBottomArcP, Normal = Vector.UnitZ, Length = r };
            var endAccXposxP = new Point2() { X = triangle.Component1 - triangle.Component3 - triangle.Component5, Y = triangle.Component4 - triangle.Component6 };
            var startAccXposxP = new Point2() { X = triangle.Component1 - triangle.Component5 - accXposx, Y = triangle.Component4 - triangle.Component6 };
            var startAccXposxP0 = CurveExtensions2.Translate(startAccXposxP, new Vector() { Y = -r });
            var accXposxCircle = new Ray { Center = startAccXposxP0, Normal = Vector.UnitZ, Length = r };
            // The point Closest returns on each circle is turned a quarter turn about that
            // circle's own centre, in opposite senses here and on the next line; the two results
            // bound the connecting straight.
            var fp = CurveExtensions2.RotateHh(GeometryExtensions2.Closest(rightBottomCircle, accXposxCircle, 1e-06).Deg, rightBottomArcP, Vector.UnitZ, -Math.PI / 2);
            var fp0 = CurveExtensions2.RotateHh(GeometryExtensions2.Closest(accXposxCircle, rightBottomCircle, 1e-06).Deg, startAccXposxP0, Vector.UnitZ, Math.PI / 2);
            return new Path2
            {
                Sequence = new List<Curve3>
                {
                    new Segment { Start = new Point2(), End = rightBottomArcStartP },
                    CurveFactory.CreateArc(rightBottomArcP, rightBottomArcStartP, fp, 1e-06),
                    new Segment { Start = fp, End = fp0 },
                    CurveFactory.CreateArc(startAccXposxP0, fp0, startAccXposxP, 1e-06),
                    new Segment { Start = startAccXposxP, End = endAccXposxP }
                }
            };
        }
        /// <summary>
        /// Runs from the origin left along X, turns down through a fillet, along a vertical
        /// straight, through a second fillet, right along a horizontal straight, up through a third
        /// fillet and along a final vertical straight.
        /// </summary>
        static Curve3 SteppedSlotPath(this ProfileSixA triangle)
        {
            var r = triangle.Component6 + triangle.Component5 / 2;
            // Example: Component1 10, Component5 2, Component6 3 give r 4 and startP X −5; after
            // the first fillet firstEnd X is −9, half of Component5 inside −Component1.
            var startP = new Point2() { X = -triangle.Component1 + r + triangle.Component5 / 2 };
            var firstCenter = startP + new Vector() { Y = -r };
            var firstEnd = firstCenter + new Vector() { X = -r };
            // Each fillet uses up Component6 + Component5 of straight length at each end, so the
            // vertical drop is Component2 minus twice that; a Component2 below that sum reverses
            // the segment.
            var secondStart = firstEnd + new Vector() { Y = -triangle.Component2 + 2 * triangle.Component6 + 2 * triangle.Component5 };
            var secondCenter = secondStart + new Vector() { X = r };
            var secondEnd = secondCenter + new Vector() { Y = -r };
            // The same allowance is taken from Component3 for the horizontal straight between the
            // second and third fillets.
            var thirdStart = secondEnd + new Vector() { X = triangle.Component3 - 2 * triangle.Component6 - 2 * triangle.Component5 };
            var thirdCenter = thirdStart + new Vector() { Y = r };
            var thirdEnd = thirdCenter + new Vector() { X = r };
            var seg1 = new Segment { Start = new Point2(), End = startP };
            var arc1 = CurveFactory.CreateArc(firstCenter, startP, firstEnd, 1e-06);
            var seg2 = new Segment { Start = firstEnd, End = secondStart };
            var arc2 = CurveFactory.CreateArc(secondCenter, secondStart, secondEnd, 1e-06);
            var seg3 = new Segment { Start = secondEnd, End = thirdStart };
            var arc3 = CurveFactory.CreateArc(thirdCenter, thirdStart, thirdEnd, 1e-06);
            // The final straight rises by Component4 less one fillet allowance, Component6 +
            // Component5.
            var seg4 = new Segment { Start = thirdEnd, End = thirdEnd + new Vector() { Y = triangle.Component4 - r - triangle.Component5 / 2 } };
            return new Path2
            {
                Sequence = new List<Curve3>
                {
                    seg1, arc1, seg2, arc2, seg3, arc3, seg4
                },
            };
        }
        /// <summary>
        /// Same construction as SteppedSlotPath except that the third fillet's centre is r below
        /// its start and the final straight runs downward by the same length.
        /// </summary>
        static Curve3 MirroredSteppedSlotPath(this ProfileSixB triangle)
        {
            var r = triangle.Component6 + triangle.Component5 / 2;
            var startP = new Point2() { X = -triangle.Component1 + r + triangle.Component5 / 2 };
            var firstCenter = startP + new Vector() { Y = -r };
            var firstEnd = firstCenter + new Vector() { X = -r };
            var secondStart = firstEnd + new Vector() { Y = -triangle.Component2 + 2 * triangle.Component6 + 2 * triangle.Component5 };
            var secondCenter = secondStart + new Vector() { X = r };
            var secondEnd = secondCenter + new Vector() { Y = -r };
            var thirdStart = secondEnd + new Vector() { X = triangle.Component3 - 2 * triangle.Component6 - 2 * triangle.Component5 };
            var thirdCenter = thirdStart + new Vector() { Y = -r };
            var thirdEnd = thirdCenter + new Vector() { X = r };
            var seg1 = new Segment { Start = new Point2(), End = startP };
            var arc1 = CurveFactory.CreateArc(firstCenter, startP, firstEnd, 1e-06);
            var seg2 = new Segment { Start = firstEnd, End = secondStart };
            var arc2 = CurveFactory.CreateArc(secondCenter, secondStart, secondEnd, 1e-06);
            var seg3 = new Segment { Start = secondEnd, End = thirdStart };
            var arc3 = CurveFactory.CreateArc(thirdCenter, thirdStart, thirdEnd, 1e-06);
            var seg4 = new Segment { Start = thirdEnd, End = thirdEnd + new Vector() { Y = -triangle.Component4 + r + triangle.Component5 / 2 } };
            return new Path2
            {
                Sequence = new List<Curve3>
                {
                    seg1, arc1, seg2, arc2, seg3, arc3, seg4
                },
            };
        }
        /// <summary>
        /// The only method here that uses Z: the path starts at e in the plane Z = 0, steps to Z =
        /// −Component4 along seg2, and finishes there.
        /// </summary>
        static Curve3 TrapezoidTabPath(this ProfileFive triangle)
        {
            // Example: Component2 6 and Component4 2 give r 2, so w, w0 and w1 sit at Y 2, 4 and
            // 6, with w and w1 at opposite ends of a diameter.
            var r = triangle.Component2 / 2 - triangle.Component4 / 2;
            var e = new Point2() { X = triangle.Component1 / 2 - triangle.Component3, Y = r };
            var w = e + new Vector() { X = triangle.Component3 - triangle.Component2 / 2 };
            var w0 = w + new Vector() { Y = r };
            var w1 = w0 + new Vector() { Y = r };
            // w2 is shifted left by Component1 − Component2 and down to Z = −Component4; e0 and e1
            // then step down from it by r each.
            var w2 = w1 + new Vector() { X = -triangle.Component1 + triangle.Component2, Z = -triangle.Component4 };
            var e0 = w2 + new Vector() { Y = -r };
            var e1 = e0 + new Vector() { Y = -r };
            // The sum reduces to X = Component1/2 − Component3, so e2 is e raised by 2r and moved
            // to Z = −Component4.
            var e2 = w1 + new Vector() { X = -triangle.Component3 + triangle.Component2 / 2, Z = -triangle.Component4 };
            var seg1 = new Segment { Start = e, End = w };
            // SplitCircle cuts the circle at w and w1; index 1 takes one of the returned pieces,
            // and index 0 on arc2 takes the other kind, so reordering its output changes which
            // half each path uses.
            var arc1 = CurveExtensions2.SplitCircle(new Ray { Center = w0, Length = r, Normal = Vector.UnitZ }, new List<Point2> { w, w1 }, 1e-06)[1];
            var seg2 = new Segment { Start = w1, End = w2 };
            var arc2 = CurveExtensions2.SplitCircle(new Ray { Center = e0, Length = r }, new List<Point2> { w2, e1 }, 1e-06)[0];
            // seg3 ends at w dropped to Z = −Component4, where the translated copy of arc1 in the
            // sequence begins.
            var seg3 = new Segment { Start = e1, End = w + new Vector() { Z = -triangle.Component4 } };
            var seg4 = new Segment { Start = w1 + new Vector() { Z = -triangle.Component4 }, End = e2 };
            return new Path2
            {
                Sequence = new List<Curve3>
                {
                    seg1, arc1, seg2, arc2, seg3, CurveExtensions2.TranslateDynamic(arc1, new Vector() { Z = -triangle.Component4 }), seg4
                },
            };
        }
        /// <summary>
        /// Runs from the origin along X, lifts through a fillet onto a straight tilted by theta,
        /// levels off through a second fillet, runs along X and turns down through a third fillet
        /// to a final vertical straight.
        /// </summary>
        static Curve3 ChamferedLugPath(this ProfileEightA triangle)
        {
            var r = triangle.Component8 + triangle.Component7 / 2;
            // Math.Asin returns NaN when |Component4| exceeds |Component2|, and the NaN spreads to
            // every point below.
            var theta = Math.Asin(triangle.Component4 / triangle.Component2);
            // Both allowances equal (Component8 + Component7)·θ/2; for example Component8 3,
            // Component7 2 and θ π/6 give about 1.309.
            var arclength = (triangle.Component8 + triangle.Component7) * theta / 2;
            var accYStartArclength = (triangle.Component8 + triangle.Component7) * theta / 2;
            var parallelestart = new Point2() { X = triangle.Component1 - arclength };
            var parallelestartcenter = parallelestart + new Vector() { Y = r };
            // Rotating the centre-to-start radius by theta about the centre yields the fillet's
            // end point ef.
            var ef = CurveExtensions2.RotateHh(new Segment { Start = parallelestartcenter, End = parallelestart }, parallelestartcenter, Vector.UnitZ, theta).End;
            // The tilted straight is Component2 less both allowances before it is turned by theta
            // about ef; the example gives 10 − 2.618 ≈ 7.382.
            var eftan = CurveExtensions2.RotateHh(new Segment { Start = ef, End = ef + new Vector() { X = triangle.Component2 - arclength - accYStartArclength } }, ef, Vector.UnitZ, theta);
            var eftanEnd = eftan.End;
            // A radius-length step from the tilted straight's end, turned by θ − π/2, locates the
            // second fillet centre; accYStart then lies r above it.
            var accYStartCenter = CurveExtensions2.RotateHh(new Segment { Start = eftanEnd, End = eftanEnd + new Vector() { X = r } }, eftan.End, Vector.UnitZ, -Math.PI / 2 + theta).End;
            var accYStart = accYStartCenter + new Vector() { Y = r };
            // The horizontal run is Component3 less the fillet allowance, r and half of
            // Component7.
            var accYEnd = accYStart + new Vector() { X = triangle.Component3 - accYStartArclength - r - triangle.Component7 / 2 };
            var exitCenter = accYEnd + new Vector() { Y = -r };
            var exit = exitCenter + new Vector() { X = r };
            return new Path2
            {
                Sequence = new List<Curve3>
                {
                    new Segment { Start = new Point2(), End = parallelestart },
                    CurveFactory.CreateArc(parallelestartcenter, parallelestart, ef, 1e-06),
                    eftan,
                    CurveFactory.CreateArc(accYStartCenter, eftanEnd, accYStart, 1e-06),
                    new Segment { Start = accYStart, End = accYEnd },
                    CurveFactory.CreateArc(exitCenter, accYEnd, exit, 1e-06),
                    new Segment { Start = exit, End = exit + new Vector() { Y = -triangle.Component5 + r + triangle.Component7 / 2 } }
                }
            };
        }
        /// <summary>
        /// Same construction as ChamferedLugPath except that the third fillet centre lies r above
        /// accYEnd and the final straight runs upward.
        /// </summary>
        static Curve3 MirroredChamferedLugPath(this ProfileEightB triangle)
        {
            var r = triangle.Component8 + triangle.Component7 / 2;
            var theta = Math.Asin(triangle.Component4 / triangle.Component2);
            var arclength = (triangle.Component8 + triangle.Component7) * theta / 2;
            var accYStartArclength = (triangle.Component8 + triangle.Component7) * theta / 2;
            var parallelestart = new Point2() { X = triangle.Component1 - arclength };
            var parallelestartcenter = parallelestart + new Vector() { Y = r };
            var ef = CurveExtensions2.RotateHh(new Segment { Start = parallelestartcenter, End = parallelestart }, parallelestartcenter, Vector.UnitZ, theta).End;
            // arclength appears twice here, which equals the allowance sum in ChamferedLugPath
            // because both allowances share one formula.
            var eftan = CurveExtensions2.RotateHh(new Segment { Start = ef, End = ef + new Vector() { X = triangle.Component2 - arclength - arclength } }, ef, Vector.UnitZ, theta);
            var eftanEnd = eftan.End;
            var accYStartCenter = CurveExtensions2.RotateHh(new Segment { Start = eftanEnd, End = eftanEnd + new Vector() { X = r } }, eftan.End, Vector.UnitZ, -Math.PI / 2 + theta).End;
            var accYStart = accYStartCenter + new Vector() { Y = r };
            var accYEnd = accYStart + new Vector() { X = triangle.Component3 - accYStartArclength - r - triangle.Component7 / 2 };
            var exitCenter = accYEnd + new Vector() { Y = r };
            var exit = exitCenter + new Vector() { X = r };
            return new Path2
            {
                Sequence = new List<Curve3>
                {
                    new Segment { Start = new Point2(), End = parallelestart },
                    CurveFactory.CreateArc(parallelestartcenter, parallelestart, ef, 1e-06),
                    eftan,
                    CurveFactory.CreateArc(accYStartCenter, eftanEnd, accYStart, 1e-06),
                    new Segment { Start = accYStart, End = accYEnd },
                    CurveFactory.CreateArc(exitCenter, accYEnd, exit, 1e-06),
                    new Segment { Start = exit, End = exit + new Vector() { Y = triangle.Component5 - r - triangle.Component7 / 2 } }
                }
            };
        }
        /// <summary>
        /// Shares the stepped opening of SteppedSlotPath (down, fillet, vertical straight, fillet,
        /// horizontal straight), then turns through a third fillet onto a straight tilted by theta.
        /// </summary>
        static Curve3 NotchedLugPath(this ProfileEightC triangle)
        {
            var r = triangle.Component8 + triangle.Component7 / 2;
            // Math.Asin needs |Component5| ≤ |Component1|, or theta and arclength are NaN.
            var theta = Math.Asin(triangle.Component5 / triangle.Component1);
            var arclength = (triangle.Component8 + triangle.Component7) * theta / 2;
            var marker0 = new Point2() { X = -triangle.Component4 + r + triangle.Component7 / 2 };
            var marker0Center = marker0 + new Vector() { Y = -r };
            var marker1 = marker0Center + new Vector() { X = -r };
            // The vertical drop loses twice Component8 + Component7 to the two fillets, as in
            // SteppedSlotPath.
            var marker2 = marker1 + new Vector() { Y = -triangle.Component3 + 2 * triangle.Component8 + 2 * triangle.Component7 };
            var marker2Center = marker2 + new Vector() { X = r };
            var marker3 = marker2Center + new Vector() { Y = -r };
            var marker4 = marker3 + new Vector() { X = triangle.Component2 - r - triangle.Component7 / 2 - arclength };
            var marker4Center = marker4 + new Vector() { Y = r };
            // The Y expression simplifies to Component5 − Component3 − Component7/2; marker5 is
            // used only to find the tangent point on the last fillet.
            var marker5 = new Point2() { X = triangle.Component2 + triangle.Component6 - triangle.Component7 / 2, Y = -triangle.Component3 + triangle.Component7 + triangle.Component5 - triangle.Component7 - triangle.Component7 / 2 };
            // Index 1 chooses the second of the points TangentPoints returns about marker4Center,
            // which ends the third fillet.
            var marker6 = TangentPoints(marker4Center, marker5, r)[1];
            // The last straight's direction comes from theta alone, not from marker5, and its
            // length is Component1 less one arclength.
            return new Path2
            {
                Sequence = new List<Curve3>
                {
                    new Segment { Start = new Point2(), End = marker0 },
                    CurveFactory.CreateArc(marker0Center, marker0, marker1, 1e-06),
                    new Segment { Start = marker1, End = marker2 },
                    CurveFactory.CreateArc(marker2Center, marker2, marker3, 1e-06),
                    new Segment { Start = marker3, End = marker4 },
                    CurveFactory.CreateArc(marker4Center, marker4, marker6, 1e-06),
                    CurveExtensions2.RotateHh(new Segment { Start = marker6, End = marker6 + new Vector() { X = triangle.Component1 - arclength } }, marker6, Vector.UnitZ, theta)
                }
            };
        }
    }
}
