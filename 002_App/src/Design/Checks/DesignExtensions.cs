/*
 * Turns a dimension record into a CompositePath, an ordered list of straight Segments and circular
 * arcs in which each piece starts where the previous one ends. Each private extension method works
 * alone on its own input type and shares no state with the others. It derives its key points in
 * order, each from earlier ones, then builds the pieces from those points and lists them in travel
 * order. Points come from CurveBuilder offsets and rotations, OffsetSolver.Solve and
 * FindCircleIntersections. Arcs come from ArcBuilder.CreateArc or CurveBuilder.Split. Most paths
 * start at the origin; the two rounded-end paths finish there instead, and the recess path starts
 * elsewhere and moves along Z.
 */
using App.ValueBlocks;
using Geometry.Binding;
using Geometry.Shapes;

namespace Design.Checks
{
    public static partial class DesignExtensions
    {
        /// <summary>
        /// Builds a flat lead-in along the X axis from the origin, a bend, a straight slant, a
        /// reverse bend and a flat lead-out at height Height - Thickness. Both arcs turn through
        /// the same sweep, so the two bends match and the lead-out is parallel to the lead-in.
        /// </summary>
        private static Detail BuildTaperedJointPath(this ClearanceInput k)
        {
            // Vertical distance between the two flats; it is also the Y of secondEnd and lastEnd.
            // If it is zero and Run is positive, Run / rise is infinity, Atan gives π/2 and sweep
            // drops to zero.
            var rise = k.Height - k.Thickness;
            var slope = System.Math.Atan(k.Run / rise);
            // Its tangent is the reciprocal of tan(sweep / 2), so setback works out to radius *
            // tan(sweep / 2). For slope π/6, sweep is π/3 and setback is about 0.577 * radius.
            var halfAngle = slope / 2.0 + 0.78539816339744828;
            // Angle each arc turns through, equal to the slant's angle above the X axis; slope 0
            // gives a full quarter turn.
            var sweep = 1.5707963267948966 - slope;
            // Arc radius for both bends: the bend radius plus half the thickness.
            var radius = k.BendRadius + k.Thickness / 2.0;
            // The tangent length, radius / tan(halfAngle), is how far the tangent point sits back
            // from the corner along the flat. For example, radius 5 with slope 0 gives 5.
            var setback = radius / System.Math.Tan(halfAngle);
            // The first arc starts one setback short of StartLength, so StartLength is the X one
            // tangent length beyond this tangent point along the flat.
            Point2D firstStart = new Point2D
            {
                X = k.StartLength - setback
            };
            var firstCenter = firstStart + new Vector3
            {
                Y = radius
            };
            // firstStart turned by sweep about the center above it gives the first arc's end,
            // where the slant begins.
            var firstEnd = CurveBuilder.Rotate(firstStart, firstCenter, Vector3.UnitZ, sweep);
            // The second arc ends one setback past StartLength + Run, with its center radius
            // below; secondStart is secondEnd turned by the same sweep about that center, so the
            // second bend mirrors the first.
            var secondEnd = new Point2D
            {
                X = k.StartLength + k.Run + setback,
                Y = rise
            };
            var secondCenter = new Point2D
            {
                X = secondEnd.X,
                Y = secondEnd.Y - radius
            };
            var secondStart = CurveBuilder.Rotate(secondEnd, secondCenter, Vector3.UnitZ, sweep);
            // The lead-out ends at StartLength + Run + EndLength, measured from the same reference
            // X values the setbacks were taken from.
            var lastEnd = new Point2D
            {
                X = k.StartLength + k.Run + k.EndLength,
                Y = secondEnd.Y
            };
            var leadIn = new Segment
            {
                First = new Point2D(),
                Second = firstStart
            };
            var firstArc = ArcBuilder.CreateArc(firstCenter, firstStart, firstEnd, 1e-06);
            var slant = new Segment
            {
                First = firstEnd,
                Second = secondStart
            };
            var secondArc = ArcBuilder.CreateArc(secondCenter, secondStart, secondEnd, 1e-06);
            var leadOut = new Segment
            {
                First = secondEnd,
                Second = lastEnd
            };
            // Five pieces in travel order from the origin; consecutive pieces share their end
            // points.
            return new CompositePath
            {
                Items = new System.Collections.Generic.List<Detail>
                {
                    leadIn,
                    firstArc,
                    slant,
                    secondArc,
                    leadOut
                }
            };
        }

