/*
 * Rounds geometry coordinates to a given number of decimal places, scales geometry about an origin
 * by per-axis factors, and routes rotation requests. The entry points that take a base type
 * (ApplyTransform, RoundShape, RoundPoint, TransformShape) cast their argument to dynamic, so the
 * runtime binder picks the overload that matches the object's actual type. The private Component
 * overloads handle types with no specific overload: they log an error and return null. Compound
 * shapes are rounded by rounding their parts, and arcs are rebuilt from rounded endpoints rather
 * than rounded field by field. Most scaling overloads build one matrix with
 * GeometryFactory.ScalingMatrixAt and hand it to TransformByType.
 */
using System;
using System.Linq;
using Diagnostics;
using Geometry;
using Mechanics;
using Resources;

namespace App.Geometry
{
    public static partial class GeometryExtensions2
    {
        public static Element2 ApplyTransform(this Element2 element, Vector3D origin, Vector3 axis, double angle)
        {
            // Runtime-type dispatch picks a RotateAroundAxis overload taking origin, axis and
            // angle; the Component overload below is used when nothing more specific matches.
            return (Element2)(RotateAroundAxis((dynamic)element, origin, axis, angle));
        }
        /// <summary>
        /// Drops origin and dispatches again with angle before axis, so the three-argument overload
        /// for the runtime type handles the shape; with no better match, that is the error fallback
        /// below.
        /// </summary>
        private static Component RotateAroundAxis(this Component shape, Vector3D origin, Vector3 axis, double angle)
        {
            return (Component)(RotateAroundAxis((dynamic)shape, angle, axis));
        }
        /// <summary>
        /// Fallback for shapes with no rotation overload: logs an error naming the runtime type and
        /// returns null, which ApplyTransform hands back as a null Element2.
        /// </summary>
        private static Component RotateAroundAxis(this Component shape, double angle, Vector3 axis)
        {
            Logger.RecordError(StringTable.GetCachedText839() + shape.GetType().Name);
            return null;
        }
        /// <summary>
        /// Dispatches on the runtime type to a Round overload in this class; a type with no
        /// overload reaches the private fallback and yields null.
        /// </summary>
        public static Component RoundShape(this Component shape, int digits = 6)
        {
            return (Component)(Round((dynamic)shape, digits));
        }
        /// <summary>
        /// Same dispatch as RoundShape; CompositeCurve uses it to round each of its sub-curves.
        /// </summary>
        public static Curve2 RoundPoint(this Curve2 curve, int digits = 6)
        {
            return (Curve2)(Round((dynamic)curve, digits));
        }
        /// <summary>
        /// Each coordinate goes through Math.Round, whose default midpoint rule is
        /// round-half-to-even; with 6 digits, 2.0000004 becomes 2.0.
        /// </summary>
        public static Vector3D Round(this Vector3D point, int digits = 6)
        {
            return new Vector3D
            {
                X = System.Math.Round(point.X, digits),
                Y = System.Math.Round(point.Y, digits),
                Z = System.Math.Round(point.Z, digits)
            };
        }
        /// <summary>
        /// Components are rounded independently, so a unit direction may come out slightly off unit
        /// length; nothing here renormalizes it.
        /// </summary>
        public static Vector3 Round(this Vector3 vector, int digits = 6)
        {
            return new Vector3
            {
                X = System.Math.Round(vector.X, digits),
                Y = System.Math.Round(vector.Y, digits),
                Z = System.Math.Round(vector.Z, digits)
            };
        }
        public static Pose Round(this Pose pose, int digits = 6)
        {
            return new Pose
            {
                Location = pose.Location.Round(digits),
                Day = pose.Day.Round(digits)
            };
        }
        public static LineSegment Round(this LineSegment segment, int digits = 6)
        {
            return new LineSegment
            {
                First = segment.First.Round(digits),
                Second = segment.Second.Round(digits)
            };
        }
        /// <summary>
        /// Snaps only the endpoints, then rebuilds centre, radius and frame so the new arc runs
        /// exactly through the rounded endpoints with the original sweep.
        /// </summary>
        public static CircularArc Round(this CircularArc arc, int digits = 6)
        {
            // The scope holds the original arc; its DistanceSquaredFromCentre sets the order in
            // which candidate centres are tried below.
            var scope = new ArcRoundingScope { Source = arc };

            var start = arc.PresentValue().Round(digits);
            var end = arc.EndPoint().Round(digits);
            // The sweep comes from the unrounded arc and is used both for the radius and to tell a
            // major arc (over pi) from a minor one.
            var sweep = arc.ArcSweep();
            var chord = start.Distance(end);
            // When the rounded endpoints coincide, the frame is only shifted by the start point's
            // rounding offset, and EndAngle equals StartAngle, giving zero sweep.
            if (chord == 0.0) return new CircularArc
            {
                Frame = arc.Frame.TranslateBy(start - arc.PresentValue()),
                Radius = arc.Radius,
                StartAngle = arc.StartAngle,
                EndAngle = arc.StartAngle
            };

            // Radius from chord c and sweep s: the centre lies r*cos(s/2) = c/(2*tan(s/2)) from
            // the chord midpoint, and half the chord is r*sin(s/2), so their hypotenuse is r.
            // Example: s = pi/2, c = sqrt(2) gives sqrt(0.5 + 0.5) = 1. Squaring makes the sign of
            // tan irrelevant for sweeps over pi.
            var radius = Math.Sqrt(Math.Pow(chord / (2 * Math.Tan(sweep / 2)), 2) + Math.Pow(chord / 2, 2));
            // With d = end - start and Z = the old AxisZ, the double cross product equals Z*(d.d)
            // - d*(d.Z). That is AxisZ with its component along the chord removed, so the normal
            // stays perpendicular to the rounded chord.
            var normal = arc.Frame.AxisZ.Cross(end - start).Cross(start - end).Normalize();

            // A centre must be at distance radius from both endpoints, so intersecting these two
            // circles gives the possible centres.
            var startCircle = new Circle { Axis = normal, Origin = start, Angle = radius };
            var endCircle = new Circle { Axis = normal, Origin = end, Angle = radius };
            var candidates = startCircle.Intersect(endCircle, 1e-6).OrderBy<Vector3D, double>(scope.DistanceSquaredFromCentre).ToList();

            Vector3D center = null;
            // With no intersection (for example when rounding stretched the chord past the
            // diameter), the chord midpoint becomes the centre and half the chord becomes the
            // radius.
            if (candidates.Count == 0)
            {
                center = (start + end) / 2.0;
                radius = center.Distance(start);
            }
            else
            {
                var direction = normal.Normalize();
                // For a major arc the centre is on the other side of the chord, so the expected
                // turning direction is flipped.
                direction *= sweep > Math.PI ? -1.0 : 1.0;
                foreach (var candidate in candidates)
                {
                    var side = (start - candidate).Cross(end - candidate).Normalize();
                    // Both are unit vectors, so |side + direction|^2 = 2 + 2cos(theta) >= 1
                    // exactly when they are within 120 degrees. For candidates in the circles'
                    // plane, side is plus or minus the normal, so this keeps the first candidate
                    // whose start-to-end turn matches direction.
                    if ((side + direction).SquaredMagnitude() >= 1.0)
                    {
                        center = candidate;
                        break;
                    }
                }
            }

            // The X axis points from the centre to the start, so the start sits at angle 0, and Y
            // is normal cross axisX.
            var axisX = (start - center).Normalize();
            var frame = GeometryFactory.PlaneFromPoints(center, axisX, normal.Cross(axisX));
            // Angle between the two radii; for a major arc it is replaced by 2*pi minus it. For
            // example, a 3pi/2 sweep measured as pi/2 becomes 3pi/2.
            var endAngle = (start - center).VectorAngle(end - center);
            endAngle = sweep > Math.PI ? 2 * Math.PI - endAngle : endAngle;

            return new CircularArc
            {
                Frame = frame,
                Radius = radius,
                StartAngle = 0.0,
                EndAngle = endAngle
            };
        }
        /// <summary>
        /// Rounds Origin and Angle (the field the arc code above fills with a radius); Axis is
        /// copied unrounded.
        /// </summary>
        public static Circle Round(this Circle circle, int digits = 6)
        {
            return new Circle
            {
                Origin = circle.Origin.Round(digits),
                Angle = Math.Round(circle.Angle, digits),
                Axis = circle.Axis
            };
        }
        /// <summary>
        /// Centre and both radii are rounded; the axis directions are copied as they are.
        /// </summary>
        public static Ellipse2 Round(this Ellipse2 ellipse, int digits = 6)
        {
            return new Ellipse2
            {
                Center = ellipse.Center.Round(digits),
                MajorRadius = Math.Round(ellipse.MajorRadius, digits),
                MinorRadius = Math.Round(ellipse.MinorRadius, digits),
                MajorAxis = ellipse.MajorAxis,
                MinorAxis = ellipse.MinorAxis
            };
        }
        public static Polyline Round(this Polyline polyline, int digits = 6)
        {
            return new Polyline
            {
                Corners = polyline.Corners.Select(_x => _x.Round(digits)).ToList()
            };
        }
        /// <summary>
        /// Each sub-curve is rounded by runtime-type dispatch, and one handled by the Component
        /// fallback becomes a null entry.
        /// </summary>
        public static CompositeCurve Round(this CompositeCurve composite, int digits = 6)
        {
            return new CompositeCurve
            {
                Curves = composite.Curves.Select(_x => _x.RoundPoint(digits)).ToList()
            };
        }
        /// <summary>
        /// Only Points are rounded; Parameters and Weights are copied into new lists unchanged.
        /// </summary>
        public static ParametricCurve Round(this ParametricCurve curve, int digits = 6)
        {
            return new ParametricCurve
            {
                Points = curve.Points.Select(_x => _x.Round(digits)).ToList(),
                Parameters = curve.Parameters.ToList(),
                Weights = curve.Weights.ToList()
            };
        }
        /// <summary>
        /// Rounds the Parent loop and each child loop, then rebuilds the group with
        /// GeometryFactory.DecomposeShape at a 1e-6 tolerance.
        /// </summary>
        public static ConstraintGroup Round(this ConstraintGroup group, int digits = 6)
        {
            var normal = GeometryExtensions.FitPlane(group, 1e-6).Day;
            // True when the fitted normal is within 1e-6 of a coordinate axis, that is, when one
            // component has absolute value near 1.
            if ((Math.Abs(Math.Abs(normal.X) - 1) < 1e-6) || (Math.Abs(Math.Abs(normal.Y) - 1) < 1e-6) || (Math.Abs(Math.Abs(normal.Z) - 1) < 1e-6))
            {
                // Rounding Day to 0 digits snaps the near-axis normal exactly, e.g. (0.0000003,
                // -0.9999998, 0) becomes (0, -1, 0). The loops are rebased onto this pose before
                // rounding.
                var pose = new Pose { Location = group.Parent.GetValue().Round(digits), Day = normal.Round(0) };
                var outer = group.Parent.RebaseLoop(pose).RoundPoint(digits);
                var inner = group.Children.Select(_x => _x.RebaseLoop(pose).RoundPoint(digits)).ToList();
                return GeometryFactory.DecomposeShape(outer, inner, 1e-6);
            }
            else
            {
                // For a plane not aligned with an axis, the loops are rounded without rebasing.
                var outer = group.Parent.RoundPoint(digits);
                var inner = group.Children.Select(_x => _x.RoundPoint(digits)).ToList();
                var result = GeometryFactory.DecomposeShape(outer, inner, 1e-6);
                // If DecomposeShape gives null, a warning is logged and the unrounded input group
                // is returned.
                if (result != null) return result;
                Logger.RecordWarning(StringTable.GetCachedText840());
                return group;
            }
        }
        public static PointIndexSet Round(this PointIndexSet set, int digits = 6)
        {
            // A null set is reported and null is returned. Ranges is assigned as it is, and
            // Positions is rounded point by point, staying null if it was null.
            if (set.ReportIfNull(StringTable.Text010(), StringTable.GetCachedText841())) return null;
            return new PointIndexSet
            {
                Ranges = set.Ranges,
                Positions = set.Positions?.Select(n => n.Round(digits)).ToList()
            };
        }
        /// <summary>
        /// Rounding fallback for Component types without an overload: logs an error with the
        /// runtime type name and returns null.
        /// </summary>
        private static Component Round(this Component shape, int digits = 6)
        {
            Logger.RecordError(StringTable.GetCachedText842() + shape.GetType().Name + StringTable.Text166());
            return null;
        }
        /// <summary>
        /// ScalingMatrixAt builds the scaling about origin and TransformByType applies it; the
        /// matrix-based overloads below follow the same pattern.
        /// </summary>
        public static Vector3D Scale(this Vector3D shape, Vector3D origin, Vector3 factors)
        {
            var matrix = GeometryFactory.ScalingMatrixAt(origin, factors);
            return shape.TransformByType(matrix);
        }
        /// <summary>
        /// origin is not used: each component is multiplied by the matching factor, e.g. (1, 2, 3)
        /// with factors (2, 2, 0.5) gives (2, 4, 1.5).
        /// </summary>
        public static Vector3 Scale(this Vector3 shape, Vector3D origin, Vector3 factors)
        {
            return new Vector3
            {
                X = shape.X * factors.X,
                Y = shape.Y * factors.Y,
                Z = shape.Z * factors.Z
            };
        }
        public static Pose Scale(this Pose shape, Vector3D origin, Vector3 factors)
        {
            var matrix = GeometryFactory.ScalingMatrixAt(origin, factors);
            return shape.TransformByType(matrix);
        }
        public static Curve2 Scale(this CircularArc shape, Vector3D origin, Vector3 factors)
        {
            var matrix = GeometryFactory.ScalingMatrixAt(origin, factors);
            return shape.TransformByType(matrix);
        }
        public static Curve2 Scale(this Circle shape, Vector3D origin, Vector3 factors)
        {
            var matrix = GeometryFactory.ScalingMatrixAt(origin, factors);
            return shape.TransformByType(matrix);
        }
        public static Curve2 Scale(this Ellipse2 shape, Vector3D origin, Vector3 factors)
        {
            var matrix = GeometryFactory.ScalingMatrixAt(origin, factors);
            return shape.TransformByType(matrix);
        }
        public static LineSegment Scale(this LineSegment shape, Vector3D origin, Vector3 factors)
        {
            var matrix = GeometryFactory.ScalingMatrixAt(origin, factors);
            return shape.TransformByType(matrix);
        }
        public static ParametricCurve Scale(this ParametricCurve shape, Vector3D origin, Vector3 factors)
        {
            var matrix = GeometryFactory.ScalingMatrixAt(origin, factors);
            return shape.TransformByType(matrix);
        }
        public static CompositeCurve Scale(this CompositeCurve shape, Vector3D origin, Vector3 factors)
        {
            var matrix = GeometryFactory.ScalingMatrixAt(origin, factors);
            return shape.TransformByType(matrix);
        }
        public static Polyline Scale(this Polyline shape, Vector3D origin, Vector3 factors)
        {
            var matrix = GeometryFactory.ScalingMatrixAt(origin, factors);
            return shape.TransformByType(matrix);
        }
        public static ConstraintSample Scale(this ConstraintSample shape, Vector3D origin, Vector3 factors)
        {
            var matrix = GeometryFactory.ScalingMatrixAt(origin, factors);
            return shape.TransformByType(matrix);
        }
        public static ConstraintList Scale(this ConstraintList shape, Vector3D origin, Vector3 factors)
        {
            var matrix = GeometryFactory.ScalingMatrixAt(origin, factors);
            return shape.TransformByType(matrix);
        }
        public static SampleSet Scale(this SampleSet shape, Vector3D origin, Vector3 factors)
        {
            var matrix = GeometryFactory.ScalingMatrixAt(origin, factors);
            return shape.TransformByType(matrix);
        }
        public static ToggleSample Scale(this ToggleSample shape, Vector3D origin, Vector3 factors)
        {
            var matrix = GeometryFactory.ScalingMatrixAt(origin, factors);
            return shape.TransformByType(matrix);
        }
        public static ConstraintGroup Scale(this ConstraintGroup shape, Vector3D origin, Vector3 factors)
        {
            var matrix = GeometryFactory.ScalingMatrixAt(origin, factors);
            return shape.TransformByType(matrix);
        }
        public static NodeList Scale(this NodeList shape, Vector3D origin, Vector3 factors)
        {
            var matrix = GeometryFactory.ScalingMatrixAt(origin, factors);
            return shape.TransformByType(matrix);
        }
        public static PointIndexSet Scale(this PointIndexSet shape, Vector3D origin, Vector3 factors)
        {
            var matrix = GeometryFactory.ScalingMatrixAt(origin, factors);
            return shape.TransformByType(matrix);
        }
        /// <summary>
        /// Only Rotation is scaled; AxisX, AxisY and AxisZ are passed through, so the axes are
        /// neither rescaled nor renormalized.
        /// </summary>
        public static Frame2 Scale(this Frame2 shape, Vector3D origin, Vector3 factors)
        {
            return new Frame2(shape.Rotation.Scale(origin, factors), shape.AxisX, shape.AxisY, shape.AxisZ);
        }
        public static ShapeGroup Scale(this ShapeGroup shape, Vector3D origin, Vector3 factors)
        {
            var matrix = GeometryFactory.ScalingMatrixAt(origin, factors);
            return shape.TransformByType(matrix);
        }
        /// <summary>
        /// Dispatches on the runtime type to one of the Scale overloads above.
        /// </summary>
        public static Component TransformShape(this Component shape, Vector3D origin, Vector3 factors)
        {
            return (Component)(Scale((dynamic)shape, origin, factors));
        }
    }
}
