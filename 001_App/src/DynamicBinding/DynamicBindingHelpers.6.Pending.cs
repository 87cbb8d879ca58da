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
        public static double ComputeFilteredSum(this GroupRecord X)
        {

            if (Validate((IEdgeReference)X, StringTable.Text010(), StringTable.ValueMethodName())) return 0;

            // Negative items are only reported here. The sum below keeps strictly positive DVq, so
            // both negative and zero items add nothing.
            if (X.Items.Any(g => g.DVq < 0))
            {
                Logger.Warning(StringTable.NegativeItemText());
            }

            return X.Items.Where(g => g.DVq > 0).Sum(g => g.DVq * g.DVx);
        }





        public static double ComputeNetBalance(this GreeksSnapshot SSd)
        {

            if (Validate((IAnalysisMetrics)SSd, StringTable.Text010(), StringTable.BalanceMethodName())) return 0;

            double value1_RM = ShapeExtensions.ComputeSectionArea((INodeInfo)SSd.Strike);
            // This divides by Market.Dch with no zero check. Any nonzero market term is logged as
            // information and then subtracted.
            double value2_Lambda_u = ShapeExtensions.SectionAreaDynamic(SSd.Market) / SSd.Market.Dch * SSd.Strike.Djg;
            if (!(value2_Lambda_u == 0)) Logger.Info(StringTable.NonZeroMarketText());

            return (value1_RM - value2_Lambda_u);
        }

        public static double ComputeSectionInertia(this StepBandSet JJr)
        {

            if (ShapeExtensions.CheckNullSection((INodeInfo)JJr, StringTable.Text010(), StringTable.SectionMethodName())) return 0;

            // Chains whose ends lie within 1e-6 are merged before summing, so split pieces of one
            // outline are counted once.
            List<CompositeCurve> APSO = GeometryExtensions.MergeCloseChains(JJr.Points.ToList(), 0.000001);
            double InnerIy = APSO.Sum(Af => Af.xdb2070f46320d06c);
            double B_P = JJr.End;
            double Bf = JJr.Floor - B_P;
            // The result is the summed area times (Floor−End)²/4, e.g. an area of 2 and a span of
            // 4 give 8. Reversing the span order gives the same value.
            double KnA = InnerIy * Bf * Bf / 4.0;
            return KnA;
        }
        public static double ComputeSectionInertiaY(this App.Curves.Curve2 JJr)
        {

            if (ShapeExtensions.CheckNullSection((INodeInfo)JJr, StringTable.Text010(), StringTable.SectionMethodName())) return 0;

            List<CompositeCurve> APSO = GeometryExtensions.MergeCloseChains(JJr.Levels.ToList(), 0.000001);
            double InnerIy = APSO.Sum(Af => Af.xdb2070f46320d06c);
            double B_P = JJr.RateF;
            double Bf = JJr.RateA - B_P;
            double KnA = InnerIy * Bf * Bf / 4.0;
            return KnA;
        }

        public static double ComputeWarpingConstant(this FlaggedCalibration JJr)
        {

            if (ShapeExtensions.CheckNullSection((INodeInfo)JJr, StringTable.Text010(), StringTable.SectionMethodName())) return 0;

            List<CompositeCurve> APSO = GeometryExtensions.MergeCloseChains(JJr.Items.ToList(), 0.000001);
            // The copies keep only Bar and Ban, which is enough for the Ban sum below.
            var APSOX = APSO.Select(rg => new CompositeCurve() { Bar = rg.Bar, Ban = rg.Ban }).ToList();
            var iSP1 = APSO.Sum(Af => Af.xdb2070f46320d06c);
            var iSP4 = APSOX.Sum(tf => tf.Ban);
            var iSP5 = APSO.Sum(Af => Af.xdb2070f46320d06c * Af.Ban);
            var iSP6 = JJr.Primary;
            var iSPP = JJr.Quaternary;
            var iSP7 = JJr.Tertiary;

            var iSP8 = Math.Abs(ShapeExtensions.GetBoundingBoxOfShapes(APSO).Dar.Dgx);
            var iSP10 = (iSP6 - iSPP) * (iSP6 - iSPP);

            // Nothing guards iSP4 here, so a zero sum of Ban makes the inner ratio infinite or
            // NaN. The outer factor iSP10/4 is the squared (Primary - Quaternary) difference
            // divided by 4.
            return iSP10 / 4 * (iSP5 - iSP1 * Math.Pow(iSP8 - iSP7 / 2, 2) * (iSP10 * iSP1 / (4 * iSP4) - 1));
        }
        public static double ComputeShearCoefficient(this WeightedRangeSet JJr)
        {
            if (ShapeExtensions.CheckNullSection((INodeInfo)JJr, StringTable.Text010(), StringTable.SectionMethodName())) return 0;

            var LIS = GeometryExtensions.MergeCloseChains(JJr.Points.ToList(), 0.000001);
            var SIW = LIS.Sum(Af => Af.xdb2070f46320d06c);

            var SIW2 = JJr.Tolerance;
            var SIW3 = (JJr.Start - SIW2);

            return SIW * SIW3 * SIW3 / 4;
        }

        public static double ComputeShearArea(this WeightedBandSet JJr)
        {

            if (ShapeExtensions.CheckNullSection((INodeInfo)JJr, StringTable.Text010(), StringTable.SectionMethodName())) return 0;

            List<CompositeCurve> NSP = GeometryExtensions.MergeCloseChains(JJr.Points.ToList(), 0.000001);
            var NSPX = NSP.Select(rg => new CompositeCurve() { Bar = -rg.Bar, Ban = rg.Ban }).ToList();
            double SIW = NSP.Sum(Af => Af.xdb2070f46320d06c);
            double SIW3 = NSPX.Sum(Af => Af.xdb2070f46320d06c * Af.Bar);
            double SIS = NSP.Sum(Af => Af.xdb2070f46320d06c * Af.Ban);
            double SID = (JJr.Start - JJr.Tolerance);
            double SID2 = Math.Pow(SID, 2);
            // The half step is subtracted from the bounding box's absolute Dgx extent.
            double SID3 = Math.Abs(ShapeExtensions.GetBoundingBoxOfShapes(NSP).Dar.Dgx) - JJr.Step * 0.5;


            // SIW3 sums area times the negated Bar, so its sign is opposite to a plain
            // area-weighted Bar sum. When that sum is zero, the inner ratio is infinite or NaN.
            return 0.25 * SID2 * (SIS - SIW * Math.Pow(SID3, 2) * (SID2 * SIW / (4 * SIW3) - 1));
        }
            public static double ConvertToDouble(this IEdgeReference item)
        {
            if (Validate(item, StringTable.Text010(), nameof(ConvertToDouble))) return 0;

            // A type pattern switch matches the first case that fits. A subtype must be listed
            // before its base type, or the base handler takes it.
            switch (item)
            {
                case Position2 position: return ComputeLinearOffset(position);
                case LevelRecord level: return ReportUnsupportedPa(level);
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
                // Unknown kinds return NaN so that they stay visible in later sums. Unknown
                // sections, by contrast, return 0.
                default: return ReportUnsupportedKind(item);
            }
        }

        public static double ConvertBalanceToDouble(this IAnalysisMetrics item)
        {
            if (Validate(item, StringTable.Text010(), nameof(ConvertBalanceToDouble))) return 0;

            switch (item)
            {
                case GreeksSnapshot snapshot: return ComputeNetBalance(snapshot);
                case PricedPosition position: return ComputeCombinedBalance(position);
                // This case must stay after GreeksSnapshot and PricedPosition in case they also
                // implement IAnalysisRecord.
                case IAnalysisRecord record: return GetEntryBalance(record);
                default: return GetBalanceAmount(item);
            }
        }

        public static double GetSectionValue(this INodeInfo gvvJo)
        {
            if (ShapeExtensions.CheckNullSection(gvvJo, StringTable.Text010(), nameof(GetSectionValue))) return 0;

            switch (gvvJo)
            {
                case SingleCalibration single: return ComputeZeroMoment(single);
                case TwoValueSet twoValues: return ComputeZeroMomentY(twoValues);
                case PartialCalibration partial: return ComputeZeroMomentQ(partial);
                case RangedCalibration ranged: return ComputeZeroMomentS(ranged);
                case ThreeValueSet threeValues: return ComputeZeroMomentV(threeValues);
                case ThreeValueIndexedSet threeIndexed: return ComputeZeroMomentv(threeIndexed);
                case FullCalibration full: return ComputeZeroMomentQuad(full);
                case StepBandSet stepBand: return ComputeSectionInertia(stepBand);
                case App.Curves.Curve2 curve: return ComputeSectionInertiaY(curve);
                case ExtendedCalibration extended: return ComputeTorsionalConstant(extended);
                case FlaggedCalibration flagged: return ComputeWarpingConstant(flagged);
                case WeightedRangeSet weightedRange: return ComputeShearCoefficient(weightedRange);
                case WeightedBandSet weightedBand: return ComputeShearArea(weightedBand);
                case ToleranceBandSet toleranceBand: return ComputePolarInertia(toleranceBand);
                default: return ReportUnsupportedSection(gvvJo);
            }
        }
        public static double ComputeOffsetSum(this Quote OppPa)
        {

            if (Validate((IEdgeReference)OppPa, StringTable.Text010(), StringTable.ValueMethodName())) return double.NaN;
            // Reference3 is checked separately because it is dispatched again through
            // ConvertToDouble. A failure there would otherwise show up as 0, not NaN.
            if (Validate(OppPa.Reference3, StringTable.Text010(), StringTable.ValueMethodName())) return double.NaN;

            // Reference3 can be any supported record kind, so this result inherits that kind's NaN
            // or zero rules.
            return ConvertToDouble(OppPa.Reference3) + OppPa.Amount;
        }
}
}