        /// <summary>
        /// Builds a path from an angled tip through a tangent arc, along a top flat at Y = Height -
        /// Thickness / 2, round a quarter-turn corner, and then straight down the Y axis to the
        /// origin.
        /// </summary>
        private static Detail BuildRoundedEndPathA(this PythagoreanInput k)
        {
            var radius = k.BendRadius + k.Thickness / 2.0;
            // Projection must not exceed Hypotenuse in size, or Acos returns NaN and every point
            // built from angle becomes NaN. Projection equal to Hypotenuse gives angle 0; half of
            // it gives π/3.
            var angle = System.Math.Acos(k.Projection / k.Hypotenuse);
            // Extra length for the top flat from the tail's tilt. At angle 0 it is 0; at π/3 it is
            // half of BendRadius + Thickness.
            var chord = (k.BendRadius + k.Thickness) * System.Math.Sin(angle / 2.0);
            var cornerEnd = new Point2D
            {
                Y = k.Height - radius - k.Thickness / 2.0
            };
            var cornerCenter = CurveBuilder.Offset(cornerEnd, new Vector3
            {
                X = -radius
            });
            var cornerStart = CurveBuilder.Offset(cornerCenter, new Vector3
            {
                Y = radius
            });
            // lowerEnd lands at X = -Width + Thickness / 2 + chord, because the -radius of
            // cornerStart cancels the +radius in this offset.
            var lowerEnd = CurveBuilder.Offset(cornerStart, new Vector3
            {
                X = -k.Width + radius + k.Thickness / 2.0 + chord
            });
            var lowerCenter = CurveBuilder.Offset(lowerEnd, new Vector3
            {
                Y = -radius
            });
            // Tip of the tail, placed from Width, Projection and Drop with a half-thickness
            // correction along the tilt. At angle 0 it sits at X = -Width - Projection +
            // Thickness, Y = Height - Drop.
            var tip = new Point2D
            {
                X = -k.Width - k.Projection + k.Thickness / 2.0 * (1.0 + System.Math.Cos(angle)),
                Y = k.Height - k.Drop + k.Thickness / 2.0 * System.Math.Sin(angle)
            };
            // The tail's end on the lower circle is the second entry FindCircleIntersections
            // returns for the lower center, the tip and radius, so that call must yield at least
            // two points. The tail and lowerArc meet here.
            var tangentPoint = FindCircleIntersections(lowerCenter, tip, radius)[1];
            var tail = new Segment
            {
                First = tip,
                Second = tangentPoint
            };
            var lowerArc = ArcBuilder.CreateArc(lowerCenter, tangentPoint, lowerEnd, 1e-06);
            var top = new Segment
            {
                First = lowerEnd,
                Second = cornerStart
            };
            var cornerArc = ArcBuilder.CreateArc(cornerCenter, cornerStart, cornerEnd, 1e-06);
            // Closing flat from the corner down to the origin, so this path ends where most of the
            // other paths begin.
            var drop = new Segment
            {
                First = cornerEnd,
                Second = new Point2D()
            };
            return new CompositePath
            {
                Items = new System.Collections.Generic.List<Detail>
                {
                    tail,
                    lowerArc,
                    top,
                    cornerArc,
                    drop
                }
            };
        }

