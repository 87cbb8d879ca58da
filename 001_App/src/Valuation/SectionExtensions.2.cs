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
        /// Traces a lipped channel from the origin, with each corner rounded to the centreline
        /// radius Value8 + Value7 / 2. The return leg steps down by Value7 in Z.
        /// </summary>
        private static Curve2 BuildWebProfile(this OctetTwo octet)
        {
            double radius = octet.Value8 + octet.Value7 / 2d;

            Vector3D p0 = new Vector3D { X = -octet.Value1 + octet.Value7 + octet.Value8 };
            Vector3D p1 = p0 + new Vector3 { Y = -radius };
            Vector3D p2 = p1 + new Vector3 { X = -radius };
            Vector3D p3 = p2 + new Vector3 { Y = -octet.Value2 + 2d * octet.Value7 + 2d * octet.Value8 };
            Vector3D p4 = p3 + new Vector3 { X = radius };
            Vector3D p5 = p4 + new Vector3 { Y = -radius };
            Vector3D p6 = p5 + new Vector3 { X = octet.Value3 - 2d * octet.Value8 - 2d * octet.Value7 };
            Vector3D p7 = p6 + new Vector3 { Y = radius };
            Vector3D p8 = p7 + new Vector3 { X = radius };
            Vector3D p9 = p8 + new Vector3 { Y = octet.Value4 - 2d * octet.Value7 - 2d * octet.Value8 };
            Vector3D p10 = p9 + new Vector3 { X = -radius };
            Vector3D p11 = p10 + new Vector3 { Y = radius };
            Vector3D p12 = p11 + new Vector3 { X = -octet.Value5 + 2d * octet.Value7 + 2d * octet.Value8, Z = -octet.Value7 };
            Vector3D p13 = p12 + new Vector3 { Y = -radius };
            Vector3D p14 = p13 + new Vector3 { X = -radius };
            Vector3D p15 = p14 + new Vector3 { Y = -octet.Value4 + 2d * octet.Value8 + 2d * octet.Value7 };
            Vector3D p16 = p15 + new Vector3 { X = radius };
            Vector3D p17 = p16 + new Vector3 { Y = -radius };

            LineSegment line0 = new LineSegment { First = new Vector3D(), Second = p0 };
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
        /// Passes an arc through the chord ends and an apex at Value3 - Value4. The chord is
        /// widened at each end by half of Value5 * sin(45 degrees).
        /// </summary>
        private static Curve2 BuildLipProfile(this SextetThree sextet)
        {
            Vector3D start = new Vector3D
            {
                X = -sextet.Value2 / 2d - sextet.Value5 / 2d * Math.Sin(Math.PI / 4d),
                Y = sextet.Value5 / 2d * Math.Sin(Math.PI / 4d)
            };
            Vector3D end = start + new Vector3 { X = sextet.Value2 + sextet.Value5 * Math.Sin(Math.PI / 4d) };
            Vector3D top = new Vector3D { Y = sextet.Value3 - sextet.Value4 };
            return GeometryFactory.CircleFromThreePoints(top, start, end, 1e-06);
        }

        /// <summary>
        /// Traces a channel in the YZ and XY directions. Its flat lengths subtract 2 * (Value5 +
        /// Value6) for the two rounded corners at each end.
        /// </summary>
        private static Curve2 BuildSidePanel(this SextetFour sextet)
        {
            double radius = sextet.Value6 + sextet.Value5 / 2d;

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
            LineSegment line4 = new LineSegment { First = p11, Second = p11 + new Vector3 { Z = sextet.Value4 - sextet.Value5 - sextet.Value6 } };

            return new CompositeCurve
            {
                Curves = new List<Curve2>
                {
                    line0, arc0, line1, arc1, line2, arc2, line3, arc3, line4
                }
            };
        }

        private static Curve2 BuildPassthrough(this LabeledTriple triple)
        {
            return triple.Handle;
        }

        /// <summary>
        /// Returns the two points where lines from point touch the circle. If point lies inside the
        /// circle, radius / distance is greater than 1 and Acos returns NaN. If point equals
        /// center, distance is 0.
        /// </summary>
        private static List<Vector3D> FindTangentPoints(this Vector3D center, Vector3D point, double radius)
        {
            double distance = GeometryExtensions3.Distance(center, point);
            double offset = Math.Acos(radius / distance);
            double direction = Math.Atan2(point.Y - center.Y, point.X - center.X);
            double firstAngle = direction + offset;
            double secondAngle = direction - offset;
            // Z is left at 0, so the tangent points lie in the XY plane whatever the Z of center
            // is.
            Vector3D first = new Vector3D { X = center.X + radius * Math.Cos(firstAngle), Y = center.Y + radius * Math.Sin(firstAngle) };
            Vector3D second = new Vector3D { X = center.X + radius * Math.Cos(secondAngle), Y = center.Y + radius * Math.Sin(secondAngle) };
            return new List<Vector3D> { first, second };
        }

        /// <summary>
        /// Logs the message and returns null; callers must handle a null profile.
        /// </summary>
        private static Curve2 BuildEmptyProfile(IExtent extent)
        {
            Logger.Log(StringTable.UnsupportedProfileText());
            return null;
        }

        public static List<Polyline> x2b874c8fd28a6df4(this ConversionInput input)
        {
            return x2b874c8fd28a6df4((dynamic)input);
        }

        public static List<EntryList> FilterByName(this List<EntryList> entries, string name)
        {
            NameFilter filter = new NameFilter();
            filter.TargetName = name;
            return entries.Where(filter.MatchesName).ToList();
        }

        /// <summary>
        /// Samples segmentCount + 1 evenly spaced parameters from the sampler and lifts each point
        /// by parameter * rise, so the polyline climbs linearly from Z 0 to Z rise. With 100
        /// segments and rise -2, the point at parameter 0.5 sits 1 lower than the flat curve.
        /// </summary>
        private static Polyline Discretize(this Curve2 curve, int segmentCount, double rise)
        {
            ArcSampler sampler = new ArcSampler();
            sampler.Denominator = segmentCount;
            // Range runs to Denominator inclusive so both ends of the curve are emitted; the
            // polyline always has segmentCount + 1 corners.
            IEnumerable<double> parameters = Enumerable.Range(0, sampler.Denominator + 1).Select(sampler.Divide);
            List<Vector3D> points = new List<Vector3D>();
            foreach (double parameter in parameters)
            {
                points.Add(GeometryExtensions3.PointAt(curve, parameter) + new Vector3 { Z = parameter * rise });
            }
            return new Polyline { Corners = points };
        }

            /// <summary>
        /// Splits a circle at two points that mirror each other, keeps the first piece flat, and
        /// turns the second piece into a helix that drops by Value3. A copy of the first piece is
        /// placed at that depth.
        /// </summary>
        private static Curve2 BuildFlangeProfile(this Quartet quartet)
        {
            // The angle in radians is the ratio Value2 / Value1. A Value1 of zero gives an
            // infinite or NaN angle.
            double angle = quartet.Value2 / quartet.Value1;
            double radius = quartet.Value1 / 2d - quartet.Value3 / 2d;
            Vector3D center = new Vector3D();
            Vector3D start = new Vector3D { X = radius * Math.Sin(angle), Y = -radius * Math.Cos(angle) };
            Vector3D mirrored = GeometryExtensions2.Reflect(start, Pose.Reverse);

            List<Curve2> pieces = GeometryExtensions2.SplitAtIntersections(
                new Circle { Origin = center, Axis = Vector3.UnitZ, Angle = radius },
                new List<Vector3D> { start, mirrored },
                1e-06);
            // SplitAtIntersections is expected to return at least two pieces here; fewer than two
            // throws on the index.
            Curve2 first = pieces[0];
            Curve2 second = pieces[1];
            Polyline helix = Discretize(second, 100, -quartet.Value3);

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
        public static List<ContractRecord> ToRcList(this List<IEntity> entities)
        {
            // After filtering by type every element is a ContractRecord, so the as-cast gives no
            // nulls.
            entities = Cloner.FilterOfType(entities, typeof(ContractRecord));
            List<ContractRecord> records = new List<ContractRecord>();
            foreach (IEntity entity in entities) records.Add(entity as ContractRecord);
            return records;
        }
    }
}
