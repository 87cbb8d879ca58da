/*
 * Builds profile curves from numeric parameter records by walking corner points through successive
 * offsets, turning each corner into a circular arc with GeometryFactory.CircleFromThreePoints at
 * tolerance 1e-06, and chaining lines and arcs in order inside a CompositeCurve. The flange and
 * corrugated builders use Discretize to turn arcs into helical polylines that drop in Z as they
 * are sampled. Small helpers compute tangent points from an external point to a circle, filter
 * entry lists by name, and pick ContractRecord entities out of a mixed list. x2b874c8fd28a6df4
 * passes its input as dynamic, so the overload is chosen from the input's run-time type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Geometry;
using App.Metrics;
using Conversion;
using Diagnostics;
using Forces;
using Geometry;
using Model;
using Models;
using Resources;

namespace Valuation
{
    public static partial class SectionExtensions
    {

        /// <summary>
        /// Each corner is three points: a step of radius along one axis, then a step of radius
        /// along the other. The arc is built from that triple with the middle point passed first,
        /// and straight runs join consecutive triples.
        /// </summary>
        private static Curve2 BuildWebProfile(this OctetTwo octet)
        {
            // The corner radius is Value8 plus half of Value7, for example Value8 = 3 and Value7 =
            // 2 give 4.
            double radius = octet.Value8 + octet.Value7 / 2d;

            // The first straight leg runs from the origin along X. It is negative whenever Value1
            // exceeds Value7 + Value8.
            Vector3D p0 = new Vector3D { X = -octet.Value1 + octet.Value7 + octet.Value8 };
            Vector3D p1 = p0 + new Vector3 { Y = -radius };
            Vector3D p2 = p1 + new Vector3 { X = -radius };
            // Each run is shortened by 2*(Value7+Value8), and the two radius steps around it add
            // 2*radius back. With Value2 = 100, Value7 = 2 and Value8 = 3, this gives 90 + 8 = 98,
            // so the corner-to-corner extent is Value2 - Value7.
            Vector3D p3 = p2 + new Vector3 { Y = -octet.Value2 + 2d * octet.Value7 + 2d * octet.Value8 };
            Vector3D p4 = p3 + new Vector3 { X = radius };
            Vector3D p5 = p4 + new Vector3 { Y = -radius };
            Vector3D p6 = p5 + new Vector3 { X = octet.Value3 - 2d * octet.Value8 - 2d * octet.Value7 };
            Vector3D p7 = p6 + new Vector3 { Y = radius };
            Vector3D p8 = p7 + new Vector3 { X = radius };
            Vector3D p9 = p8 + new Vector3 { Y = octet.Value4 - 2d * octet.Value7 - 2d * octet.Value8 };
            Vector3D p10 = p9 + new Vector3 { X = -radius };
            Vector3D p11 = p10 + new Vector3 { Y = radius };
            // Only this step changes Z, so p12 through p17 and the later segments lie Value7 below
            // the first part of the profile.
            Vector3D p12 = p11 + new Vector3 { X = -octet.Value5 + 2d * octet.Value7 + 2d * octet.Value8, Z = -octet.Value7 };
            Vector3D p13 = p12 + new Vector3 { Y = -radius };
            Vector3D p14 = p13 + new Vector3 { X = -radius };
            Vector3D p15 = p14 + new Vector3 { Y = -octet.Value4 + 2d * octet.Value8 + 2d * octet.Value7 };
            Vector3D p16 = p15 + new Vector3 { X = radius };
            Vector3D p17 = p16 + new Vector3 { Y = -radius };

            LineSegment line0 = new LineSegment { First = new Vector3D(), Second = p0 };
            // Points must be computed before the segments because each arc reuses the end of the
            // previous line and the start of the next one. The curves are listed in walking order
            // so the composite stays continuous.
            CircularArc arc0 = GeometryFactory.CircleFromThreePoints(p1, p0, p2, 1e-06);
            LineSegment line1 = new LineSegment { First = p2, Second = p3 };
            CircularArc arc1 = GeometryFactory.CircleFromThreePoints(p4, p3, p5, 1e-06);
            LineSegment line2 = new LineSegment { First = p5, Second = p6 };
            CircularArc arc2 = GeometryFactory.CircleFromThreePoints(p7, p6, p8, 1e-06);
            LineSegment line3 = new LineSegment { First = p8, Second = p9 };
            CircularArc arc3 = GeometryFactory.CircleFromThreePoints(p10, p9, p11, 1e-06);
            LineSegment line4 = new LineSegment { First = p11, Second = p12 };
            CircularArc arc4 = GeometryFactory.CircleFromThreePoints(p13, p12, p14, 1e-06);
            LineSegment line5 = new LineSegment { First = p14, Second = p15 };
            CircularArc arc5 = GeometryFactory.CircleFromThreePoints(p16, p15, p17, 1e-06);
            // The closing leg has length Value6 - Value7 - Value8 along X, starting from the last
            // arc end.
            LineSegment line6 = new LineSegment { First = p17, Second = p17 + new Vector3 { X = octet.Value6 - octet.Value7 - octet.Value8 } };

            return new CompositeCurve
            {
                Curves = new List<Curve2>
                {
                    line0, arc0, line1, arc1, line2, arc2, line3, arc3, line4, arc4, line5, arc5, line6
                }
            };
        }

        /// <summary>
        /// Returns a single arc through three points, not a composite. The start and end points are
        /// mirror images across the Y axis.
        /// </summary>
        private static Curve2 BuildLipProfile(this SextetThree sextet)
        {
            // Math.Sin(Math.PI/4) is about 0.7071. With Value2 = 10 and Value5 = 2, start is
            // (-5.707, 0.707).
            Vector3D start = new Vector3D
            {
                X = -sextet.Value2 / 2d - sextet.Value5 / 2d * Math.Sin(Math.PI / 4d),
                Y = sextet.Value5 / 2d * Math.Sin(Math.PI / 4d)
            };
            // Adding Value2 + Value5*sin(π/4) to X puts end at (5.707, 0.707) in the same example,
            // which is symmetric to start.
            Vector3D end = start + new Vector3 { X = sextet.Value2 + sextet.Value5 * Math.Sin(Math.PI / 4d) };
            // The apex sits on the Y axis at height Value3 - Value4, so it sets how high the arc
            // bulges.
            Vector3D top = new Vector3D { Y = sextet.Value3 - sextet.Value4 };
            return GeometryFactory.CircleFromThreePoints(top, start, end, 1e-06);
        }

        /// <summary>
        /// The walk mixes axes: it climbs in Z first, then runs along Y and X. Four filleted
        /// corners join five straight legs.
        /// </summary>
        private static Curve2 BuildSidePanel(this SextetFour sextet)
        {
            // The corner radius is Value6 plus half of Value5, the same rule as the other filleted
            // builders with their own fields.
            double radius = sextet.Value6 + sextet.Value5 / 2d;

            // The first leg rises along Z from the origin by Value3 - Value5 - Value6.
            Vector3D p0 = new Vector3D { Z = sextet.Value3 - sextet.Value5 - sextet.Value6 };
            Vector3D p1 = p0 + new Vector3 { Y = radius };
            Vector3D p2 = p1 + new Vector3 { Z = radius };
            Vector3D p3 = p2 + new Vector3 { Y = sextet.Value2 - 2d * sextet.Value5 - 2d * sextet.Value6 };
            Vector3D p4 = p3 + new Vector3 { X = radius };
            Vector3D p5 = p4 + new Vector3 { Y = radius };
            Vector3D p6 = p5 + new Vector3 { X = sextet.Value1 - 2d * sextet.Value5 - 2d * sextet.Value6 };
            Vector3D p7 = p6 + new Vector3 { Y = -radius };
            Vector3D p8 = p7 + new Vector3 { X = radius };
            Vector3D p9 = p8 + new Vector3 { Y = -sextet.Value2 + 2d * sextet.Value5 + 2d * sextet.Value6 };
            Vector3D p10 = p9 + new Vector3 { Z = radius };
            Vector3D p11 = p10 + new Vector3 { Y = -radius };

            LineSegment line0 = new LineSegment { First = new Vector3D(), Second = p0 };
            CircularArc arc0 = GeometryFactory.CircleFromThreePoints(p1, p0, p2, 1e-06);
            LineSegment line1 = new LineSegment { First = p2, Second = p3 };
            CircularArc arc1 = GeometryFactory.CircleFromThreePoints(p4, p3, p5, 1e-06);
            LineSegment line2 = new LineSegment { First = p5, Second = p6 };
            CircularArc arc2 = GeometryFactory.CircleFromThreePoints(p7, p6, p8, 1e-06);
            LineSegment line3 = new LineSegment { First = p8, Second = p9 };
            CircularArc arc3 = GeometryFactory.CircleFromThreePoints(p10, p9, p11, 1e-06);
            // The final leg goes along Z by Value4 - Value5 - Value6 from the last arc end.
            LineSegment line4 = new LineSegment { First = p11, Second = p11 + new Vector3 { Z = sextet.Value4 - sextet.Value5 - sextet.Value6 } };

            return new CompositeCurve
            {
                Curves = new List<Curve2>
                {
                    line0, arc0, line1, arc1, line2, arc2, line3, arc3, line4
                }
            };
        }

        /// <summary>
        /// Returns the record's stored curve as is, with no copy or transformation.
        /// </summary>
        private static Curve2 BuildPassthrough(this LabeledTriple triple)
        {
            return triple.Handle;
        }

        /// <summary>
        /// Returns the two points where lines from point touch the circle of the given radius
        /// around center, using only X and Y. Each result has Z left at its default.
        /// </summary>
        private static List<Vector3D> FindTangentPoints(this Vector3D center, Vector3D point, double radius)
        {
            double distance = GeometryExtensions3.Distance(center, point);
            // The angle between the center-to-point direction and each tangent radius is
            // acos(r/d). If point lies inside the circle, r/d exceeds 1, and Math.Acos yields NaN
            // for every coordinate.
            double offset = Math.Acos(radius / distance);
            // For example, with center at the origin, point (2,0) and radius 1: direction is 0 and
            // offset is π/3, giving (0.5, 0.866) and (0.5, -0.866).
            double direction = Math.Atan2(point.Y - center.Y, point.X - center.X);
            double firstAngle = direction + offset;
            double secondAngle = direction - offset;
            Vector3D first = new Vector3D { X = center.X + radius * Math.Cos(firstAngle), Y = center.Y + radius * Math.Sin(firstAngle) };
            Vector3D second = new Vector3D { X = center.X + radius * Math.Cos(secondAngle), Y = center.Y + radius * Math.Sin(secondAngle) };
            return new List<Vector3D> { first, second };
        }

        /// <summary>
        /// Logs the unsupported-profile message and returns null, so callers must handle a null
        /// curve.
        /// </summary>
        private static Curve2 BuildEmptyProfile(IExtent extent)
        {
            Logger.Log(StringTable.UnsupportedProfileText());
            return null;
        }

        /// <summary>
        /// The cast to dynamic defers overload resolution to run time, based on the concrete type
        /// of input.
        /// </summary>
        public static List<Polyline> x2b874c8fd28a6df4(this ConversionInput input)
        {
            return x2b874c8fd28a6df4((dynamic)input);
        }

        /// <summary>
        /// Builds a NameFilter with the given name and keeps entries its MatchesName predicate
        /// accepts.
        /// </summary>
        public static List<EntryList> FilterByName(this List<EntryList> entries, string name)
        {
            NameFilter filter = new NameFilter();
            filter.TargetName = name;
            // Where followed by ToList returns a new list. The caller's list is left unchanged.
            return entries.Where(filter.MatchesName).ToList();
        }

        /// <summary>
        /// Samples the curve into segmentCount + 1 points, so 100 segments give 101 corners,
        /// including both sample ends. Each point is lifted in Z by its parameter times rise,
        /// turning a flat arc into a helical polyline.
        /// </summary>
        private static Polyline Discretize(this Curve2 curve, int segmentCount, double rise)
        {
            ArcSampler sampler = new ArcSampler();
            sampler.Denominator = segmentCount;
            // Each sample index from 0 to Denominator inclusive is mapped through sampler.Divide.
            // That result is both the curve parameter and the Z scale factor.
            IEnumerable<double> parameters = Enumerable.Range(0, sampler.Denominator + 1).Select(sampler.Divide);
            List<Vector3D> points = new List<Vector3D>();
            foreach (double parameter in parameters)
            {
                // The Z offset grows linearly with the parameter, so a negative rise makes the
                // polyline descend.
                points.Add(GeometryExtensions3.PointAt(curve, parameter) + new Vector3 { Z = parameter * rise });
            }
            return new Polyline { Corners = points };
        }

        /// <summary>
        /// Cuts a circle at two points, keeps the first piece flat, turns the second piece into a
        /// descending helix, and repeats the first piece Value3 lower.
        /// </summary>
        private static Curve2 BuildFlangeProfile(this Quartet quartet)
        {
            // This ratio is used directly as an angle in radians. For example, Value2 = 5 and
            // Value1 = 20 give 0.25.
            double angle = quartet.Value2 / quartet.Value1;
            // Value1 = 20 and Value3 = 2 give radius 9.
            double radius = quartet.Value1 / 2d - quartet.Value3 / 2d;
            Vector3D center = new Vector3D();
            // The angle is measured from the negative Y axis. With radius 9 and angle 0.25, start
            // is about (2.23, -8.72).
            Vector3D start = new Vector3D { X = radius * Math.Sin(angle), Y = -radius * Math.Cos(angle) };
            Vector3D mirrored = GeometryExtensions2.Reflect(start, Pose.Reverse);

            // The code reads exactly two pieces from the split, indexed 0 and 1, so the split must
            // return at least two curves.
            List<Curve2> pieces = GeometryExtensions2.SplitAtIntersections(
                new Circle { Origin = center, Axis = Vector3.UnitZ, Angle = radius },
                new List<Vector3D> { start, mirrored },
                1e-06);
            Curve2 first = pieces[0];
            Curve2 second = pieces[1];
            // With 100 segments and rise -Value3, the second piece drops by Value3 times the final
            // sample parameter.
            Polyline helix = Discretize(second, 100, -quartet.Value3);

            // The order is flat piece, helix, then the flat piece shifted down by Value3.
            return new CompositeCurve
            {
                Curves = new List<Curve2>
                {
                    first,
                    helix,
                    GeometryExtensions2.TranslatePrimitive(first, new Vector3 { Z = -quartet.Value3 })
                }
            };
        }
        /// <summary>
        /// Returns only the ContractRecord items as a new list. Reassigning the entities parameter
        /// does not affect the caller's variable.
        /// </summary>
        public static List<ContractRecord> ToContractRecords(this List<IEntity> entities)
        {
            // Type filtering happens before the as cast, so each cast applies to an entity already
            // selected as ContractRecord.
            entities = Cloner.FilterOfType(entities, typeof(ContractRecord));
            List<ContractRecord> records = new List<ContractRecord>();
            foreach (IEntity entity in entities) records.Add(entity as ContractRecord);
            return records;
        }

        /// <summary>
        /// Builds two filleted corners and a sloped straight run between two equal circles, then
        /// returns along a path that sits Value7 lower in Z.
        /// </summary>
        private static Curve2 BuildTopProfile(this Octet octet)
        {
            double radius = octet.Value8 + octet.Value7 / 2d;
            // The Acos argument must lie in [-1, 1]. Otherwise slope and everything derived from
            // it become NaN.
            double slope = Math.Acos((octet.Value1 - octet.Value3) / (octet.Value2 - octet.Value7 - radius - octet.Value7));
            // rise shortens the X step to p11 by half of (Value8 + Value7) times sin(slope).
            double rise = (octet.Value8 + octet.Value7) * Math.Sin(slope) / 2d;

            Vector3D origin = new Vector3D();
            Vector3D p1 = origin + new Vector3 { Y = -octet.Value6 + radius + octet.Value7 / 2d };
            Vector3D p2 = p1 + new Vector3 { X = radius };
            Vector3D p3 = p2 + new Vector3 { Y = -radius };
            Vector3D p4 = p3 + new Vector3 { X = octet.Value1 - 2d * octet.Value7 - 2d * octet.Value8 };
            Vector3D p5 = p4 + new Vector3 { Y = radius };
            // p6 and p7 form a separate segment at Z = -Value7, independent of the point walk.
            Vector3D p6 = origin + new Vector3 { X = octet.Value5 - octet.Value7 / 2d, Y = -octet.Value6 + octet.Value7 / 2d, Z = -octet.Value7 };
            Vector3D p7 = p6 + new Vector3 { X = -octet.Value5 + radius + octet.Value7 / 2d };
            Vector3D p8 = p1 + new Vector3 { Y = octet.Value2 - 2d * radius - octet.Value7, Z = -octet.Value7 };
            Vector3D p9 = p8 + new Vector3 { X = radius };
            Vector3D p10 = p9 + new Vector3 { Y = radius };
            Vector3D p11 = p10 + new Vector3 { X = octet.Value3 - octet.Value8 - octet.Value7 - rise, Z = octet.Value7 };
            Vector3D p12 = p11 + new Vector3 { Y = -radius };

            Circle lowerCircle = new Circle { Origin = p5, Axis = Vector3.UnitZ, Angle = radius };
            Circle upperCircle = new Circle { Origin = p12, Axis = Vector3.UnitZ, Angle = radius };
            // ClosestPoint gives the point of each circle facing the other circle's center.
            // Rotating it by ∓90° about its own center makes the radius perpendicular to the
            // p5–p12 line. Because both circles share one radius, line2 between the two results is
            // a common tangent parallel to that line.
            Vector3D lowerTangent = GeometryExtensions2.RotateAroundAxis(GeometryExtensions3.ClosestPoint(lowerCircle, p12, 1e-06), p5, Vector3.UnitZ, -Math.PI / 2d);
            Vector3D upperTangent = GeometryExtensions2.RotateAroundAxis(GeometryExtensions3.ClosestPoint(upperCircle, p5, 1e-06), p12, Vector3.UnitZ, Math.PI / 2d);

            LineSegment line0 = new LineSegment { First = origin, Second = p1 };
            CircularArc arc0 = GeometryFactory.CircleFromThreePoints(p2, p1, p3, 1e-06);
            LineSegment line1 = new LineSegment { First = p3, Second = p4 };
            CircularArc arc1 = GeometryFactory.CircleFromThreePoints(p5, p4, lowerTangent, 1e-06);
            LineSegment line2 = new LineSegment { First = lowerTangent, Second = upperTangent };
            CircularArc arc2 = GeometryFactory.CircleFromThreePoints(p12, upperTangent, p11, 1e-06);
            LineSegment line3 = new LineSegment { First = p11, Second = p10 };
            CircularArc arc3 = GeometryFactory.CircleFromThreePoints(p9, p10, p8, 1e-06);
            LineSegment line4 = new LineSegment { First = p8, Second = p1 + new Vector3 { Z = -octet.Value7 } };
            LineSegment line5 = new LineSegment { First = p7, Second = p6 };

            // After the lowered return leg, a copy of arc0 moved down by Value7 and the segment
            // p7–p6 are appended. The list order, not point adjacency, defines their order in the
            // composite.
            return new CompositeCurve
            {
                Curves = new List<Curve2>
                {
                    line0, arc0, line1, arc1, line2, arc2, line3, arc3, line4,
                    GeometryExtensions2.Translate(arc0, new Vector3 { Z = -octet.Value7 }),
                    line5
                }
            };
        }

        /// <summary>
        /// Walks four filleted corners at Z = 0, drops by Value5 at p10, and then repeats the first
        /// corners Value5 lower.
        /// </summary>
        private static Curve2 BuildBottomProfile(this SextetTwo sextet)
        {
            double radius = sextet.Value6 + sextet.Value5 / 2d;

            // The start is offset by half of Value2 and Value1 from the origin, with Value4
            // subtracted in Y.
            Vector3D p0 = new Vector3D { X = sextet.Value2 / 2d - sextet.Value5 / 2d, Y = sextet.Value1 / 2d - sextet.Value4 };
            Vector3D p1 = p0 + new Vector3 { Y = sextet.Value4 - sextet.Value6 - sextet.Value5 };
            Vector3D p2 = p1 + new Vector3 { X = -radius };
            Vector3D p3 = p2 + new Vector3 { Y = radius };
            Vector3D p4 = p3 + new Vector3 { X = -sextet.Value2 + 2d * sextet.Value6 + 2d * sextet.Value5 };
            Vector3D p5 = p4 + new Vector3 { Y = -radius };
            Vector3D p6 = p5 + new Vector3 { X = -radius };
            Vector3D p7 = p6 + new Vector3 { Y = -sextet.Value1 + 2d * sextet.Value6 + 2d * sextet.Value5 };
            Vector3D p8 = p7 + new Vector3 { X = radius };
            Vector3D p9 = p8 + new Vector3 { Y = -radius };
            Vector3D p10 = p9 + new Vector3 { X = sextet.Value2 - 2d * sextet.Value6 - 2d * sextet.Value5, Z = -sextet.Value5 };
            Vector3D p11 = p10 + new Vector3 { Y = radius };
            Vector3D p12 = p11 + new Vector3 { X = radius };
            Vector3D p13 = p1 + new Vector3 { Z = -sextet.Value5 };
            // p14 hangs from the lowered p6 along Y by -(Value3 - Value6 - Value5). It ends the
            // extra leg line5.
            Vector3D p14 = p6 + new Vector3 { Y = -sextet.Value3 + sextet.Value6 + sextet.Value5, Z = -sextet.Value5 };

            LineSegment line0 = new LineSegment { First = p0, Second = p1 };
            CircularArc arc0 = GeometryFactory.CircleFromThreePoints(p2, p1, p3, 1e-06);
            LineSegment line1 = new LineSegment { First = p3, Second = p4 };
            CircularArc arc1 = GeometryFactory.CircleFromThreePoints(p5, p4, p6, 1e-06);
            LineSegment line2 = new LineSegment { First = p6, Second = p7 };
            CircularArc arc2 = GeometryFactory.CircleFromThreePoints(p8, p7, p9, 1e-06);
            LineSegment line3 = new LineSegment { First = p9, Second = p10 };
            CircularArc arc3 = GeometryFactory.CircleFromThreePoints(p11, p10, p12, 1e-06);
            LineSegment line4 = new LineSegment { First = p12, Second = p13 };
            LineSegment line5 = new LineSegment { First = p6 + new Vector3 { Z = -sextet.Value5 }, Second = p14 };

            // Arcs are shifted with Translate and the line with TranslateBy. Each returns a moved
            // copy placed after line4 to form the lower layer.
            return new CompositeCurve
            {
                Curves = new List<Curve2>
                {
                    line0, arc0, line1, arc1, line2, arc2, line3, arc3, line4,
                    GeometryExtensions2.Translate(arc0, new Vector3 { Z = -sextet.Value5 }),
                    GeometryExtensions2.TranslateBy(line1, new Vector3 { Z = -sextet.Value5 }),
                    GeometryExtensions2.Translate(arc1, new Vector3 { Z = -sextet.Value5 }),
                    line5
                }
            };
        }

        /// <summary>
        /// Builds a helix of Value3 turns. Each full turn drops by Value2, and any fractional turn
        /// is split into equal leading and trailing halves around the full turns.
        /// </summary>
        private static Curve2 BuildCorrugatedProfile(this Quintet quintet)
        {
            Vector3D center = new Vector3D();
            double radius = quintet.Value1 / 2d - quintet.Value4 / 2d;
            // This is the fractional part of Value3. For example, 2.5 gives 0.5, and a whole
            // number gives 0, which skips both partial pieces.
            double fraction = quintet.Value3 - Math.Floor(quintet.Value3);
            // For fraction 0.5 the half angle is π/2, so left and right sit 90° on either side of
            // the top point.
            double halfAngle = Math.PI * fraction;
            Vector3D top = new Vector3D { Y = radius };
            List<Curve2> curves = new List<Curve2>();
            Curve2 leading = null;
            Curve2 trailing = null;
            Vector3D cursor;

            if (fraction != 0d)
            {
                Vector3D left = GeometryExtensions2.RotateAroundAxis(top, center, Vector3.UnitZ, halfAngle);
                Vector3D right = GeometryExtensions2.RotateAroundAxis(top, center, Vector3.UnitZ, -halfAngle);
                List<Curve2> pieces = GeometryExtensions2.SplitAtIntersections(
                    new Circle { Origin = center, Axis = Vector3.UnitZ, Angle = radius },
                    new List<Vector3D> { left, top, right },
                    1e-06);
                // The leading piece uses 25 segments and drops by Value2*fraction/2, which is
                // 0.25*Value2 in the 2.5 example.
                leading = Discretize(GeometryExtensions2.ReverseAsSegment(pieces[0]), 25, -quintet.Value2 * fraction / 2d);
                // The trailing piece is built now but placed Value2*(Value3 - fraction/2) lower,
                // 2.25*Value2 in the example. It is appended only after the loop so the curve
                // order stays leading, full turns, trailing.
                trailing = Discretize(
                    GeometryExtensions2.TranslatePrimitive(
                        GeometryExtensions2.ReverseAsSegment(pieces[2]),
                        new Vector3 { Z = -quintet.Value2 * (quintet.Value3 - fraction / 2d) }),
                    25,
                    -quintet.Value2 * fraction / 2d);
                curves.Add(leading);
            }

            // Full turns start below the leading half turn. Each iteration then moves the cursor a
            // further Value2 down.
            cursor = center + new Vector3 { Z = -quintet.Value2 * fraction / 2d };
            // This runs once per whole turn, so 2.5 gives two iterations. Together with the
            // partial pieces, the total drop in the example is 0.25 + 2 + 0.25 = 2.5 times Value2.
            for (int turn = 0; turn < quintet.Value3 - fraction; turn++)
            {
                // The circle at the cursor is split at its top point, and the first piece is
                // reversed before sampling with 100 segments.
                Curve2 loop = GeometryExtensions2.ReverseAsSegment(
                    GeometryExtensions2.SplitAtIntersections(
                        new Circle { Origin = cursor, Axis = Vector3.UnitZ, Angle = radius },
                        new List<Vector3D> { cursor + new Vector3 { Y = radius } },
                        1e-06)[0]);
                Polyline helix = Discretize(loop, 100, -quintet.Value2);
                curves.Add(helix);
                cursor = GeometryExtensions2.TranslateBy(cursor, new Vector3 { Z = -quintet.Value2 });
            }

            // Same condition as the leading piece, so the trailing piece is appended only when it
            // was created.
            if (fraction != 0d)
            {
                curves.Add(trailing);
            }

            return new CompositeCurve { Curves = curves };
        }
    }
}