        /// <summary>
        /// Same construction as BuildRoundedEndPathA for another input type, with cornerEnd,
        /// cornerStart and the tip placed from -Height instead of Height. The chord, the X
        /// positions and the lower center's offset below lowerEnd are computed the same way.
        /// </summary>
        private static Detail BuildRoundedEndPathB(this RoundedEndSpecB k)
        {
            var radius = k.BendRadius + k.Thickness / 2.0;
            var angle = System.Math.Acos(k.Projection / k.Hypotenuse);
            var chord = (k.BendRadius + k.Thickness) * System.Math.Sin(angle / 2.0);
            // The corner end sits at Y = -Height + radius + Thickness / 2, and cornerStart lies
            // radius below the center. This puts the top flat at Y = -Height + Thickness / 2.
            var cornerEnd = new Point2D
            {
                Y = -k.Height + radius + k.Thickness / 2.0
            };
            var cornerCenter = CurveBuilder.Offset(cornerEnd, new Vector3
            {
                X = -radius
            });
            var cornerStart = CurveBuilder.Offset(cornerCenter, new Vector3
            {
                Y = -radius
            });
            var lowerEnd = CurveBuilder.Offset(cornerStart, new Vector3
            {
                X = -k.Width + radius + k.Thickness / 2.0 + chord
            });
            var lowerCenter = CurveBuilder.Offset(lowerEnd, new Vector3
            {
                Y = -radius
            });
            var tip = new Point2D
            {
                X = -k.Width - k.Projection + k.Thickness / 2.0 * (1.0 + System.Math.Cos(angle)),
                Y = -k.Height - k.Drop + k.Thickness / 2.0 * System.Math.Sin(angle)
            };
            var tangentPoint = FindCircleIntersections(lowerCenter, tip, radius)[1];
            var tail = new Segment
            {
                First = tip,
                Second = tangentPoint
            };
            var lowerArc = ArcBuilder.CreateArc(lowerCenter, tangentPoint, lowerEnd, 1e-06);
            var top = new Segment
            {
                First = lowerEnd,
                Second = cornerStart
            };
            var cornerArc = ArcBuilder.CreateArc(cornerCenter, cornerStart, cornerEnd, 1e-06);
            var drop = new Segment
            {
                First = cornerEnd,
                Second = new Point2D()
            };
            return new CompositePath
            {
                Items = new System.Collections.Generic.List<Detail>
                {
                    tail,
                    lowerArc,
                    top,
                    cornerArc,
                    drop
                }
            };
        }

        /// <summary>
        /// Builds the same five kinds of piece as BuildTaperedJointPath. The slant ends here are
        /// found by solving against the two bend circles rather than by turning through a known
        /// sweep.
        /// </summary>
        private static Detail BuildSkewedCornerPath(this ConsistencyInput k)
        {
            var radius = k.BendRadius + k.Thickness / 2.0;
            // Angle of the slant from vertical: Shift over the height left after both bends. If
            // Height - Thickness - 2 * BendRadius is zero, the division gives infinity and the
            // angle becomes π/2 for positive Shift.
            var slope = System.Math.Atan(k.Shift / (k.Height - k.Thickness - 2.0 * k.BendRadius));
            // Both trig factors use the angle π/4 - slope / 2, so this reduces to (BendRadius +
            // Thickness) * cos(slope). Shift 0 gives inset BendRadius + Thickness, which puts
            // secondEnd.X at Length - BendRadius - Thickness, the X of firstStart. The two centers
            // then line up vertically.
            var inset = 2.0 * (radius + k.Thickness / 2.0) * System.Math.Sin((1.5707963267948966 - slope) / 2.0) * System.Math.Cos(0.78539816339744828 - slope / 2.0);
            // radius + Thickness / 2 equals BendRadius + Thickness, so the first arc starts that
            // far short of Length on the X axis.
            var firstStart = new Point2D
            {
                X = k.Length - radius - k.Thickness / 2.0
            };
            var firstCenter = firstStart + new Vector3
            {
                Y = radius
            };
            // The first bend's circle is held as a Ray with the center as Origin, Z as Direction
            // and radius as Scale; OffsetSolver.Solve takes these records.
            var firstCircle = new Ray
            {
                Origin = firstCenter,
                Direction = Vector3.UnitZ,
                Scale = radius
            };
            // lastEnd and secondEnd share Y = Height - Thickness, so the lead-out is horizontal.
            // It runs toward lower X when EndLength is greater than inset.
            var lastEnd = new Point2D
            {
                X = k.Length - k.EndLength - k.Shift,
                Y = k.Height - k.Thickness
            };
            var secondEnd = new Point2D
            {
                X = k.Length - k.Shift - inset,
                Y = k.Height - k.Thickness
            };
            var secondCenter = CurveBuilder.Offset(secondEnd, new Vector3
            {
                Y = -radius
            });
            var secondCircle = new Ray
            {
                Origin = secondCenter,
                Direction = Vector3.UnitZ,
                Scale = radius
            };
            // firstEnd is the point Solve returns for the first circle against the second, turned
            // -π/2 about the first center. The next line swaps the circle order and turns +π/2
            // about the second center, so the two quarter turns go opposite ways.
            var firstEnd = CurveBuilder.Rotate(OffsetSolver.Solve(firstCircle, secondCircle, 1e-06).Point, firstCenter, Vector3.UnitZ, -1.5707963267948966);
            var secondStart = CurveBuilder.Rotate(OffsetSolver.Solve(secondCircle, firstCircle, 1e-06).Point, secondCenter, Vector3.UnitZ, 1.5707963267948966);
            var leadIn = new Segment
            {
                First = new Point2D(),
                Second = firstStart
            };
            var firstArc = ArcBuilder.CreateArc(firstCenter, firstStart, firstEnd, 1e-06);
            var slant = new Segment
            {
                First = firstEnd,
                Second = secondStart
            };
            var secondArc = ArcBuilder.CreateArc(secondCenter, secondStart, secondEnd, 1e-06);
            var leadOut = new Segment
            {
                First = secondEnd,
                Second = lastEnd
            };
            return new CompositePath
            {
                Items = new System.Collections.Generic.List<Detail> { leadIn, firstArc, slant, secondArc, leadOut }
            };
        }

