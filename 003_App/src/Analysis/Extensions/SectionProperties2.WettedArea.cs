/*
 * Builds line-curve markers and computes per-type scalar section values inside the partial static
 * class SectionProperties2. For markers, CollectSamples divides curves into points and hands them
 * to SampleAlongPath. SampleAlongPath builds one marker template at Point2.Origin through
 * SampleSurfacePoints, which draws ring or cap glyphs with SampleRingPoints or SampleCapPoints. It
 * then copies that template to every point. The public ComputeFlowArea, GetWettedArea and
 * GetWettedPerimeter extensions check for null through ReportIfNull and log problems through
 * Logger. They signal failure with NaN or 0. The Delivery overload chains the two wetted methods,
 * which pick an overload from the runtime type of the Lane.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Instruments2;
using Contouring.Text;
using Diagnostics2;
using Finance.Model;
using Geometry;
using Geometry.Model;

namespace Analysis.Extensions
{
    public static partial class SectionProperties2
    {
        #region Methods: Utilities
        #region L3: Horizontal

        #region >> BuildFaceEdges

        /// <summary>
        /// Returns one closed loop of segments per face in group.Samples, joining the dLD of
        /// consecutive indexed nodes. A face with no indices yields an empty list, and a face with
        /// one index yields a single zero-length segment from that node to itself.
        /// </summary>
        private static List<List<Curve3>> BuildFaceEdges(Models.Group group)
        {
            var lineGroups = new List<List<Curve3>>();
            foreach (var face in group.Samples)
            {
                var lines = new List<Curve3>();
                for (var i = 0; i < face.Indices.Count; i++)
                {
                    // The modulo wraps the last index back to 0, so a face with indices [a,b,c]
                    // gives segments a-b, b-c and c-a.
                    var x = (i + 1) % face.Indices.Count;
                    var line = new Geometry.Model.Segment { Start = group.Nodes[face.Indices[i]].dLD, End = group.Nodes[face.Indices[x]].dLD };
                    lines.Add(line);
                }

                lineGroups.Add(lines);
            }

            return lineGroups;
        }

        #endregion
        #endregion

        #region L2
        #region >> ComputeEndpoints

        /// <summary>
        /// For EndpointMode.Balanced, fvalue is null and the inputs are returned, optionally
        /// rescaled when useSpan is set. Every other mode returns first and second unchanged and
        /// sets fvalue from GetStressSummary cast to Bounds.
        /// </summary>
        private static Vector[] ComputeEndpoints(Models.Asset asset, Vector first, Vector second, EndpointMode _FlowDirectionType,
            bool useSpan, out Bounds fvalue)
        {
            if (_FlowDirectionType == EndpointMode.Balanced)
            {
                fvalue = null;
                if (useSpan)
                {
                    // The span vector and both inputs all go through the same x0878d4f1e0c38ec6
                    // call before the per-input scale factors are derived from them.
                    var spanDirection = CurveExtensions2.x0878d4f1e0c38ec6(GetSpanLength(asset, false));
                    var firstDirection = CurveExtensions2.x0878d4f1e0c38ec6(first);
                    var secondDirection = CurveExtensions2.x0878d4f1e0c38ec6(second);

                    // Each scale factor is xadc95605a1b30c73 of spanDirection minus its
                    // xf4c4576932c45fe4 with that input's direction times that direction. Each
                    // input is then multiplied by its own factor, not by a shared one.
                    var firstLength = GeometryExtensions3.xadc95605a1b30c73(spanDirection - GeometryExtensions3.xf4c4576932c45fe4(spanDirection, firstDirection) * firstDirection);
                    var secondLength = GeometryExtensions3.xadc95605a1b30c73(spanDirection - GeometryExtensions3.xf4c4576932c45fe4(spanDirection, secondDirection) * secondDirection);

                    return new[]
                    {
                        first * firstLength, second * secondLength
                    };
                }

                return new[]
                {
                    first, second
                };
            }

            // The cast can throw if GetStressSummary returns something that is not a Bounds.
            fvalue = (Bounds)GetStressSummary(asset);

            return new[]
            {
                first, second
            };
        }

        #endregion

        #region >> SampleSurfacePoints

        /// <summary>
        /// Convenience overload that discards the marker tips.
        /// </summary>
        private static List<Curve3> SampleSurfacePoints(Point2 origin, Vector vector, bool ring, bool single, Bounds frame = null,
            int repeats = 1)
        {
            return SampleSurfacePoints(origin, vector, ring, single, out var tips, frame, repeats);
        }

        private static List<Curve3> SampleSurfacePoints(Point2 origin, Vector vector, bool ring, bool single, out Point2[] tips, Bounds frame = null, int repeats = 1)
        {
            // single selects a single marker along the whole vector (transformed by frame when given);
            // otherwise three markers, one per component, and tips holds one tip per marker.
            if (single)
            {
                Vector direction;
                // With a frame, the three frame vectors DgR, Dgr and DgS are weighted by the
                // vector's Dgt, DgU and Dgu components and summed into one direction.
                if (frame == null)
                    direction = vector;
                else
                    direction = frame.DgR * vector.Dgt + frame.Dgr * vector.DgU + frame.DgS * vector.Dgu;

                tips = new Point2[1];
                if (ring)
                    return SampleRingPoints(origin, direction, out tips[0], repeats);

                return SampleCapPoints(origin, direction, out tips[0]);
            }

            var curves = new List<Curve3>();
            tips = new Point2[3];
            Vector[] directions;
            // Without a frame, each component becomes its own axis vector. With a frame, each
            // frame vector is scaled by the matching component, giving three markers.
            if (frame == null)
                directions = new[]
                {
                    new Vector { Dgt = vector.Dgt }, new Vector { DgU = vector.DgU }, new Vector { Dgu = vector.Dgu }
                };
            else
                directions = new[]
                {
                    frame.DgR * vector.Dgt, frame.Dgr * vector.DgU, frame.DgS * vector.Dgu
                };

            // Ring markers here get an offset of 0.02 of their scaled vector, while the
            // single-marker path uses the default of 0. Cap markers ignore repeats.
            for (var i = 0; i < 3; i++)
                if (ring)
                    curves.AddRange(SampleRingPoints(origin, directions[i], out tips[i], repeats, 0.02));
                else
                    curves.AddRange(SampleCapPoints(origin, directions[i], out tips[i]));

            return curves;
        }

        #endregion
        #endregion

        #region L1
        #region >> SampleRingPoints

        /// <summary>
        /// Convenience overload that discards the tip.
        /// </summary>
        private static List<Curve3> SampleRingPoints(Point2 origin, Vector vector, int repeats = 1, double offset = 0)
        {
            return SampleRingPoints(origin, vector, out _, repeats, offset);
        }

        /// <summary>
        /// Returns the shaft line plus four spokes per repeat. For example, vector (1000,0,0) with
        /// offset 0.02 becomes (-1,0,0) and starts at origin + (-0.02,0,0).
        /// </summary>
        private static List<Curve3> SampleRingPoints(Point2 origin, Vector vector, out Point2 tip, int repeats = 1, double offset = 0)
        {
            var lines = new List<Curve3>();
            // The vector is scaled by -1/1000 so the ring marker points against the given
            // direction and its length is a thousandth of the input; offset then shifts the start
            // along that scaled vector.
            vector /= -1000D;
            origin += vector * offset;

            var shaftEnd = origin + vector;
            lines.Add(CurveFactory.xd7852cd0d2453e8c(origin, shaftEnd));

            // _Segment is the scalar that divides the scaled vector into _UnitSlot, and it also
            // sizes the spokes below.
            var _Segment = GeometryExtensions3.xadc95605a1b30c73(vector);
            var _UnitSlot = vector / _Segment;

            //Padding.
            var _PaddingPlaneUnitDirection = Vector.bUp;
            // If the xf4c4576932c45fe4 value of Vector.bUp and _UnitSlot is within 1e-6 of +1 or
            // -1, Vector.bUQ is used as the reference instead.
            var _PaddingCr = GeometryExtensions3.xf4c4576932c45fe4(_PaddingPlaneUnitDirection, _UnitSlot);
            if (Math.Abs(1 - Math.Abs(_PaddingCr)) < 0.000001)
            {
                _PaddingPlaneUnitDirection = Vector.bUQ;
                _PaddingCr = GeometryExtensions3.xf4c4576932c45fe4(_PaddingPlaneUnitDirection, _UnitSlot);
            }

            // The reference minus its component along _UnitSlot, followed by xf029e4b86c0082d9
            // with _UnitSlot, gives the two side directions of the spokes.
            _PaddingPlaneUnitDirection =
                CurveExtensions2.x0878d4f1e0c38ec6(_PaddingPlaneUnitDirection - _PaddingCr * _UnitSlot);
            var _PaddingWidthUnitDirection = CurveExtensions2.x0878d4f1e0c38ec6(GeometryExtensions3.xf029e4b86c0082d9(
                _PaddingPlaneUnitDirection, _UnitSlot));

            // Halving both side directions makes each spoke lean half a unit sideways for every
            // unit along the slot before scaling.
            _PaddingPlaneUnitDirection /= 2;
            _PaddingWidthUnitDirection /= 2;

            const double _PaddingRectangleWidthFactor = 10D;
            // Spokes and the per-repeat step are a tenth of _Segment, so a slot of 1 gives spokes
            // built from (±0.5 side + 1 along) × 0.1.
            var _Multiplier = _Segment / _PaddingRectangleWidthFactor;
            // The four spokes are drawn repeats times, advancing the start by one spoke step along the slot
            // each time, so repeats = 0 draws only the shaft and repeats = 2 draws two stacked heads.
            for (var i = 0; i < repeats; i++)
            {
                lines.Add(CurveFactory.xd7852cd0d2453e8c(origin,
                    (_PaddingPlaneUnitDirection + _UnitSlot) * _Multiplier));
                lines.Add(CurveFactory.xd7852cd0d2453e8c(origin,
                    (-_PaddingPlaneUnitDirection + _UnitSlot) * _Multiplier));
                lines.Add(CurveFactory.xd7852cd0d2453e8c(origin,
                    (_PaddingWidthUnitDirection + _UnitSlot) * _Multiplier));
                lines.Add(CurveFactory.xd7852cd0d2453e8c(origin,
                    (-_PaddingWidthUnitDirection + _UnitSlot) * _Multiplier));

                // Each repeat moves the spoke start one tenth of _Segment along _UnitSlot, which
                // stacks the heads.
                origin += _UnitSlot * _Multiplier;
            }

            // tip is the end of the shaft, not the last advanced spoke origin.
            tip = shaftEnd;
            return lines;
        }

        #endregion
        #region >> SampleCapPoints

        /// <summary>
        /// Convenience overload that discards the tip.
        /// </summary>
        private static List<Curve3> SampleCapPoints(Point2 origin, Vector vector)
        {
            return SampleCapPoints(origin, vector, out _);
        }

        /// <summary>
        /// Builds an arc sized from the scaled vector, then four spokes at the arc's end pointing
        /// against its tangent. Unlike the ring marker, the vector is divided by 1000 without being
        /// negated.
        /// </summary>
        private static List<Curve3> SampleCapPoints(Point2 origin, Vector vector, out Point2 tip)
        {
            var lines = new List<Curve3>();
            vector /= 1000D;

            var _Segment = GeometryExtensions3.xadc95605a1b30c73(vector);

            //Padding.
            var _PaddingPlaneUnitDirection =
                GeometryExtensions3.x1195e58c58ae02cb(vector, Vector.bUq, 0.000001) == 0 ? Vector.bUq : Vector.bUQ;
            // The reference is Vector.bUq when the x1195e58c58ae02cb test of the vector against it
            // with tolerance 1e-6 returns 0, and Vector.bUQ otherwise. Two xf029e4b86c0082d9 calls
            // then derive the shape and width directions from it.
            var _PaddingWidthUnitDirection =
                GeometryExtensions3.xf029e4b86c0082d9(vector, _PaddingPlaneUnitDirection);
            var _PaddingShapeUnitDirection =
                GeometryExtensions3.xf029e4b86c0082d9(_PaddingWidthUnitDirection, vector);

            // This constant is used both as the divisor of the resize ratio and as the last
            // argument of the x7291b1b6320fe073 call.
            var _PaddingArea = 4.1887902047863905;

            var _PaddingShape = CurveFactory.x8704b6817a4b0c85(origin, _PaddingShapeUnitDirection,
                _PaddingWidthUnitDirection);

            // The ratio grows linearly with _Segment, so a vector ten times longer gives an arc
            // ten times larger.
            var resizeRatio = _Segment / _PaddingArea;
            var circle_PaddingShape =
                CurveFactory.x7291b1b6320fe073(_PaddingShape, resizeRatio, 0, _PaddingArea);

            tip = GeometryExtensions3.x66b5b244c8bd97eb(circle_PaddingShape);

            lines.Add(circle_PaddingShape);

            //Padding.
            var axisDirection = -GeometryExtensions3.ComputeTangent(circle_PaddingShape);
            _PaddingPlaneUnitDirection = Vector.bUp;
            var _PaddingAxisZCrossAxisXCr = GeometryExtensions3.xf4c4576932c45fe4(_PaddingPlaneUnitDirection,
                axisDirection);
            // Here Vector.bUQ replaces Vector.bUp only when the value is within 1e-6 of +1; a
            // value near -1 keeps Vector.bUp.
            if (Math.Abs(1 - _PaddingAxisZCrossAxisXCr) < 0.000001)
            {
                _PaddingPlaneUnitDirection = Vector.bUQ;
                _PaddingAxisZCrossAxisXCr = GeometryExtensions3.xf4c4576932c45fe4(_PaddingPlaneUnitDirection,
                    axisDirection);
            }

            _PaddingPlaneUnitDirection =
                CurveExtensions2.x0878d4f1e0c38ec6(_PaddingPlaneUnitDirection -
                                                   _PaddingAxisZCrossAxisXCr * axisDirection);
            var _paddingWidthUnitDirection =
                CurveExtensions2.x0878d4f1e0c38ec6(GeometryExtensions3.xf029e4b86c0082d9(_PaddingPlaneUnitDirection,
                    axisDirection));

            _PaddingPlaneUnitDirection /= 2D;
            _paddingWidthUnitDirection /= 2;

            const double _PaddingRectangleWidthFactor = 10;

            // As in the ring marker, spokes are a tenth of _Segment with half-unit side offsets.
            var _PaddingPlanDirecionRectangleWidthMultiplier = _Segment / _PaddingRectangleWidthFactor;
            // The spokes start at the arc end, after tip was taken from the arc, so they form the
            // head at the far end of the arc.
            origin = GeometryExtensions3.ComputeEndpoint(circle_PaddingShape);

            //Left.
            lines.Add(CurveFactory.xd7852cd0d2453e8c(origin,
                (_PaddingPlaneUnitDirection + axisDirection) * _PaddingPlanDirecionRectangleWidthMultiplier));

            //Right.
            lines.Add(CurveFactory.xd7852cd0d2453e8c(origin,
                (-_PaddingPlaneUnitDirection + axisDirection) * _PaddingPlanDirecionRectangleWidthMultiplier));

            //Top.
            lines.Add(CurveFactory.xd7852cd0d2453e8c(origin,
                (_paddingWidthUnitDirection +
                 axisDirection) * _PaddingPlanDirecionRectangleWidthMultiplier));

            //Bottom.
            lines.Add(CurveFactory.xd7852cd0d2453e8c(origin,
                (-_paddingWidthUnitDirection +
                 axisDirection) * _PaddingPlanDirecionRectangleWidthMultiplier));

            return lines;
        }

        #endregion
        #endregion

        #region L0
        #region >> CollectSamples

        /// <summary>
        /// Divides each curve into 5 parts for rings or 7 for caps, and stamps the marker template
        /// at every resulting point.
        /// </summary>
        private static List<Curve3> CollectSamples(IEnumerable<Curve3> curves, Vector vector, bool single, Bounds frame = null, int repeats = 1,
            bool ring = true)
        {
            // Each curve is divided into _Count parts for the markers; the returned columns are
            // not used by the result.
            var _Count = ring ? 5 : 7;

            var _LineGroup = new List<Curve3>();

            // All points from all curves are flattened into one sequence, so markers follow the
            // input curve order.
            _LineGroup =
                SampleAlongPath(curves.SelectMany(q => q.Divide(_Count)), vector, single, out Vector[] _Columns, frame, repeats, ring);
            // When ring is set the parts of the input curves are appended after the markers.
            if (ring)
                _LineGroup.AddRange(curves.SelectMany(q => q));

            return _LineGroup;
        }

        #endregion
        #region >> SampleAlongPath

        /// <summary>
        /// Convenience overload that discards the tip vectors.
        /// </summary>
        private static List<Curve3> SampleAlongPath(IEnumerable<Point2> pointGroup, Vector lineWidth,
            bool single, Bounds frame = null, int repeats = 1, bool ring = true)
        {
            return SampleAlongPath(pointGroup, lineWidth, single, out _, frame, repeats, ring);
        }

        /// <summary>
        /// The result holds template-count × point-count curves, and an empty pointGroup gives an
        /// empty list. _ShuffledColumns holds the template tips converted to Vector, in the order
        /// SampleSurfacePoints produced them.
        /// </summary>
        private static List<Curve3> SampleAlongPath(IEnumerable<Point2> pointGroup, Vector lineWidth, bool single, out Vector[] _ShuffledColumns, Bounds frame = null,
            int repeats = 1, bool ring = true)
        {
            var result = new List<Curve3>();

            var _Lines = new List<Curve3>();
            // The template is built once at the origin, so each stamped copy only needs a
            // translation.
            _Lines = SampleSurfacePoints(Point2.Origin, lineWidth, ring, single, out Point2[] _Columns, frame, repeats);

            _ShuffledColumns = _Columns.Select(q => (Vector)q).ToArray();

            foreach (var point in pointGroup)
            {
                var offset = point - Point2.Origin;
                // Each template curve is shifted by the point's displacement from the origin,
                // which keeps its shape and orientation.
                result.AddRange(_Lines.Select(q => q + offset));
            }

            return result;
        }
        #endregion
        #endregion
        #endregion
        #region Methods: Entry
        #region >> GetWettedArea

        /// <summary>
        /// Returns NaN after logging when the delivery or its Lane is null. Otherwise the value
        /// comes from the Lane's runtime type: Peak for a Reading, Minimum for a Sample, or NaN
        /// with a logged error naming the type for anything else.
        /// </summary>
        public static double GetWettedArea(this Delivery Object)
        {
            if (ReportIfNull(Object, StringTable.GetString1(), StringTable.aRq()))
                return double.NaN;

            if (Object.Lane == null)
            {
                Logger.LogError(StringTable.aRR());
                return double.NaN;
            }

            return GetWettedAreaOf(Object.Lane);
        }

        private static double GetWettedAreaOf(this UnknownSection section)
        {
            // The dynamic cast makes the runtime binder choose the WettedAreaOf overload that best
            // matches the Lane's actual type. Types without a specific overload fall back to the
            // UnknownSection version.
            return WettedAreaOf((dynamic)section);
        }

        private static double WettedAreaOf(this Reading section)
        {
            return section.Peak;
        }

        private static double WettedAreaOf(this App.Instruments2.Sample section)
        {
            return section.Minimum;
        }

        /// <summary>
        /// Fallback reached only through dynamic dispatch. It logs a formatted message that
        /// includes the runtime type.
        /// </summary>
        private static double WettedAreaOf(this UnknownSection section)
        {
            Logger.LogError(
                string.Format(StringTable.aRr(), StringTable.aRS(), StringTable.aRs(), section.GetType()));
            return double.NaN;
        }

        #endregion
        #region >> GetWettedPerimeter

        /// <summary>
        /// Follows the same null checks and runtime-type dispatch as GetWettedArea, but uses
        /// WettedPerimeterRatioOf, which returns a fraction of a rectangle.
        /// </summary>
        public static double GetWettedPerimeter(this Delivery Object)
        {
            if (ReportIfNull(Object, StringTable.GetString1(), StringTable.aRT()))
                return double.NaN;

            if (Object.Lane == null)
            {
                Logger.LogError(StringTable.aRt());
                return double.NaN;
            }

            return GetWettedPerimeterOf(Object.Lane);
        }

        private static double GetWettedPerimeterOf(this UnknownSection section)
        {
            return WettedPerimeterRatioOf((dynamic)section);
        }

        private static double WettedPerimeterRatioOf(this Reading section)
        {
            // Peak must not exceed Average; otherwise the error is logged and NaN is returned.
            if (section.Peak > section.Average)
            {
                Logger.LogError(StringTable.aRU());
                return double.NaN;
            }

            // The ratio is the part of a Peak × Average rectangle left outside a circle of
            // diameter Peak. For Peak 2 and Average 4, it is (8 − π)/8 ≈ 0.607. Peak and Average
            // both 0 give 0/0, which is NaN.
            var _Radius = section.Peak / 2D;
            var _Circle = _Radius * _Radius * Math.PI;
            var _Square = section.Peak * section.Average;
            return (_Square - _Circle) / _Square;
        }

        /// <summary>
        /// Maximum may not exceed Median or Minimum. Each violation logs its own error and returns
        /// NaN.
        /// </summary>
        private static double WettedPerimeterRatioOf(this App.Instruments2.Sample section)
        {
            if (section.Maximum > section.Median)
            {
                Logger.LogError(StringTable.aRu());
                return double.NaN;
            }

            if (section.Maximum > section.Minimum)
            {
                Logger.LogError(StringTable.aRV());
                return double.NaN;
            }

            // The circle is extended by a Maximum-wide strip of length Minimum − Maximum. For
            // Maximum 2, Minimum 4 and Median 4, the removed part is π + 4 and the rectangle is
            // 16, giving a ratio of about 0.554.
            var _Radius = section.Maximum / 2D;
            var _Circle = _Radius * _Radius * Math.PI + (section.Minimum - section.Maximum) * section.Maximum;
            var _Square = section.Minimum * section.Median;
            return (_Square - _Circle) / _Square;
        }

        private static double WettedPerimeterRatioOf(this UnknownSection section)
        {
            Logger.LogError(
                string.Format(StringTable.aRr(), StringTable.aRv(), StringTable.aRs(), section.GetType()));
            return double.NaN;
        }

        #endregion

        #region >> ComputeFlowArea
        /// <summary>
        /// Always logs a warning and returns 0 for this type.
        /// </summary>
        public static double ComputeFlowArea(this Tier section)
        {
            Logger.LogWarning(StringTable.aRX());
            return 0D;
        }

        /// <summary>
        /// A null group returns 0. Null segments are skipped after a warning, an empty segment list
        /// sums to 0, and the rest are added through x731c720d3b678c6c.
        /// </summary>
        public static double ComputeFlowArea(this App.Instruments2.Group section)
        {
            if (ReportIfNull(section, StringTable.GetString1(), StringTable.aMn()))
                return 0D;

            if (section.Segments.Any(q => q == null))
                Logger.LogWarning(StringTable.aqP());

            return section.Segments.Where(q => q != null).Sum(q => x731c720d3b678c6c(q));
        }

        public static double ComputeFlowArea(this Instrument section)
        {
            if (ReportIfNull(section, StringTable.GetString1(), StringTable.aMn()))
                return 0D;

            var _Convexity = section.Convexity;
            var _Duration = section.Duration;
            var _Price = section.Price;
            var _Yield = section.Yield;
            // Yield is a divisor and is not checked. For Coupon 1, Price 10, Duration 2, Yield 4,
            // Convexity 0, Accrued 2 and Notional 3: 10 × (2 + 1)/4 = 7.5 and 2 × 3/2 = 3, so the
            // result is 11.5.
            return section.Coupon + _Price * (_Duration + (_Yield - (_Duration + _Convexity)) / 2D) / _Yield +
                   section.Accrued * section.Notional / 2D;
        }

        /// <summary>
        /// A null argument returns 0, while failed validation returns NaN.
        /// </summary>
        public static double ComputeFlowArea(this InstrumentDetail section)
        {
            if (ReportIfNull(section, StringTable.GetString1(), StringTable.aMn()))
                return 0D;

            // These checks keep both divisors non-zero and make each ratio and margin difference
            // non-negative before they are combined.
            if (section.Weight == 0D || section.Offset < section.Weight || section.Adjustment == 0D || section.Floor < section.Adjustment ||
                section.Factor < section.Margin || section.Multiplier < section.Margin)
            {
                Logger.LogError(StringTable.aRw());
                return double.NaN;
            }

            // Both parts are combined by inclusion and exclusion. Margin 1, Factor 5, Multiplier
            // 3, Weight 1, Offset 2, Adjustment 1 and Floor 4 give parts 2 and 0.5 and an overlap
            // of min(4,2) × 1/8 = 0.25, so the result is 3.25.
            var _FactorPart = (section.Factor - section.Margin) * (section.Weight / section.Offset);
            var _MultiplierPart = (section.Multiplier - section.Margin) * (section.Adjustment / section.Floor);
            var _Overlap = Math.Min(section.Factor - section.Margin, section.Multiplier - section.Margin) *
                           (section.Weight * section.Adjustment) / (section.Offset * section.Floor);
            return section.Margin + _FactorPart + _MultiplierPart - _Overlap;
        }

        /// <summary>
        /// Returns LoyaltyScore, or 0 when the customer is null.
        /// </summary>
        public static double ComputeFlowArea(this Customer section)
        {
            return !ReportIfNull(section, StringTable.GetString1(), StringTable.aMn()) ? section.LoyaltyScore : 0D;
        }

        /// <summary>
        /// Adds a Cost/Risk share of the Duration − Distance excess to Distance. Distance 2,
        /// Duration 6, Cost 1 and Risk 4 give 2 + 4 × 0.25 = 3.
        /// </summary>
        public static double ComputeFlowArea(this Route section)
        {
            if (ReportIfNull(section, StringTable.GetString1(), StringTable.aMn()))
                return 0d;

            if (section.Cost == 0d || section.Risk < section.Cost || section.Duration < section.Distance)
            {
                Logger.LogError(StringTable.aRW());
                return double.NaN;
            }

            var _Result = (section.Duration - section.Distance) * (section.Cost / section.Risk);

            return section.Distance + _Result;
        }

        /// <summary>
        /// Returns 0 for null and otherwise the product of Volume and Insurance, with no range
        /// checks.
        /// </summary>
        public static double ComputeFlowArea(this Shipment section)
        {
            if (ReportIfNull(section, StringTable.GetString1(), StringTable.aMn()))
                return 0d;

            return section.Volume * section.Insurance;
        }

        /// <summary>
        /// Unlike the overloads above, a null argument here and in the remaining overloads returns
        /// NaN.
        /// </summary>
        public static double ComputeFlowArea(this Estimate section)
        {
            if (ReportIfNull(section, StringTable.GetString1(), StringTable.aMn()))
                return double.NaN;

            // Mean must be at least LowEstimate + HighEstimate, and Variance/Deviation must be a
            // non-zero fraction no greater than 1 in magnitude order. Low 1, High 2, Mean 7,
            // Variance 1 and Deviation 2 give 3 + 4 × 0.5 = 5.
            var _Remainder = section.Mean - (section.LowEstimate + section.HighEstimate);
            if (_Remainder < 0d)
            {
                Logger.LogError(StringTable.aRx());
                return double.NaN;
            }

            if (section.Variance == 0d || section.Deviation < section.Variance)
            {
                Logger.LogError(StringTable.aRY());
                return double.NaN;
            }

            var _Result = _Remainder * (section.Variance / section.Deviation);
            return section.LowEstimate + section.HighEstimate + _Result;
        }

        /// <summary>
        /// Follows the same remainder pattern as the Estimate overload, but uses two ratios,
        /// dar/das and daS/daT.
        /// </summary>
        public static double ComputeFlowArea(this LinedSection section)
        {
            if (ReportIfNull(section, StringTable.GetString1(), StringTable.aMn()))
                return double.NaN;

            var _Remainder = section.daR - (section.dap + section.daQ);
            if (_Remainder < 0d)
            {
                Logger.LogError(StringTable.aRy());
                return double.NaN;
            }

            if (section.dar == 0d || section.das < section.dar || section.daS == 0d || section.daT < section.daS)
            {
                Logger.LogError(StringTable.aRZ());
                return double.NaN;
            }

            // The factor equals dar/das + daS/daT − (dar/das)(daS/daT). With dap 1, daQ 1, daR 6,
            // dar 1, das 2, daS 1 and daT 2, it is 0.75, so the result is 2 + 4 × 0.75 = 5.
            var _Result = _Remainder * (section.dar * section.daT + section.daS * section.das - section.dar * section.daS) / (section.das * section.daT);
            return section.dap + section.daQ + _Result;
        }

        /// <summary>
        /// LineTotal must be positive and no greater than GrandTotal, which keeps the ratio between
        /// 0 and 1.
        /// </summary>
        public static double ComputeFlowArea(this Order section)
        {
            if (ReportIfNull(section, StringTable.GetString1(), StringTable.aMn()))
                return double.NaN;

            if (section.LineTotal <= 0d || section.GrandTotal < section.LineTotal)
            {
                Logger.LogError(StringTable.arA());
                return double.NaN;
            }

            // For example, Quantity 1, UnitPrice 2, Tax 10, LineTotal 1 and GrandTotal 4 give 3 +
            // 2.5 = 5.5.
            var _Result = section.Tax * (section.LineTotal / section.GrandTotal);
            return section.Quantity + section.UnitPrice + _Result;
        }

        /// <summary>
        /// Tax must be positive and no greater than Total. The result is Subtotal plus Discount
        /// scaled by Tax/Total.
        /// </summary>
        public static double ComputeFlowArea(this Invoice section)
        {
            if (ReportIfNull(section, StringTable.GetString1(), StringTable.aMn()))
                return double.NaN;

            if (section.Tax <= 0d || section.Total < section.Tax)
            {
                Logger.LogError(StringTable.ara());
                return double.NaN;
            }

            var _Result = section.Discount * (section.Tax / section.Total);
            return section.Subtotal + _Result;
        }

        /// <summary>
        /// Height must be positive and Weight at least twice Height, so the ratio 2 × Height/Weight
        /// stays within (0,1].
        /// </summary>
        public static double ComputeFlowArea(this Product section)
        {
            if (ReportIfNull(section, StringTable.GetString1(), StringTable.aMn()))
                return double.NaN;

            if (section.Height <= 0d || section.Weight < section.Height * 2d)
            {
                Logger.LogError(StringTable.arB());
                return double.NaN;
            }

            // Height 1, Weight 4, Depth 6 and Width 3 give 3 + 6 × 0.5 = 6.
            var _Result = section.Depth * (section.Height * 2d / section.Weight);

            return section.Width + _Result;
        }

        /// <summary>
        /// Splits Distance into a dry part and a wetted part, and scales only the wetted part by
        /// the perimeter ratio.
        /// </summary>
        public static double ComputeFlowArea(this Delivery section)
        {
            if (ReportIfNull(section, StringTable.GetString1(), StringTable.aMn()))
                return double.NaN;

            // GetWettedArea repeats the null check and logs its own errors, so a NaN from it is
            // passed on without another message.
            var _WettedArea = GetWettedArea(section);
            if (double.IsNaN(_WettedArea))
                return double.NaN;

            // The wetted value may not exceed Distance, which keeps the dry part non-negative.
            if (_WettedArea > section.Distance)
            {
                Logger.LogError(StringTable.aRz());
                return double.NaN;
            }

            var _Dry = section.Distance - _WettedArea;
            var _Ratio = GetWettedPerimeter(section);
            if (double.IsNaN(_Ratio))
                return double.NaN;

            // For Distance 10 and a Reading lane with Peak 4 and Average 8, the wetted value is 4
            // and the ratio is (32 − 4π)/32 ≈ 0.607, so the result is 6 + 2.43 ≈ 8.43.
            return _Dry + _WettedArea * _Ratio;
        }

        /// <summary>
        /// Returns x89fce4b51ab15071 of the Leg plus Rate.
        /// </summary>
        public static double ComputeFlowArea(this InstrumentSummary section)
        {
            // The short-circuit || ensures Leg is only read after the section itself has passed
            // its null check.
            if (ReportIfNull(section, StringTable.GetString1(), StringTable.aMn()) ||
                ReportIfNull(section.Leg, StringTable.GetString1(), StringTable.aMn()))
                return double.NaN;

            return x89fce4b51ab15071(section.Leg) + section.Rate;
        }
        #endregion
        #endregion
    }
}
