using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using App.Geometry;
using Ledger.Scaling;
using Geometry;
using Valuation;
using Measurement.Aggregation;
using App.Quoting;
using Pricing;
using Drawing;
using App.Graph2;
using App.Models3;
using App.Styling;
using Diagnostics;
using Geometry.Sections;
using Resources;
using FillStyle = Pricing.FillStyle;
using ShapeExtensions = Geometry.Sections.ShapeExtensions;
namespace Geometry4
{
    public static partial class DynamicBindingHelpers
    {

        public static double ComputeTotal(this DataRecord ad)
        {
            var context = new ValueContext();
            if (ad.Validate(StringTable.Text010(), StringTable.TotalCheckName()))
                return 0;
            // The integral has to be stored on the context before Weigh runs, because Zip calls
            // Weigh for each pair.
            context.Integral = Integrate(ad);
            NodeSet weighted = ToWeighted(ad);
            if (weighted == null)
                return 0;
            // Each element is paired with its weight in order. Zip stops at the shorter sequence,
            // so extra elements or weights are dropped silently.
            return weighted.Elements.Zip(weighted.Weights, context.Weigh).Sum();
        }

        public static double ComputeTotal(this Catalog2 ad)
        {
            var context = new PvContext();
            if (ad.Validate(StringTable.Text010(), StringTable.TotalCheckName()))
                return 0;
            context.Integral = Integrate((IFilled)ad);
            NodeSet weighted = ToWeighted((IFilled)ad);
            if (weighted == null)
                return 0;
            return weighted.Elements.Zip(weighted.Weights, context.Weigh).Sum();
        }

        private static double ComputeValue(this IAnalysisMetrics ad)
        {
            return Validate(ad, StringTable.Text010(), StringTable.ValueCheckName()) ? 0 : ConvertBalanceToDouble(ad) * ad.Baseline.Threshold;
        }

        public static double ComputeValue(this PricedPosition ad)
        {
            // The cast chooses the private IAnalysisMetrics overload for Contract. That overload
            // prices the contract as balance × baseline and ignores any more specific overload.
            return Validate((IAnalysisMetrics)ad, StringTable.Text010(), StringTable.ValueCheckName()) ? 0 : ad.PricingModel.ComputeValue() + ((IAnalysisMetrics)ad.Contract).ComputeValue();
        }
}
}
