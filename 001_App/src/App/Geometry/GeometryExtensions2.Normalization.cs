/*
 * Extension methods that clean up, normalize and rotate geometry values. The polyline clean-up
 * methods walk a vertex list with a wrap-around index, removing collinear middle vertices or the
 * far end of short edges, and close closed polylines again afterwards. Curve and spline
 * normalization rescale parameter and sample ranges through helper objects whose bounds are set
 * before each mapping pass. Most rotation overloads build one matrix about a line through an
 * origin and pass it to TransformBy, while direction vectors use an axis-angle formula and frames
 * rotate their parts. The dispatch methods pick an overload from the argument's runtime type
 * through dynamic binding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Diagnostics;
using Geometry;
using Mechanics;
using Resources;

namespace App.Geometry
{
    public static partial class GeometryExtensions2
    {
        public static Curve2 DispatchConvert(this Curve2 curve, Pose pose, Vector3 direction)
        {
            // The cast to dynamic defers overload choice to run time, so the argument's actual
            // type selects the Clip overload; the dynamic result is converted back to Curve2 on
            // return.
            return Clip((dynamic)curve, pose, direction);
        }

        public static Element2 DispatchConvert(this Element2 element, Pose pose, Vector3 direction)
        {
            return Clip((dynamic)element, pose, direction);
        }

        /// <summary>
        /// Fallback target of the dynamic dispatch: it logs a cached message followed by the
        /// runtime type name and returns null, so callers get null for any type that reaches this
        /// overload.
        /// </summary>
        private static Component Clip(this Component component, Pose pose, Vector3 direction)
        {
            Logger.Warn(StringTable.GetCachedText834() + component.GetType().Name);
            return null;
        }

        public static Vector3D FlattenToPlane(this Vector3D point)
        {
            // Projects onto the XY plane by dropping Z; for example (1, 2, 3) becomes (1, 2, 0).
            return new Vector3D { X = point.X, Y = point.Y, Z = 0d };
        }

        public static Polyline RemoveCollinearVertices(this Polyline polyline, double angleTolerance = 1e-06, double pointTolerance = 1e-06, double closeTolerance = 1e-06)
        {
            List<Vector3D> points = GeometryExtensions3.ToVertexList((Contour)polyline, closeTolerance, pointTolerance);

            int i = 0;
            // A closed polyline checks every vertex triple, wrapping past the end; an open one
            // checks only Count - 2 triples, so no triple spans the two ends.
            int circularCount = GeometryExtensions3.IsClosed2(polyline, closeTolerance) ? points.Count : points.Count - 2;
            while (i < circularCount)
            {
                Vector3D point1 = points[i];
                Vector3D point2 = points[(i + 1) % points.Count];
                Vector3D point3 = points[(i + 2) % points.Count];

                // A corner angle at or below angleTolerance marks the middle point as collinear.
                // After a removal, i stays put so the new triple starting at the same point is
                // tested, and the loop bound shrinks by one. For example, for open points A, B, C,
                // D with B on line AC, B is removed and A, C, D is tested next.
                if (GeometryExtensions3.CornerAngle(point1, point2, point3) <= angleTolerance)
                {
                    points.RemoveAt((i + 1) % points.Count);
                    circularCount--;
                }
                else
                    i++;
            }

            if (GeometryExtensions3.IsClosed2(polyline, closeTolerance))
            {
                // Adds the first point again at the end so the result of a closed input ends where
                // it starts.
                points.Add(points.First());
            }

            Polyline result = new Polyline
            {
                Corners = points
            };

            // Recomputes each corner of the result, wrapping around the list, and logs an error
            // for any angle strictly below the tolerance. The removal step used at or below, so
            // this is a separate check on the finished list.
            List<double> angles = new List<double>();
            foreach (Vector3D p in points)
            {
                double angle = GeometryExtensions3.CornerAngle(p, points[(points.IndexOf(p) + 1) % points.Count], points[(points.IndexOf(p) + 2) % points.Count]);
                angles.Add(angle);
            }

            foreach (double d in angles)
            {
                if (d < angleTolerance)
                {
                    Logger.Error(StringTable.GetCachedText835());
                }
            }

            return result;
        }

        public static Polyline RemoveShortEdges(this Polyline polyline, double lengthTolerance = 1e-06, double closeTolerance = 1e-06)
        {
            List<Vector3D> points = new List<Vector3D>(GeometryExtensions3.AsPointList(polyline));

            // Keeps the original end point so an open polyline still ends there even if the loop
            // removes or shifts its last vertex.
            Vector3D z = points.Last();

            int i = 0;
            // A closed polyline tests Count edges including the wrap from last to first; an open
            // one tests only the Count - 1 real edges.
            int circularCount = GeometryExtensions3.IsClosed2(polyline, closeTolerance) ? points.Count : points.Count - 1;
            while (i < circularCount)
            {
                Vector3D point1 = points[i];
                Vector3D point2 = points[(i + 1) % points.Count];

                // For an edge no longer than lengthTolerance, the second point is removed and the
                // same i is tested against the new neighbour.
                if (GeometryExtensions3.Distance(point1, point2) <= lengthTolerance)
                {
                    points.RemoveAt((i + 1) % points.Count);
                    circularCount--;
                }
                else
                    i++;
            }

            // An open result drops whatever is now last and puts the saved end point back. Example
            // with tolerance 1e-6: for (0,0), (1,0), (1,1e-7) the loop removes (1,1e-7), then
            // (1,0) is replaced by the saved end, giving (0,0), (1,1e-7).
            if (!GeometryExtensions3.IsClosed2(polyline, closeTolerance))
            {
                points.Remove(points.Last());
                points.Add(z);
            }
            else
            {
                points.Add(points.First());
            }

            // drop extra nodes
            while (GeometryExtensions3.Distance(points.Last(), points[points.Count() - 2]) < lengthTolerance)
            {
                // Removes the second-to-last point while the final edge is strictly shorter than
                // the tolerance, so the last point itself is kept.
                points.RemoveAt(points.Count - 2);
            }

            Polyline result = new Polyline
            {
                Corners = points
            };
            return result;
        }

        public static ParametricCurve NormalizeCurve(this ParametricCurve curve)
        {
            CurveSampler sampler = new CurveSampler();
            if (curve == null)
            {
                Logger.Warn(StringTable.GetCachedText836());
                return null;
            }

            // The bounds are read inward from both ends of the parameter list by the span count.
            // For example, with parameters [0,0,0,2,4,4,4] and a span count of 3, the minimum is
            // index 2 (0) and the maximum is index 4 (4).
            int spanCount = GeometryExtensions3.GetSpanCount(curve);
            sampler.Minimum = curve.Parameters[spanCount - 1];
            sampler.Maximum = curve.Parameters[curve.Parameters.Count - spanCount];

            return new ParametricCurve
            {
                Points = curve.Points,
                Weights = curve.Weights,
                Parameters = curve.Parameters.Select(sampler.Normalize).ToList()
            };
        }

        public static SampleSet NormalizeSpline(this SampleSet samples)
        {
            CurveNormalizer normalizer = new CurveNormalizer();
            if (samples == null)
            {
                Logger.Warn(StringTable.GetCachedText837());
                return null;
            }

            // Collects the curves that belong to segments and edges so the same Y and Z mappings
            // can be applied to them as to the sample values.
            normalizer.Sources = samples.Segments.Select(DelegateCache.SharedInstance.SecondCurveOf).ToList();
            normalizer.Targets = samples.Edges.Select(DelegateCache.SharedInstance.SecondCurveOfB).ToList();

            // The Y bounds are taken Width entries in from each end, and Offset and Scale must be
            // set before the Select calls that use them. The ToList calls evaluate each pass
            // immediately. For example, Width 3 and Ys [0,0,0,5,10,10,10] give firstY 0, lastY 10
            // and scale 0.1. The two bounds must differ for the scale to be finite.
            double firstY = samples.Ys[samples.Width - 1];
            double lastY = samples.Ys[samples.Ys.Count - samples.Width];
            normalizer.Offset = -firstY;
            normalizer.Scale = 1d / (lastY - firstY);
            List<double> ys = samples.Ys.Select(normalizer.ScaleValue).ToList();
            normalizer.Sources = normalizer.Sources.Select(normalizer.ScaleSource).ToList();
            normalizer.Targets = normalizer.Targets.Select(normalizer.BuildScaledSeries).ToList();

            // The same scheme on Z uses Height as the inset and the Shift and Factor fields,
            // applied after the Y pass.
            double firstZ = samples.Zs[samples.Height - 1];
            double lastZ = samples.Zs[samples.Zs.Count - samples.Height];
            normalizer.Shift = -firstZ;
            normalizer.Factor = 1d / (lastZ - firstZ);
            List<double> zs = samples.Zs.Select(normalizer.ShiftValue).ToList();
            normalizer.Sources = normalizer.Sources.Select(normalizer.ShiftSource).ToList();
            normalizer.Targets = normalizer.Targets.Select(normalizer.BuildShiftedSeries).ToList();

            // Rebuilds segments and edges from the normalizer's scaled and shifted sources and
            // targets. Points, Xs, Width and Height pass through unchanged.
            List<CurvePair> segments = samples.Segments.Select<CurvePair, CurvePair>(normalizer.ReadSource).ToList();
            List<CurvePair> edges = samples.Edges.Select<CurvePair, CurvePair>(normalizer.ReadTarget).ToList();

            return new SampleSet(samples.Points, samples.Xs, ys, zs, samples.Width, samples.Height, segments, edges);
        }

        public static Vector3 NegateVector(this Vector3 vector)
        {
            return new Vector3 { X = -vector.X, Y = -vector.Y, Z = -vector.Z };
        }

        public static LineSegment SwapSegmentEnds(this LineSegment segment)
        {
            // Reverses the segment's direction by swapping its ends and keeps its IsClosed flag.
            return new LineSegment { First = segment.Second, Second = segment.First, IsClosed = segment.IsClosed };
        }

        public static CircularArc EvaluateArcMidpoint(this CircularArc arc)
        {
            // Half-way between the start and end angles; for example, 0 and π give π/2.
            double midAngle = arc.StartAngle + (arc.EndAngle - arc.StartAngle) / 2d;
            // Evaluates the arc at that angle as Frame.Rotation, used as the centre, plus the
            // cosine and sine offsets along the frame's X and Y axes scaled by the radius.
            Vector3D midPoint = arc.Frame.Rotation + arc.Frame.AxisX * (arc.Radius * Math.Cos(midAngle)) + arc.Frame.AxisY * (arc.Radius * Math.Sin(midAngle));
            // Builds the result through three points, in order: the arc's end point, the computed
            // midpoint and PresentValue(arc), with a 1e-6 tolerance.
            return GeometryFactory.CircleThroughPoints(GeometryExtensions3.EndPoint(arc), midPoint, GeometryExtensions3.PresentValue(arc), 1e-06);
        }

        public static Vector3D RotateAroundAxis(this Vector3D point, Vector3D origin, Vector3 axis, double radAngle)
        {
            // Builds one rotation matrix about the line through origin along axis, then applies it
            // to the point.
            Matrix4x4 rotation = GeometryFactory.RotationAboutAxis(origin, axis, radAngle);
            return TransformBy(point, rotation);
        }

        public static Vector3 RotateAroundAxis(this Vector3 u, double radAngle, Vector3 n)
        {
            if (u == null || n == null)
            {
                Logger.Warn(StringTable.GetCachedText838());
                return null;
            }

            // Normalizing n first keeps the formula a pure rotation for any axis length. The
            // result is u·cos + (n × u)·sin + n(n·u)(1 − cos); for example, u = (1,0,0) about n =
            // (0,0,1) by π/2 gives (0,1,0). Directions need no origin.
            n = Normalize(n);
            return
                u * Math.Cos(radAngle) +
                GeometryExtensions3.Cross(n, u) * Math.Sin(radAngle) +
                n * (n * u) * (1d - Math.Cos(radAngle));
        }

        public static Pose RotateAroundAxis(this Pose pose, Vector3D origin, Vector3 axis, double radAngle)
        {
            Matrix4x4 rotation = GeometryFactory.RotationAboutAxis(origin, axis, radAngle);
            return TransformBy(pose, rotation);
        }

        public static AxisSet RotateAroundAxis(this AxisSet axes, double radAngle, Vector3 axis)
        {
            // Rotates the X and Y axes as directions and lets OrthonormalFrame rebuild a
            // consistent frame from them.
            return GeometryFactory.OrthonormalFrame(RotateAroundAxis(axes.AxisX, radAngle, axis), RotateAroundAxis(axes.AxisY, radAngle, axis));
        }

        public static CircularArc RotateAroundAxis(this CircularArc arc, Vector3D origin, Vector3 axis, double radAngle)
        {
            // Only the frame moves; radius and start and end angles are measured in the frame, so
            // they carry over unchanged.
            return new CircularArc
            {
                Frame = RotateAroundAxis(arc.Frame, origin, axis, radAngle),
                Radius = arc.Radius,
                StartAngle = arc.StartAngle,
                EndAngle = arc.EndAngle
            };
        }

        public static Circle RotateAroundAxis(this Circle circle, Vector3D origin, Vector3 axis, double radAngle)
        {
            // The circle's Origin is rotated as a point about the line through origin, its Axis as
            // a direction only, and Angle is copied.
            return new Circle
            {
                Origin = RotateAroundAxis(circle.Origin, origin, axis, radAngle),
                Axis = RotateAroundAxis(circle.Axis, radAngle, axis),
                Angle = circle.Angle
            };
        }

        public static Curve2 RotateAroundAxis(this Ellipse2 ellipse, Vector3D origin, Vector3 axis, double radAngle)
        {
            Matrix4x4 rotation = GeometryFactory.RotationAboutAxis(origin, axis, radAngle);
            return TransformBy(ellipse, rotation);
        }

        public static LineSegment RotateAroundAxis(this LineSegment segment, Vector3D origin, Vector3 axis, double radAngle)
        {
            Matrix4x4 rotation = GeometryFactory.RotationAboutAxis(origin, axis, radAngle);
            return TransformBy(segment, rotation);
        }

        public static ParametricCurve RotateAroundAxis(this ParametricCurve curve, Vector3D origin, Vector3 axis, double radAngle)
        {
            Matrix4x4 rotation = GeometryFactory.RotationAboutAxis(origin, axis, radAngle);
            return TransformBy(curve, rotation);
        }

        public static CompositeCurve RotateAroundAxis(this CompositeCurve curve, Vector3D origin, Vector3 axis, double radAngle)
        {
            Matrix4x4 rotation = GeometryFactory.RotationAboutAxis(origin, axis, radAngle);
            return TransformBy(curve, rotation);
        }

        public static Polyline RotateAroundAxis(this Polyline polyline, Vector3D origin, Vector3 axis, double radAngle)
        {
            Matrix4x4 rotation = GeometryFactory.RotationAboutAxis(origin, axis, radAngle);
            return TransformBy(polyline, rotation);
        }

        public static ConstraintSample RotateAroundAxis(this ConstraintSample sample, Vector3D origin, Vector3 axis, double radAngle)
        {
            Matrix4x4 rotation = GeometryFactory.RotationAboutAxis(origin, axis, radAngle);
            return TransformBy(sample, rotation);
        }

        public static ConstraintList RotateAroundAxis(this ConstraintList list, Vector3D origin, Vector3 axis, double radAngle)
        {
            Matrix4x4 rotation = GeometryFactory.RotationAboutAxis(origin, axis, radAngle);
            return TransformBy(list, rotation);
        }

        public static SampleSet RotateAroundAxis(this SampleSet samples, Vector3D origin, Vector3 axis, double radAngle)
        {
            Matrix4x4 rotation = GeometryFactory.RotationAboutAxis(origin, axis, radAngle);
            return TransformBy(samples, rotation);
        }

        public static ToggleSample RotateAroundAxis(this ToggleSample sample, Vector3D origin, Vector3 axis, double radAngle)
        {
            Matrix4x4 rotation = GeometryFactory.RotationAboutAxis(origin, axis, radAngle);
            return TransformBy(sample, rotation);
        }

        public static ConstraintGroup RotateAroundAxis(this ConstraintGroup group, Vector3D origin, Vector3 axis, double radAngle)
        {
            Matrix4x4 rotation = GeometryFactory.RotationAboutAxis(origin, axis, radAngle);
            return TransformBy(group, rotation);
        }

        public static NodeList RotateAroundAxis(this NodeList nodes, Vector3D origin, Vector3 axis, double radAngle)
        {
            Matrix4x4 rotation = GeometryFactory.RotationAboutAxis(origin, axis, radAngle);
            return TransformBy(nodes, rotation);
        }

        public static PointIndexSet RotateAroundAxis(this PointIndexSet points, Vector3D origin, Vector3 axis, double radAngle)
        {
            Matrix4x4 rotation = GeometryFactory.RotationAboutAxis(origin, axis, radAngle);
            return TransformBy(points, rotation);
        }

        public static ShapeGroup RotateAroundAxis(this ShapeGroup group, Vector3D origin, Vector3 axis, double radAngle)
        {
            Matrix4x4 rotation = GeometryFactory.RotationAboutAxis(origin, axis, radAngle);
            return TransformBy(group, rotation);
        }

        public static Frame2 RotateAroundAxis(this Frame2 frame, Vector3D origin, Vector3 axis, double radAngle)
        {
            // Rotation is rotated as a point about the line, while each of the three axes is
            // rotated as a direction without the origin.
            return new Frame2(
                RotateAroundAxis(frame.Rotation, origin, axis, radAngle),
                RotateAroundAxis(frame.AxisX, radAngle, axis),
                RotateAroundAxis(frame.AxisY, radAngle, axis),
                RotateAroundAxis(frame.AxisZ, radAngle, axis));
        }

        public static Component DispatchRotation(this Component component, Vector3D origin, Vector3 axis, double radAngle)
        {
            // Runtime overload choice among the RotateAroundAxis methods; if no overload accepts
            // the runtime type, dynamic binding fails at run time instead of compile time.
            return RotateAroundAxis((dynamic)component, origin, axis, radAngle);
        }

        public static Curve2 DispatchRotation(this Curve2 curve, Vector3D origin, Vector3 axis, double radAngle)
        {
            return RotateAroundAxis((dynamic)curve, origin, axis, radAngle);
        }
    }
}
