using System;
using System.Collections.Generic;
using System.Linq;
using Analytics;
using App.Contracts3;
using Geometry;
using Mechanics;

namespace App.Geometry
{
    /// <summary>
    /// Members of GeometryExtensions2 that its methods use: the per-type transform
    /// overloads behind TransformByType, the lambda
    /// cache and the closure classes of the reflect, rebase, clip and normalize methods.
    /// </summary>
    public static partial class GeometryExtensions2
    {
        #region Transform by a matrix, per type
        public static Vector3D TransformByType(this Vector3D shape, Matrix4x4 transform) => TransformBy(shape, transform);
        private static Vector3 TransformByType(this Vector3 shape, Matrix4x4 transform) => TransformBy(shape, transform);
        private static Pose TransformByType(this Pose shape, Matrix4x4 transform) => TransformBy(shape, transform);
        private static AxisSet TransformByType(this AxisSet shape, Matrix4x4 transform) => TransformBy(shape, transform);
        private static Frame2 TransformByType(this Frame2 shape, Matrix4x4 transform) => TransformBy(shape, transform);
        private static Curve2 TransformByType(this CircularArc shape, Matrix4x4 transform) => TransformBy(shape, transform);
        private static Curve2 TransformByType(this Circle shape, Matrix4x4 transform) => TransformBy(shape, transform);
        private static Curve2 TransformByType(this Ellipse2 shape, Matrix4x4 transform) => TransformBy(shape, transform);
        private static LineSegment TransformByType(this LineSegment shape, Matrix4x4 transform) => TransformBy(shape, transform);
        private static ParametricCurve TransformByType(this ParametricCurve shape, Matrix4x4 transform) => TransformBy(shape, transform);
        private static CompositeCurve TransformByType(this CompositeCurve shape, Matrix4x4 transform) => TransformBy(shape, transform);
        private static Polyline TransformByType(this Polyline shape, Matrix4x4 transform) => TransformBy(shape, transform);
        private static ConstraintSample TransformByType(this ConstraintSample shape, Matrix4x4 transform) => TransformBy(shape, transform);
        private static ConstraintList TransformByType(this ConstraintList shape, Matrix4x4 transform) => TransformBy(shape, transform);
        private static SampleSet TransformByType(this SampleSet shape, Matrix4x4 transform) => TransformBy(shape, transform);
        private static ToggleSample TransformByType(this ToggleSample shape, Matrix4x4 transform) => TransformBy(shape, transform);
        private static ConstraintGroup TransformByType(this ConstraintGroup shape, Matrix4x4 transform) => TransformBy(shape, transform);
        private static NodeList TransformByType(this NodeList shape, Matrix4x4 transform) => TransformBy(shape, transform);
        private static PointIndexSet TransformByType(this PointIndexSet shape, Matrix4x4 transform) => TransformBy(shape, transform);
        private static SampledCurve TransformByType(this SampledCurve shape, Matrix4x4 transform) => TransformBy(shape, transform);
        private static ShapeGroup TransformByType(this ShapeGroup shape, Matrix4x4 transform) => TransformBy(shape, transform);

        public static CurvePair TransformBy(this CurvePair pair, Matrix4x4 transform) => new CurvePair { First = pair.First == null ? null : TransformItem(pair.First, transform), Second = pair.Second };

        #endregion

        #region Reversal of any curve
        public static CircularArc Reverse(this CircularArc arc)
        {
            // Seen from the flipped frame (X, -Y, -Z) the angle θ reads -θ, so the arc runs from
            // -EndAngle to -StartAngle.
            var frame = new Frame2(arc.Frame.Rotation, arc.Frame.AxisX, NegateVector(arc.Frame.AxisY), NegateVector(arc.Frame.AxisZ));
            return new CircularArc { Frame = frame, Radius = arc.Radius, StartAngle = -arc.EndAngle, EndAngle = -arc.StartAngle };
        }

        public static Circle Reverse(this Circle circle) => new Circle { Origin = circle.Origin, Axis = NegateVector(circle.Axis), Angle = circle.Angle };

        public static Ellipse2 Reverse(this Ellipse2 ellipse) => new Ellipse2 { Center = ellipse.Center, MajorAxis = ellipse.MajorAxis, MinorAxis = NegateVector(ellipse.MinorAxis), MajorRadius = ellipse.MajorRadius, MinorRadius = ellipse.MinorRadius };
        #endregion

        #region Lambda cache
        private sealed class DelegateCache
        {
            internal static readonly DelegateCache SharedInstance = new DelegateCache();

            internal double Negate(double value) => -value;

            internal Curve2 ForwardPoint(Curve2 curve)
            {
                switch (curve)
                {
                    case LineSegment segment: return Reverse(segment);
                    case CircularArc arc: return Reverse(arc);
                    case Circle circle: return Reverse(circle);
                    case Ellipse2 ellipse: return Reverse(ellipse);
                    case ParametricCurve parametric: return Reverse(parametric);
                    case CompositeCurve composite: return Reverse(composite);
                    case Polyline polyline: return Reverse(polyline);
                    default: return curve;
                }
            }

            internal Tuple<Vector3D, int> PairWithIndex(Vector3D point, int index) => new Tuple<Vector3D, int>(point, index);

            internal IntervalVector ToIntervalSet(Tuple<Vector3D, int> item) => new IntervalVector { Intervals = new[] { new Interval(item.Item1.X, item.Item1.X), new Interval(item.Item1.Y, item.Item1.Y), new Interval(item.Item1.Z, item.Item1.Z) } };

