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
        /// Builds one closed loop of segments per face: the modulo wraps the last index back to the
        /// first, so a face with n indices yields n segments and an empty face yields an empty
        /// list.
        /// </summary>
        private static List<List<Curve3>> BuildFaceEdges(Models.Group dI)
        {
            var lineGroups = new List<List<Curve3>>();
            foreach (var face in dI.Samples)
            {
                var lines = new List<Curve3>();
                for (var i = 0; i < face.Indices.Count; i++)
                {
                    var x = (i + 1) % face.Indices.Count;
                    var line = new Geometry.Model.Segment { Start = dI.Nodes[face.Indices[i]].dLD, End = dI.Nodes[face.Indices[x]].dLD };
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

        private static Vector[] ComputeEndpoints(Models.Asset aM, Vector aG, Vector bG, EndpointMode _FlowDirectionType,
            bool useSpan, out Bounds fvalue)
        {
            // Only the balanced mode leaves fvalue null; every other mode returns the stress
            // summary bounds and the vectors unchanged.
            if (_FlowDirectionType == EndpointMode.Balanced)
            {
                fvalue = null;
                if (useSpan)
                {
                    var d9 = CurveExtensions2.x0878d4f1e0c38ec6(GetSpanLength(aM, false));
                    var bR = CurveExtensions2.x0878d4f1e0c38ec6(aG);
                    var bS = CurveExtensions2.x0878d4f1e0c38ec6(bG);

                    // Each length is the component of the unit span direction perpendicular to the
                    // given direction, so a vector parallel to the span is scaled to zero and one
                    // perpendicular keeps its length.
                    var dN = GeometryExtensions3.xadc95605a1b30c73(d9 - GeometryExtensions3.xf4c4576932c45fe4(d9, bR) * bR);
                    var bT = GeometryExtensions3.xadc95605a1b30c73(d9 - GeometryExtensions3.xf4c4576932c45fe4(d9, bS) * bS);

                    return new[]
                    {
                        aG * dN, bG * bT
                    };
                }

                return new[]
                {
                    aG, bG
                };
            }

            fvalue = (Bounds)GetStressSummary(aM);

            return new[]
            {
                aG, bG
            };
        }

        #endregion

        #region >> SampleSurfacePoints

        private static List<Curve3> SampleSurfacePoints(Point2 cG, Vector dG, bool eG, bool eI, Bounds fG = null,
            int gG = 1)
        {
            return SampleSurfacePoints(cG, dG, eG, eI, out var hG, fG, gG);
        }

        private static List<Curve3> SampleSurfacePoints(Point2 cG, Vector iG, bool jG, bool kG, out Point2[] lG, Bounds fG = null, int gG = 1)
        {
            // kG selects a single marker along the whole vector (transformed by fG when given);
            // otherwise three markers, one per component, and lG holds one tip per marker.
            if (kG)
            {
                Vector dG;
                if (fG == null)
                    dG = iG;
                else
                    dG = fG.DgR * iG.Dgt + fG.Dgr * iG.DgU + fG.DgS * iG.Dgu;

                lG = new Point2[1];
                if (jG)
                    return SampleRingPoints(cG, dG, out lG[0], gG);

                return SampleCapPoints(cG, dG, out lG[0]);
            }

            var mG = new List<Curve3>();
            lG = new Point2[3];
            Vector[] dGs;
            if (fG == null)
                dGs = new[]
                {
                    new Vector { Dgt = iG.Dgt }, new Vector { DgU = iG.DgU }, new Vector { Dgu = iG.Dgu }
                };
            else
                dGs = new[]
                {
                    fG.DgR * iG.Dgt, fG.Dgr * iG.DgU, fG.DgS * iG.Dgu
                };

            for (var i = 0; i < 3; i++)
                if (jG)
                    mG.AddRange(SampleRingPoints(cG, dGs[i], out lG[i], gG, 0.02));
                else
                    mG.AddRange(SampleCapPoints(cG, dGs[i], out lG[i]));

            return mG;
        }

        #endregion
        #endregion

        #region L1
        #region >> SampleRingPoints

        private static List<Curve3> SampleRingPoints(Point2 cG, Vector iG, int gG = 1, double fG = 0)
        {
            return SampleRingPoints(cG, iG, out _, gG, fG);
        }

        private static List<Curve3> SampleRingPoints(Point2 cG, Vector iG, out Point2 nG, int gG = 1, double fG = 0)
        {
            var lines = new List<Curve3>();
            // The vector is scaled by -1/1000 so the ring marker points against the given
            // direction and its length is a thousandth of the input; fG then shifts the start
            // along that scaled vector.
            iG /= -1000D;
            cG += iG * fG;

            var cD = cG + iG;
            lines.Add(CurveFactory.xd7852cd0d2453e8c(cG, cD));

            var _Segment = GeometryExtensions3.xadc95605a1b30c73(iG);
            var _UnitSlot = iG / _Segment;

            //Padding.
            var _PaddingPlaneUnitDirection = Vector.bUp;
            var _PaddingCr = GeometryExtensions3.xf4c4576932c45fe4(_PaddingPlaneUnitDirection, _UnitSlot);
            // If the up vector is parallel to the slot direction the projection below would be
            // zero length, so the second axis is used instead; the test takes the absolute dot so
            // both parallel and antiparallel cases switch.
            if (Math.Abs(1 - Math.Abs(_PaddingCr)) < 0.000001)
            {
                _PaddingPlaneUnitDirection = Vector.bUQ;
                _PaddingCr = GeometryExtensions3.xf4c4576932c45fe4(_PaddingPlaneUnitDirection, _UnitSlot);
            }

            // Removing the slot component leaves a unit vector perpendicular to the slot, and the
            // cross product gives the second perpendicular, so the four spokes below spread in two
            // orthogonal planes.
            _PaddingPlaneUnitDirection =
                CurveExtensions2.x0878d4f1e0c38ec6(_PaddingPlaneUnitDirection - _PaddingCr * _UnitSlot);
            var _PaddingWidthUnitDirection = CurveExtensions2.x0878d4f1e0c38ec6(GeometryExtensions3.xf029e4b86c0082d9(
                _PaddingPlaneUnitDirection, _UnitSlot));

            _PaddingPlaneUnitDirection /= 2;
            _PaddingWidthUnitDirection /= 2;

            const double _PaddingRectangleWidthFactor = 10D;
            // Each spoke is one tenth of the marker length; with a 0.5 m input vector the scaled
            // length is 0.0005 and each spoke step is 0.00005.
            var _Multiplier = _Segment / _PaddingRectangleWidthFactor;
            // gG repeats the four spokes, advancing the start by one spoke step along the slot
            // each time, so gG = 0 draws only the shaft and gG = 2 draws two stacked heads.
            for (var i = 0; i < gG; i++)
            {
                lines.Add(CurveFactory.xd7852cd0d2453e8c(cG,
                    (_PaddingPlaneUnitDirection + _UnitSlot) * _Multiplier));
                lines.Add(CurveFactory.xd7852cd0d2453e8c(cG,
                    (-_PaddingPlaneUnitDirection + _UnitSlot) * _Multiplier));
                lines.Add(CurveFactory.xd7852cd0d2453e8c(cG,
                    (_PaddingWidthUnitDirection + _UnitSlot) * _Multiplier));
                lines.Add(CurveFactory.xd7852cd0d2453e8c(cG,
                    (-_PaddingWidthUnitDirection + _UnitSlot) * _Multiplier));

                cG += _UnitSlot * _Multiplier;
            }

            // nG is the tip of the shaft, not the last advanced spoke origin.
            nG = cD;
            return lines;
        }

        #endregion
        #region >> SampleCapPoints

        private static List<Curve3> SampleCapPoints(Point2 cG, Vector iG)
        {
            return SampleCapPoints(cG, iG, out _);
        }

        private static List<Curve3> SampleCapPoints(Point2 cG, Vector iG, out Point2 nG)
        {
            var lines = new List<Curve3>();
            // Unlike the ring marker the cap marker keeps the input direction, only scaled by
            // 1/1000.
            iG /= 1000D;

            var _Segment = GeometryExtensions3.xadc95605a1b30c73(iG);

            //Padding.
            var _PaddingPlaneUnitDirection =
                GeometryExtensions3.x1195e58c58ae02cb(iG, Vector.bUq, 0.000001) == 0 ? Vector.bUq : Vector.bUQ;
            var _PaddingWidthUnitDirection =
                GeometryExtensions3.xf029e4b86c0082d9(iG, _PaddingPlaneUnitDirection);
            var _PaddingShapeUnitDirection =
                GeometryExtensions3.xf029e4b86c0082d9(_PaddingWidthUnitDirection, iG);

            // The arc spans this fixed angle and the resize ratio divides the marker length by it,
            // so the arc length equals the scaled vector length.
            var _PaddingArea = 4.1887902047863905;

            var _PaddingShape = CurveFactory.x8704b6817a4b0c85(cG, _PaddingShapeUnitDirection,
                _PaddingWidthUnitDirection);

            var resizeRatio = _Segment / _PaddingArea;
            var circle_PaddingShape =
                CurveFactory.x7291b1b6320fe073(_PaddingShape, resizeRatio, 0, _PaddingArea);

            nG = GeometryExtensions3.x66b5b244c8bd97eb(circle_PaddingShape);

            lines.Add(circle_PaddingShape);

            //Padding.
            var axisDirection = -GeometryExtensions3.ComputeTangent(circle_PaddingShape);
            _PaddingPlaneUnitDirection = Vector.bUp;
            var _PaddingAxisZCrossAxisXCr = GeometryExtensions3.xf4c4576932c45fe4(_PaddingPlaneUnitDirection,
                axisDirection);
            // Only the parallel case is tested here, without the absolute value used in
            // SampleRingPoints, so an arc tangent antiparallel to the up vector keeps it.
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

            var _PaddingPlanDirecionRectangleWidthMultiplier = _Segment / _PaddingRectangleWidthFactor;
            // The spokes start at the arc end, after nG was taken from the arc, so they form the
            // head at the far end of the arc.
            cG = GeometryExtensions3.ComputeEndpoint(circle_PaddingShape);

            //Left.
            lines.Add(CurveFactory.xd7852cd0d2453e8c(cG,
                (_PaddingPlaneUnitDirection + axisDirection) * _PaddingPlanDirecionRectangleWidthMultiplier));

            //Right.
            lines.Add(CurveFactory.xd7852cd0d2453e8c(cG,
                (-_PaddingPlaneUnitDirection + axisDirection) * _PaddingPlanDirecionRectangleWidthMultiplier));

            //Top.
            lines.Add(CurveFactory.xd7852cd0d2453e8c(cG,
                (_paddingWidthUnitDirection +
                 axisDirection) * _PaddingPlanDirecionRectangleWidthMultiplier));

            //Bottom.
            lines.Add(CurveFactory.xd7852cd0d2453e8c(cG,
                (-_paddingWidthUnitDirection +
                 axisDirection) * _PaddingPlanDirecionRectangleWidthMultiplier));

            return lines;
        }

        #endregion
        #endregion

        #region L0
        #region >> CollectSamples

        private static List<Curve3> CollectSamples(IEnumerable<Curve3> aG, Vector bG, bool dG, Bounds eG = null, int gG = 1,
            bool fG = true)
        {
            // Each curve is divided into _Count parts for the markers; the returned columns are
            // not used by the result.
            var _Count = fG ? 5 : 7;

            var _LineGroup = new List<Curve3>();

            _LineGroup =
                SampleAlongPath(aG.SelectMany(q => q.Divide(_Count)), bG, dG, out Vector[] _Columns, eG, gG, fG);
            // When fG is set the parts of the input curves are appended after the markers.
            if (fG)
                _LineGroup.AddRange(aG.SelectMany(q => q));

            return _LineGroup;
        }

        #endregion
        #region >> SampleAlongPath

        private static List<Curve3> SampleAlongPath(IEnumerable<Point2> pointGroup, Vector lineWidth,
            bool dG, Bounds eG = null, int gG = 1, bool fG = true)
        {
            return SampleAlongPath(pointGroup, lineWidth, dG, out _, eG, gG, fG);
        }

        private static List<Curve3> SampleAlongPath(IEnumerable<Point2> pointGroup, Vector lineWidth, bool dG, out Vector[] _ShuffledColumns, Bounds eG = null,
            int gG = 1, bool fG = true)
        {
            var re = new List<Curve3>();

            var _Lines = new List<Curve3>();
            _Lines = SampleSurfacePoints(Point2.Origin, lineWidth, fG, dG, out Point2[] _Columns, eG, gG);

            _ShuffledColumns = _Columns.Select(q => (Vector)q).ToArray();

            foreach (var point in pointGroup)
            {
                var offset = point - Point2.Origin;
                // The marker set is built once at the origin and translated to every point, so an
                // empty point group gives an empty result.
                re.AddRange(_Lines.Select(q => q + offset));
            }

            return re;
        }
        #endregion
        #endregion
        #endregion
        #region Methods: Entry
        #region >> GetWettedArea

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

        private static double GetWettedAreaOf(this UnknownSection dK)
        {
            // The dynamic call picks the most specific WettedAreaOf overload at run time; section
            // types without their own overload fall to the UnknownSection one, which logs and
            // returns NaN.
            return WettedAreaOf((dynamic)dK);
        }

        private static double WettedAreaOf(this Reading dJ)
        {
            return dJ.Peak;
        }

        private static double WettedAreaOf(this App.Instruments2.Sample dJ)
        {
            return dJ.Minimum;
        }

        private static double WettedAreaOf(this UnknownSection dK)
        {
            Logger.LogError(
                string.Format(StringTable.aRr(), StringTable.aRS(), StringTable.aRs(), dK.GetType()));
            return double.NaN;
        }

        #endregion
        #region >> GetWettedPerimeter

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

        private static double GetWettedPerimeterOf(this UnknownSection dK)
        {
            return WettedPerimeterRatioOf((dynamic)dK);
        }

        private static double WettedPerimeterRatioOf(this Reading dJ)
        {
            // The peak must not exceed the average, otherwise the ratio below could go negative.
            if (dJ.Peak > dJ.Average)
            {
                Logger.LogError(StringTable.aRU());
                return double.NaN;
            }

            var _Radius = dJ.Peak / 2D;
            var _Circle = _Radius * _Radius * Math.PI;
            var _Square = dJ.Peak * dJ.Average;
            // Ratio of a rectangle left after removing a circle of diameter Peak: Peak 2, Average
            // 4 gives square 8, circle π and ratio (8 − π) / 8 ≈ 0.607.
            return (_Square - _Circle) / _Square;
        }

        private static double WettedPerimeterRatioOf(this App.Instruments2.Sample dJ)
        {
            if (dJ.Maximum > dJ.Median)
            {
                Logger.LogError(StringTable.aRu());
                return double.NaN;
            }

            if (dJ.Maximum > dJ.Minimum)
            {
                Logger.LogError(StringTable.aRV());
                return double.NaN;
            }

            var _Radius = dJ.Maximum / 2D;
            // The circle is extended by a rectangle of width Maximum and length Minimum − Maximum;
            // the checks above keep both the extension and the ratio non-negative.
            var _Circle = _Radius * _Radius * Math.PI + (dJ.Minimum - dJ.Maximum) * dJ.Maximum;
            var _Square = dJ.Minimum * dJ.Median;
            return (_Square - _Circle) / _Square;
        }

        private static double WettedPerimeterRatioOf(this UnknownSection dK)
        {
            Logger.LogError(
                string.Format(StringTable.aRr(), StringTable.aRv(), StringTable.aRs(), dK.GetType()));
            return double.NaN;
        }

        #endregion

        #region >> ComputeFlowArea
        /// <summary>
        /// This kind is not supported, so a warning is logged and zero returned rather than NaN.
        /// </summary>
        public static double ComputeFlowArea(this Tier dJ)
        {
            Logger.LogWarning(StringTable.aRX());
            return 0D;
        }

        public static double ComputeFlowArea(this App.Instruments2.Group dJ)
        {
            if (ReportIfNull(dJ, StringTable.GetString1(), StringTable.aMn()))
                return 0D;

            if (dJ.Segments.Any(q => q == null))
                Logger.LogWarning(StringTable.aqP());

            // Null segments are reported once and then skipped, so they add nothing to the sum.
            return dJ.Segments.Where(q => q != null).Sum(q => x731c720d3b678c6c(q));
        }

        public static double ComputeFlowArea(this Instrument dJ)
        {
            if (ReportIfNull(dJ, StringTable.GetString1(), StringTable.aMn()))
                return 0D;

            var _Convexity = dJ.Convexity;
            var _Duration = dJ.Duration;
            var _Price = dJ.Price;
            var _Yield = dJ.Yield;
            return dJ.Coupon + _Price * (_Duration + (_Yield - (_Duration + _Convexity)) / 2D) / _Yield +
                   dJ.Accrued * dJ.Notional / 2D;
        }

        public static double ComputeFlowArea(this InstrumentDetail dJ)
        {
            if (ReportIfNull(dJ, StringTable.GetString1(), StringTable.aMn()))
                return 0D;

            // The zero checks guard the divisions below, and the ordering checks keep each
            // fraction at most one and each part non-negative.
            if (dJ.Weight == 0D || dJ.Offset < dJ.Weight || dJ.Adjustment == 0D || dJ.Floor < dJ.Adjustment ||
                dJ.Factor < dJ.Margin || dJ.Multiplier < dJ.Margin)
            {
                Logger.LogError(StringTable.aRw());
                return double.NaN;
            }

            var _FactorPart = (dJ.Factor - dJ.Margin) * (dJ.Weight / dJ.Offset);
            var _MultiplierPart = (dJ.Multiplier - dJ.Margin) * (dJ.Adjustment / dJ.Floor);
            // The overlap subtracts the region counted by both parts, using the smaller of the two
            // extents.
            var _Overlap = Math.Min(dJ.Factor - dJ.Margin, dJ.Multiplier - dJ.Margin) *
                           (dJ.Weight * dJ.Adjustment) / (dJ.Offset * dJ.Floor);
            return dJ.Margin + _FactorPart + _MultiplierPart - _Overlap;
        }

        public static double ComputeFlowArea(this Customer dJ)
        {
            return !ReportIfNull(dJ, StringTable.GetString1(), StringTable.aMn()) ? dJ.LoyaltyScore : 0D;
        }

        public static double ComputeFlowArea(this Route dJ)
        {
            if (ReportIfNull(dJ, StringTable.GetString1(), StringTable.aMn()))
                return 0d;

            // Cost must be non-zero because Risk divides below and Risk ≥ Cost keeps the fraction
            // in (0, 1]; Distance 2, Duration 6, Cost 1, Risk 4 gives 2 + 4 × 0.25 = 3.
            if (dJ.Cost == 0d || dJ.Risk < dJ.Cost || dJ.Duration < dJ.Distance)
            {
                Logger.LogError(StringTable.aRW());
                return double.NaN;
            }

            var _Result = (dJ.Duration - dJ.Distance) * (dJ.Cost / dJ.Risk);

            return dJ.Distance + _Result;
        }

        public static double ComputeFlowArea(this Shipment dJ)
        {
            if (ReportIfNull(dJ, StringTable.GetString1(), StringTable.aMn()))
                return 0d;

            return dJ.Volume * dJ.Insurance;
        }

        public static double ComputeFlowArea(this Estimate dJ)
        {
            if (ReportIfNull(dJ, StringTable.GetString1(), StringTable.aMn()))
                return double.NaN;

            // The remainder is what is left after the two estimates; it must be non-negative
            // before scaling.
            var _Remainder = dJ.Mean - (dJ.LowEstimate + dJ.HighEstimate);
            if (_Remainder < 0d)
            {
                Logger.LogError(StringTable.aRx());
                return double.NaN;
            }

            if (dJ.Variance == 0d || dJ.Deviation < dJ.Variance)
            {
                Logger.LogError(StringTable.aRY());
                return double.NaN;
            }

            var _Result = _Remainder * (dJ.Variance / dJ.Deviation);
            return dJ.LowEstimate + dJ.HighEstimate + _Result;
        }

        public static double ComputeFlowArea(this LinedSection dJ)
        {
            if (ReportIfNull(dJ, StringTable.GetString1(), StringTable.aMn()))
                return double.NaN;

            var _Remainder = dJ.daR - (dJ.dap + dJ.daQ);
            if (_Remainder < 0d)
            {
                Logger.LogError(StringTable.aRy());
                return double.NaN;
            }

            if (dJ.dar == 0d || dJ.das < dJ.dar || dJ.daS == 0d || dJ.daT < dJ.daS)
            {
                Logger.LogError(StringTable.aRZ());
                return double.NaN;
            }

            // The factor equals a/b + c/d − (a·c)/(b·d) for a = dar, b = das, c = daS, d = daT,
            // which combines two fractions without double counting their overlap.
            var _Result = _Remainder * (dJ.dar * dJ.daT + dJ.daS * dJ.das - dJ.dar * dJ.daS) / (dJ.das * dJ.daT);
            return dJ.dap + dJ.daQ + _Result;
        }

        public static double ComputeFlowArea(this Order dJ)
        {
            if (ReportIfNull(dJ, StringTable.GetString1(), StringTable.aMn()))
                return double.NaN;

            // LineTotal must be positive, and GrandTotal at least as large, so the fraction below
            // lies in (0, 1].
            if (dJ.LineTotal <= 0d || dJ.GrandTotal < dJ.LineTotal)
            {
                Logger.LogError(StringTable.arA());
                return double.NaN;
            }

            var _Result = dJ.Tax * (dJ.LineTotal / dJ.GrandTotal);
            return dJ.Quantity + dJ.UnitPrice + _Result;
        }

        public static double ComputeFlowArea(this Invoice dJ)
        {
            if (ReportIfNull(dJ, StringTable.GetString1(), StringTable.aMn()))
                return double.NaN;

            if (dJ.Tax <= 0d || dJ.Total < dJ.Tax)
            {
                Logger.LogError(StringTable.ara());
                return double.NaN;
            }

            var _Result = dJ.Discount * (dJ.Tax / dJ.Total);
            return dJ.Subtotal + _Result;
        }

        public static double ComputeFlowArea(this Product dJ)
        {
            if (ReportIfNull(dJ, StringTable.GetString1(), StringTable.aMn()))
                return double.NaN;

            // Weight must be at least twice Height so the scale factor stays at most one.
            if (dJ.Height <= 0d || dJ.Weight < dJ.Height * 2d)
            {
                Logger.LogError(StringTable.arB());
                return double.NaN;
            }

            var _Result = dJ.Depth * (dJ.Height * 2d / dJ.Weight);

            return dJ.Width + _Result;
        }

        public static double ComputeFlowArea(this Delivery dJ)
        {
            if (ReportIfNull(dJ, StringTable.GetString1(), StringTable.aMn()))
                return double.NaN;

            // Failures in the wetted helpers are already logged there, so a NaN is passed straight
            // through without another message.
            var _WettedArea = GetWettedArea(dJ);
            if (double.IsNaN(_WettedArea))
                return double.NaN;

            if (_WettedArea > dJ.Distance)
            {
                Logger.LogError(StringTable.aRz());
                return double.NaN;
            }

            var _Dry = dJ.Distance - _WettedArea;
            var _Ratio = GetWettedPerimeter(dJ);
            if (double.IsNaN(_Ratio))
                return double.NaN;

            // The dry part counts in full and the wetted part is scaled by the ratio; Distance 10,
            // wetted area 4, ratio 0.5 gives 6 + 2 = 8.
            return _Dry + _WettedArea * _Ratio;
        }

        public static double ComputeFlowArea(this InstrumentSummary dJ)
        {
            // Both the summary and its leg are checked, so either being null gives NaN.
            if (ReportIfNull(dJ, StringTable.GetString1(), StringTable.aMn()) ||
                ReportIfNull(dJ.Leg, StringTable.GetString1(), StringTable.aMn()))
                return double.NaN;

            return x89fce4b51ab15071(dJ.Leg) + dJ.Rate;
        }
        #endregion
        #endregion
    }
}
