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
