using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Geometry;
using Measurement.Aggregation;
using Valuation;
using Resources;
using App.Contracts3;
using Records4;
using App.Quoting;
using Pricing;
using Annotations3;
using App.Graph2;
using App.Models3;
using Ledger.Scaling;
using Diagnostics;
using FillStyle = Pricing.FillStyle;
namespace Geometry4
{
    public static partial class DynamicBindingHelpers
    {

        public static NodeSet ToWeighted(this Quote ad, ScalarFactors ae = null)
        {
            if (ad.Validate(StringTable.Text010(), StringTable.ToWeightedName()) ||
                ad.Reference3.Validate(StringTable.Text010(), StringTable.ToWeightedName()) || ad.Parameters.Validate(StringTable.Text010(), StringTable.ToWeightedName()))
                return null;

            // The reference is weighted by its converted numeric value and the parameters by
            // Amount, so the two weights do not have to add up to one.
            var a = ConvertToDouble(ad.Reference3);

            var h = ad.Amount;

            var a1 = DispatchToWeighted(ad.Reference3, ae);

            // Without factors, the parameters are used unblended. With factors, they go through
            // the source-blending overload.
            var a2 = ae == null
                ? (NodeSet)ShapeFactory.CreateNode(ad.Parameters)
                : ad.Parameters.ToWeighted(ae);

            return PortfolioAggregator.WeightedAverage(new List<NodeSet>() { a1, a2 }, new List<double>() { a, h });
        }

}
}