        /// <summary>
        /// Builds a step with three quarter-turn bends: from the origin along -X, down a vertical
        /// leg, along +X, then up. Each straight length is a given length less BendRadius +
        /// Thickness for each bend it touches. Depth and Width therefore lose that amount twice,
        /// and StartLength and EndHeight lose it once.
        /// </summary>
        private static Detail BuildStepProfilePath(this StepProfileSpec k)
        {
            var radius = k.BendRadius + k.Thickness / 2.0;
            // radius + Thickness / 2 equals BendRadius + Thickness, and the lead-in stops that far
            // short of -StartLength.
            var firstStart = new Point2D
            {
                X = -k.StartLength + radius + k.Thickness / 2.0
            };
            var firstCenter = firstStart + new Vector3
            {
                Y = -radius
            };
            var firstEnd = firstCenter + new Vector3
            {
                X = -radius
            };
            // With Depth 50, BendRadius 2 and Thickness 1 the leg is 44 long, downward. If Depth
            // is below 2 * (BendRadius + Thickness) the offset turns positive and the leg runs
            // upward.
            var secondStart = firstEnd + new Vector3
            {
                Y = -k.Depth + 2.0 * k.BendRadius + 2.0 * k.Thickness
            };
            var secondCenter = secondStart + new Vector3
            {
                X = radius
            };
            var secondEnd = secondCenter + new Vector3
            {
                Y = -radius
            };
            // Bottom leg along +X: Width less twice BendRadius + Thickness.
            var thirdStart = secondEnd + new Vector3
            {
                X = k.Width - 2.0 * k.BendRadius - 2.0 * k.Thickness
            };
            var thirdCenter = thirdStart + new Vector3
            {
                Y = radius
            };
            var thirdEnd = thirdCenter + new Vector3
            {
                X = radius
            };
            var leadIn = new Segment
            {
                First = new Point2D(),
                Second = firstStart
            };
            var firstArc = ArcBuilder.CreateArc(firstCenter, firstStart, firstEnd, 1e-06);
            var firstLeg = new Segment
            {
                First = firstEnd,
                Second = secondStart
            };
            var secondArc = ArcBuilder.CreateArc(secondCenter, secondStart, secondEnd, 1e-06);
            var secondLeg = new Segment
            {
                First = secondEnd,
                Second = thirdStart
            };
            var thirdArc = ArcBuilder.CreateArc(thirdCenter, thirdStart, thirdEnd, 1e-06);
            // The final leg rises by EndHeight less one BendRadius + Thickness, since only the
            // third bend touches it.
            var leadOut = new Segment
            {
                First = thirdEnd,
                Second = thirdEnd + new Vector3
                {
                    Y = k.EndHeight - radius - k.Thickness / 2.0
                }
            };
            return new CompositePath { Items = new System.Collections.Generic.List<Detail> { leadIn, firstArc, firstLeg, secondArc, secondLeg, thirdArc, leadOut } };
        }

