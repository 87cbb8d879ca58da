/*
 * Reduces many record kinds to one double each. ConvertToDouble picks a calculator by the runtime
 * type of an IEdgeReference, and ConvertBalanceToDouble does the same for IAnalysisMetrics. Each
 * calculator first runs Validate, which ends the call with 0 or NaN when it reports a failure. It
 * then checks ratio preconditions, logging an error and returning NaN when they fail, before
 * applying a closed-form formula. ComputeOffsetSum calls back into ConvertToDouble, so quotes
 * resolve their referenced item recursively. The section-property methods guard with
 * CheckNullSection instead, and the integration methods hand the section's Links to
 * IntersectCurves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Curves;
using App.Geometry;
using App.Quoting;
using Diagnostics;
using Geometry;
using Geometry.Sections;
using Pricing;
using Resources;

namespace Geometry4
{
    public static partial class DynamicBindingHelpers
    {

        #region B5. Calc aj
        /// <summary>
        /// Returns Weight plus two depth-times-ratio increments minus their overlap. Example:
        /// Weight=2, Rate=6, Spread=5, Fee=1, Cap=2, Floor=1, Margin=4 gives 2 + 4·0.5 + 3·0.25 −
        /// min(4,3)·1/8 = 2 + 2 + 0.75 − 0.375 = 4.375.
        /// </summary>
        public static double ComputeLinearOffset(this Position2 X)
        {

            // A validation failure returns 0 here, while most calculators below return NaN for the
            // same case.
            if (Validate((IEdgeReference)X, StringTable.Text010(), StringTable.ValueMethodName())) return 0;

            // Rejects a zero Fee or Floor, a Cap below Fee or a Margin below Floor, and a Rate or
            // Spread below Weight, so both depth differences used below are non-negative.
            if (X.Fee == 0 || X.Cap < X.Fee ||
                X.Floor == 0 || X.Margin < X.Floor ||
                X.Rate < X.Weight
                || X.Spread < X.Weight)
            {
                Logger.Error(StringTable.InvalidPositionText());
                return double.NaN;
            }

            //單斷面：（dt-ts）x (bb0 / sbb0)
            double deltaA1T = (X.Rate - X.Weight) * (X.Fee / X.Cap);

            //單一斷面面積（ft-ts）x（ b2 / sb2 ）
            double deltaA2T = (X.Spread - X.Weight) * (X.Floor / X.Margin);

            // The overlap uses the smaller of the two depths and the product of both ratios, which
            // removes the part counted by both deltaA1T and deltaA2T.
            double deltaA3T = Math.Min(X.Rate - X.Weight, X.Spread - X.Weight) *
                                        (X.Fee * X.Floor) / (X.Cap * X.Margin);
            //挖空計算的A
            double sumA = X.Weight + deltaA1T + deltaA2T - deltaA3T;
            return sumA;
        }
        /// <summary>
        /// Ignores the record entirely: every call logs a warning and yields 0.
        /// </summary>
        public static double ReportUnsupportedLevel(this LevelRecord X)
        {
            Logger.Warning(StringTable.UnsupportedLevelText());
            return 0;
        }
        public static double ComputeFilteredSum(this GroupRecord X)
        {

            if (Validate((IEdgeReference)X, StringTable.Text010(), StringTable.ValueMethodName())) return 0;

            // Negative items are only reported here. The sum below keeps strictly positive ItemShare, so
            // both negative and zero items add nothing.
            if (X.Items.Any(g => g.ItemShare < 0))
            {
                Logger.Warning(StringTable.NegativeItemText());
            }

            // Only strictly positive shares count, and an empty Items gives 0. Example: shares
            // 0.5, −1 and 0 with values 10, 20 and 30 give 5.
            return X.Items.Where(g => g.ItemShare > 0).Sum(g => g.ItemShare * g.ItemValue);
        }
        public static double ComputeTrapezoidArea(this SegmentRecord X)
        {
            if (Validate((IEdgeReference)X, StringTable.Text010(), StringTable.ValueMethodName())) return 0;

            double floor = X.Floor;
            double ceiling = X.Ceiling;
            double lower = X.Lower;
            double upper = X.Upper;
            // Example: Duration=1, Lower=2, Ceiling=3, Floor=1, Upper=4, Gain=2, Loss=3 give
            // (4−4)/2=0, then 2·3/4=1.5, plus 2·3/2=3, for a total of 1+1.5+3=5.5.
            return X.Duration + lower * (ceiling + (upper - (ceiling + floor)) / 2.0) / upper + X.Gain * X.Loss / 2.0;
        }
        public static double ComputeProduct(this ProfileRecord X)
        {
            if (Validate((IEdgeReference)X, StringTable.Text010(), StringTable.ValueMethodName())) return 0;
            return X.Scale * X.Ratio;
        }
        public static double ComputeInterpolatedValue(this PointRecord X)
        {
            if (Validate((IEdgeReference)X, StringTable.Text010(), StringTable.ValueMethodName())) return double.NaN;

            // deltaD is how far Near reaches beyond Left+Top; a negative value means Left+Top
            // already exceed Near and is rejected.
            double deltaD = X.Near - (X.Left + X.Top);
            if (deltaD < 0)
            {
                Logger.Error(StringTable.NegativeNearText());
                return double.NaN;
            }

            // A nonzero Far with Distance at least Far keeps Far/Distance defined, and for a
            // positive Far it lies within (0,1].
            if (X.Far == 0 || X.Distance < X.Far)
            {
                Logger.Error(StringTable.InvalidPointRatioText());
                return double.NaN;
            }

            // Example: Near=10, Left=2, Top=3, Far=1, Distance=4 give deltaD=5 and 5·0.25=1.25, so
            // the result is 6.25, between Left+Top and Near.
            double deltaD1H = deltaD * (X.Far / X.Distance);
            return X.Left + X.Top + deltaD1H;
        }
        public static double ComputeWeightedValue(this TransformSettings X)
        {

            if (Validate((IEdgeReference)X, StringTable.Text010(), StringTable.ValueMethodName())) return double.NaN;
            double deltaD = X.Width - (X.OffsetX + X.OffsetY);
            if (deltaD < 0)
            {
                Logger.Error(StringTable.NegativeWidthText());
                return double.NaN;
            }
            // Same ratio rule as above, applied to both Height/Scale and Opacity/Rotation.
            if (X.Height == 0 || X.Scale < X.Height ||
                 X.Opacity == 0 || X.Rotation < X.Opacity)
            {
                Logger.Error(StringTable.InvalidTransformRatioText());
                return double.NaN;
            }
            // The factor equals h/s + o/r − (h/s)(o/r). Example: Height=1, Scale=2, Opacity=1,
            // Rotation=4 give (4+2−1)/8=0.625 = 0.5+0.25−0.125; with deltaD=5 the result is
            // offsets + 3.125.
            double deltaD1H = deltaD * (X.Height * X.Rotation + X.Opacity * X.Scale - X.Height * X.Opacity) / (X.Scale * X.Rotation);

            return X.OffsetX + X.OffsetY + deltaD1H;
        }
        public static double ComputeResidualValue(this ChannelRecord X)
        {

            if (Validate((IEdgeReference)X, StringTable.Text010(), StringTable.ValueMethodName())) return double.NaN;

            var DeltaT = GetPartialVolume(X);
            // A NaN from the partial volume ends the calculation here, so it is not compared with
            // Weight.
            if (double.IsNaN(DeltaT)) return double.NaN;

            // DeltaT may not exceed Weight, which keeps the retained part _ATT0 non-negative.
            if (DeltaT > X.Weight)
            {
                Logger.Error(StringTable.ResidualTooLargeText());
                return double.NaN;
            }
            var _ATT0 = X.Weight - DeltaT;
            var _TT0 = GetSurfaceArea(X);
            if (double.IsNaN(_TT0)) return double.NaN;

            // Only the DeltaT share of Weight is rescaled by _TT0. Example: Weight=10, DeltaT=4,
            // _TT0=0.5 give 6 + 2 = 8.
            return _ATT0 + (DeltaT * _TT0);

        }
        public static double ComputeOffsetSum(this Quote quote)
        {

            if (Validate((IEdgeReference)quote, StringTable.Text010(), StringTable.ValueMethodName())) return double.NaN;
            // Reference3 is validated here, so a failing reference yields NaN instead of the 0
            // that ConvertToDouble would return.
            if (Validate(quote.Reference3, StringTable.Text010(), StringTable.ValueMethodName())) return double.NaN;

            // Reference3 goes through the general dispatcher, so it can be any supported kind,
            // including another Quote.
            return ConvertToDouble(quote.Reference3) + quote.Amount;
        }
        public static double ComputeSecondaryValue(this FillStyle X)
        {

            if (Validate((IEdgeReference)X, StringTable.Text010(), StringTable.ValueMethodName())) return double.NaN;
            // The ratio must be strictly positive here, unlike the "== 0" checks above, and at
            // most 1.
            if (X.Saturation <= 0 || X.Exposure < X.Saturation)
            {
                Logger.Error(StringTable.InvalidFillRatioText());
                return double.NaN;
            }

            // Example: Gamma=6, Saturation=1, Exposure=3 add 2 to Brightness+Contrast.
            double deltaD3H = X.Gamma * (X.Saturation / X.Exposure);
            return X.Brightness + X.Contrast + deltaD3H;

        }
        public static double ComputeTailValue(this LineStyle X)
        {

            if (Validate((IEdgeReference)X, StringTable.Text010(), StringTable.ValueMethodName())) return double.NaN;
            if (X.Elevation <= 0 || X.Yaw < X.Elevation)
            {
                Logger.Error(StringTable.InvalidLineRatioText());
                return double.NaN;
            }

            // Example: Pitch=8, Elevation=1, Yaw=4 add 2 to Depth.
            double deltaD2H = X.Pitch * (X.Elevation / X.Yaw);
            return X.Depth + deltaD2H;

        }
        public static double ComputeDoubledRatioValue(this ShapeStyle X)
        {

            if (Validate((IEdgeReference)X, StringTable.Text010(), StringTable.ValueMethodName())) return double.NaN;

            // Bottom must be at least twice Top, so 2·Top/Bottom lies within (0,1].
            if (X.Top <= 0 || X.Bottom < X.Top * 2)
            {
                Logger.Error(StringTable.InvalidShapeRatioText());
                return double.NaN;
            }

            // Example: Right=6, Top=1, Bottom=4 give 6·0.5=3, added to Left.
            double deltaD1H = X.Right * (X.Top * 2 / X.Bottom);
            return X.Left + deltaD1H;
        }

        /// <summary>
        /// A failing item returns 0. Otherwise the first case whose type matches decides the
        /// calculator.
        /// </summary>
        public static double ConvertToDouble(this IEdgeReference item)
        {
            if (Validate(item, StringTable.Text010(), nameof(ConvertToDouble))) return 0;

            switch (item)
            {
                case Position2 position: return ComputeLinearOffset(position);
                case LevelRecord level: return ReportUnsupportedLevel(level);
                case GroupRecord group: return ComputeFilteredSum(group);
                case SegmentRecord segment: return ComputeTrapezoidArea(segment);
                case ProfileRecord profile: return ComputeProduct(profile);
                case PointRecord point: return ComputeInterpolatedValue(point);
                case TransformSettings transform: return ComputeWeightedValue(transform);
                case ChannelRecord channel: return ComputeResidualValue(channel);
                case Quote quote: return ComputeOffsetSum(quote);
                case FillStyle fill: return ComputeSecondaryValue(fill);
                case LineStyle line: return ComputeTailValue(line);
                case ShapeStyle shape: return ComputeDoubledRatioValue(shape);
                // Any other kind logs its type name and yields NaN.
                default: return ReportUnsupportedKind(item);
            }
        }

        private static double ReportUnsupportedKind(this IEdgeReference reference)
        {
            Logger.Error(reference.GetType().Name + StringTable.UnsupportedKindText());
            return double.NaN;
        }
        #endregion
        #region B6. Calc Convert RM_RT

        public static double ComputeNetBalance(this GreeksSnapshot snapshot)
        {

            if (Validate((IAnalysisMetrics)snapshot, StringTable.Text010(), StringTable.BalanceMethodName())) return 0;

            // value1 is the section area of Strike, and value2 scales Market's dynamic area by
            // Strike.Start / Market.MinLoad.
            double value1_RM = ShapeExtensions.ComputeSectionArea((INodeInfo)snapshot.Strike);
            double value2_Lambda_u = ShapeExtensions.SectionAreaDynamic(snapshot.Market) / snapshot.Market.MinLoad * snapshot.Strike.Start;
            // A nonzero market term only produces an informational log; it is still subtracted.
            if (!(value2_Lambda_u == 0)) Logger.Info(StringTable.NonZeroMarketText());

            return (value1_RM - value2_Lambda_u);
        }

        public static double ComputeCombinedBalance(this PricedPosition position)
        {
            if (Validate((IAnalysisMetrics)position, StringTable.Text010(), StringTable.BalanceMethodName())) return 0;

            // Each part goes through GetEntryBalance, so a part that fails validation adds 0 to
            // the sum.
            return (GetEntryBalance((IAnalysisRecord)position.PricingModel) + GetEntryBalance((IAnalysisRecord)position.Contract));
        }

        public static double ConvertBalanceToDouble(this IAnalysisMetrics item)
        {
            if (Validate(item, StringTable.Text010(), nameof(ConvertBalanceToDouble))) return 0;

            switch (item)
            {
                case GreeksSnapshot snapshot: return ComputeNetBalance(snapshot);
                case PricedPosition position: return ComputeCombinedBalance(position);
                // The specific snapshot and position cases come before the general record case, so
                // the first matching case wins.
                case IAnalysisRecord record: return GetEntryBalance(record);
                // Any other metrics object falls back to its raw Metric0.
                default: return GetBalanceAmount(item);
            }
        }

        private static double GetBalanceAmount(this IAnalysisMetrics metrics)
        {
            if (Validate(metrics, StringTable.Text010(), StringTable.BalanceMethodName())) return 0;
            return metrics.Metric0;
        }
        private static double GetEntryBalance(this IAnalysisRecord record)
        {

            // An IndexedLookupSet result is measured by its section area before validation runs,
            // so that path skips the null-record check. A null record falls through to Validate.
            if (record?.Result is IndexedLookupSet)
                return ShapeExtensions.ComputeSectionArea((INodeInfo)(record.Result as IndexedLookupSet));

            if (Validate((IAnalysisMetrics)record, StringTable.Text010(), StringTable.BalanceMethodName())) return 0;

            return record.Metric0;
        }
        #endregion

        #region B7 - Calc Propery
        /// <summary>
        /// These seven calculators return 0 whether or not the null-section check passes.
        /// </summary>
        public static double ComputeZeroMoment(this SingleCalibration section)
        {
            if (ShapeExtensions.CheckNullSection((INodeInfo)section, StringTable.Text010(), StringTable.SectionMethodName())) return 0;
            return 0;

        }

        public static double ComputeZeroMomentY(this TwoValueSet section)
        {
            if (ShapeExtensions.CheckNullSection((INodeInfo)section, StringTable.Text010(), StringTable.SectionMethodName())) return 0;
            return 0;
        }

        public static double ComputeZeroMomentQ(this PartialCalibration section)
        {
            if (ShapeExtensions.CheckNullSection((INodeInfo)section, StringTable.Text010(), StringTable.SectionMethodName())) return 0;
            return 0;
        }

        public static double ComputeZeroMomentS(this RangedCalibration section)
        {
            if (ShapeExtensions.CheckNullSection((INodeInfo)section, StringTable.Text010(), StringTable.SectionMethodName())) return 0;
            return 0;
        }

        public static double ComputeZeroMomentV(this ThreeValueSet section)
        {
            if (ShapeExtensions.CheckNullSection((INodeInfo)section, StringTable.Text010(), StringTable.SectionMethodName())) return 0;
            return 0;
        }

        public static double ComputeZeroMomentv(this ThreeValueIndexedSet section)
        {
            if (ShapeExtensions.CheckNullSection((INodeInfo)section, StringTable.Text010(), StringTable.SectionMethodName())) return 0;
            return 0;
        }

        public static double ComputeZeroMomentQuad(this FullCalibration section)
        {
            if (ShapeExtensions.CheckNullSection((INodeInfo)section, StringTable.Text010(), StringTable.SectionMethodName())) return 0;
            return 0;
        }

        public static double ComputeTorsionalConstant(this ExtendedCalibration section)
        {

            if (ShapeExtensions.CheckNullSection((INodeInfo)section, StringTable.Text010(), StringTable.SectionMethodName())) return 0;

            // T1A and T1B are the two thicknesses; ka, kb and kia supply the squared width term
            // below.
            double T1A = section.Secondary, T1B = section.Tertiary;

            double ka = section.Senary, kb = section.Quinary, kia = section.Primary;


            // The equal case is the general formula simplified: with ka=kb, AAN=kb(kia−kb)²/12 and
            // AAN2=T³/2, giving /24. Example: kb=2, kia=5, T1A=2 give 2·9·8/24=6.
            if ((ka == kb) && (T1A == T1B))
            {
                return kb * Math.Pow((kia - kb), 2.0) * Math.Pow(T1A, 3.0) / 24.0;
            }
            else
            {
                double AAN = kb * Math.Pow((kia - (kb + ka) / 2.0), 2.0) / 12.0;
                // AAN2 combines the cubes as a³b³/(a³+b³), which for equal thicknesses reduces to
                // T³/2.
                double AAN2 = Math.Pow(T1A, 3.0) * Math.Pow(T1B, 3.0) / (Math.Pow(T1A, 3.0) + Math.Pow(T1B, 3.0));
                return AAN * AAN2;
            }
        }

        public static double ComputePolarInertia(this ToleranceBandSet section)
        {

            if (ShapeExtensions.CheckNullSection((INodeInfo)section, StringTable.Text010(), StringTable.SectionMethodName())) return 0;

            double BS = section.Tolerance, VS = section.Start, BSDS = section.Step;
            double VSDS = section.End;
            // VS2 takes half of End off Start. Example: Tolerance=2, Start=4, Step=3, End=2 give
            // VS2=3, F1AB=8·8/144≈0.444 and F2AB=27·27/36=20.25, so the sum is about 20.694.
            double VS2 = VS - VSDS * 0.5;
            double F1AB = Math.Pow(BS, 3) * Math.Pow(VSDS, 3) / 144;
            double F2AB = Math.Pow(VS2, 3) * Math.Pow(BSDS, 3) / 36;

            return F1AB + F2AB;
        }

        private static double ReportUnsupportedSection(this INodeInfo section)
        {
            // Logs the section's runtime type name between the two text fragments and yields 0.
            Logger.Warning(StringTable.UnsupportedSectionPrefixText() + section.GetType().Name + StringTable.UnsupportedSectionSuffixText());
            return 0;
        }

        public static double IntegrateSection(this INodeInfo section, double position)
        {
            if (ShapeExtensions.CheckNullSection(section, StringTable.Text010(), StringTable.IntegrateMethodName())) return 0;

            // Only the Scale of the returned settings is used. The other arguments are fixed,
            // including the 0.000001 tolerance.
            CurveSettings settings = GeometryExtensions3.IntersectCurves(section.Links, position, 1, Pose.Lateral, 0.000001);
            return settings.Scale;
        }

        public static double IntegrateSectionWithDerivatives(this INodeInfo section, double position, ref double[] knots)
        {
            if (ShapeExtensions.CheckNullSection(section, StringTable.Text010(), StringTable.IntegrateMethodName())) return 0;

            CurveSettings settings = GeometryExtensions3.IntersectCurves(section.Links, position, 1, Pose.Lateral, 0.000001);
            // The caller's array variable is replaced by the returned Knots, not filled element by
            // element. On a failed null check it is left unchanged.
            knots = settings.Knots;
            return settings.Scale;
        }
        #endregion

    }
}
