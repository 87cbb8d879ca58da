/*
 * Aggregates numeric values and resolves a DataSource into a series, holding set, portfolio or
 * sum. AggregateSeries filters ICopyable values by runtime type and by a zero threshold, then
 * reduces them by the chosen AggregateKind, with withinTolerance guarding the tolerant average.
 * GetCollection, GetBundle, GetSequence and GetSum each walk a ladder of routes. The first route,
 * used only when mustConvert is set and the source is IResettable, is a clone of the source as a
 * DataSeries. The rest are values stored on the source under keys read through Logger.TryGetValue,
 * converted between shapes as needed. JoinRecords pairs holdings with candidates by name, or else
 * by shared entry type and label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aggregation2;
using App.Core;
using App.Data;
using App.Portfolio;
using Charting.Panels;
using Contouring.Text;
using Diagnostics2;

namespace Aggregation
{
  public static class MeasurementExtensions
  {
    /// <summary>
    /// False for a null holding, a NaN Rate or any NaN ICopyable entry. Otherwise it is true only
    /// if every ICopyable entry lies within tolerance of Rate: with Rate 2.0, a value of 2.0000005
    /// passes at 1E-06. A holding with no ICopyable entries yields true.
    /// </summary>
    public static bool AllWithinTolerance(this Holding c, double tolerance = 1E-06)
    {
      if (c == null)
        return false;
      if (double.IsNaN(c.Rate))
      {
        Logger.LogWarning(StringTable.AggregationText1());
        return false;
      }
      foreach (ICopyable item in c.Entries.OfType<ICopyable>())
      {
        if (double.IsNaN(item.Value))
        {
          Logger.LogWarning(StringTable.AggregationText2() + item.GetType().Name + StringTable.AggregationText3());
          return false;
        }
        if (Math.Abs(item.Value - c.Rate) > tolerance)
          return false;
      }
      return true;
    }

    public static double GetValue(this Holding c)
    {
      if (c == null)
        return double.NaN;
      return c.Rate;
    }

    /// <summary>
    /// Returns NaN, logging only when log is true, in several cases: null or empty input, an
    /// unusable FilterType, no type match without UseAllOnNoMatch, nothing above ZeroThreshold, or
    /// a rejected tolerant average. A null options argument falls back to a new AggregateOptions
    /// with its defaults.
    /// </summary>
    public static double AggregateSeries(this IEnumerable<ICopyable> c, AggregateOptions b, bool log = true)
    {
      List<ICopyable> result;
      if (c == null)
      {
        if (log)
          Logger.LogError(StringTable.AggregationText4());
        return double.NaN;
      }
      List<ICopyable> list = c.ToList();
      if (list.Count == 0)
      {
        if (log)
          Logger.LogWarning(StringTable.AggregationText5());
        return double.NaN;
      }
      b = b ?? new AggregateOptions();
      Type types = b.FilterType;
      // A FilterType not assignable to ICopyable is rejected because no element could match it.
      // Matching uses each element's runtime type, so subtypes of FilterType are kept.
      if (types == null)
      {
        result = list;
      }
      else if (typeof(ICopyable).IsAssignableFrom(types))
      {
        result = list.Where(x => types.IsAssignableFrom(x.GetType())).ToList();
        if (result.Count == 0)
        {
          // With UseAllOnNoMatch the filter is dropped with a warning and every element is used;
          // otherwise the call ends with NaN.
          if (b.UseAllOnNoMatch)
          {
            if (log)
              Logger.LogWarning(StringTable.AggregationText6() + types.Name + StringTable.AggregationText7());
            result = list;
          }
          else
          {
            if (log)
              Logger.LogWarning(StringTable.AggregationText6() + types.Name + StringTable.AggregationText8());
            return double.NaN;
          }
        }
      }
      else
      {
        if (log)
          Logger.LogError(StringTable.AggregationText9());
        return double.NaN;
      }
      List<double> list1 = result.Select(x => x.Value).ToList();
      // Values at or below ZeroThreshold are dropped, negatives included, so {0, 2, 4} at 1E-06
      // becomes {2, 4}. If no value is above the threshold the result is NaN.
      if (b.FilterOutliers)
      {
        if (list1.All(x => x <= b.ZeroThreshold))
        {
          if (log)
            Logger.LogWarning(StringTable.AggregationText10());
          return double.NaN;
        }
        list1 = list1.Where(x => x > b.ZeroThreshold).ToList();
      }
      // A lone remaining value is returned before Approach is read, so TolerantAverage never
      // rejects a single value.
      if (list1.Count == 1)
        return list1[0];
      switch (b.Approach)
      {
        case AggregateKind.Average:
          return list1.Average();
        case AggregateKind.Maximum:
          return list1.Max();
        case AggregateKind.Minimum:
          return list1.Min();
        // TolerantAverage and any unlisted kind average only values that agree within
        // RelativeTolerance. For {2, 4} the spread is 2 over a midpoint of 3, about 0.67, which is
        // above 0.001, so the result is NaN.
        case AggregateKind.TolerantAverage:
        default:
          if (withinTolerance(list1, b.RelativeTolerance, b.ZeroThreshold))
            return list1.Average();
          if (log)
            Logger.LogWarning(StringTable.AggregationText11());
          return double.NaN;
      }
    }

    /// <summary>
    /// Compares the spread to the midpoint: min 1.0 and max 1.0005 give 0.0005 / 1.00025, below
    /// 0.001, so true. A maximum under i counts as agreement, which keeps the division away from a
    /// near-zero midpoint. Min and Max need at least one value, and the only caller passes two or
    /// more.
    /// </summary>
    private static bool withinTolerance(IEnumerable<double> c, double t, double i = 1E-06)
    {
      double val1 = c.Min();
      double num = c.Max();
      if (num < i)
        return true;
      double val2 = (val1 + num) / 2.0;
      return (num - val1) / val2 < t;
    }

    /// <summary>
    /// Clones the source as a DataSeries, then fills Mode with its holding-set conversion and
    /// Tension with the sum of its Values. Returns null when the source or the clone is null.
    /// </summary>
    public static CurveSettings ToProfileResult(this IResettable c)
    {
      if (c == null)
      {
        Logger.LogError(StringTable.AggregationText12());
        return null;
      }
      DataSeries series = Cloner.CloneAs<DataSeries>(c, null);
      if (series == null)
        return null;
      return new CurveSettings()
      {
        Mode = WeightedConversions.ToHoldingSet(series),
        Tension = SumSequence(series)
      };
    }

    /// <summary>
    /// Route order is the converted clone (only with mustConvert), then a stored portfolio, then a
    /// stored series, then a stored holding set paired with a stored amount. Logs and returns null
    /// when none applies.
    /// </summary>
    public static Portfolio3 GetCollection(this DataSource c, bool mustConvert = true)
    {
      if (c == null)
      {
        Logger.LogError(StringTable.AggregationText13());
        return null;
      }
      Portfolio3 instance;
      DataSeries converted;
      if (mustConvert && c.TryConvertSeries(out converted))
        return WeightedConversions.ToPortfolio(converted);
      if (c.TryGetPortfolio(out instance))
        return instance;
      DataSeries series;
      if (c.TryGetSeries(out series))
        return WeightedConversions.ToPortfolio(series);
      HoldingSet set;
      double amount;
      if (c.TryGetHoldingSet(out set) && c.TryGetAmount(out amount))
        return WeightedConversions.ToPortfolio(WeightedConversions.ToDataSeries(set, amount));
      Logger.LogError(string.Format(StringTable.AggregationText14(), (object) c.GetType()));
      return null;
    }

    /// <summary>
    /// Reports whether anything was stored under the key; value is that object as Portfolio3, or
    /// null if it has another type.
    /// </summary>
    private static bool TryGetPortfolio(this DataSource c, out Portfolio3 value)
    {
      object stored;
      bool found = Logger.TryGetValue((object) c, StringTable.AggregationText15(), out stored);
      value = stored as Portfolio3;
      return found;
    }

    /// <summary>
    /// Each Combine variant resolves the source through the matching getter with the same
    /// mustConvert and forwards the result and flags to WeightedExtensions.Combine. A null source
    /// returns null without logging.
    /// </summary>
    public static Portfolio3 CombineCollection(this DataSource c, IEnumerable<Holding> inputTemplate, bool mustConvert = true, bool forceSpotValue = true, bool forceShape = true)
    {
      if (c == null)
        return null;
      return WeightedExtensions.Combine(c.GetCollection(mustConvert), inputTemplate, forceSpotValue, forceShape);
    }

    public static HoldingSet CombineBundle(this DataSource c, IEnumerable<Holding> inputTemplate, bool mustConvert = true, bool forceSpotValue = true, bool forceShape = true)
    {
      if (c == null)
        return null;
      return WeightedExtensions.Combine(c.GetBundle(mustConvert), inputTemplate, forceSpotValue, forceShape);
    }

    public static DataSeries CombineSequence(this DataSource c, IEnumerable<Holding> inputTemplate, bool mustConvert = true, bool forceSpotValue = true, bool forceShape = true)
    {
      if (c == null)
        return null;
      return WeightedExtensions.Combine(c.GetSequence(mustConvert), inputTemplate, forceSpotValue, forceShape);
    }

    /// <summary>
    /// Multiplies each point's Rate by the entry at the same position in Values and sums the
    /// products; Zip stops at the shorter sequence. A null source gives 0.0 and a failed lookup
    /// gives NaN. NaN rates are logged by point name and give NaN, while zero rates only cause a
    /// warning.
    /// </summary>
    public static double SumWeighted(this DataSource c)
    {
      if (c == null)
      {
        Logger.LogError(StringTable.AggregationText16());
        return 0.0;
      }
      DataSeries test = c.GetSequence(true);
      if (test == null)
        return double.NaN;
      if (test.Points.Any(x => double.IsNaN(x.Rate)))
      {
        Logger.LogError(StringTable.AggregationText17() + string.Join(StringTable.GetString220(), test.Points.Where(x => double.IsNaN(x.Rate)).Select(x => x.Name)) + StringTable.GetString96());
        return double.NaN;
      }
      if (test.Points.Any(x => x.Rate == 0.0))
        Logger.LogWarning(StringTable.AggregationText18() + string.Join(StringTable.GetString220(), test.Points.Where(x => x.Rate == 0.0).Select(x => x.Name)) + StringTable.GetString96());
      return test.Points.Zip(test.Values, (x, weight) => x.Rate * weight).Sum();
    }

    /// <summary>
    /// Returns one entry per holding in c, in order, holding its unique match from t or null; an
    /// empty or null t gives c.Count nulls. Both indexes are built once: candidates by Name, and
    /// candidates by each entry's runtime type plus Label.
    /// </summary>
    public static List<Holding> JoinRecords(this List<Holding> c, List<Holding> t)
    {
      if (Cloner.IsNullOrEmpty<Holding>(c, StringTable.GetString1(), StringTable.AggregationText19()))
        return null;
      if (t == null || !t.Any())
      {
        Logger.LogWarning(StringTable.AggregationText20());
        return Enumerable.Repeat<Holding>(null, c.Count).ToList();
      }
      ILookup<string, Holding> familyNameLookup = t.ToLookup(x => x.Name);
      Dictionary<Tuple<Type, string>, List<Holding>> descriptionMatches = new Dictionary<Tuple<Type, string>, List<Holding>>();
      foreach (Holding holding in t)
      {
        foreach (Candidate property in holding.Entries)
        {
          Tuple<Type, string> key = new Tuple<Type, string>(property.GetType(), property.Label);
          if (descriptionMatches.ContainsKey(key))
            descriptionMatches[key].Add(holding);
          else
            descriptionMatches[key] = new List<Holding>()
            {
              holding
            };
        }
      }
      return c.Select(f => f.selectBestMatch(familyNameLookup, descriptionMatches)).ToList();
    }

    /// <summary>
    /// Name matches win and are never scored. Only without one are candidates gathered through
    /// shared type-and-label entries, reduced to one per name, and kept if they share the highest
    /// positive score. Exactly one survivor is returned. None or several log a warning and give
    /// null, so duplicate names in t also give null.
    /// </summary>
    private static Holding selectBestMatch(this Holding f, ILookup<string, Holding> familyNameLookup, Dictionary<Tuple<Type, string>, List<Holding>> descriptionMatches)
    {
      List<Holding> list1 = familyNameLookup[f.Name].ToList();
      if (list1.Count == 0)
      {
        foreach (Candidate property in f.Entries)
        {
          Tuple<Type, string> key = new Tuple<Type, string>(property.GetType(), property.Label);
          List<Holding> collection;
          if (descriptionMatches.TryGetValue(key, out collection))
            list1.AddRange(collection);
        }
        list1 = list1.GroupBy(x => x.Name).Select(x => x.First()).ToList();
        IGrouping<int, Holding> source = list1.GroupBy(x => x.getScoreAgainst(f)).Where(x => x.Key > 0).OrderByDescending(x => x.Key).FirstOrDefault();
        List<Holding> holdingList;
        if (source == null)
          holdingList = null;
        else
          holdingList = source.ToList();
        list1 = holdingList ?? new List<Holding>();
      }
      if (list1.Count == 1)
        return list1[0];
      if (list1.Count == 0)
      {
        Logger.LogWarning(StringTable.AggregationText21() + f.Name);
        return null;
      }
      Logger.LogWarning(StringTable.AggregationText22() + f.Name + StringTable.AggregationText23() + string.Join(StringTable.GetString168(), list1.Select(x => x.Name)) + StringTable.AggregationText24());
      return null;
    }

    /// <summary>
    /// Adds one for each entry of f whose runtime type appears in got with an equal Label. A shared
    /// type without a matching label returns -1 at once, which excludes the candidate, while types
    /// missing from got add nothing.
    /// </summary>
    private static int getScoreAgainst(this Holding f, Holding got)
    {
      int num = 0;
      ILookup<Type, Candidate> lookup = ((IEnumerable<Candidate>) got.Entries).ToLookup(x => x.GetType());
      foreach (Candidate property1 in f.Entries)
      {
        string name = property1.Label;
        Type type = property1.GetType();
        IEnumerable<Candidate> source = lookup[type];
        if (source.Any())
        {
          if (source.Any(x => x.Label == name))
            ++num;
          else
            return -1;
        }
      }
      return num;
    }

    /// <summary>
    /// Same ladder as GetCollection, except that a stored holding set comes before a series or
    /// portfolio and needs no amount.
    /// </summary>
    public static HoldingSet GetBundle(this DataSource c, bool mustConvert = true)
    {
      if (c == null)
      {
        Logger.LogError(StringTable.AggregationText25());
        return null;
      }
      HoldingSet instance;
      DataSeries converted;
      if (mustConvert && c.TryConvertSeries(out converted))
        return WeightedConversions.ToHoldingSet(converted);
      if (c.TryGetHoldingSet(out instance))
        return instance;
      DataSeries series;
      if (c.TryGetSeries(out series))
        return WeightedConversions.ToHoldingSet(series);
      Portfolio3 portfolio;
      if (c.TryGetPortfolio(out portfolio))
        return WeightedConversions.ToHoldingSet(portfolio);
      Logger.LogError(string.Format(StringTable.AggregationText26(), (object) c.GetType()));
      return null;
    }

    private static bool TryGetHoldingSet(this DataSource c, out HoldingSet value)
    {
      object stored;
      bool found = Logger.TryGetValue((object) c, StringTable.AggregationText32(), out stored);
      value = stored as HoldingSet;
      return found;
    }

    /// <summary>
    /// Falls through from the converted clone to a stored amount, then a stored series sum, then
    /// the UpperBand total of a stored portfolio; NaN otherwise.
    /// </summary>
    public static double GetSum(this DataSource c, bool mustConvert = true)
    {
      if (c == null)
      {
        Logger.LogError(StringTable.AggregationText27());
        return double.NaN;
      }
      double instance;
      DataSeries converted;
      if (mustConvert && c.TryConvertSeries(out converted))
        return SumSequence(converted);
      if (c.TryGetAmount(out instance))
        return instance;
      DataSeries series;
      if (c.TryGetSeries(out series))
        return SumSequence(series);
      Portfolio3 portfolio;
      if (c.TryGetPortfolio(out portfolio))
        return SumCollection(portfolio);
      Logger.LogError(string.Format(StringTable.AggregationText28(), (object) c.GetType()));
      return double.NaN;
    }

    public static double SumSequence(this DataSeries c)
    {
      if (c == null)
      {
        Logger.LogError(StringTable.AggregationText29());
        return double.NaN;
      }
      return ((IEnumerable<double>) c.Values).Sum();
    }

    public static double SumCollection(this Portfolio3 c)
    {
      if (c == null)
      {
        Logger.LogError(StringTable.AggregationText30());
        return double.NaN;
      }
      return ((IEnumerable<OscillatorSettings>) c.Holdings).Sum(x => x.UpperBand);
    }

    /// <summary>
    /// A found object is unboxed as double; when nothing is found, value is NaN.
    /// </summary>
    private static bool TryGetAmount(this DataSource c, out double value)
    {
      object stored;
      bool found = Logger.TryGetValue((object) c, StringTable.AggregationText31(), out stored);
      value = found ? (double) stored : double.NaN;
      return found;
    }

    /// <summary>
    /// Tries the converted clone, then a stored series, then a stored portfolio, then a stored
    /// holding set with a stored amount.
    /// </summary>
    public static DataSeries GetSequence(this DataSource c, bool mustConvert = true)
    {
      if (c == null)
      {
        Logger.LogError(StringTable.AggregationText13());
        return null;
      }
      DataSeries instance;
      if (mustConvert && c.TryConvertSeries(out instance))
        return instance;
      if (c.TryGetSeries(out instance))
        return instance;
      Portfolio3 portfolio;
      if (c.TryGetPortfolio(out portfolio))
        return WeightedConversions.ToDataSeries(portfolio);
      HoldingSet set;
      double amount;
      if (c.TryGetHoldingSet(out set) && c.TryGetAmount(out amount))
        return WeightedConversions.ToDataSeries(set, amount);
      Logger.LogError(string.Format(StringTable.AggregationText14(), (object) c.GetType()));
      return null;
    }

    private static bool TryGetSeries(this DataSource c, out DataSeries value)
    {
      object stored;
      bool found = Logger.TryGetValue((object) c, StringTable.AggregationText33(), out stored);
      value = stored as DataSeries;
      return found;
    }

    /// <summary>
    /// Works only for IResettable sources. A null clone counts as failure, so callers move on to
    /// the stored-value routes.
    /// </summary>
    private static bool TryConvertSeries(this DataSource c, out DataSeries value)
    {
      value = null;
      IResettable resettable = (object) c as IResettable;
      if (resettable != null)
      {
        value = Cloner.CloneAs<DataSeries>(resettable, null);
        if (value != null)
        {
          Logger.LogInfo(StringTable.AggregationText34());
          return true;
        }
      }
      return false;
    }
  }
}
