/*
 * Turns shape dimension properties into 3D outline curves and works out clipped beam lengths for a
 * section. Each ToOutline overload steps through corner points and joins them with line segments
 * and quarter arcs, which ArcFactory.FromCenter builds from a center, a start and an end. The
 * pieces go into a CompositePath in order, so each curve starts where the one before it ends.
 * Pieces that must climb or drop along Z are turned into Barrier polylines by Sample.
 * ComputeClippedLength fits a line through a section outline and adds up the beam lengths that lie
 * above it, and GetOutlines picks its overload at run time from the element's concrete type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Entries;
using App.Links;
using App.Offsets;
using App.Strings;
using AssemblyHooks;
using Core;
using CurveGeometry;
using Geometry;
using Measurements2;
using DynamicInputs;

namespace Section.Outlines
{
    public static partial class SectionOutlines
    {
        /// <summary>
        /// radius is the arc radius and also the step from each corner point to its arc center, so
        /// stepping by radius along one axis and then the other gives FromCenter a quarter turn.
        /// Points 6 to 10 and point 8 sit lower by PointThirteenX in Z, and point11 lifts back to Z
        /// 0, so segment4 climbs between the two levels.
        /// </summary>
        static Curve2 ToOutline(this Quad shape)
        {
            var radius = shape.PointThirteenY + shape.PointThirteenX / 2;
            // When the ratio falls outside -1 to 1, Math.Acos returns NaN, and that NaN carries
            // through inset and every point built from it.
            var angle = Math.Acos((shape.PointTenX - shape.PointElevenX) / (shape.PointTenY - shape.PointThirteenX - radius - shape.PointThirteenX));
            var inset = (shape.PointThirteenY + shape.PointThirteenX) * Math.Sin(angle) / 2;
            var origin = new Point2();
            var point1 = origin + new Vector3 { Y = -shape.PointTwelveY + radius + shape.PointThirteenX / 2 };
            var point2 = point1 + new Vector3 { X = radius };
            var point3 = point2 + new Vector3 { Y = -radius };
            var point4 = point3 + new Vector3 { X = shape.PointTenX - 2 * shape.PointThirteenX - 2 * shape.PointThirteenY };
            var point5 = point4 + new Vector3 { Y = radius };
            var point6 = origin + new Vector3 { X = shape.PointTwelveX - shape.PointThirteenX / 2, Y = -shape.PointTwelveY + shape.PointThirteenX / 2, Z = -shape.PointThirteenX };
            var point7 = point6 + new Vector3 { X = -shape.PointTwelveX + radius + shape.PointThirteenX / 2 };
            var point8 = point1 + new Vector3 { Y = shape.PointTenY - 2 * radius - shape.PointThirteenX, Z = -shape.PointThirteenX };
            var point9 = point8 + new Vector3 { X = radius };
            var point10 = point9 + new Vector3 { Y = radius };
            var point11 = point10 + new Vector3 { X = shape.PointElevenX - shape.PointThirteenY - shape.PointThirteenX - inset, Z = shape.PointThirteenX };
            var point12 = point11 + new Vector3 { Y = -radius };
            var circle1 = new Circle3D { Center = point5, Normal = Vector3.UnitZ, Radius = radius };
            var circle2 = new Circle3D { Center = point12, Normal = Vector3.UnitZ, Radius = radius };
            // Both circles share one radius, so the closest point on each circle to the other
            // center, turned a quarter turn in opposite senses, sits at the same perpendicular
            // offset from its own center. For example, with centers (0,0) and (10,0) and radius 2,
            // this gives (0,-2) and (10,-2), so segment3 runs parallel to the line between the
            // centers and touches both circles.
            var tangent1 = ShapeTransforms.RotateAbout(GeometryExtensions.ClosestPoint(circle1, point12, 0.000001), point5, Vector3.UnitZ, -Math.PI / 2);
            var tangent2 = ShapeTransforms.RotateAbout(GeometryExtensions.ClosestPoint(circle2, point5, 0.000001), point12, Vector3.UnitZ, Math.PI / 2);
            var segment1 = new LineSegment { Start = origin, End = point1 };
            var arc1 = ArcFactory.FromCenter(point2, point1, point3, 0.000001);
            var segment2 = new LineSegment { Start = point3, End = point4 };
            var arc2 = ArcFactory.FromCenter(point5, point4, tangent1, 0.000001);
            var segment3 = new LineSegment { Start = tangent1, End = tangent2 };
            var arc3 = ArcFactory.FromCenter(point12, tangent2, point11, 0.000001);
            var segment4 = new LineSegment { Start = point11, End = point10 };
            var arc4 = ArcFactory.FromCenter(point9, point10, point8, 0.000001);
            var segment5 = new LineSegment { Start = point8, End = point1 + new Vector3 { Z = -shape.PointThirteenX } };
            var segment6 = new LineSegment { Start = point7, End = point6 };
            // Translating arc1 down by PointThirteenX makes it end at (radius, -PointTwelveY +
            // PointThirteenX/2, -PointThirteenX), which is point7. That is where segment6 starts,
            // so the lower layer repeats the first bend and stays continuous.
            return new CompositePath { Curves = new List<Curve2> { segment1, arc1, segment2, arc2, segment3, arc3, segment4, arc4, segment5, ShapeTransforms.Translate(arc1, new Vector3 { Z = -shape.PointThirteenX }), segment6 } };
        }

        /// <summary>
        /// This outline begins half a width off the origin, makes four quarter bends, drops by
        /// PointSixteenX in Z on segment4, and then repeats the first segment and two bends one
        /// level lower. segment6 continues from the lowered point6.
        /// </summary>
        static Curve2 ToOutline(this Triangle4 shape)
        {
            var radius = shape.PointSixteenY + shape.PointSixteenX / 2;
            // X and Y come from half the overall dimensions, so the start point is placed relative
            // to a centered origin and not at a corner.
            var start = new Point2 { X = shape.PointFourteenY / 2 - shape.PointSixteenX / 2, Y = shape.PointFourteenX / 2 - shape.PointFifteenY };
            var point1 = start + new Vector3 { Y = shape.PointFifteenY - shape.PointSixteenY - shape.PointSixteenX };
            var point2 = point1 + new Vector3 { X = -radius };
            var point3 = point2 + new Vector3 { Y = radius };
            var point4 = point3 + new Vector3 { X = -shape.PointFourteenY + 2 * shape.PointSixteenY + 2 * shape.PointSixteenX };
            var point5 = point4 + new Vector3 { Y = -radius };
            var point6 = point5 + new Vector3 { X = -radius };
            var point7 = point6 + new Vector3 { Y = -shape.PointFourteenX + 2 * shape.PointSixteenY + 2 * shape.PointSixteenX };
            var point8 = point7 + new Vector3 { X = radius };
            var point9 = point8 + new Vector3 { Y = -radius };
            // Only this step carries a Z change, so segment4 is the one sloped piece of the upper
            // loop.
            var point10 = point9 + new Vector3 { X = shape.PointFourteenY - 2 * shape.PointSixteenY - 2 * shape.PointSixteenX, Z = -shape.PointSixteenX };
            var point11 = point10 + new Vector3 { Y = radius };
            var point12 = point11 + new Vector3 { X = radius };
            var point13 = point1 + new Vector3 { Z = -shape.PointSixteenX };
            var point14 = point6 + new Vector3 { Y = -shape.PointFifteenX + shape.PointSixteenY + shape.PointSixteenX, Z = -shape.PointSixteenX };
            var segment1 = new LineSegment { Start = start, End = point1 };
            var arc1 = ArcFactory.FromCenter(point2, point1, point3, 0.000001);
            var segment2 = new LineSegment { Start = point3, End = point4 };
            var arc2 = ArcFactory.FromCenter(point5, point4, point6, 0.000001);
            var segment3 = new LineSegment { Start = point6, End = point7 };
            var arc3 = ArcFactory.FromCenter(point8, point7, point9, 0.000001);
            var segment4 = new LineSegment { Start = point9, End = point10 };
            var arc4 = ArcFactory.FromCenter(point11, point10, point12, 0.000001);
            var segment5 = new LineSegment { Start = point12, End = point13 };
            var segment6 = new LineSegment { Start = point6 + new Vector3 { Z = -shape.PointSixteenX }, End = point14 };
            // The translated arc1, segment2 and arc2 have their ends shifted by the same Z as
            // point13, so they continue from segment5 without a gap.
            return new CompositePath { Curves = new List<Curve2> { segment1, arc1, segment2, arc2, segment3, arc3, segment4, arc4, segment5, ShapeTransforms.Translate(arc1, new Vector3 { Z = -shape.PointSixteenX }), ShapeTransforms.Translate(segment2, new Vector3 { Z = -shape.PointSixteenX }), ShapeTransforms.Translate(arc2, new Vector3 { Z = -shape.PointSixteenX }), segment6 } };
        }

        /// <summary>
        /// This is a six-bend path starting at the origin, and it drops by PointTwentyX in Z only
        /// on segment5, where point13 carries the Z offset. The final straight segment7 is built
        /// from the last point, so its length is PointNineteenY minus PointTwentyX and
        /// PointTwentyY.
        /// </summary>
        static Curve2 ToOutline(this Quad2 shape)
        {
            var radius = shape.PointTwentyY + shape.PointTwentyX / 2;
            var point1 = new Point2 { X = -shape.PointSeventeenX + shape.PointTwentyX + shape.PointTwentyY };
            var point2 = point1 + new Vector3 { Y = -radius };
            var point3 = point2 + new Vector3 { X = -radius };
            var point4 = point3 + new Vector3 { Y = -shape.PointSeventeenY + 2 * shape.PointTwentyX + 2 * shape.PointTwentyY };
            var point5 = point4 + new Vector3 { X = radius };
            var point6 = point5 + new Vector3 { Y = -radius };
            var point7 = point6 + new Vector3 { X = shape.PointEighteenX - 2 * shape.PointTwentyY - 2 * shape.PointTwentyX };
            var point8 = point7 + new Vector3 { Y = radius };
            var point9 = point8 + new Vector3 { X = radius };
            var point10 = point9 + new Vector3 { Y = shape.PointEighteenY - 2 * shape.PointTwentyX - 2 * shape.PointTwentyY };
            var point11 = point10 + new Vector3 { X = -radius };
            var point12 = point11 + new Vector3 { Y = radius };
            var point13 = point12 + new Vector3 { X = -shape.PointNineteenX + 2 * shape.PointTwentyX + 2 * shape.PointTwentyY, Z = -shape.PointTwentyX };
            var point14 = point13 + new Vector3 { Y = -radius };
            var point15 = point14 + new Vector3 { X = -radius };
            var point16 = point15 + new Vector3 { Y = -shape.PointEighteenY + 2 * shape.PointTwentyY + 2 * shape.PointTwentyX };
            var point17 = point16 + new Vector3 { X = radius };
            var point18 = point17 + new Vector3 { Y = -radius };
            var segment1 = new LineSegment { Start = new Point2(), End = point1 };
            var arc1 = ArcFactory.FromCenter(point2, point1, point3, 0.000001);
            var segment2 = new LineSegment { Start = point3, End = point4 };
            var arc2 = ArcFactory.FromCenter(point5, point4, point6, 0.000001);
            var segment3 = new LineSegment { Start = point6, End = point7 };
            var arc3 = ArcFactory.FromCenter(point8, point7, point9, 0.000001);
            var segment4 = new LineSegment { Start = point9, End = point10 };
            var arc4 = ArcFactory.FromCenter(point11, point10, point12, 0.000001);
            var segment5 = new LineSegment { Start = point12, End = point13 };
            var arc5 = ArcFactory.FromCenter(point14, point13, point15, 0.000001);
            var segment6 = new LineSegment { Start = point15, End = point16 };
            var arc6 = ArcFactory.FromCenter(point17, point16, point18, 0.000001);
            var segment7 = new LineSegment { Start = point18, End = point18 + new Vector3 { X = shape.PointNineteenY - shape.PointTwentyX - shape.PointTwentyY } };
            return new CompositePath { Curves = new List<Curve2> { segment1, arc1, segment2, arc2, segment3, arc3, segment4, arc4, segment5, arc5, segment6, arc6, segment7 } };
        }

        /// <summary>
        /// The outline is a single arc. Its start and end mirror each other about the Y axis: the
        /// end X equals minus the start X and both share one Y. The center lies on the Y axis, so
        /// both ends are the same distance from it. Math.Sin(Math.PI / 4) is the 45 degree factor.
        /// </summary>
        static Curve2 ToOutline(this Triangle5 shape)
        {
            var start = new Point2 { X = -shape.PointTwentyOneY / 2 - shape.PointTwentyThreeX / 2 * Math.Sin(Math.PI / 4), Y = shape.PointTwentyThreeX / 2 * Math.Sin(Math.PI / 4) };
            var end = start + new Vector3 { X = shape.PointTwentyOneY + shape.PointTwentyThreeX * Math.Sin(Math.PI / 4) };
            var center = new Point2 { Y = shape.PointTwentyTwoX - shape.PointTwentyTwoY };
            return ArcFactory.FromCenter(center, start, end, 0.000001);
        }

        static Curve2 ToOutline(this Segment shape)
        {
            // The ratio is used directly as the angle in radians. The start point is measured from
            // the negative Y axis, and the Y axis mirror gives the matching point on the other
            // side.
            var angle = shape.PointTwentyFourY / shape.PointTwentyFourX;
            var radius = shape.PointTwentyFourX / 2 - shape.PointTwentyFiveX / 2;
            var center = new Point2();
            var start = new Point2 { X = radius * Math.Sin(angle), Y = -radius * Math.Cos(angle) };
            var end = ShapeTransforms.Mirror(start, Line2.YAxis);
            var pieces = ShapeTransforms.SplitAt(new Circle3D { Center = center, Normal = Vector3.UnitZ, Radius = radius }, new List<Point2> { start, end }, 0.000001);
            var firstPiece = pieces[0];
            var secondPiece = pieces[1];
            // The second piece of the split circle is sampled into 101 points that fall steadily
            // by PointTwentyFiveX. The first piece is then repeated at that lower level, so the
            // path reads flat, ramp, flat.
            var ramp = secondPiece.Sample(100, -shape.PointTwentyFiveX);
            return new CompositePath { Curves = new List<Curve2> { firstPiece, ramp, ShapeTransforms.Shift(firstPiece, new Vector3 { Z = -shape.PointTwentyFiveX }) } };
        }

        /// <summary>
        /// This builds a helix of PointTwentySevenX turns with pitch PointTwentySixY. Half of any
        /// fractional turn goes at the start and half at the end, with whole turns in between. For
        /// example, with 2.5 turns and pitch 10, the first part drops 2.5, two full turns drop 20,
        /// and the last part starts at -22.5 and ends at -25.
        /// </summary>
        static Curve2 ToOutline(this Pentad shape)
        {
            var center = new Point2();
            var radius = shape.PointTwentySixX / 2 - shape.PointTwentySevenY / 2;
            // fraction is the fractional part of the turn count, in the range 0 inclusive to 1
            // exclusive, so sweep is at most just under pi on each side of the top point.
            var fraction = shape.PointTwentySevenX - Math.Floor(shape.PointTwentySevenX);
            var sweep = Math.PI * fraction;
            var top = new Point2 { Y = radius };
            var curves = new List<Curve2>();
            Curve2 firstTurn = null, lastTurn = null;
            if (fraction != 0)
            {
                var sweepStart = ShapeTransforms.RotateAbout(top, center, Vector3.UnitZ, sweep);
                var sweepEnd = ShapeTransforms.RotateAbout(top, center, Vector3.UnitZ, -sweep);
                var pieces = ShapeTransforms.SplitAt(new Circle3D { Center = center, Normal = Vector3.UnitZ, Radius = radius }, new List<Point2> { sweepStart, top, sweepEnd }, 0.000001);
                firstTurn = ShapeTransforms.Reverse(pieces[0]).Sample(25, -shape.PointTwentySixY * fraction / 2);
                // lastTurn starts after half a fraction of pitch plus the whole turns, which is
                // PointTwentySevenX minus fraction/2 pitches down. It is built here but added only
                // after the loop, so the curve order stays first part, full turns, last part.
                lastTurn = ShapeTransforms.Shift(ShapeTransforms.Reverse(pieces[2]), new Vector3 { Z = -shape.PointTwentySixY * (shape.PointTwentySevenX - fraction / 2) }).Sample(25, -shape.PointTwentySixY * fraction / 2);
                curves.Add(firstTurn);
            }
            var turnCenter = center + new Vector3 { Z = -shape.PointTwentySixY * fraction / 2 };
            // The bound equals the whole number of turns. When it is zero or less, the loop runs
            // no times and only the partial parts remain.
            for (var turn = 0; turn < shape.PointTwentySevenX - fraction; turn++)
            {
                // The circle is split at one point on top, giving a single closed piece that
                // begins and ends there, and it is reversed so every turn runs the same way as the
                // partial parts.
                var circle = ShapeTransforms.Reverse(ShapeTransforms.SplitAt(new Circle3D { Center = turnCenter, Normal = Vector3.UnitZ, Radius = radius }, new List<Point2> { turnCenter + new Vector3 { Y = radius } }, 0.000001)[0]);
                var helix = circle.Sample(100, -shape.PointTwentySixY);
                curves.Add(helix);
                // Moving the center down by one pitch after each turn makes the next circle start
                // where the previous helix ended.
                turnCenter = ShapeTransforms.Translate(turnCenter, new Vector3 { Z = -shape.PointTwentySixY });
            }
            // lastTurn is null when fraction is zero, so it is added only when a partial part was
            // built.
            if (fraction != 0) curves.Add(lastTurn);
            return new CompositePath { Curves = curves };
        }

        /// <summary>
        /// Unlike the other outlines, this path starts along Z. arc1 and arc4 bend between Z and Y,
        /// arc2 and arc3 bend in the X–Y plane, and segment5 runs back along Z.
        /// </summary>
        static Curve2 ToOutline(this Triangle6 shape)
        {
            var radius = shape.PointThirtyOneY + shape.PointThirtyOneX / 2;
            var point1 = new Point2 { Z = shape.PointThirtyX - shape.PointThirtyOneX - shape.PointThirtyOneY };
            var point2 = point1 + new Vector3 { Y = radius };
            var point3 = point2 + new Vector3 { Z = radius };
            var point4 = point3 + new Vector3 { Y = shape.PointTwentyNineY - 2 * shape.PointThirtyOneX - 2 * shape.PointThirtyOneY };
            var point5 = point4 + new Vector3 { X = radius };
            var point6 = point5 + new Vector3 { Y = radius };
            var point7 = point6 + new Vector3 { X = shape.PointTwentyNineX - 2 * shape.PointThirtyOneX - 2 * shape.PointThirtyOneY };
            var point8 = point7 + new Vector3 { Y = -radius };
            var point9 = point8 + new Vector3 { X = radius };
            var point10 = point9 + new Vector3 { Y = -shape.PointTwentyNineY + 2 * shape.PointThirtyOneX + 2 * shape.PointThirtyOneY };
            var point11 = point10 + new Vector3 { Z = radius };
            var point12 = point11 + new Vector3 { Y = -radius };
            var segment1 = new LineSegment { Start = new Point2(), End = point1 };
            var arc1 = ArcFactory.FromCenter(point2, point1, point3, 0.000001);
            var segment2 = new LineSegment { Start = point3, End = point4 };
            var arc2 = ArcFactory.FromCenter(point5, point4, point6, 0.000001);
            var segment3 = new LineSegment { Start = point6, End = point7 };
            var arc3 = ArcFactory.FromCenter(point8, point7, point9, 0.000001);
            var segment4 = new LineSegment { Start = point9, End = point10 };
            var arc4 = ArcFactory.FromCenter(point11, point10, point12, 0.000001);
            var segment5 = new LineSegment { Start = point12, End = point12 + new Vector3 { Z = shape.PointThirtyY - shape.PointThirtyOneX - shape.PointThirtyOneY } };
            return new CompositePath { Curves = new List<Curve2> { segment1, arc1, segment2, arc2, segment3, arc3, segment4, arc4, segment5 } };
        }

        /// <summary>
        /// The shape's Instrument curve is returned as the outline unchanged.
        /// </summary>
        static Curve2 ToOutline(this Holding shape)
        {
            return shape.Instrument;
        }

        /// <summary>
        /// This returns the two points on a circle around center where a line from target just
        /// touches it. For example, with center (0,0), radius 1 and target (2,0), the half angle is
        /// acos(0.5), or 60 degrees, giving (0.5, 0.866) and (0.5, -0.866). Only X and Y are
        /// computed. When the target lies inside the circle, radius/distance is above 1 and both
        /// points come out NaN.
        /// </summary>
        static List<Point2> TangentPoints(this Point2 center, Point2 target, double radius)
        {
            var distance = GeometryExtensions.DistanceTo(center, target);
            var halfAngle = Math.Acos(radius / distance);
            var direction = Math.Atan2(target.Y - center.Y, target.X - center.X);
            var firstAngle = direction + halfAngle;
            var secondAngle = direction - halfAngle;
            var first = new Point2 { X = center.X + radius * Math.Cos(firstAngle), Y = center.Y + radius * Math.Sin(firstAngle) };
            var second = new Point2 { X = center.X + radius * Math.Cos(secondAngle), Y = center.Y + radius * Math.Sin(secondAngle) };
            return new List<Point2> { first, second };
        }

        static Barrier Sample(this Curve2 curve, int count, double rise)
        {
            // count+1 evenly spaced parameters from 0 to 1 are used, so both ends of the curve are
            // included.
            var parameters = Enumerable.Range(0, count + 1).Select(index => index / (double)count);
            var points = new List<Point2>();
            foreach (var parameter in parameters)
            {
                // Each sample is lifted in proportion to its parameter. For example, with count 4
                // and rise -10, the Z offsets are 0, -2.5, -5, -7.5 and -10.
                points.Add(curve.PointAtParameterDynamic(parameter) + new Vector3 { Z = parameter * rise });
            }
            return new Barrier { Points = points };
        }

        /// <summary>
        /// This overload logs that the outline is not supported and returns null, so callers must
        /// handle a missing curve.
        /// </summary>
        static Curve2 ToOutline(IOffsetRange shape)
        {
            Logger.Log(StringTable.UnsupportedOutlineText());
            return default;
        }

        public static List<EntryList> WhereNameMatches(this List<EntryList> entries, string name)
        {
            // An entry matches when either name contains the other, using case-sensitive
            // string.Contains. For example, "Beam12" matches entries named "Beam" and "Beam12".
            // name must not be null, or the call throws.
            return entries.Where(entry => name.Contains(entry.Name) || entry.Name.Contains(name)).ToList();
        }

        public static List<SectionItem> CastToSectionItems(this List<IProperties> items)
        {
            // The list is cloned as SectionItem first. The as cast then turns any item that is not
            // a SectionItem into a null entry instead of throwing. Reassigning the parameter
            // leaves the caller's list reference unchanged.
            items = ObjectCloner.CloneListAs(items, typeof(SectionItem));
            var result = new List<SectionItem>();
            foreach (var item in items) result.Add(item as SectionItem);
            return result;
        }

        /// <summary>
        /// This returns 0 for a null section, a null or empty beam list, any zero-width profile, or
        /// beams that fail ValidateBeams, and logs a warning only in the last case. tolerance is
        /// used only for that validation.
        /// </summary>
        public static double ComputeClippedLength(this SectionBase section, List<BeamSpec> beams, double tolerance = 1e-09)
        {
            if (IsNull(section, StringTable.Text9(), StringTable.ClippedLengthSourceText()))
            {
                return 0;
            }

            if (ObjectCloner.IsNullOrEmpty(beams, StringTable.Text9(), StringTable.ClippedLengthSourceText()))
            {
                return 0;
            }

            if (beams.Any(beam => beam.Profile.Width == 0))
            {
                return 0;
            }

            if (!ValidateBeams(section, beams, tolerance))
            {
                Logger.Log(StringTable.ClippedLengthWarningText());
                return 0;
            }
            var points = beams.Select(beam => beam.GetEndPoint()).ToList();
            var line = LineFitter.FitLine(section.Outline, 0.000001);
            // Flipping the direction so its Z is not negative makes the next step move the origin
            // the same way whatever orientation the fit produced, which is downward in Z when
            // SlopeOf returns a positive value.
            if (line.Direction.Z < 0)
            {
                line.Direction *= -1;
            }
            line.Origin -= line.Direction * SlopeOf(section.Angle);
            double total = 0;
            for (var index = 0; index < points.Count; index++)
            {
                var beam = ObjectCloner.Clone(beams[index]);
                var point = points[index];
                // Each beam end point is projected onto the shifted line. Only ends strictly above
                // their projection in Z count, and ends on or below the line add nothing.
                var projected = ShapeTransforms.ProjectOnto(point, line);
                if (point.Z > projected.Z)
                {
                    // The length is measured on a clone whose line runs from the projected point
                    // up to the end point, not on the beam held in the list.
                    beam.Line = new LineSegment { Start = projected, End = point };
                    total += LengthOf(beam);
                }
            }
            return total;
        }

        public static List<Barrier> GetOutlines(this IIdentified element)
        {
            // The dynamic cast postpones overload choice until run time, so the GetOutlines
            // overload is chosen from the element's concrete type and not from IIdentified. When
            // no overload fits, the runtime binder throws.
            return SectionOutlines.GetOutlines((dynamic)element);
        }
    }
}
