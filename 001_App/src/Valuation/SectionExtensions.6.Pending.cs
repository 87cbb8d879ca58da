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
        NodeSet nodeSet = ToCurveFromOR(k);
        return ComputeNodeValue(k) * nodeSet.Elements.Zip(nodeSet.Weights, (Node node, double weight) => node.ScaleByCurve(weight)).Sum();
    }

    /// <summary>
    /// Null input or null entries give null. An empty entry list is only a warning and gives an
    /// empty set, so callers can tell "nothing to weigh" apart from "invalid".
    /// </summary>
    private static NodeSet ToWeighted(this EntryList k)
    {
        if (k == null)
        {
            Logger.Error(StringTable.NullEntryListMessage());
            return null;
        }

        if (k.Entries == null)
        {
            Logger.Error(StringTable.NullEntriesMessage());
            return null;
        }

        if (k.Entries.Count == 0)
        {
            Logger.Warning(StringTable.EmptyEntriesPrefix() +
                           (string.IsNullOrEmpty(k.Description) ? StringTable.UnnamedLabel() : k.Description) +
                           StringTable.EmptyEntriesSuffix());
            return new NodeSet(new List<Node>(), new List<double>());
        }

        // The result is null only when every sample lacks the value. If just some lack it, those
        // samples are dropped with a warning.
        if (k.Entries.All((Sample sample) => sample.HasNoDun()))
        {
            Logger.Error(StringTable.AllEntriesMissingMessage());
            return null;
        }

        if (k.Entries.Any((Sample sample) => sample.IsDunEmpty()))
        {
            Logger.Warning(StringTable.SomeEntriesMissingMessage());
        }

        // Both projections enumerate the same filtered sequence in the same order, so each node
        // stays paired with its own weight.
        IEnumerable<Sample> enumerable = k.Entries.Where(sample => sample.HasDun());
        return SeriesConversions.ToWeighted(enumerable.Select(sample => sample.GetDun()), enumerable.Select(sample => sample.GetDuO()));
    }




    public static Vector3 ToSchedule(this IPivotBinding k)
    {
        if (k == null)
        {
            Logger.Error(StringTable.NullPivotBindingScheduleMessage());
            return null;
        }

        // Extents that are not price quotes are only warned about, and the pivot is offset by 0.
        double num = 0.0;
        if (!(k.Extent is PriceQuote quote))
        {
            Logger.Warning(StringTable.NotPriceQuoteMessage());
        }
        else
        {
            num = quote.Amount;
        }

        return GeometryExtensions3.OffsetCurve(k.Pivot, num);
    }

    /// <summary>
    /// Null input gives an empty list, and each edge of the root is solved into one polyline.
    /// </summary>
    public static List<Polyline> ToPolylines(this IBindingSet k)
    {
        if (k == null)
        {
            Logger.Error(StringTable.NullBindingSetPolylinesMessage());
            return new List<Polyline>();
        }

        return GeometryExtensions3.ToEdges(k.Root)
                 .Select((Curve2 curve) => curve.SolveThirdRoot())
                 .ToList();
    }

    public static List<Polyline> ToPolylines(this IParentBinding k)
    {
        if (k == null)
        {
            Logger.Error(StringTable.NullParentBindingPolylinesMessage());
            return new List<Polyline>();
        }

        return GeometryExtensions3.ToEdges(k.Parent)
                 .Select((Curve2 curve) => curve.SolveFourthRoot())
                 .ToList();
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
