/*
 * Turns records, bindings and accounts into numbers, weighted node sets, contact lists, offset
 * vectors and polylines. The AdjustedValueOf family takes a fixed weighted sum of one record's
 * fields and yields 0 whenever ReportMissing returns true. The ToWeighted overloads check for null
 * parts, log what is missing, and return null or an empty result instead of throwing. Broad input
 * types are cast to dynamic so that the runtime type of the argument picks the matching ToWeighted
 * or ToPolylines overload. Series-based overloads resolve a Series first and hand it to
 * SeriesConversions.
 */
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

namespace Valuation;

public static partial class SectionExtensions
{
    /// <summary>
    /// The first five fields are added, then twice Value7 and four times Value6 are subtracted.
    /// Example: Value1 to Value5 all 1, Value7 = 1, Value6 = 0.5 gives 5 - 2 - 2 = 1. Nothing
    /// clamps the result, so it can be negative.
    /// </summary>
    private static double AdjustedValueOf(this SeptetRecord k)
    {
        return ReportMissing(k, StringTable.Text010(), StringTable.ComputeValueName()) ? 0.0 : (k.Value1 + k.Value2 + k.Value3 + k.Value4 + k.Value5) - 2.0 * k.Value7 -
               4.0 * k.Value6;
    }

    /// <summary>
    /// Uses the same weights as AdjustedValueOf, applied to the series type.
    /// </summary>
    private static double AdjustedValueOfSeptetSeries(this SeptetSeries k)
    {
        return ReportMissing(k, StringTable.Text010(), StringTable.ComputeValueName()) ? 0.0 : (k.Value1 + k.Value2 + k.Value3 + k.Value4 + k.Value5) - 2.0 * k.Value7 -
               4.0 * k.Value6;
    }

    /// <summary>
    /// Only Value1, Value2, Value3 and Value5 are read, and Value2 counts twice. Example: 1, 2, 3
    /// and Value5 = 4 gives 1 + 4 + 3 + 4 = 12.
    /// </summary>
    private static double AdjustedValueOfOctetPanel(this OctetPanel k)
    {
        return ReportMissing(k, StringTable.Text010(), StringTable.ComputeValueName()) ? 0.0 : k.Value1 + 2.0 * k.Value2 + k.Value3 + k.Value5;
    }

    /// <summary>
    /// The fourth positive term comes from ComputeRoundedDepth instead of a field. Value6 and
    /// Value5 are subtracted with weights 3 and 6.
    /// </summary>
    private static double AdjustedValueOfSextetRecord(this SextetRecord k)
    {
        return ReportMissing(k, StringTable.Text010(), StringTable.ComputeValueName())
            ? 0.0
            : (2.0 * k.Value1 + k.Value2 + 2.0 * k.Value3 + 2.0 * ComputeRoundedDepth(k) - 3.0 * k.Value6 - 6.0 * k.Value5);
    }

    /// <summary>
    /// Has the same field terms as SextetRecord, but with no depth term and lighter subtraction
    /// weights of 1 and 2.
    /// </summary>
    private static double AdjustedValueOfSextetSeries(this SextetSeries k)
    {
        return ReportMissing(k, StringTable.Text010(), StringTable.ComputeValueName()) ? 0.0 : 2.0 * k.Value1 + k.Value2 + 2.0 * k.Value3 - k.Value6 - 2.0 * k.Value5;
    }

    /// <summary>
    /// Example: Value1 to Value3 all 1, Value6 = 2, Value5 = 1 gives 6 - 5 - 5 = -4.
    /// </summary>
    private static double AdjustedValueOfSextetBlock(this SextetBlock k)
    {
        return ReportMissing(k, StringTable.Text010(), StringTable.ComputeValueName()) ? 0.0 : 2.0 * (k.Value1 + k.Value2 + k.Value3) - 2.5 * k.Value6 - 5.0 * k.Value5;
    }

    /// <summary>
    /// Has the same shape as SextetBlock but with weights 1.5 and 3. The same inputs give 6 - 3 - 3
    /// = 0.
    /// </summary>
    private static double AdjustedValueOfSextet(this Sextet k)
    {
        return ReportMissing(k, StringTable.Text010(), StringTable.ComputeValueName()) ? 0.0 : 2.0 * (k.Value1 + k.Value2 + k.Value3) - 1.5 * k.Value6 - 3.0 * k.Value5;
    }