            internal bool AlwaysTrue(Tuple<Vector3D, int> first, Tuple<Vector3D, int> second) => true;

            internal Vector3D FirstOfPair(Tuple<Vector3D, int> item) => item.Item1;

            internal Curve2 SecondCurveOf(CurvePair pair) => pair.Second;

            internal Curve2 SecondCurveOfB(CurvePair pair) => pair.Second;
        }
        #endregion

        #region Closures
        /// <summary>Reflection in a plane for points, curves and curve pairs.</summary>
        private class MirrorScope
        {
            internal Pose Pose;
            internal Vector3D ReflectPoint(Vector3D point) => Reflect(point, Pose);
            internal Curve2 ReflectCurve(Curve2 curve) => TransformPoint(curve, Pose);
            internal CurvePair ReflectSegment(CurvePair pair) => new CurvePair { First = pair.First == null ? null : TransformPoint(pair.First, Pose), Second = pair.Second };
        }

        private sealed class MirrorChainScope : MirrorScope { }
        private sealed class MirrorLoopScope : MirrorScope { }
        private sealed class ProfileMirrorScope : MirrorScope { }
        private sealed class SweepMirrorScope : MirrorScope { }

        /// <summary>Projection onto a plane for the parts of a surface.</summary>
        private sealed class RebaseFaceContext
        {
            internal Pose Reference;
            internal Vector3D MapPoint(Vector3D point) => ProjectPointOntoPlane(point, Reference);
            internal CurvePair MapSegment(CurvePair pair) => new CurvePair { First = pair.First == null ? null : RebaseLoop(pair.First, Reference), Second = pair.Second };
        }

        /// <summary>Projection along a direction onto a plane for the parts of a surface.</summary>
        private sealed class ClipFaceContext
        {
            internal Pose Reference;
            internal Vector3 Offset;
            internal Vector3D MapPoint(Vector3D point) => ClipPoint(point, Reference, Offset);
            internal CurvePair MapSegment(CurvePair pair) => new CurvePair { First = pair.First == null ? null : DispatchConvert(pair.First, Reference, Offset), Second = pair.Second };
        }

        /// <summary>Maps knot values from [Minimum, Maximum] onto [0, 1].</summary>
        private sealed class CurveSampler
        {
            internal double Minimum;
            internal double Maximum;
            internal double Normalize(double value) => (value - Minimum) / (Maximum - Minimum);
        }

        /// <summary>
        /// Maps a surface's parameter space onto the unit square: values in the first direction
        /// are shifted by Offset and scaled by Scale, those in the second by Shift and Factor; the
        /// trim curves in parameter space (X and Y) are mapped alike.
        /// </summary>
        private sealed class CurveNormalizer
        {
            internal List<Curve2> Sources;
            internal List<Curve2> Targets;
            internal double Offset;
            internal double Scale = 1;
            internal double Shift;
            internal double Factor = 1;

            internal double ScaleValue(double value) => (value + Offset) * Scale;
            internal double ShiftValue(double value) => (value + Shift) * Factor;

            private static Curve2 Map(Curve2 curve, int axis, double offset, double scale)
            {
                if (curve == null) return null;
                var elements = new double[,] { { 1, 0, 0, 0 }, { 0, 1, 0, 0 }, { 0, 0, 1, 0 }, { 0, 0, 0, 1 } };
                elements[axis, axis] = scale;
                elements[axis, 3] = offset * scale;
                return TransformItem(curve, new Matrix4x4 { Elements = elements });
            }

            internal Curve2 ScaleSource(Curve2 curve) => Map(curve, 0, Offset, Scale);
            internal Curve2 BuildScaledSeries(Curve2 curve) => Map(curve, 0, Offset, Scale);
            internal Curve2 ShiftSource(Curve2 curve) => Map(curve, 1, Shift, Factor);
            internal Curve2 BuildShiftedSeries(Curve2 curve) => Map(curve, 1, Shift, Factor);
            internal CurvePair ReadSource(CurvePair pair, int index) => new CurvePair { First = pair.First, Second = Sources[index] };
            internal CurvePair ReadTarget(CurvePair pair, int index) => new CurvePair { First = pair.First, Second = Targets[index] };
        }

        /// <summary>Point keys are near when their squared gap is within the (squared) tolerance.</summary>
        private sealed class ComparisonFilter
        {
            internal double Tolerance;
            internal bool IsWithinTolerance(IntervalVector first, IntervalVector second) => DataBuilders.SpatialExtensions.SquaredGapDistance(first, second) <= Tolerance;
        }

        /// <summary>Orders candidate centres of a rounded arc by their distance from the original centre.</summary>
        private sealed class ArcRoundingScope
        {
            internal CircularArc Source;
            internal double DistanceSquaredFromCentre(Vector3D candidate) => GeometryExtensions3.DistanceSquared(candidate, Source.Frame.Rotation);
        }
        #endregion

        /// <summary>The vector less its part along the normal: its projection onto the plane the normal is normal to.</summary>
        public static Vector3 ProjectVectorOntoPlane(this Vector3 vector, Vector3 normal)
        {
            Vector3 unit = Normalize(normal);
            return vector - GeometryExtensions3.Dot(vector, unit) * unit;
        }

        /// <summary>
        /// An end re-anchored on a point of an axis: the point itself (Extensions.GeometryExtensions.Remap;
        /// part 003's ScaleShape does this with CurveExtensions2.PickPoint, which returns its second point).
        /// </summary>
        public static Vector3D Remap(this Vector3D point, Vector3D target) => target;
    }
}