        /// <summary>
        /// Matches BuildStepProfilePath up to the third bend, whose center is placed radius below
        /// thirdStart instead of above. The last bend therefore turns down, and the lead-out drops
        /// by EndHeight - BendRadius - Thickness.
        /// </summary>
        private static Detail BuildMirroredStepPath(this FourSidesInput k)
        {
            var radius = k.BendRadius + k.Thickness / 2.0;
            var firstStart = new Point2D
            {
                X = -k.StartLength + radius + k.Thickness / 2.0
            };
            var firstCenter = firstStart + new Vector3
            {
                Y = -radius
            };
            var firstEnd = firstCenter + new Vector3
            {
                X = -radius
            };
            var secondStart = firstEnd + new Vector3
            {
                Y = -k.Depth + 2.0 * k.BendRadius + 2.0 * k.Thickness
            };
            var secondCenter = secondStart + new Vector3
            {
                X = radius
            };
            var secondEnd = secondCenter + new Vector3
            {
                Y = -radius
            };
            var thirdStart = secondEnd + new Vector3
            {
                X = k.Width - 2.0 * k.BendRadius - 2.0 * k.Thickness
            };
            var thirdCenter = thirdStart + new Vector3
            {
                Y = -radius
            };
            var thirdEnd = thirdCenter + new Vector3
            {
                X = radius
            };
            var leadIn = new Segment
            {
                First = new Point2D(),
                Second = firstStart
            };
            var firstArc = ArcBuilder.CreateArc(firstCenter, firstStart, firstEnd, 1e-06);
            var firstLeg = new Segment
            {
                First = firstEnd,
                Second = secondStart
            };
            var secondArc = ArcBuilder.CreateArc(secondCenter, secondStart, secondEnd, 1e-06);
            var secondLeg = new Segment
            {
                First = secondEnd,
                Second = thirdStart
            };
            var thirdArc = ArcBuilder.CreateArc(thirdCenter, thirdStart, thirdEnd, 1e-06);
            var leadOut = new Segment
            {
                First = thirdEnd,
                Second = thirdEnd + new Vector3
                {
                    Y = -k.EndHeight + radius + k.Thickness / 2.0
                }
            };
            return new CompositePath { Items = new System.Collections.Generic.List<Detail> { leadIn, firstArc, firstLeg, secondArc, secondLeg, thirdArc, leadOut } };
        }