    /// <summary>
    /// Value6 is not part of the sum, and Value5 counts twice.
    /// </summary>
    private static double AdjustedValueOfOctet(this Octet k)
    {
        return ReportMissing(k, StringTable.Text010(), StringTable.ComputeValueName()) ? 0.0 : k.Value1 + k.Value2 + k.Value3 + k.Value4 + 2.0 * k.Value5 - 1.5 * k.Value8 -
               3.0 * k.Value7;
    }

    /// <summary>
    /// Value4 is not read, and Value2 carries weight 3.
    /// </summary>
    private static double AdjustedValueOfSextetTwo(this SextetTwo k)
    {
        return ReportMissing(k, StringTable.Text010(), StringTable.ComputeValueName()) ? 0.0 : 2.0 * k.Value1 + 3.0 * k.Value2 + 2.0 * k.Value3 - 3.0 * k.Value6 -
               6.0 * k.Value5;
    }

    private static double AdjustedValueOfOctetTwo(this OctetTwo k)
    {
        return ReportMissing(k, StringTable.Text010(), StringTable.ComputeValueName()) ? 0.0 : k.Value1 + k.Value2 + k.Value3 + 2.0 * k.Value4 + k.Value5 + k.Value6 - 3.0 * k.Value8 -
               6.0 * k.Value7;
    }

    /// <summary>
    /// The value is Value1 as it stands.
    /// </summary>
    private static double AdjustedValueOfSextetThree(this SextetThree k)
    {
        return ReportMissing(k, StringTable.Text010(), StringTable.ComputeValueName()) ? 0.0 : k.Value1;
    }

    private static double AdjustedValueOfQuartet(this Quartet k)
    {
        // Example: Value1 = 3, Value3 = 1, Value2 = 0.5 gives 2π + 0.5 + 0.025 ≈ 6.808. The 0.025
        // is added even when Value1 equals Value3.
        return ReportMissing(k, StringTable.Text010(), StringTable.ComputeValueName()) ? 0.0 : Math.PI * (k.Value1 - k.Value3) + k.Value2 + 0.025;
    }

    private static double AdjustedValueOfQuintet(this Quintet k)
    {
        // A missing record is reported and valued 0 before either branch reads its fields.
        if (ReportMissing(k, StringTable.Text010(), StringTable.ComputeValueName()))
        {
            return 0.0;
        }

        // When Value2 exceeds a fifth of Value1, Value3 scales the hypotenuse of π(Value1 -
        // Value4) and Value2. Example: Value1 = 10, Value2 = 3, Value4 = 6, Value3 = 1 gives
        // sqrt((4π)² + 9) ≈ 12.92.
        if (k.Value2 > k.Value1 / 5.0)
        {
            return k.Value3 * Math.Pow(Math.Pow(Math.PI * (k.Value1 - k.Value4), 2.0) + Math.Pow(k.Value2, 2.0), 0.5);
        }

        // At or below that threshold Value2 is dropped. Example: Value1 = 10, Value2 = 2, Value3 =
        // 1, Value4 = 6 gives 4π ≈ 12.57.
        return ReportMissing(k, StringTable.Text010(), StringTable.ComputeValueName())
            ? 0.0
            : (k.Value3 * Math.PI * (k.Value1 - k.Value4));
    }

    private static double AdjustedValueOfSextetFour(this SextetFour k)
    {
        return ReportMissing(k, StringTable.Text010(), StringTable.ComputeValueName())
            ? 0.0
            : k.Value1 + 2.0 * k.Value2 + k.Value3 + k.Value4 - 2.0 * k.Value6 - 4.0 * k.Value5;
    }

    private static double AdjustedValueOfLabeledTriple(this LabeledTriple k)
    {
        // Unlike the overloads above, this one makes no ReportMissing check; the length comes
        // straight from Handle.
        return GeometryExtensions3.LengthDynamic(k.Handle);
    }

