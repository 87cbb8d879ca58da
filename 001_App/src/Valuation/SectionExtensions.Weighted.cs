using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using App.Graph2;
using App.Metrics;
using Conversion;
using Diagnostics;
using Forces;
using Geometry;
using Loading;
using Measurement.Aggregation;
using Models;
using Records4;
using Resources;
using Model;
using Sample = Models.Sample;
namespace Valuation
{

public static partial class SectionExtensions
    {



    /// <summary>
    /// The node value is multiplied by the sum of each node scaled by its weight. Zip pairs
    /// elements and weights by position and stops at the shorter list, so extra entries in either
    /// list are ignored.
    /// </summary>
    public static double ComputeWeightedSum(this IParentBinding k)
    {
        NodeSet nodeSet = ToCurveFromParentBinding(k);
        return ComputeNodeValue(k) * nodeSet.Elements.Zip(nodeSet.Weights, (Node node, double weight) => node.ScaleByCurve(weight)).Sum();
    }




        public static NodeSet ToWeighted(this IParentBinding k)
    {
        Series series = ResolveNodeSection(k);
        if (series == null)
        {
            return null;
        }

        return SeriesConversions.ToWeighted(series);
    }
}
}
