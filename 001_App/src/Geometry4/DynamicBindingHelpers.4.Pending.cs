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
                ? (NodeSet)ShapeFactory.ToNode(ad.Parameters)
                : ad.Parameters.ToWeighted(ae);

            return PortfolioAggregator.WeightedAverage(new List<NodeSet>() { a1, a2 }, new List<double>() { a, h });
        }

        public static NodeSet ToWeighted(this Sensor ad)
        {
            if (ad.Validate(StringTable.ToWeightedName(), StringTable.Text010()) || ad.Shape.Validate(StringTable.Text010(), StringTable.ToWeightedName()))
                return null;

            var ae = ad.GetComponent<ScalarFactors>();
            return ad.Shape.ToWeighted(ae);
        }

        public static NodeSet ToWeighted(this Profile ad)
        {
            if (ad.Validate(StringTable.ToWeightedName(), StringTable.Text010())
                || ad.Sensor.Validate(StringTable.ToWeightedName(), StringTable.Text010()) || ad.Reading.Validate(StringTable.ToWeightedName(), StringTable.Text010()))
                return null;

            var parts = new List<IEditable>() { ad.Sensor, ad.Reading };

            // When the sensor or the reading already carries factors, those win and the profile's
            // own factors are ignored, with a warning when both are present.
            if ((ad.Sensor.GetComponent<ScalarFactors>() != null || ad.Reading.GetComponent<ScalarFactors>() != null)
                && ad.GetComponent<ScalarFactors>() != null)
            {
                Logger.Warning(StringTable.ProfileScalingConflict());
                return PortfolioAggregator.WeightedAverage(parts);
            }
            else if (ad.Sensor.GetComponent<ScalarFactors>() != null || ad.Reading.GetComponent<ScalarFactors>() != null)
                return PortfolioAggregator.WeightedAverage(parts);
            else if (ad.GetComponent<ScalarFactors>() != null)
            {
                var b = ad.GetComponent<ScalarFactors>();
                // The profile's factors are attached to each part before averaging, so that both
                // parts are weighted with the same factors.
                var intRegarnished = new List<IEditable>()
                {
                    (IEditable)ObjectExtensions.AddComponent(ad.Sensor, b, false),
                    (IEditable)ObjectExtensions.AddComponent(ad.Reading, b, false)
                };
                return PortfolioAggregator.WeightedAverage(intRegarnished);
            }
            else
                return PortfolioAggregator.WeightedAverage(parts);
        }



        /// <summary>
        /// Returns null both when validation fails and when the factors component is missing, so
        /// callers cannot tell these two cases apart. The ten values keep a fixed order.
        /// </summary>
        public static double[] ToValueArray(this IEdgeReference ad)
        {
            if (ad.Validate(StringTable.Text010(), StringTable.ToValueArrayName()))
                return null;
            var stiff = ad.GetComponent<TenFactors>();
            if (stiff == null) return null;
            return new double[] { stiff.Eta, stiff.Iota, stiff.Theta, stiff.Kappa, stiff.Mu, stiff.Lambda, stiff.Nu, stiff.Xi, stiff.Omicron, stiff.Pi };
        }
        /// <summary>
        /// Six factors in a fixed order, and null when the component is absent.
        /// </summary>
        public static double[] ToValueArray(this IAnalysisMetrics ad)
        {
            if (ad.Validate(StringTable.Text010(), StringTable.ToValueArrayName()))
                return null;
            var stiff = ad.GetComponent<SixFactors>();
            if (stiff == null) return null;
            return new double[] { stiff.Alpha, stiff.Beta, stiff.Gamma, stiff.Delta, stiff.Epsilon, stiff.Zeta };
        }
}
}