    private static double LogWarning(this IExtent k)
    {
        // Any extent is valued at 0 after an error is logged.
        Logger.Error(StringTable.UnsupportedExtentMessage());
        return 0.0;
    }

    public static NodeSet ToWeighted(this IPivotBinding k)
    {
        // A null binding and a null extent are each logged with their own message. A present
        // extent goes through ToCurveFromTypeRule, which selects the overload by runtime type.
        if (k == null)
        {
            Logger.Error(StringTable.NullPivotBindingMessage());
            return null;
        }

        if (k.Extent == null)
        {
            Logger.Error(StringTable.NullExtentMessage());
            return null;
        }

        return ToCurveFromTypeRule(k.Extent);
    }

    public static NodeSet ToWeighted(this BatchRecord k)
    {
        // A null record returns null without logging, while a null Seal is logged. The Seal is
        // returned as the result itself.
        if (k == null)
        {
            return null;
        }

        if (k.Seal == null)
        {
            Logger.Error(StringTable.NullSealMessage());
            return null;
        }

        return k.Seal;
    }

    public static NodeSet ToWeighted(this Adjustment k)
    {
        // Follows the same rule as the BatchRecord overload: a null Adjustment returns null
        // silently, and a null Tax is logged.
        if (k == null)
        {
            return null;
        }

        if (k.Tax == null)
        {
            Logger.Error(StringTable.NullTaxMessage());
            return null;
        }

        return k.Tax;
    }

    public static NodeSet ToCurveFromConvertedValue(this ConvertedValue k)
    {
        // Casting to dynamic makes the runtime binder choose among this class's ToWeighted
        // overloads, private ones included, by the actual type of k. If none fits, a
        // RuntimeBinderException is thrown.
        return ToWeighted((dynamic)k);
    }

    private static NodeSet ToCurveFromTypeRule(this AbstractTypeRule k)
    {
        return ToWeighted((dynamic)k);
    }

    private static NodeSet ToCurveFromParentBinding(this IParentBinding k)
    {
        return ToWeighted((dynamic)k);
    }

    private static NodeSet ToWeighted(this PriceQuote k)
    {
        // k is not null-checked here. Unit is returned through an explicit cast to NodeSet.
        if (k.Unit == null)
        {
            Logger.Error(StringTable.NullUnitMessage());
            return null;
        }

        return (NodeSet)k.Unit;
    }

    public static List<Contact> ExtractItems(this IBindingSet k)
    {
        // A null set yields an empty list, but a Root that is not a ConstraintGroup yields null,
        // so callers must handle both. The contacts come from expanding the group's Parent.
        if (k == null)
        {
            Logger.Error(StringTable.NullBindingSetMessage());
            return new List<Contact>();
        }

        if (!(k.Root is ConstraintGroup group))
        {
            Logger.Error(StringTable.NotConstraintGroupMessage());
            return null;
        }

        return ((IEnumerable<Contact>)GeometryExtensions3.ExpandInstrument(group.Parent))
                 .ToList();
    }

    public static List<Contact> ExtractItemsFromR(this IParentBinding k)
    {
        // Follows the same rules as ExtractItems, but tests Parent instead of Root.
        if (k == null)
        {
            Logger.Error(StringTable.NullParentBindingMessage());
            return new List<Contact>();
        }

        if (!(k.Parent is ConstraintGroup group))
        {
            Logger.Error(StringTable.NotConstraintGroupMessage());
            return null;
        }

        return ((IEnumerable<Contact>)GeometryExtensions3.ExpandInstrument(group.Parent))
                 .ToList();
    }

    public static List<Contact> ExtractItemsFromT(this Account k)
    {
        // Every failure here returns null, whether the account is missing, it has no owner, or the
        // owner has no parent. The ?. also turns a null expansion into null.
        if (ReportMissing(k, StringTable.Text010(), StringTable.ExtractItemsName()))
        {
            return null;
        }

        ConstraintGroup owner = k.Owner;
        List<Contact> result;
        if (owner == null)
        {
            result = null;
        }
        else
        {
            Curve2 parent = owner.Parent;
            if (parent == null)
            {
                result = null;
            }
            else
            {
                IEnumerable<Curve2> enumerable = GeometryExtensions3.ExpandInstrument(parent);
                result = ((IEnumerable<Contact>)enumerable)?.ToList();
            }
        }

        return result;
    }

