/*
 * Computes orientation vectors for closed loops and simple curves, projects points onto curves as
 * a fraction of their length, and intersects planes with curves, boxes and other planes. Public
 * entry points switch on the runtime type through `dynamic` calls, so each curve type reaches its
 * own overload, and anything else falls through to a Curve2 or Component overload that logs the
 * type name. Projections return a value in [0, 1], -1 when the point is farther than the tolerance
 * from the curve, and NaN for unsupported types or null ellipse input. The plane intersections
 * build on IntersectLines and IntersectSegmentWithLine. A LineSegment whose IsClosed flag is set
 * is treated by these methods as an unbounded line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using Diagnostics;
using Geometry;
using Records4;
using Resources;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        #region Normals
        /// <summary>
        /// Returns a unit normal for a closed loop, or logs and returns null when the polygon is
        /// null, has a curve that passes the parametric-curve predicate, fails validity or is not
        /// closed. With two or more pieces, it samples points, sums cross products around their
        /// centroid and flips the result to match the loop's winding.
        /// </summary>
        public static Vector3 ComputeCentroid(this Polygon polygon, double tolerance = 1e-06)
        {
            if (polygon == null)
            {
                Logger.Log(StringTable.CachedString971());
                return null;
            }
            // Works on the expanded piece list, so a polygon with one piece is handed straight to
            // that piece's own normal overload below.
            List<Curve2> curves = new List<Curve2>(ExpandInstrument((Curve2)polygon));
            if (curves.Any(DelegateCache.Instance.IsParametricCurveC))
            {
                Logger.Log(StringTable.CachedString975());
                return null;
            }
            if (!IsValidDynamic(polygon, tolerance))
            {
                Logger.Log(StringTable.CachedString972());
                return null;
            }
            if (!IsClosedLoop(polygon, tolerance))
            {
                Logger.Log(StringTable.CachedString973());
                return null;
            }
            if (curves.Count == 0) return null;
            // A single piece, such as a full circle, has no corners to sample, so its normal comes
            // from the type-specific overload.
            if (curves.Count == 1) return DispatchCentroid(curves[0], 1e-06);

            List<Vector3D> points = new List<Vector3D>();
            foreach (Curve2 curve in curves)
            {
                // Each piece adds only its end point, because its start equals the previous
                // piece's end. Pieces that are neither segments nor arcs add no points.
                if (curve is LineSegment)
                {
                    points.Add((curve as LineSegment).Second);
                }
                else if (curve is CircularArc)
                {
                    // An arc adds the points at fractions 0.25, 0.5, 0.75 and 1.0, so its bulge
                    // shapes the normal and not just its chord.
                    for (int i = 1; i < 5; i++)
                    {
                        points.Add(PointAt(curve as CircularArc, i * 0.25));
                    }
                }
            }
            Vector3D center = PointCentroid(points);
            Vector3 normal = new Vector3();
            // Cross products of consecutive offsets from the centroid add up to a vector
            // perpendicular to a planar loop, with a length that grows with the enclosed area.
            for (int i = 0; i < points.Count - 1; i++)
            {
                normal += Cross(points[i] - center, points[i + 1] - center);
            }
            // A near-zero sum means the points are collinear or cancel out, so no direction can be
            // chosen.
            if (Magnitude(normal) < tolerance)
            {
                Logger.Log(StringTable.CachedString974());
                return null;
            }
            normal = GeometryExtensions2.Normalize(normal);
            // The summed direction depends on the sampling order, so the winding test sets its
            // final sign.
            if (!IsCounterClockwiseOpen(polygon, normal, tolerance)) normal = -normal;
            return normal;
        }

        /// <summary>
        /// Returns the circle's Axis vector unchanged. The tolerance is not used.
        /// </summary>
        public static Vector3 GetCircleCenter(this Circle circle, double tolerance = 1e-06)
        {
            if (circle == null)
            {
                Logger.Log(StringTable.CachedString971());
                return null;
            }
            return circle.Axis;
        }

        /// <summary>
        /// Returns MajorAxis × MinorAxis, the direction perpendicular to the ellipse's plane. It is
        /// not normalised here, so its length is the product of the two axis lengths.
        /// </summary>
        public static Vector3 ComputeEllipseCenter(this Ellipse2 ellipse, double tolerance = 1e-06)
        {
            if (ellipse == null)
            {
                Logger.Log(StringTable.CachedString971());
                return null;
            }
            Vector3 normal = Cross(ellipse.MajorAxis, ellipse.MinorAxis);
            return normal;
        }

        /// <summary>
        /// Returns the arc frame's Z axis, negated when the sweep is negative or zero, so the
        /// vector follows the arc's direction of travel.
        /// </summary>
        public static Vector3 GetArcCenter(this CircularArc arc, double tolerance = 1e-06)
        {
            if (arc == null)
            {
                Logger.Log(StringTable.CachedString971());
                return null;
            }
            if (ArcSweep(arc) > 0d) return arc.Frame.AxisZ;
            return GeometryExtensions2.NegateVector(arc.Frame.AxisZ);
        }

        /// <summary>
        /// Takes the normal from the group's Parent curve through the same type dispatch.
        /// </summary>
        public static Vector3 GetOutlineCentroid(this ConstraintGroup group)
        {
            if (group == null)
            {
                Logger.Log(StringTable.CachedString976());
                return null;
            }
            return DispatchCentroid(group.Parent, 1e-06);
        }

        /// <summary>
        /// Null is logged before the dynamic call, so a null curve never reaches overload
        /// resolution.
        /// </summary>
        public static Vector3 DispatchCentroid(this Curve2 curve, double tolerance = 1e-06)
        {
            if (curve == null)
            {
                Logger.Log(StringTable.CachedString971());
                return null;
            }
            // The runtime binder picks the most specific CentroidOf overload for the curve's
            // actual type.
            return CentroidOf((dynamic)curve, tolerance);
        }

        private static Vector3 CentroidOf(Polygon polygon, double tolerance)
        {
            return ComputeCentroid(polygon, tolerance);
        }

        private static Vector3 CentroidOf(Contour contour, double tolerance)
        {
            return PolygonNormal(contour, tolerance);
        }

        private static Vector3 CentroidOf(Circle circle, double tolerance)
        {
            return GetCircleCenter(circle, tolerance);
        }

        private static Vector3 CentroidOf(Ellipse2 ellipse, double tolerance)
        {
            return ComputeEllipseCenter(ellipse, tolerance);
        }

        private static Vector3 CentroidOf(CircularArc arc, double tolerance)
        {
            return GetArcCenter(arc, tolerance);
        }

        /// <summary>
        /// Catch-all for curve types that have no overload above.
        /// </summary>
        private static Vector3 CentroidOf(Curve2 curve, double tolerance)
        {
            return ReportUnsupportedCentroid(curve, tolerance);
        }

        /// <summary>
        /// Components that are PointIndexSet get per-element vectors from ComputeNormals. Any other
        /// component is logged and yields null.
        /// </summary>
        public static List<Vector3> DispatchVectorList(this Component component)
        {
            return VectorListOf((dynamic)component);
        }

        private static List<Vector3> VectorListOf(PointIndexSet mesh)
        {
            return ComputeNormals(mesh);
        }

        private static List<Vector3> VectorListOf(Component component)
        {
            return ReportUnsupportedVectorList(component);
        }

        /// <summary>
        /// Logs the unsupported type's name between two table strings and returns null.
        /// </summary>
        private static Vector3 ReportUnsupportedCentroid(this Curve2 curve, double tolerance = 1e-06)
        {
            Logger.Log(StringTable.CachedString977() + curve.GetType().Name + StringTable.Text166());
            return null;
        }

        private static List<Vector3> ReportUnsupportedVectorList(this Component component)
        {
            Logger.Log(StringTable.CachedString978() + component.GetType().Name + StringTable.Text166());
            return null;
        }

        /// <summary>
        /// A null group or a group without a Parent gives an empty list, not null.
        /// </summary>
        public static List<Contact> ToPointList(this ConstraintGroup group)
        {
            if (group == null || group.Parent == null) return new List<Contact>();
            return ExpandInstrument(group.Parent).ToList<Contact>();
        }
        #endregion

        #region Projection of a point onto a curve
        /// <summary>
        /// Returns the point's position along the arc as a fraction of its sweep, or -1 when the
        /// point is off the arc by more than the tolerance.
        /// </summary>
        public static double ProjectOntoArc(this CircularArc arc, Vector3D point, double tolerance = 1e-06)
        {
            // Squared distances are compared, so the tolerance is squared rather than taking a
            // root.
            if (DistanceSquared(ClosestPoint(arc, point, 1e-06), point) > tolerance * tolerance) return -1d;
            Vector3D origin = arc.Frame.Rotation;
            Vector3 zAxis = arc.Frame.AxisZ;
            Vector3 xAxis = arc.Frame.AxisX;
            Vector3 offset = point - origin;
            // Angle of the point around the frame's Z axis, measured from its X axis and made
            // relative to the arc's start.
            double angle = SignedVectorAngle(xAxis, offset, zAxis) - arc.StartAngle;
            // Snaps angles within 1e-6 of 0 or 2π to 0, so a point at the start does not wrap
            // around to a full turn.
            angle = Math.Abs(angle) < 1e-06 || Math.Abs(angle - 2 * Math.PI) < 1e-06 ? 0d : angle;
            // The sweep's sign reverses the angle for clockwise arcs, and adding 2π before the
            // modulo keeps it in [0, 2π). For a start angle of 0, a sweep of π/2 and a point at
            // π/4, this gives (π/4 + 2π) % 2π / (π/2) = 0.5.
            double fraction = (Math.Sign(ArcSweep(arc)) * angle + 2 * Math.PI) % (2 * Math.PI) / Math.Abs(ArcSweep(arc));
            return fraction > 1d ? 1d : fraction < 0d ? 0d : fraction;
        }

        /// <summary>
        /// Fraction of a full turn from the point given by AnnuityValue to the projected point
        /// around the axis, or -1 when the point is off the circle.
        /// </summary>
        public static double ProjectOntoCircle(this Circle circle, Vector3D point, double tolerance = 1e-06)
        {
            if (DistanceSquared(ClosestPoint(circle, point, 1e-06), point) > tolerance * tolerance) return -1d;
            Vector3 start = AnnuityValue(circle) - circle.Origin;
            Vector3 offset = point - circle.Origin;
            // Wraps negative angles into [0, 2π) before dividing. An angle of -π/2 becomes 3π/2,
            // which gives 0.75.
            return (SignedVectorAngle(start, offset, circle.Axis) + 2 * Math.PI) % (2 * Math.PI) / (2 * Math.PI);
        }

        /// <summary>
        /// Null ellipse or point is reported and gives NaN. A point off the ellipse gives -1.
        /// Otherwise the result is the turn fraction from the major axis.
        /// </summary>
        public static double ProjectOntoEllipse(this Ellipse2 ellipse, Vector3D point, double tolerance = 1e-06)
        {
            if (ReportIfNull(ellipse, StringTable.Text010(), StringTable.CachedString979())
                || ReportIfNull(point, StringTable.Text010(), StringTable.CachedString979()))
            {
                return double.NaN;
            }
            if (DistanceSquared(ClosestPoint(ellipse, point, 1e-06), point) > tolerance * tolerance) return -1d;
            Vector3 offset = point - ellipse.Center;
            // Divides each axis component of the offset by that axis's radius, so the angle is
            // measured after the ellipse is rescaled toward a circle, not along its true outline.
            Vector3 major = ellipse.MajorAxis * Dot(offset, ellipse.MajorAxis) / ellipse.MajorRadius;
            Vector3 minor = ellipse.MinorAxis * Dot(offset, ellipse.MinorAxis) / ellipse.MinorRadius;
            offset = major + minor;
            return (SignedVectorAngle(ellipse.MajorAxis, offset, ComputeEllipseCenter(ellipse, 1e-06)) + 2 * Math.PI) % (2 * Math.PI) / (2 * Math.PI);
        }

        /// <summary>
        /// Fraction of the segment's length from First to the point, or -1 when the point is
        /// farther than the tolerance from the segment.
        /// </summary>
        public static double ProjectOntoSegment(this LineSegment segment, Vector3D point, double tolerance = 1e-06)
        {
            if (DistanceSquared(ClosestPoint(segment, point, false), point) > tolerance * tolerance) return -1d;
            // Uses the straight distance from First, so the result is never negative even for
            // points behind First on a line.
            double fraction = Distance(point, segment.First) / SegmentLength(segment);
            // Segments flagged IsClosed act as lines, so their fraction is returned without
            // clamping to 1.
            if (segment.IsClosed) return fraction;
            return fraction > 1d ? 1d : fraction < 0d ? 0d : fraction;
        }

        /// <summary>
        /// Walks the flattened sub-curves in order and uses the first one within tolerance of the
        /// point, turning its local fraction into a fraction of the whole length.
        /// </summary>
        public static double ProjectOntoPolyline(this CompositeCurve composite, Vector3D point, double tolerance = 1e-06)
        {
            double toleranceSquared = tolerance * tolerance;
            double covered = 0d;
            foreach (Curve2 curve in FlattenInstruments(composite))
            {
                if (DistanceSquared(ClosestPointDynamic(curve, point), point) <= toleranceSquared)
                {
                    // With pieces of lengths 3 and 5 and a local fraction of 0.4 on the second,
                    // this gives (3 + 0.4 × 5) / 8 = 0.625.
                    double fraction = (covered + DispatchProjection(curve, point, tolerance) * LengthDynamic(curve)) / LengthDynamic(composite);
                    return fraction > 1d ? 1d : fraction < 0d ? 0d : fraction;
                }
                covered += LengthDynamic(curve);
            }
            // No sub-curve was close enough.
            return -1d;
        }

        /// <summary>
        /// Same walk as the composite version, but over the polyline's segments, using segment
        /// lengths and the polyline's PathLength.
        /// </summary>
        public static double ProjectOntoPolygon(this Polyline polyline, Vector3D point, double tolerance = 1e-06)
        {
            double toleranceSquared = tolerance * tolerance;
            double covered = 0d;
            foreach (LineSegment segment in ToPeriods(polyline))
            {
                if (DistanceSquared(ClosestPoint(segment, point, false), point) <= toleranceSquared)
                {
                    double fraction = (covered + ProjectOntoSegment(segment, point, tolerance) * SegmentLength(segment)) / PathLength(polyline);
                    return fraction > 1d ? 1d : fraction < 0d ? 0d : fraction;
                }
                covered += SegmentLength(segment);
            }
            return -1d;
        }

        /// <summary>
        /// Dispatches on the curve's runtime type to the matching ProjectOnto method.
        /// </summary>
        public static double DispatchProjection(this Curve2 curve, Vector3D point, double tolerance = 1e-06)
        {
            return ProjectionOf((dynamic)curve, point, tolerance);
        }

        private static double ProjectionOf(CircularArc arc, Vector3D point, double tolerance)
        {
            return ProjectOntoArc(arc, point, tolerance);
        }

        private static double ProjectionOf(Circle circle, Vector3D point, double tolerance)
        {
            return ProjectOntoCircle(circle, point, tolerance);
        }

        private static double ProjectionOf(Ellipse2 ellipse, Vector3D point, double tolerance)
        {
            return ProjectOntoEllipse(ellipse, point, tolerance);
        }

        private static double ProjectionOf(LineSegment segment, Vector3D point, double tolerance)
        {
            return ProjectOntoSegment(segment, point, tolerance);
        }

        private static double ProjectionOf(CompositeCurve composite, Vector3D point, double tolerance)
        {
            return ProjectOntoPolyline(composite, point, tolerance);
        }

        private static double ProjectionOf(Polyline polyline, Vector3D point, double tolerance)
        {
            return ProjectOntoPolygon(polyline, point, tolerance);
        }

        /// <summary>
        /// Catch-all that logs the type and yields NaN instead of -1, so an unsupported type can be
        /// told apart from a miss.
        /// </summary>
        private static double ProjectionOf(Curve2 curve, Vector3D point, double tolerance)
        {
            return ReportUnsupportedProjection(curve, point, tolerance);
        }

        private static double ReportUnsupportedProjection(this Curve2 curve, Vector3D point, double tolerance = 1e-06)
        {
            Logger.Log(StringTable.CachedString980() + curve.GetType().Name + StringTable.Text166());
            return double.NaN;
        }
        #endregion

        #region Planes and lines
        /// <summary>
        /// Builds a Pose at the sample point for (u, v), with its normal set to the cross product
        /// of the two vectors from ValueRangeAtFraction.
        /// </summary>
        public static Pose BuildSweepLine(this SampleSet samples, double u, double v, double tolerance = 1e-06)
        {
            PairHolder<Vector3, Vector3> range = ValueRangeAtFraction(samples, u, v, tolerance);
            return GeometryFactory.CreatePlaneRay(PointAtParameter(samples, u, v, true), Cross(range.First, range.Second));
        }

        /// <summary>
        /// Intersects two planes, each given as a Pose, returning an unbounded line marked
        /// IsClosed. It returns null unless CompareDirection reports 0 for the two normals.
        /// </summary>
        public static LineSegment IntersectLines(this Pose first, Pose second, double tolerance = 1e-06)
        {
            if (CompareDirection(first.Normal, second.Normal, 1e-06) != 0) return null;
            Vector3 direction = GeometryExtensions2.Normalize(Cross(first.Normal, second.Normal));
            // Each offset d satisfies n·p + d = 0 for points p on its plane.
            double firstOffset = -Dot(first.Normal, GeometryFactory.VectorFromPoint(first.Location));
            double secondOffset = -Dot(second.Normal, GeometryFactory.VectorFromPoint(second.Location));
            Vector3D point;
            Vector3 n1 = first.Normal;
            Vector3 n2 = second.Normal;
            LineSegment line;
            // Sets the coordinate to 0 on the axis where the line direction is non-negligible and
            // solves the other two by Cramer's rule. Each denominator is that component of the
            // unnormalised cross product, so it is not zero. For z = 0 and x = 2, the direction is
            // (0, 1, 0), and the second branch gives the point (2, 0, 0).
            if (Math.Abs(direction.Z) >= 1e-06)
            {
                double x = (n1.Y * secondOffset - n2.Y * firstOffset) / (n1.X * n2.Y - n2.X * n1.Y);
                double y = (n2.X * firstOffset - n1.X * secondOffset) / (n1.X * n2.Y - n2.X * n1.Y);
                point = new Vector3D { X = x, Y = y, Z = 0d };
            }
            else if (Math.Abs(direction.Y) >= 1e-06)
            {
                double x = (n1.Z * secondOffset - n2.Z * firstOffset) / (n1.X * n2.Z - n2.X * n1.Z);
                double z = (n2.X * firstOffset - n1.X * secondOffset) / (n1.X * n2.Z - n2.X * n1.Z);
                point = new Vector3D { X = x, Y = 0d, Z = z };
            }
            else
            {
                double y = (n1.Z * secondOffset - n2.Z * firstOffset) / (n1.Y * n2.Z - n2.Y * n1.Z);
                double z = (n2.Y * firstOffset - n1.Y * secondOffset) / (n1.Y * n2.Z - n2.Y * n1.Z);
                point = new Vector3D { X = 0d, Y = y, Z = z };
            }
            // The second point is one unit along the direction, and IsClosed tells later
            // intersection and projection calls to treat the segment as a full line.
            line = new LineSegment { First = point, Second = point + direction };
            line.IsClosed = true;
            return line;
        }

        /// <summary>
        /// Cuts the box with a plane and returns the outline of the cut as a closed polyline, or
        /// null when fewer than two distinct points remain.
        /// </summary>
        public static Polyline IntersectSegmentsWithLine(this BoundingBox box, Pose plane, double tolerance = 1e-06)
        {
            OrderedComparer comparer = new OrderedComparer();
            comparer.Segment = plane;
            List<Vector3D> points = new List<Vector3D>();
            foreach (LineSegment edge in ToEdges(box))
            {
                // Edges are bounded segments, so only hits within an edge count.
                Vector3D hit = IntersectSegmentWithLine(edge, comparer.Segment, true, 1e-06);
                if (hit != null) points.Add(hit);
            }
            // A plane through a corner hits several edges at the same point, so clustered points
            // are merged first.
            points = GeometryExtensions.CollapseClusters(points, tolerance);
            if (points.Count < 2) return null;
            comparer.Origin = PointCentroid(points);
            comparer.Reference = points[0] - comparer.Origin;
            // Sorting around the centroid, relative to the direction of the first point, orders
            // the corners along the outline.
            points.Sort(comparer.CompareByPosition);
            // Repeats the first corner at the end to close the polyline.
            points.Add(points.First());
            return new Polyline { Corners = points };
        }
        #endregion

        #region Intersection of a curve with a plane
        /// <summary>
        /// Intersects the arc's full circle with the plane, then keeps only hits on the arc itself.
        /// </summary>
        public static List<Vector3D> IntersectArcWithLine(this CircularArc arc, Pose plane, double tolerance = 1e-06)
        {
            // The circle's Angle field holds the arc radius, because IntersectCircleWithLine uses
            // Angle as the radius.
            Circle circle = new Circle { Origin = arc.Frame.Rotation, Axis = arc.Frame.AxisZ, Angle = arc.Radius };
            List<Vector3D> hits = IntersectCircleWithLine(circle, plane, tolerance);
            Vector3D start = PresentValue(arc);
            Vector3D middle = PointAt(arc, 0.5);
            Vector3D end = EndPoint(arc);
            LineSegment firstHalf = new LineSegment { First = start, Second = middle };
            LineSegment secondHalf = new LineSegment { First = middle, Second = end };
            List<Vector3D> result = new List<Vector3D>();
            // A hit lies on the arc when the segment from the centre to it crosses the chord from
            // start to middle or the chord from middle to end. These two chords together span the
            // arc's angular range.
            for (int i = 0; i < hits.Count; i++)
            {
                if (IntersectionPoint(firstHalf, new LineSegment { First = circle.Origin, Second = hits[i] }, false, tolerance, 1e-06) != null)
                {
                    result.Add(hits[i]);
                }
                else if (IntersectionPoint(secondHalf, new LineSegment { First = circle.Origin, Second = hits[i] }, false, tolerance, 1e-06) != null)
                {
                    result.Add(hits[i]);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns 0, 1 or 2 points where the plane cuts the circle, with an empty list unless
        /// CompareDirection reports 0 for the axis and the plane normal.
        /// </summary>
        public static List<Vector3D> IntersectCircleWithLine(this Circle circle, Pose plane, double tolerance = 1e-06)
        {
            // The plane is intersected with the circle's own plane, and the centre's distance to
            // that line is compared with the radius.
            if (CompareDirection(circle.Axis, plane.Normal, 1e-06) != 0) return new List<Vector3D>();
            LineSegment line = IntersectLines(plane, new Pose { Location = circle.Origin, Normal = circle.Axis }, tolerance);
            Vector3D foot = ClosestPoint(line, circle.Origin, true);
            double distance = Distance(foot, circle.Origin);
            // A distance equal to the radius within tolerance is a tangent, so only the foot point
            // is returned.
            if (Math.Abs(circle.Angle - distance) < tolerance) return new List<Vector3D> { foot };
            if (distance < circle.Angle)
            {
                Vector3 direction = UnitEdgeVector(line, 1e-06);
                // The half chord follows Pythagoras. For radius 5 and distance 3, the two points
                // lie 4 units either side of the foot.
                double halfChord = Math.Sqrt(circle.Angle * circle.Angle - distance * distance);
                direction *= halfChord;
                return new List<Vector3D> { foot + direction, foot - direction };
            }
            return new List<Vector3D>();
        }

        /// <summary>
        /// Returns the points where the plane meets the ellipse, an empty list for none, or null
        /// when the ellipse or plane is null.
        /// </summary>
        public static List<Vector3D> IntersectEllipseWithLine(this Ellipse2 ellipse, Pose plane, double tolerance = 1e-06)
        {
            EllipseState state = new EllipseState();
            state.Ellipse = ellipse;
            if (ReportIfNull(state.Ellipse, StringTable.Text010(), StringTable.CachedString981())
                || ReportIfNull(plane, StringTable.Text010(), StringTable.CachedString981()))
            {
                return null;
            }
            // Axis dot products with the plane normal. When both are near zero, the plane is
            // parallel to the ellipse's plane and there are no crossings.
            double majorDot = Dot(state.Ellipse.MajorAxis, plane.Normal);
            double minorDot = Dot(state.Ellipse.MinorAxis, plane.Normal);
            if (Math.Abs(majorDot) + Math.Abs(minorDot) < tolerance) return new List<Vector3D>();
            majorDot *= state.Ellipse.MajorRadius;
            minorDot *= state.Ellipse.MinorRadius;
            // The angles below solve A cos θ + B sin θ + offset = 0, where A and B are the
            // radius-scaled dot products, using t = tan(θ/2), which turns it into (offset − A)t² +
            // 2Bt + (A + offset) = 0.
            double offset = Dot(plane.Normal, state.Ellipse.Center - plane.Location);
            List<double> angles = new List<double>();
            bool hasRoots = true;
            bool isTangent = false;
            Func<double, Vector3D> evaluate;
            // When A equals offset, the quadratic term vanishes. θ = π is then always a root, and
            // the linear root gives 2π − 2·atan(A/B). When B is also near zero, only π remains.
            if (Math.Abs(majorDot - offset) < tolerance)
            {
                if (Math.Abs(minorDot) > 1e-16) angles.AddRange(new[] { 2d * (Math.PI - Math.Atan(majorDot / minorDot)), Math.PI });
                else angles.Add(Math.PI);
            }
            else
            {
                // A² + B² − offset² is the quadratic's reduced discriminant. Its roots map back to
                // angles through 2·atan.
                double discriminant = majorDot * majorDot + minorDot * minorDot - offset * offset;
                hasRoots = discriminant > 0d;
                // Measures the discriminant against twice the larger radius, so a slightly
                // negative value from rounding still counts as a tangent and is clamped to 0.
                isTangent = Math.Abs(discriminant) / (2d * Math.Max(state.Ellipse.MajorRadius, state.Ellipse.MinorRadius)) < tolerance;
                if (!hasRoots)
                {
                    if (isTangent) discriminant = 0d;
                    else return new List<Vector3D>();
                }
                discriminant = Math.Sqrt(discriminant);
                angles.Add(2d * Math.Atan((minorDot - discriminant) / (majorDot - offset)));
                angles.Add(2d * Math.Atan((minorDot + discriminant) / (majorDot - offset)));
            }
            evaluate = state.EvaluateEllipsePoint;
            // For a tangent, the midpoint angle is tested as a single touching point. If it misses
            // and there were no real roots, nothing is returned.
            if (isTangent)
            {
                Vector3D touch = evaluate((angles[0] + angles[1]) / 2d);
                if (DistanceToPlane(touch, plane) < tolerance) return new List<Vector3D> { touch };
                if (!hasRoots) return new List<Vector3D>();
            }
            return angles.Select(evaluate).ToList();
        }

        /// <summary>
        /// Wraps the bounded segment–plane test in a list with either no points or one point.
        /// </summary>
        public static List<Vector3D> SolveSegmentLineHits(this LineSegment segment, Pose plane, double tolerance = 1e-06)
        {
            List<Vector3D> hits = new List<Vector3D>();
            Vector3D hit = IntersectSegmentWithLine(segment, plane, false, tolerance);
            if (hit != null) hits.Add(hit);
            return hits;
        }

        /// <summary>
        /// Returns the point where the segment, or its line, meets the plane, or null when they are
        /// parallel within tolerance or the hit falls outside a bounded segment.
        /// </summary>
        public static Vector3D IntersectSegmentWithLine(this LineSegment segment, Pose plane, bool allowInfinite = true, double tolerance = 1e-06)
        {
            // Unbounded behaviour needs both the argument and the segment's IsClosed flag.
            allowInfinite &= segment.IsClosed;
            Vector3 direction = segment.Second - segment.First;
            if (Math.Abs(direction * plane.Normal) < tolerance) return null;
            double t = plane.Normal * (plane.Location - segment.First) / (plane.Normal * direction);
            // Converts the length tolerance into parameter units. For a segment of length 2 and a
            // tolerance of 1e-6, the margin is 5e-7.
            double margin = tolerance / Magnitude(direction);
            if (!allowInfinite && (t < -margin || t > 1d + margin)) return null;
            return segment.First + t * direction;
        }

        /// <summary>
        /// Collects the hits for each sub-curve in order through the builder, which holds the plane
        /// and uses the tolerance as its step.
        /// </summary>
        public static List<Vector3D> IntersectPolylineWithLine(this CompositeCurve composite, Pose plane, double tolerance = 1e-06)
        {
            PointSequenceBuilder builder = new PointSequenceBuilder();
            builder.Segment = plane;
            builder.Step = tolerance;
            return composite.Curves.SelectMany<Curve2, Vector3D>(builder.BuildSequence).ToList();
        }

        /// <summary>
        /// Finds where the polyline crosses the plane by tracking the side of each corner and
        /// adding a point each time the side changes.
        /// </summary>
        public static List<Vector3D> IntersectPolygonWithLine(this Polyline polyline, Pose plane, double tolerance = 1e-06)
        {
            List<Vector3D> hits = new List<Vector3D>();
            List<int> sides = ClassifySides(plane, polyline.Corners, tolerance);
            int previous = sides[0];
            // For a closed polyline whose final corner lies on the plane, that corner is left out
            // of the scan.
            int count = IsClosed2(polyline, tolerance) && sides[sides.Count - 1] == 0 ? sides.Count - 1 : sides.Count;
            for (int i = 1; i < count; i++)
            {
                if (sides[i] != previous)
                {
                    // When the previous side is 0, the previous corner itself lies on the plane
                    // and is taken as the hit, unless it was already the last hit found.
                    if (previous != 0)
                    {
                        LineSegment edge = new LineSegment { First = polyline.Corners[i - 1], Second = polyline.Corners[i] };
                        Vector3D hit = IntersectSegmentWithLine(edge, plane, false, tolerance);
                        if (hit != null) hits.Add(hit);
                    }
                    else if (hits.Count == 0 || DistanceSquared(hits[hits.Count - 1], polyline.Corners[i - 1]) > tolerance * tolerance)
                    {
                        hits.Add(polyline.Corners[i - 1]);
                    }
                    previous = sides[i];
                }
            }
            // When the last corner lies on the plane but the scan ended on another side and an odd
            // count of hits was found, the polyline's end point is added to pair the last hit.
            if (sides[sides.Count - 1] == 0 && previous != sides[sides.Count - 1] && hits.Count % 2 == 1)
            {
                hits.Add(EndPoint(polyline));
            }
            return hits;
        }
        #endregion
    }
}