        /// <summary>
        /// Builds a flat entry, a half circle, a crossing that also steps down by Fourth in Z, a
        /// far half circle, a return leg, the first half circle copied down by Fourth, and an exit.
        /// With First 100, Second 20, Third 30 and Fourth 4, radius is 8 and the entry runs (20, 8)
        /// to (40, 8). arcEnd is (40, 24), backStart is (-40, 24, -4), and the exit ends at (20,
        /// 24, -4).
        /// </summary>
        private static Detail BuildRecessPath(this FiveValues k)
        {
            // Radius is half of Second - Fourth. The key points stack on Y in steps of radius:
            // arcStart at radius, center at 2 * radius and arcEnd at 3 * radius, so arcStart and
            // arcEnd are opposite ends of a diameter.
            var radius = k.Second / 2.0 - k.Fourth / 2.0;
            var start = new Point2D
            {
                X = k.First / 2.0 - k.Third,
                Y = radius
            };
            var arcStart = start + new Vector3
            {
                X = k.Third - k.Second / 2.0
            };
            var center = arcStart + new Vector3
            {
                Y = radius
            };
            var arcEnd = center + new Vector3
            {
                Y = radius
            };
            // The far side starts at X = Second / 2 - First / 2, the mirror of arcEnd's X, and
            // Fourth lower in Z, so crossing changes both X and Z.
            var backStart = arcEnd + new Vector3
            {
                X = -k.First + k.Second,
                Z = -k.Fourth
            };
            var backCenter = backStart + new Vector3
            {
                Y = -radius
            };
            var backEnd = backCenter + new Vector3
            {
                Y = -radius
            };
            // The exit ends at X = First / 2 - Third, the entry's start X, but at Y = 3 * radius
            // and Z = -Fourth.
            var end = arcEnd + new Vector3
            {
                X = -k.Third + k.Second / 2.0,
                Z = -k.Fourth
            };
            var entry = new Segment
            {
                First = start,
                Second = arcStart
            };
            var circle = new Ray
            {
                Origin = center,
                Scale = radius,
                Direction = Vector3.UnitZ
            };
            // The circle is split at arcStart and arcEnd, and the piece at index 1 of the result
            // is used. The far circle below takes index 0 and sets no Direction.
            var arc = CurveBuilder.Split(circle, new System.Collections.Generic.List<Point2D> { arcStart, arcEnd }, 1e-06)[1];
            var crossing = new Segment
            {
                First = arcEnd,
                Second = backStart
            };
            var backCircle = new Ray
            {
                Origin = backCenter,
                Scale = radius
            };
            var backArc = CurveBuilder.Split(backCircle, new System.Collections.Generic.List<Point2D> { backStart, backEnd }, 1e-06)[0];
            var returnLeg = new Segment
            {
                First = backEnd,
                Second = arcStart + new Vector3
                {
                    Z = -k.Fourth
                }
            };
            var exit = new Segment
            {
                First = arcEnd + new Vector3
                {
                    Z = -k.Fourth
                },
                Second = end
            };
            // The near half circle is reused, moved down by Fourth with CurveBuilder.Translate, so
            // it runs from returnLeg's end to the exit's start.
            return new CompositePath { Items = new System.Collections.Generic.List<Detail> { entry, arc, crossing, backArc, returnLeg, CurveBuilder.Translate(arc, new Vector3 { Z = -k.Fourth }), exit } };
        }

