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
    



        public static double ComputeNetBalance(this GreeksSnapshot SSd)
        {

            if (Validate((IAnalysisMetrics)SSd, StringTable.Text010(), StringTable.BalanceMethodName())) return 0;

            double value1_RM = ShapeExtensions.ComputeSectionArea((INodeInfo)SSd.Strike);
            // This divides by Market.Dch with no zero check. Any nonzero market term is logged as
            // information and then subtracted.
            double value2_Lambda_u = ShapeExtensions.SectionAreaDynamic(SSd.Market) / SSd.Market.MinLoad * SSd.Strike.Start;
            if (!(value2_Lambda_u == 0)) Logger.Info(StringTable.NonZeroMarketText());

            return (value1_RM - value2_Lambda_u);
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

}
}
