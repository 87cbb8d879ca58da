/*
 * Groups the nested helper types that GeometryExtensions3 uses to carry per-call state into small
 * predicates, comparers, samplers and mappers. Static holder classes keep CallSite fields for
 * run-time binding, each pairing a site that takes a Type and arguments with a site that turns its
 * object result into a concrete type. DelegateCache gathers stateless one-line type tests and
 * projections. Each of the other sealed classes stores values in public fields, such as a
 * tolerance, threshold, reference vector, pose, bounds or label format, and its instance methods
 * apply them to one point, segment, curve or index. Those fields must be assigned before a method
 * runs, because the methods read them directly and supply no defaults.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Analytics;
using App.Contracts3;
using DataBuilders;
using Diagnostics;
using Geometry;
using Mechanics;
using Resources;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        /// <summary>
        /// Each holder keeps static CallSite fields. They are null until assigned, and once
        /// assigned a site is shared by every caller in the process rather than rebuilt per call.
        /// </summary>
        private static class DynamicSitesA
        {
            /// <summary>
            /// The delegate receives the call site, a Type and one object argument, and returns an
            /// untyped object that PointListSite can then convert.
            /// </summary>
            public static CallSite<Func<CallSite, Type, object, object>> TypeObjectSite;

            /// <summary>
            /// This site turns an untyped result into a List&lt;Vector3D&gt;.
            /// </summary>
            public static CallSite<Func<CallSite, object, List<Vector3D>>> PointListSite;
        }
        private static class DynamicSitesB
        {
            public static CallSite<Func<CallSite, Type, object, object, double, object>> TypeObjectDoubleSite;

            /// <summary>
            /// An Action site, so the dynamic value is added to the given List&lt;Vector3D&gt; and
            /// nothing is returned.
            /// </summary>
            public static CallSite<Action<CallSite, List<Vector3D>, object>> PointListAddSite;
        }
        private static class BinderCallSites
        {
            /// <summary>
            /// Takes a Type, an object and two doubles. Its result is typed by PointListSiteB.
            /// </summary>
            public static CallSite<Func<CallSite, Type, object, double, double, object>> TypeDoubleDoubleSite;

            public static CallSite<Func<CallSite, object, List<Vector3D>>> PointListSiteB;
        }
        private static class DynamicSitesD
        {
            public static CallSite<Func<CallSite, Type, object, object>> TypeObjectSiteB;

            /// <summary>
            /// Despite its name, this site's delegate returns a Vector3, not a bool.
            /// </summary>
            public static CallSite<Func<CallSite, object, Vector3>> IsSite;
        }
        private static class DynamicSitesE
        {
            public static CallSite<Func<CallSite, Type, object, object>> TypeObjectSiteC;

            /// <summary>
            /// Converts an untyped result into a List&lt;Curve2&gt;.
            /// </summary>
            public static CallSite<Func<CallSite, object, List<Curve2>>> CurveListSite;
        }
        private static class DynamicSitesF
        {
            /// <summary>
            /// Takes a Type, an object, an int, a QueryConfig and a further object. DoubleArraySite
            /// turns the result into double[].
            /// </summary>
            public static CallSite<Func<CallSite, Type, object, int, QueryConfig, object, object>> TypeIntGridSite;

            public static CallSite<Func<CallSite, object, double[]>> DoubleArraySite;
        }
        private static class BinderCallSites2
        {
            /// <summary>
            /// FormatSiteA, FormatSiteB and FormatSiteC share one signature: Type, object, double,
            /// bool, QueryConfig and string. AddDoubleSite and AddDoubleSiteB append an untyped
            /// value to a List&lt;double&gt;.
            /// </summary>
            public static CallSite<Func<CallSite, Type, object, double, bool, QueryConfig, string, object>> FormatSiteA;

            public static CallSite<Func<CallSite, object, double[]>> DoubleArraySiteB;

            public static CallSite<Func<CallSite, Type, object, double, bool, QueryConfig, string, object>> FormatSiteB;

            public static CallSite<Action<CallSite, List<double>, object>> AddDoubleSite;

            public static CallSite<Func<CallSite, Type, object, double, bool, QueryConfig, string, object>> FormatSiteC;

            public static CallSite<Action<CallSite, List<double>, object>> AddDoubleSiteB;
        }
        private static class ConvertSite
        {
            public static CallSite<Func<CallSite, Type, object, object>> TypeObjectSiteD;

            public static CallSite<Func<CallSite, object, List<Curve2>>> CurveListSiteB;
        }
        private static class DynamicSitesI
        {
            /// <summary>
            /// Takes a Type, an object and a double. BoolSite then converts the result to bool.
            /// </summary>
            public static CallSite<Func<CallSite, Type, object, double, object>> TypeDoubleSite;

            public static CallSite<Func<CallSite, object, bool>> BoolSite;
        }
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// Every type test uses IsAssignableFrom, so it is true for the named type and for any
            /// subclass or implementer. For example,
            /// IsVector3DEnumerableType(typeof(List&lt;Vector3D&gt;)) is true. Passing a null Type
            /// gives false.
            /// </summary>
            internal bool IsParametricCurveType(System.Type type) => typeof(ParametricCurve).IsAssignableFrom(type);
            internal bool IsElement2Type(System.Type type) => typeof(Element2).IsAssignableFrom(type);
            internal bool IsConstraintGroupType(System.Type type) => typeof(ConstraintGroup).IsAssignableFrom(type);
            internal bool IsConstraintSampleType(System.Type type) => typeof(ConstraintSample).IsAssignableFrom(type);
            internal bool IsConstraintListType(System.Type type) => typeof(ConstraintList).IsAssignableFrom(type);
            internal bool IsSampleSetType(System.Type type) => typeof(SampleSet).IsAssignableFrom(type);
            internal bool IsToggleSampleType(System.Type type) => typeof(ToggleSample).IsAssignableFrom(type);
            internal bool IsNodeListType(System.Type type) => typeof(NodeList).IsAssignableFrom(type);
            internal bool IsCurvePairType(System.Type type) => typeof(CurvePair).IsAssignableFrom(type);
            internal bool IsPointIndexSetType(System.Type type) => typeof(PointIndexSet).IsAssignableFrom(type);
            internal bool IsIndexRangeType(System.Type type) => typeof(IndexRange).IsAssignableFrom(type);
            internal bool IsVector3DType(System.Type type) => typeof(Vector3D).IsAssignableFrom(type);
            /// <summary>
            /// Widens an int to double. Every int value is represented exactly, since a double
            /// holds integers up to 2^53.
            /// </summary>
            internal double IntToDoubleA(int value) => value;
            internal bool IsMeshDataType(System.Type type) => typeof(MeshData).IsAssignableFrom(type);
            /// <summary>
            /// IsIndexRangeTypeB, IsVector3DTypeB and IsVector3DTypeC give the same answers as
            /// IsIndexRangeType and IsVector3DType.
            /// </summary>
            internal bool IsIndexRangeTypeB(System.Type type) => typeof(IndexRange).IsAssignableFrom(type);
            internal bool IsVector3DTypeB(System.Type type) => typeof(Vector3D).IsAssignableFrom(type);
            internal double IntToDoubleB(int value) => value;
            internal bool IsVector3DEnumerableType(System.Type type) => typeof(System.Collections.Generic.IEnumerable<Vector3D>).IsAssignableFrom(type);
            internal bool IsShapeGroupType(System.Type type) => typeof(ShapeGroup).IsAssignableFrom(type);
            internal bool IsVector3DTypeC(System.Type type) => typeof(Vector3D).IsAssignableFrom(type);
            internal bool IsBoundingBoxType(System.Type type) => typeof(BoundingBox).IsAssignableFrom(type);
            internal bool IsPoseType(System.Type type) => typeof(Pose).IsAssignableFrom(type);
            internal bool IsVector3Type(System.Type type) => typeof(Vector3).IsAssignableFrom(type);
            internal bool IsAxisSetType(System.Type type) => typeof(AxisSet).IsAssignableFrom(type);
            internal bool IsFrame2Type(System.Type type) => typeof(Frame2).IsAssignableFrom(type);
            internal bool IsMatrix4x4Type(System.Type type) => typeof(Matrix4x4).IsAssignableFrom(type);
            internal System.Collections.Generic.IEnumerable<Curve2> ExpandToSegments(Element2 element) => ToSegmentList(element);
            /// <summary>
            /// Each call builds a new, empty List&lt;Curve2&gt;, so wrappers made from different
            /// curves never share a list.
            /// </summary>
            internal ConstraintGroup WrapAsConstraintGroup(Curve2 curve) => new ConstraintGroup(curve, new System.Collections.Generic.List<Curve2>());
            /// <summary>
            /// Passes a fixed 1E-06 tolerance to UnitEdgeVector.
            /// </summary>
            internal Vector3 SegmentDirectionOf(LineSegment segment) => UnitEdgeVector(segment, 1E-06);
            /// <summary>
            /// First is taken as the segment start and Second as its end. The B variants below read
            /// the same fields.
            /// </summary>
            internal Vector3D SegmentStartOf(LineSegment segment) => segment.First;
            internal Vector3D SegmentEndOf(LineSegment segment) => segment.Second;
            internal Vector3 SegmentDirectionOfB(LineSegment segment) => UnitEdgeVector(segment, 1E-06);
            /// <summary>
            /// Computes (1 - first²) / (1 - second²). For example, first 0.5 and second 0.8 give
            /// 0.75 / 0.36 ≈ 2.083. When second is ±1 the divisor is zero, and double division then
            /// yields infinity or NaN instead of throwing.
            /// </summary>
            internal double OneMinusSquaresRatio(double first, double second) => (1.0 - first * first) / (1.0 - second * second);
            /// <summary>
            /// The is test is false for null as well as for any curve that is not a LineSegment.
            /// </summary>
            internal bool IsLineSegment(Curve2 curve) => curve is LineSegment;
            /// <summary>
            /// The as cast yields null for any curve that is not a LineSegment, and that null is
            /// what reaches UnitEdgeVector.
            /// </summary>
            internal Vector3 DirectionOfSegmentCurve(Curve2 curve) => UnitEdgeVector(curve as LineSegment, 1E-06);
            /// <summary>
            /// Returns a new one-element list on each call, so callers may change it freely.
            /// </summary>
            internal System.Collections.Generic.List<Vector3D> SinglePointList(Vector3D point) => new System.Collections.Generic.List<Vector3D> { point };
            internal System.Collections.Generic.List<Vector3D> SinglePointListB(Vector3D point) => new System.Collections.Generic.List<Vector3D> { point };
            /// <summary>
            /// The IdentityBool methods return their argument unchanged, letting a bool sequence be
            /// filtered or tested through a delegate.
            /// </summary>
            internal bool IdentityBoolA(bool value) => value;
            internal bool IdentityBoolB(bool value) => value;
            internal System.Collections.Generic.IEnumerable<LineSegment> SegmentsOfPolyline(Polyline polyline) => ToPeriods(polyline);
            internal Vector3D SegmentStartOfB(LineSegment segment) => segment.First;
            internal Vector3D SegmentEndOfB(LineSegment segment) => segment.Second;
            internal bool IdentityBoolC(bool value) => value;
            internal bool IdentityBoolD(bool value) => value;
            internal bool IdentityBoolE(bool value) => value;
            internal bool IdentityBoolF(bool value) => value;
            internal bool IdentityBoolG(bool value) => value;
            internal bool IdentityBoolH(bool value) => value;
            internal bool IdentityBoolI(bool value) => value;
            internal bool IdentityBoolJ(bool value) => value;
            internal bool IdentityBoolK(bool value) => value;
            internal bool IdentityBoolL(bool value) => value;
            internal bool IsParametricCurveB(Curve2 curve) => curve is ParametricCurve;
            /// <summary>
            /// True for a curve that IsClosedDynamic, at tolerance 1E-06, does not report as
            /// closed. The C and D variants repeat the same test.
            /// </summary>
            internal bool IsNotNearOne(Curve2 curve) => !IsClosedDynamic(curve, 1E-06);
            /// <summary>
            /// Exact comparison with no tolerance, so 0.9999999 counts as not one.
            /// </summary>
            internal bool IsNotOne(double value) => value != 1.0;
            internal bool IsNotNearOneB(Curve2 curve) => !IsClosedDynamic(curve, 1E-06);
            /// <summary>
            /// The constant is π/2 as a double. The result is true only when value differs from it
            /// by more than 1E-06; for example, 1.5708 differs by about 3.7E-06 and gives true. A
            /// difference of exactly 1E-06 gives false.
            /// </summary>
            internal bool IsNotHalfPi(double value) => Math.Abs(1.5707963267948966 - value) > 1E-06;
            internal BoundingBox BoundsOfSegment(LineSegment segment) => BoundsOfPointPair(segment);
            internal BoundingBox BoundsOfCurve(Curve2 curve) => DynamicBounds(curve);
            internal bool IsNotNearOneC(Curve2 curve) => !IsClosedDynamic(curve, 1E-06);
            internal bool IsNotHalfPiB(double value) => Math.Abs(1.5707963267948966 - value) > 1E-06;
            internal bool IsNotNearOneD(Curve2 curve) => !IsClosedDynamic(curve, 1E-06);
            internal double SquaredLengthOf(Vector3 vector) => SquaredMagnitude(vector);
            internal double LengthOfCurve(Curve2 curve) => LengthDynamic(curve);
            internal BoundingBox BoundsOfSegmentB(LineSegment segment) => BoundsOfPointPair(segment);
            internal bool IsParametricCurveC(Curve2 curve) => curve is ParametricCurve;
            /// <summary>
            /// Uses the == operator as Vector3D defines it.
            /// </summary>
            internal bool IsNullPoint(Vector3D point) => point == null;
        }
        private sealed class PathProjector
        {
            /// <summary>
            /// Only the Second element is read by ProjectPaths, and it is handed to
            /// ToPointsAndWeights together with the paths.
            /// </summary>
            public PairHolder<System.Collections.Generic.List<double[]>, bool> Projection;

            internal PairHolder<System.Collections.Generic.List<Vector3D>, System.Collections.Generic.List<double>> ProjectPaths(System.Collections.Generic.List<double[]> paths) => CurveConversions.ToPointsAndWeights(paths, Projection.Second);
        }
        private sealed class ArcLengthEvaluator
        {
            public ParametricCurve Curve;

            /// <summary>
            /// Interpolates the parameter against Curve.Parameters, using the span count taken from
            /// GetSpanCount. Curve must be set first.
            /// </summary>
            internal double EvaluateArcLength(double parameter) => CurveConversions.Interpolate(parameter, Curve.Parameters, GetSpanCount(Curve));
        }
        private sealed class AreaTolerance
        {
            public double Radius;

            /// <summary>
            /// Radius is passed through unchanged as LoopArea's second argument. LoopTolerance does
            /// the same for a Curve2.
            /// </summary>
            internal double ProbeRadius(Element2 element) => LoopArea(element, Radius);
        }
        private sealed class LoopTolerance
        {
            public double Radius;

            internal double ProbePointRadius(Curve2 curve) => LoopArea(curve, Radius);
        }
        private sealed class PairPointMapper
        {
            public PointIndexSet Source;

            /// <summary>
            /// Item1 and Item2 index Source.Positions. For example, pair (0, 2) gives a segment
            /// from Positions[0] to Positions[2].
            /// </summary>
            internal LineSegment MapIndexPair(System.Tuple<int, int> pair) => new LineSegment { First = Source.Positions[pair.Item1], Second = Source.Positions[pair.Item2] };

            internal System.Collections.Generic.IEnumerable<LineSegment> MapPairs(IndexRange range) => ToEdges(range, Source);
        }
        private sealed class PointOrderComparer
        {
            public double Tolerance;

            /// <summary>
            /// Tolerance is compared directly with a squared gap distance, using a strict
            /// less-than. AreaComparer, by contrast, squares its Tolerance first.
            /// </summary>
            internal bool IsBeforeByDistance(IntervalVector first, IntervalVector second) => SpatialExtensions.SquaredGapDistance(first, second) < Tolerance;
            /// <summary>
            /// Since &amp;&amp; binds tighter than ||, this is true when the segments match end to
            /// end in the same direction, or when they match reversed. For example, (A, B) against
            /// (B, A) passes through the second clause. Tolerance is compared with squared
            /// distances.
            /// </summary>
            internal bool IsSegmentBefore(LineSegment first, LineSegment second) => DistanceSquared(first.First, second.First) < Tolerance && DistanceSquared(first.Second, second.Second) < Tolerance || DistanceSquared(first.First, second.Second) < Tolerance && DistanceSquared(first.Second, second.First) < Tolerance;
        }
        private sealed class RegionTolerance
        {
            public Pose Shape;

            public double Threshold;

            /// <summary>
            /// True when the point's distance from the plane of Shape, as DistanceToPlane measures
            /// it, is strictly above Threshold.
            /// </summary>
            internal bool ExceedsThreshold(Vector3D point) => DistanceToPlane(point, Shape) > Threshold;
        }
        private sealed class ExpansionState
        {
            public double Step;

            public QueryConfig Grid;

            public string Format;

            /// <summary>
            /// The label is CachedString914 formatted with the series label and the index, joined
            /// onto Format by JoinPath. A null result from FlattenSeries becomes an empty array, so
            /// callers always get a sequence.
            /// </summary>
            internal System.Collections.Generic.IEnumerable<double> GenerateSamples(Curve2 curve, int index) => FlattenSeries(curve, Step, Grid, JoinPath(Format, string.Format(StringTable.CachedString914(), StringTable.CurveSeriesLabel(), index))) ?? new double[0];
        }
        private sealed class SampleGeneratorB
        {
            public double Step;

            public QueryConfig Grid;

            public string Format;

            /// <summary>
            /// Same as GenerateSamples except for the label text.
            /// </summary>
            internal System.Collections.Generic.IEnumerable<double> GenerateSamplesB(Curve2 curve, int index) => FlattenSeries(curve, Step, Grid, JoinPath(Format, string.Format(StringTable.CachedString914(), StringTable.CurveSampleLabel(), index))) ?? new double[0];
        }
        private sealed class SampleGeneratorC
        {
            public double Step;

            public QueryConfig Grid;

            public string Format;

            /// <summary>
            /// GenerateSamplesC and GenerateSamplesD differ only in their label. Unlike
            /// FlattenSeries, the result of TracePrismAssembly is returned without a null fallback.
            /// </summary>
            internal System.Collections.Generic.IEnumerable<double> GenerateSamplesC(CurvePair pair, int index) => TracePrismAssembly(pair, Step, Grid, JoinPath(Format, string.Format(StringTable.CachedString914(), StringTable.PairSampleLabel(), index)));
            internal System.Collections.Generic.IEnumerable<double> GenerateSamplesD(CurvePair pair, int index) => TracePrismAssembly(pair, Step, Grid, JoinPath(Format, string.Format(StringTable.CachedString914(), StringTable.PairTraceLabel(), index)));
        }
        private sealed class SampleGeneratorD
        {
            public double Step;

            public QueryConfig Grid;

            public string Format;

            /// <summary>
            /// Builds its label the same way as the curve samplers, then flattens the element
            /// through FlattenConverted.
            /// </summary>
            internal System.Collections.Generic.IEnumerable<double> GenerateSamplesE(Element2 element, int index) => FlattenConverted(element, Step, Grid, JoinPath(Format, string.Format(StringTable.CachedString914(), StringTable.ElementSampleLabel(), index)));
        }
        private sealed class SampleGeneratorF
        {
            public double Step;

            public QueryConfig Grid;

            public string Format;

            /// <summary>
            /// With a null Format the label is null. Otherwise Format itself is combined with the
            /// index through CachedString914, without JoinPath.
            /// </summary>
            internal System.Collections.Generic.IEnumerable<double> GenerateSamplesF(Vector3D point, int index) => TracePointElement(point, Step, Grid, Format == null ? null : string.Format(StringTable.CachedString914(), Format, index));
        }
        private sealed class SampleGeneratorG
        {
            public QueryConfig Grid;

            public string Format;

            /// <summary>
            /// Label is built from Text254 and the index, joined onto Format.
            /// </summary>
            internal System.Collections.Generic.IEnumerable<double> GenerateSamplesG(Component component, int index) => ExtractValues(component, Grid, JoinPath(Format, string.Format(StringTable.CachedString914(), StringTable.Text254(), index)));
        }
        private sealed class ScalarSampler
        {
            public string Format;

            public QueryConfig Grid;

            /// <summary>
            /// The scalar label is joined onto Format and passed with Grid to ApplyElementMath.
            /// </summary>
            internal double SampleScalar(double value) => ApplyElementMath(value, JoinPath(Format, StringTable.ScalarLabel()), Grid);
        }
        private sealed class NameMatcher
        {
            public string Pattern;

            /// <summary>
            /// True when Pattern ends with name, or when Cloner.SameText accepts the pair. For
            /// example, Pattern "frame.axis" and name "axis" match. A null Pattern throws
            /// NullReferenceException.
            /// </summary>
            internal bool MatchesSuffix(string name) => Pattern.EndsWith(name) || Cloner.SameText(Pattern, name);
            /// <summary>
            /// True when either string is a prefix of the other, so Pattern "geo" matches name
            /// "geometry" and the reverse. Because any string starts with the empty string, an
            /// empty Pattern or an empty name matches everything.
            /// </summary>
            internal bool MatchesPrefix(string name) => name.StartsWith(Pattern) || Pattern.StartsWith(name);
        }
        private sealed class ChunkIndexFilter
        {
            public SampleSet Series;

            /// <summary>
            /// Dimensions needs at least two entries, since both methods index Dimensions[1] as a
            /// row width.
            /// </summary>
            public System.Collections.Generic.List<int> Dimensions;

            public double Tolerance;

            /// <summary>
            /// Compares a point with the point at Count - width + index, which is the same column
            /// in the last row of width Dimensions[1]. For example, Count 12, width 4 and index 1
            /// compare Points[1] with Points[9]. The bound is inclusive.
            /// </summary>
            internal bool IsStartWithinTolerance(int index) => DistanceSquared(Series.Points[index], Series.Points[Series.Points.Count - Dimensions[1] + index]) <= Tolerance;
            /// <summary>
            /// Compares the first and last points of row index. For example, width 4 and index 2
            /// compare Points[8] with Points[11].
            /// </summary>
            internal bool IsChunkWithinTolerance(int index) => DistanceSquared(Series.Points[index * Dimensions[1]], Series.Points[(index + 1) * Dimensions[1] - 1]) <= Tolerance;
        }
        private sealed class ConvexState
        {
            public LineSegment Anchor;

            public double Tolerance;

            /// <summary>
            /// Tolerance is compared, inclusively, with a squared distance to Anchor, computed with
            /// the flag set to true.
            /// </summary>
            internal bool IsNearAnchor(Vector3D point) => DistanceSquaredToEdge(point, Anchor, true) <= Tolerance;
        }
        private sealed class ProjectionCheck
        {
            public Vector3 Reference;

            public double Tolerance;

            /// <summary>
            /// Returns true when |dot| falls more than Tolerance below one. For unit vectors this
            /// means not parallel or antiparallel; for example, Reference (1,0,0) against (0,1,0)
            /// gives 1 &gt; Tolerance.
            /// </summary>
            internal bool IsAlignedWithReference(Vector3 vector) => 1.0 - Math.Abs(Dot(Reference, vector)) > Tolerance;
        }
        private sealed class RangeCheck
        {
            public BoundingBox Bounds;

            public double Tolerance;

            /// <summary>
            /// Negates ContainsVertex, so this is true for points that the bounds check, at
            /// Tolerance, does not accept. RangeCheckB repeats it.
            /// </summary>
            internal bool IsOutsideBounds(Vector3D point) => !ContainsVertex(Bounds, point, true, Tolerance);
        }
        private sealed class AlignmentCheck
        {
            public Vector3 Reference;

            public System.Func<Vector3, bool> Predicate;

            /// <summary>
            /// Uses a fixed 1E-06 rather than a field, and is true when the vectors are parallel or
            /// antiparallel within that margin. AlignmentCheckB repeats it.
            /// </summary>
            internal bool IsAlignedToReference(Vector3 vector) => 1.0 - Math.Abs(Dot(vector, Reference)) <= 1E-06;
        }
        private sealed class RangeCheckB
        {
            public BoundingBox Bounds;

            public double Tolerance;

            internal bool IsOutsideBoundsB(Vector3D point) => !ContainsVertex(Bounds, point, true, Tolerance);
        }
        private sealed class AlignmentCheckB
        {
            public Vector3 Reference;

            public System.Func<Vector3, bool> Predicate;

            internal bool IsAlignedToReferenceB(Vector3 vector) => 1.0 - Math.Abs(Dot(vector, Reference)) <= 1E-06;
        }
        private sealed class BoundaryFilter
        {
            public System.Collections.Generic.List<Polyline> Paths;

            public System.Collections.Generic.List<Pose> Segments;

            public BoundingBox Bounds;

            public bool Flag;

            public System.Func<Vector3D, bool> Predicate;

            public System.Func<Vector3D, bool> PredicateB;

            /// <summary>
            /// Both methods make the same call with the fixed tolerance 1E-06, so they always
            /// agree.
            /// </summary>
            internal bool IsInsideBoundary(Vector3D point) => ContainsInBoundary(Paths, Segments, Bounds, point, Flag, 1E-06);
            internal bool IsInsideBoundaryB(Vector3D point) => ContainsInBoundary(Paths, Segments, Bounds, point, Flag, 1E-06);
        }
        private sealed class PointDistanceCheck
        {
            public Vector3D Origin;

            public double Tolerance;

            public Vector3 Reference;

            internal bool IsWithinDistance(LineSegment segment) => LiesOn(Origin, segment, Tolerance);
            /// <summary>
            /// Negates IsCoincident between Reference and the pose at Tolerance.
            /// </summary>
            internal bool IsBeyondReference(Pose pose) => !IsCoincident(Reference, pose, Tolerance);
        }
        private sealed class EdgeContext
        {
            /// <summary>
            /// Held by reference through EdgeMatchContext.Holder, so one change to Tolerance is
            /// seen by every context that shares this instance.
            /// </summary>
            public double Tolerance;
        }
        private sealed class EdgeMatchContext
        {
            public LineSegment Point;
            public GeometryExtensions3.EdgeContext Holder;

            /// <summary>
            /// Holder must be set before the call, since Tolerance is read through it.
            /// </summary>
            internal bool IsOutsideTolerance(LineSegment segment) => !IsAlmostEqual(segment, Point, Holder.Tolerance);
        }
        private sealed class CollinearContext
        {
            public Pose Reference;

            public double Tolerance;

            /// <summary>
            /// Measures |Normal · (point - Location)|, which is the plane distance when Normal is
            /// unit length. For example, Normal (0,0,1), Location (0,0,2) and point (3,4,2.5) give
            /// 0.5.
            /// </summary>
            internal bool IsWithinDistance(Vector3D point) => Math.Abs(Dot(Reference.Normal, point - Reference.Location)) <= Tolerance;
        }
        private sealed class EqualityComparerA
        {
            public double Tolerance;

            internal bool AreEqualPoints(Vector3D first, Vector3D second) => IsAlmostEqual(first, second, Tolerance);

            /// <summary>
            /// Strict less-than, so with Tolerance 0.01 the values 1.0 and 1.005 are equal. A
            /// Tolerance of zero makes every pair unequal.
            /// </summary>
            internal bool AreEqualDoubleA(double first, double second) => Math.Abs(first - second) < Tolerance;

            internal bool AreEqualDoubleB(double first, double second) => Math.Abs(first - second) < Tolerance;
        }
        private sealed class ContourContext
        {
            public double Tolerance;

            internal bool AreEqualCurves(Curve2 first, Curve2 second) => IsSameShape(first, second, Tolerance);
        }
        private sealed class ChainContext
        {
            public double Tolerance;

            internal bool AreEqualPointsWithTolerance(Vector3D first, Vector3D second) => IsAlmostEqual(first, second, Tolerance);
        }
        private sealed class EqualityComparerD
        {
            public double Tolerance;

            internal bool AreEqualCurvesWithTolerance(Curve2 first, Curve2 second) => IsSameShape(first, second, Tolerance);
        }
        private sealed class CompositeContext
        {
            /// <summary>
            /// Shared by reference through EqualityChecker.Holder, as with EdgeContext.
            /// </summary>
            public double Value;
        }
        private sealed class EqualityChecker
        {
            public Curve2 Reference;
            public GeometryExtensions3.CompositeContext Holder;

            internal bool IsEqualToReference(Curve2 curve) => IsSameShape(curve, Reference, Holder.Value);
        }
        private sealed class EqualityComparerE
        {
            public double Tolerance;

            internal bool AreEqualElements(Element2 first, Element2 second) => IsSameShape(first, second, Tolerance);
        }
        private sealed class EqualityComparerF
        {
            public double Tolerance;

            internal bool AreEqualPointsB(Vector3D first, Vector3D second) => IsAlmostEqual(first, second, Tolerance);
            internal bool AreEqualRanges(IndexRange first, IndexRange second) => IsAlmostEqual(first, second, Tolerance);
        }
        private sealed class EqualityComparerG
        {
            public double Tolerance;

            internal bool AreEqualComponents(Component first, Component second) => IsSameShape(first, second, Tolerance);
        }
        private sealed class SquaredToleranceBox
        {
            public double Threshold;

            /// <summary>
            /// Threshold is compared with a squared length, so a length limit of 2 needs Threshold
            /// 4.
            /// </summary>
            internal bool ExceedsValueThreshold(LineSegment segment) => SquaredSegmentLength(segment) > Threshold;
        }
        private sealed class ToleranceHolder
        {
            public double Threshold;

            /// <summary>
            /// Compares the curve's actual length, not a squared one, against Threshold.
            /// </summary>
            internal bool ExceedsValueThresholdB(Curve2 curve) => LengthDynamic(curve) > Threshold;
        }
        private sealed class MagnitudeCheck
        {
            public double Target;

            /// <summary>
            /// True when Magnitude lies strictly within 1E-06 of Target.
            /// </summary>
            internal bool IsNearTarget(Vector3 vector) => Math.Abs(Magnitude(vector) - Target) < 1E-06;
        }
        private sealed class OrderedComparer
        {
            public Vector3 Reference;

            public Vector3D Origin;

            public Pose Segment;

            internal int CompareByPosition(Vector3D first, Vector3D second)
            {
                // Orders points by the signed angle from Reference to each point's offset from
                // Origin, measured about Segment.Normal. Sorting with it places points in angular
                // order around Origin, and equal angles compare as 0.
                return SignedVectorAngle(Reference, first - Origin, Segment.Normal).CompareTo(SignedVectorAngle(Reference, second - Origin, Segment.Normal));
            }
        }
        private sealed class EllipseState
        {
            public Ellipse2 Ellipse;

            /// <summary>
            /// At angle 0 this gives Center + MajorRadius·MajorAxis. At π/2 the cosine is about
            /// 6E-17 rather than zero, so the point is Center + MinorRadius·MinorAxis plus a
            /// negligible major term.
            /// </summary>
            internal Vector3D EvaluateEllipsePoint(double angle) => Ellipse.Center + Math.Cos(angle) * Ellipse.MajorRadius * Ellipse.MajorAxis + Math.Sin(angle) * Ellipse.MinorRadius * Ellipse.MinorAxis;
        }
        private sealed class PointSequenceBuilder
        {
            public Pose Segment;

            public double Step;

            internal System.Collections.Generic.IEnumerable<Vector3D> BuildSequence(Curve2 curve) => SliceWithPlane(curve, Segment, Step);
        }
        private sealed class ArcLengthMeasure
        {
            public Pose Segment;

            /// <summary>
            /// Dots the vector made from the point with Normal. For example, a point at (1,2,3)
            /// with Normal (0,0,1) gives 3.
            /// </summary>
            internal double MeasureDistance(Vector3D point) => Dot(GeometryFactory.VectorFromPoint(point), Segment.Normal);
        }
        private sealed class AreaComparer
        {
            public double Tolerance;

            /// <summary>
            /// Squares Tolerance before comparing, so Tolerance 0.1 tests squared gaps against
            /// 0.01.
            /// </summary>
            internal bool IsSquaredDistanceWithin(IntervalVector first, IntervalVector second) => SpatialExtensions.SquaredGapDistance(first, second) < Tolerance * Tolerance;
        }
        /// <summary>
        /// Nineteen int-backed members, spaced 1000 apart from -3000 to 15000.
        /// </summary>
        private enum StepLevel : int
        {
            Minus3000 = -3000,
            Minus2000 = -2000,
            Minus1000 = -1000,
            Zero = 0,
            Plus1000 = 1000,
            Plus2000 = 2000,
            Plus3000 = 3000,
            Plus4000 = 4000,
            Plus5000 = 5000,
            Plus6000 = 6000,
            Plus7000 = 7000,
            Plus8000 = 8000,
            Plus9000 = 9000,
            Plus10000 = 10000,
            Plus11000 = 11000,
            Plus12000 = 12000,
            Plus13000 = 13000,
            Plus14000 = 14000,
            Plus15000 = 15000,
        }
    }
}