        /// <summary>
        /// Builds a lead-in, a bend onto a slope, a bend back to level, a flat run, a downward
        /// quarter bend and a drop. The slope angle is asin(Fourth / Second), so Fourth must not
        /// exceed Second in size, or every later point is NaN.
        /// </summary>
        private static Detail BuildArcTransitionPath(this EightValues k)
        {
            var radius = k.Eighth + k.Seventh / 2.0;
            var angle = System.Math.Asin(k.Fourth / k.Second);
            // Both setbacks use the same formula. With Fourth = Second / 2 the angle is π/6, so
            // Eighth 2 and Seventh 1 give about 0.785 each.
            var startSetback = (k.Eighth + k.Seventh) * angle / 2.0;
            var endSetback = (k.Eighth + k.Seventh) * angle / 2.0;
            var firstStart = new Point2D
            {
                X = k.First - startSetback
            };
            var firstCenter = firstStart + new Vector3
            {
                Y = radius
            };
            // Turning the center-to-start radius by angle about the center carries firstStart to
            // the first arc's end; only the Second point of the result is used.
            var firstRadius = CurveBuilder.Rotate(new Segment
            {
                First = firstCenter,
                Second = firstStart
            }, firstCenter, Vector3.UnitZ, angle);
            var firstEnd = firstRadius.Second;
            // A +X segment from firstEnd, Second less both setbacks long, turned by angle about
            // firstEnd so it leaves the arc at the slope angle. The rotated segment itself goes
            // into the path.
            var slope = CurveBuilder.Rotate(new Segment
            {
                First = firstEnd,
                Second = firstEnd + new Vector3
                {
                    X = k.Second - startSetback - endSetback
                }
            }, firstEnd, Vector3.UnitZ, angle);
            var slopeEnd = slope.Second;
            // A radius-long +X segment at slopeEnd turned by angle - π/2 points a quarter turn off
            // the slope. Its far end, the second center, lies radius from slopeEnd at right angles
            // to the slope.
            var secondRadius = CurveBuilder.Rotate(new Segment
            {
                First = slopeEnd,
                Second = slopeEnd + new Vector3
                {
                    X = radius
                }
            }, slope.Second, Vector3.UnitZ, -1.5707963267948966 + angle);
            var secondCenter = secondRadius.Second;
            var secondEnd = secondCenter + new Vector3
            {
                Y = radius
            };
            // Flat run of Third less endSetback and less Eighth + Seventh (radius + Seventh / 2),
            // ending where the third bend begins.
            var thirdStart = secondEnd + new Vector3
            {
                X = k.Third - endSetback - radius - k.Seventh / 2.0
            };
            var thirdCenter = thirdStart + new Vector3
            {
                Y = -radius
            };
            var thirdEnd = thirdCenter + new Vector3
            {
                X = radius
            };
            var leadIn = new Segment
            {
                First = new Point2D(),
                Second = firstStart
            };
            var firstArc = ArcBuilder.CreateArc(firstCenter, firstStart, firstEnd, 1e-06);
            var secondArc = ArcBuilder.CreateArc(secondCenter, slopeEnd, secondEnd, 1e-06);
            var run = new Segment
            {
                First = secondEnd,
                Second = thirdStart
            };
            var thirdArc = ArcBuilder.CreateArc(thirdCenter, thirdStart, thirdEnd, 1e-06);
            var leadOut = new Segment
            {
                First = thirdEnd,
                Second = thirdEnd + new Vector3
                {
                    // The drop is Fifth less Eighth + Seventh, since only the third bend takes
                    // from it.
                    Y = -k.Fifth + radius + k.Seventh / 2.0
                }
            };
            return new CompositePath { Items = new System.Collections.Generic.List<Detail> { leadIn, firstArc, slope, secondArc, run, thirdArc, leadOut } };
        }

        /// <summary>
        /// Same points as BuildArcTransitionPath for another input type. Here the third center sits
        /// radius above thirdStart and the lead-out rises by Fifth - radius - Seventh / 2, so the
        /// last bend turns up.
        /// </summary>
        private static Detail BuildArcTransitionMirrorPath(this EightSlots k)
        {
            var radius = k.Eighth + k.Seventh / 2.0;
            var angle = System.Math.Asin(k.Fourth / k.Second);
            var startSetback = (k.Eighth + k.Seventh) * angle / 2.0;
            var endSetback = (k.Eighth + k.Seventh) * angle / 2.0;
            var firstStart = new Point2D
            {
                X = k.First - startSetback
            };
            var firstCenter = firstStart + new Vector3
            {
                Y = radius
            };
            var firstRadius = CurveBuilder.Rotate(new Segment
            {
                First = firstCenter,
                Second = firstStart
            }, firstCenter, Vector3.UnitZ, angle);
            var firstEnd = firstRadius.Second;
            var slope = CurveBuilder.Rotate(new Segment
            {
                First = firstEnd,
                Second = firstEnd + new Vector3
                {
                    X = k.Second - startSetback - endSetback
                }
            }, firstEnd, Vector3.UnitZ, angle);
            var slopeEnd = slope.Second;
            var secondRadius = CurveBuilder.Rotate(new Segment
            {
                First = slopeEnd,
                Second = slopeEnd + new Vector3
                {
                    X = radius
                }
            }, slope.Second, Vector3.UnitZ, -1.5707963267948966 + angle);
            var secondCenter = secondRadius.Second;
            var secondEnd = secondCenter + new Vector3
            {
                Y = radius
            };
            var thirdStart = secondEnd + new Vector3
            {
                X = k.Third - endSetback - radius - k.Seventh / 2.0
            };
            var thirdCenter = thirdStart + new Vector3
            {
                Y = radius
            };
            var thirdEnd = thirdCenter + new Vector3
            {
                X = radius
            };
            var leadIn = new Segment
            {
                First = new Point2D(),
                Second = firstStart
            };
            var firstArc = ArcBuilder.CreateArc(firstCenter, firstStart, firstEnd, 1e-06);
            var secondArc = ArcBuilder.CreateArc(secondCenter, slopeEnd, secondEnd, 1e-06);
            var run = new Segment
            {
                First = secondEnd,
                Second = thirdStart
            };
            var thirdArc = ArcBuilder.CreateArc(thirdCenter, thirdStart, thirdEnd, 1e-06);
            var leadOut = new Segment
            {
                First = thirdEnd,
                Second = thirdEnd + new Vector3
                {
                    Y = k.Fifth - radius - k.Seventh / 2.0
                }
            };
            return new CompositePath { Items = new System.Collections.Generic.List<Detail> { leadIn, firstArc, slope, secondArc, run, thirdArc, leadOut } };
        }

