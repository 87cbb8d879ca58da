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

        public static NodeSet ToWeighted(this ParameterSet ad)
        {
            if (ad.Validate(StringTable.Text010(), StringTable.WeightingCheckName()))
                return null;

            // The starting weight is Factor01. The weight of each child element is subtracted from
            // it, and whatever remains becomes the weight of the curve itself.
            var radius = ad.Factor01;
            var radii = new List<double>();
            var centers = new List<Node>();
            if (ad?.Source?.Children != null)
            {
                foreach (ElementNode r in ad.Source.Children.OfType<ElementNode>())
                {
                    double subtract = r.GetCylinderVolume();
                    // The scale-minus-offset fraction is capped at 1, so a child never removes
                    // more than its full cylinder volume. For example, ScaleX 1.5 and OffsetX 0.2
                    // give a fraction of 1, and 0.8 and 0.2 give 0.6.
                    double fraction = Math.Min(r.ScaleX - r.OffsetX, 1);
                    subtract *= fraction;
                    radius -= subtract;
                    radii.Add(subtract);
                    Node center;
                    if (r.Bounds != null)
                        center = ShapeFactory.CreateNode(r.Bounds);
                    else
                        center = new Node();
                    centers.Add(center);
                }
            }

            // With no children the curve is returned directly and Factor01 is not used.
            if (centers.Count == 0)
            {
                return (NodeSet)ShapeFactory.CreateNode(ad.Curve);
            }

            // Index 0 holds the curve and its remaining weight, ahead of the children.
            radii.Insert(0, radius);
            centers.Insert(0, ShapeFactory.CreateNode(ad.Curve));

            return PortfolioAggregator.WeightedAverage(centers.Select(s => s.ToNodeSet()), radii);
        }

        public static NodeSet ToWeighted(this GroupRecord ad, ScalarFactors ws = null)
        {
            if (Validate((IEdgeReference)ad, StringTable.Text010(), StringTable.WeightingCheckName()) || ad.Items.All(s => s == null))
                return null;
            if (ad.Items.All(s => s.Pivot == null))
            {
                Logger.Error(StringTable.NoRatesText());
                return null;
            }
            // Per-item biases are always used as the weights, so any scale factors passed in are
            // ignored and only a warning is logged.
            if (ws != null)
                Logger.Warning(StringTable.ScaleIgnoredText());
            if (ad.Items.Any(s => s.Pivot == null))
                Logger.Warning(StringTable.SomeRatesMissingText());
            IEnumerable<ScaleRecord> g = ad.Items.Where(d => d?.Pivot != null);
            return SeriesConversions.ToWeighted(g.Select(s => s.Pivot), g.Select(s => s.Bias));
        }

        public static bool HasSingleEntry(this Node p)
        {
            if (p == null)
            {
                Logger.Error(StringTable.NullNodeText());
                return false;
            }
            // Links that fail validation are left out of the count. A node with one valid link and
            // several invalid ones still counts as a single entry.
            return p.Links.Where(q => q.Validate()).Count() == 1;

        }

        public static NodeSet ToWeighted(this DataRecord ad)
        {
            if (ad.Validate(StringTable.Text010(), StringTable.WeightingCheckName()))
                return null;
            // The null-conditional operators guard the chain, but ad has already passed validation
            // here. This check mainly catches a missing Schedule or Baseline.
            if (ad?.Schedule?.Baseline == null)
            {
                Logger.Error(StringTable.MissingBaselineText());
                return null;
            }
            // Scalar factors are optional. When none are found, the baseline is weighted without
            // them.
            ScalarFactors ws = Cloner.FindAttribute<ScalarFactors>(ad, null);
            if (ws == null)
                return ad.Schedule.Baseline.ToWeighted();
            return ad.Schedule.Baseline.ToWeighted(ws);
        }
}
}