    /// <summary>
    /// The overload is chosen by the runtime type through dynamic dispatch, with the same binder
    /// rules as ToCurveFromConvertedValue.
    /// </summary>
    public static List<Polyline> ToPolylines(this ConversionInput k)
    {
        return ToPolylines((dynamic)k);
    }


    public static NodeSet ToWeighted(this IBindingSet k)
    {
        // The second argument of ResolveSeries is true here, as in the Account and EntryGroup
        // overloads. A series that does not resolve gives null.
        Series series = SeriesExtensions2.ResolveSeries(k, true);
        if (series == null)
        {
            return null;
        }

        return SeriesConversions.ToWeighted(series);
    }


    public static NodeSet ToWeighted(this Account k)
    {
        // Runs the ReportMissing check before resolving, unlike the IBindingSet overload.
        if (ReportMissing(k, StringTable.Text010(), StringTable.ToWeightedName()))
        {
            return null;
        }

        Series series = SeriesExtensions2.ResolveSeries(k, true);
        if (series == null)
        {
            return null;
        }

        return SeriesConversions.ToWeighted(series);
    }


    public static NodeSet ToWeighted(this EntryGroup k)
    {
        if (ReportMissing(k, StringTable.Text010(), StringTable.ToWeightedName()))
        {
            return null;
        }

        // Child series keep their order, and the parent's series is appended after them only when
        // it resolves. The whole list is merged by CombineLedgers, and a null merge returns null.
        Series series = SeriesExtensions2.ResolveSeries(k.Parent, true);
        List<Series> list = k.Children.Select(entry => SeriesExtensions2.ResolveSeries(entry)).ToList();
        if (series != null)
        {
            list.Add(series);
        }

        Series combined = PortfolioAggregator.CombineLedgers(list, null);
        if (combined == null)
        {
            return null;
        }

        return SeriesConversions.ToWeighted(combined);
    }

    private static NodeSet ToWeighted(this EntryList k)
    {
        // The checks run in order. Null list or null Entries give null. An empty list gives an
        // empty NodeSet plus a warning. Samples that all satisfy HasNoDun give null. If only some
        // satisfy IsDunEmpty, a warning is logged and processing continues.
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

        if (k.Entries.All((Sample sample) => sample.HasNoDun()))
        {
            Logger.Error(StringTable.AllEntriesMissingMessage());
            return null;
        }

        if (k.Entries.Any((Sample sample) => sample.IsDunEmpty()))
        {
            Logger.Warning(StringTable.SomeEntriesMissingMessage());
        }

        // The Where is deferred and runs once for each Select. Both sequences therefore see the
        // same samples in the same order, so each Dun stays paired with its DuO.
        IEnumerable<Sample> enumerable = k.Entries.Where(sample => sample.HasDun());
        return SeriesConversions.ToWeighted(enumerable.Select(sample => sample.GetDun()), enumerable.Select(sample => sample.GetDuO()));
    }

    public static Vector3 ToSchedule(this IPivotBinding k)
    {
        // A null binding returns null. An extent that is not a PriceQuote is logged as a warning
        // and gives an offset of 0; otherwise the quote's Amount is used as the offset of Pivot.
        if (k == null)
        {
            Logger.Error(StringTable.NullPivotBindingScheduleMessage());
            return null;
        }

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

    public static List<Polyline> ToPolylines(this IBindingSet k)
    {
        // A null set gives an empty list rather than null. Each edge of Root maps to one polyline
        // through SolveThirdRoot, in edge order.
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
        // Mirrors the IBindingSet overload, but reads the edges of Parent and uses
        // SolveFourthRoot.
        if (k == null)
        {
            Logger.Error(StringTable.NullParentBindingPolylinesMessage());
            return new List<Polyline>();
        }

        return GeometryExtensions3.ToEdges(k.Parent)
                 .Select((Curve2 curve) => curve.SolveFourthRoot())
                 .ToList();
    }
}