        /// <summary>
        /// Builds the first two bends and legs as BuildStepProfilePath does, with Fourth as the
        /// lead-in length, Third as the depth, and Eighth and Seventh in the bend and thickness
        /// roles. The bottom leg ends at a third bend that meets an angled hook. The hook angle is
        /// asin(Fifth / First), so Fifth must not exceed First in size.
        /// </summary>
        private static Detail BuildHookPath(this EightLevels k)
        {
            var radius = k.Eighth + k.Seventh / 2.0;
            var angle = System.Math.Asin(k.Fifth / k.First);
            // A single setback is taken off both the bottom leg and the hook length.
            var setback = (k.Eighth + k.Seventh) * angle / 2.0;
            var firstStart = new Point2D
            {
                X = -k.Fourth + radius + k.Seventh / 2.0
            };
            var firstCenter = firstStart + new Vector3
            {
                Y = -radius
            };
            var firstEnd = firstCenter + new Vector3
            {
                X = -radius
            };
            var secondStart = firstEnd + new Vector3
            {
                Y = -k.Third + 2.0 * k.Eighth + 2.0 * k.Seventh
            };
            var secondCenter = secondStart + new Vector3
            {
                X = radius
            };
            var secondEnd = secondCenter + new Vector3
            {
                Y = -radius
            };
            var thirdStart = secondEnd + new Vector3
            {
                X = k.Second - radius - k.Seventh / 2.0 - setback
            };
            var thirdCenter = thirdStart + new Vector3
            {
                Y = radius
            };
            // The tip's Y, -Third + Seventh + Fifth - Seventh - Seventh / 2, reduces to -Third +
            // Fifth - Seventh / 2.
            var tip = new Point2D
            {
                X = k.Second + k.Sixth - k.Seventh / 2.0,
                Y = -k.Third + k.Seventh + k.Fifth - k.Seventh - k.Seventh / 2.0
            };
            // The third arc ends at the second entry FindCircleIntersections returns for the third
            // center, the tip and radius, so that call must yield at least two points.
            var thirdEnd = FindCircleIntersections(thirdCenter, tip, radius)[1];
            var leadIn = new Segment
            {
                First = new Point2D(),
                Second = firstStart
            };
            var firstArc = ArcBuilder.CreateArc(firstCenter, firstStart, firstEnd, 1e-06);
            var firstLeg = new Segment
            {
                First = firstEnd,
                Second = secondStart
            };
            var secondArc = ArcBuilder.CreateArc(secondCenter, secondStart, secondEnd, 1e-06);
            var secondLeg = new Segment
            {
                First = secondEnd,
                Second = thirdStart
            };
            var thirdArc = ArcBuilder.CreateArc(thirdCenter, thirdStart, thirdEnd, 1e-06);
            // The hook is a +X segment from thirdEnd, First less setback long, turned by angle
            // about thirdEnd. Its end comes from First and angle, not from tip.
            var hook = CurveBuilder.Rotate(new Segment
            {
                First = thirdEnd,
                Second = thirdEnd + new Vector3
                {
                    X = k.First - setback
                }
            }, thirdEnd, Vector3.UnitZ, angle);
            return new CompositePath { Items = new System.Collections.Generic.List<Detail> { leadIn, firstArc, firstLeg, secondArc, secondLeg, thirdArc, hook } };
        }
    }
}
