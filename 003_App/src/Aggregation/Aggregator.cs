/*
 * Merges the entries of several results into one collection, treating entries as the same when
 * Cloner.xa91069147f9bd924 returns the same string key for them and the optional QueryOptions.
 * Three kinds are merged: record sets, where the numeric fields of Portfolio3 holdings are added
 * together; weighted sets, where weights are scaled per set and then normalized; and series, where
 * values are added. The DataSource overloads turn each result into a collection through
 * MeasurementExtensions and pass it to the matching collection overload. Most entry points log and
 * return null for a null argument, drop null elements with a warning, and return an empty
 * container when nothing is left.
 */
using Contouring.Text;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using x0656fa0a0eba7c1b;
using Geometry.Model;
using Bundles;
using Portfolio;
using Elements;
using App.Core;
using RecordContracts;

namespace Aggregation
{
    /// <summary>
    /// Provides static methods for aggregating results.
    /// </summary>
    public static class Aggregator
    {
        // ────────────────────────────────────────────────────────────────────
        // Record aggregation
        // ────────────────────────────────────────────────────────────────────

        /// <summary>
        /// Aggregates results into a single record set.
        /// </summary>
        /// <param name="results">Results to aggregate.</param>
        /// <param name="aggregateFractions">
        /// Passed on when each result is converted to its record set.
        /// Default: true.
        /// </param>
        public static Portfolio3 CombineRecords (IEnumerable<DataSource> results, bool aggregateFractions = true, QueryOptions dataRestrictions = null)
        {
            // A null sequence is reported as an error and yields null, while an empty one yields
            // an empty Portfolio3, so callers can tell bad input from nothing to combine.
            if (results == null)
            {
                Logger.LogError(StringTable.aiV());
                return null;
            }

            // The sequence is enumerated again by each later Any, Where and Select, so a lazily
            // produced sequence runs several times.
            if (results.Any (n => n == null))
            {
                Logger.LogWarning(StringTable.aiv());
                results = results.Where (c => c != null);
            } 

            if (!results.Any ())
            {
                Logger.LogWarning(StringTable.aiW());
                return new Portfolio3();
            }

            // Select is lazy, so GetCollection runs only when the other overload enumerates, and
            // any null it returns is dropped there with a warning.
            return CombineRecords (results.Select (c => MeasurementExtensions.GetCollection (c, aggregateFractions)), dataRestrictions);
        }

        /// <summary>
        /// Aggregates record sets by summing the settings that share a key.
        /// </summary>
        public static Portfolio3 CombineRecords (IEnumerable<Portfolio3> counts, QueryOptions dataRestrictions = null)
        {
            if (counts == null)
            {
                Logger.LogError(StringTable.aiw());
                return null;
            }

            if (counts.Any(n => n == null))
            {
                Logger.LogWarning(StringTable.aiX());
                counts = counts.Where(c => c != null);
            }
                
            if (!counts.Any())
            {
                Logger.LogWarning(StringTable.aix());
                return new Portfolio3();
            }

            // The sequence is materialized once so the nested loops can index it by position.
            var countList = counts.ToList();
            var dic = new Dictionary<string, OscillatorSettings>();
            for (int g = 0; g < countList.Count; g++)
            {
                for (int h = 0; h < countList[g].Holdings.Count; h++)
                {
                    var item = countList[g].Holdings[h];
                    // Holdings whose sources give equal keys are merged into one entry, so the key
                    // decides what counts as a duplicate.
                    string key = Cloner.xa91069147f9bd924(item.Source, dataRestrictions, false);
                    OscillatorSettings summed;
                    // For a repeated key all nine numeric fields, including Period and Multiplier,
                    // are added; for example LowerBand values 1 and 2 under the same key give 3.
                    if (dic.TryGetValue(key, out summed))
                    {
                        summed.LowerBand += item.LowerBand;
                        summed.UpperBand += item.UpperBand;
                        summed.MiddleBand += item.MiddleBand;
                        summed.Threshold += item.Threshold;
                        summed.Period += item.Period;
                        summed.Multiplier += item.Multiplier;
                        summed.SignalLevel += item.SignalLevel;
                        summed.MinValue += item.MinValue;
                        summed.MaxValue += item.MaxValue;
                    }
                    else
                        summed = Cloner.x57287637d2b95144<OscillatorSettings>(item);

                    // For a new key this is the insertion; for an existing key it stores the
                    // summed entry back under the same key.
                    dic[key] = summed;
                }
            }

            // The order of the returned holdings follows dictionary enumeration, which the
            // language does not promise to match input order.
            return new Portfolio3 { Holdings = dic.Values.ToList () };
        }

        // ────────────────────────────────────────────────────────────────────
        // Weighted set aggregation
        // ────────────────────────────────────────────────────────────────────

        /// <summary>
        /// Aggregates the weighted sets of the results.
        /// Each set is weighted by its result's sum.
        /// </summary>
        public static HoldingSet CombineWeighted (
            IEnumerable<DataSource> results,
            QueryOptions dataRestrictions = null)
            => CombineWeighted (
                results.Select (c => MeasurementExtensions.GetBundle (c, true)),
                results.Select (c => MeasurementExtensions.GetSum (c, true)),
                dataRestrictions);

        /// <summary>
        /// Aggregates weighted sets.
        /// Each set is weighted by its corresponding fraction value.
        /// </summary>
        public static HoldingSet CombineWeighted (
            IEnumerable<HoldingSet> results,
            IEnumerable<double> fractions,
            QueryOptions dataRestrictions = null)
        {
            // Unlike the record overloads, null elements are not filtered here; only the two
            // sequences themselves are checked.
            if (results == null)
            {
                Logger.LogError(StringTable.aiY());
                return null;
            }
            if (fractions == null)
            {
                Logger.LogError(StringTable.aiy());
                return null;
            }

            // Both sequences are materialized once, so their counts can be compared and set i
            // paired with fraction i by index.
            var resultList = results.ToList();
            var fractionList = fractions.ToList();

            if (resultList.Count != fractionList.Count)
            {
                Logger.LogError(StringTable.aiZ());
                return null;
            }

            // Two empty sequences pass the count check and give an empty set instead of reaching
            // the normalization below.
            if (resultList.Count == 0)
                return new HoldingSet(new List<Holding>(), new List<double>());

            // Aggregate results by key
            var aggregated = new Dictionary<string, Tuple<Holding, double>>();
            for (int i = 0; i < resultList.Count; i++)
            {
                // The fraction of set i scales every item weight in that set.
                double weight = fractionList[i];
                for (int j = 0; j < resultList[i].Items.Count; j++)
                {
                    Holding result = resultList[i].Items[j];
                    // Items[j] is paired with Weights[j] by index; an item weight of 0.5 in a set
                    // with fraction 4 contributes 2.
                    double weightedFraction = resultList[i].Weights[j] * weight;

                    string key = Cloner.xa91069147f9bd924(result, dataRestrictions, false);
                    Tuple<Holding, double> existing;
                    // A repeated key keeps the first Holding seen and only adds the new weighted
                    // fraction to its running total.
                    if (aggregated.TryGetValue(key, out existing))
                        existing = new Tuple<Holding, double>(existing.Item1, existing.Item2 + weightedFraction);
                    else
                        existing = new Tuple<Holding, double>(result, weightedFraction);
                    aggregated[key] = existing;
                }
            }

            // Normalize by total weight to preserve fraction semantics
            double totalWeight = aggregated.Sum(kvp => kvp.Value.Item2);
            // Dividing by the total makes the returned weights sum to 1; totals of 2 and 6 become
            // 0.25 and 0.75.
            double normFactor = 1.0 / totalWeight;
            return new HoldingSet(
                aggregated.Values.Select(v => v.Item1),
                aggregated.Values.Select(v => v.Item2 * normFactor));
        }

        // ────────────────────────────────────────────────────────────────────
        // Series aggregation
        // ────────────────────────────────────────────────────────────────────

        /// <summary>
        /// Aggregates the series of the results.
        /// </summary>
        public static DataSeries CombineSeries (
            IEnumerable<DataSource> results,
            bool sumPropertyCounts = true,
            QueryOptions dataRestrictions = null)
        {
            if (results == null)
            {
                Logger.LogError(StringTable.aiV());
                return null;
            }

            if (results.Any (n => n == null))
            {
                Logger.LogWarning(StringTable.aiv());
                results = results.Where (c => c != null);
            }

            if (!results.Any ())
            {
                // An input with only null results gives an empty series rather than null.
                Logger.LogWarning(StringTable.aiz());
                return new DataSeries (new List<Holding> (), new List<double> ());
            }

            // The sumPropertyCounts flag only affects how GetSequence builds each series; merging
            // is done by the other overload.
            return CombineSeries (results.Select (c => MeasurementExtensions.GetSequence (c, sumPropertyCounts)), dataRestrictions);
        }

        /// <summary>
        /// Aggregates series.
        /// Values are simply summed.
        /// </summary>
        public static DataSeries CombineSeries (
            IEnumerable<DataSeries> results,
            QueryOptions dataRestrictions = null)
        {
            // Same guards as the DataSource overload, but with their own log messages.
            if (results == null)
            {
                Logger.LogError(StringTable.aJA());
                return null;
            }

            if (results.Any (n => n == null))
            {
                Logger.LogWarning(StringTable.aJa());
                results = results.Where (c => c != null);
            }

            if (!results.Any ())
            {
                Logger.LogWarning(StringTable.aJB());
                return new DataSeries (new List<Holding> (), new List<double> ());
            }

            // Materialized once so the loops can index each series by position.
            var resList = results.ToList ();

            // Aggregate by summing values per key
            var aggregated = new Dictionary<string, Tuple<Holding, double>> ();

            for (int i = 0; i < resList.Count; i++)
            {
                for (int j = 0; j < resList[i].Points.Count; j++)
                {
                    Holding mat = resList[i].Points[j];
                    // Points[j] and Values[j] are paired by index within each series.
                    double count = resList[i].Values[j];

                    string key = Cloner.xa91069147f9bd924( mat, dataRestrictions, false );

                    // Matching keys add their values, so values 3 and 5 for the same key give 8;
                    // unlike CombineWeighted nothing is scaled or normalized afterward.
                    if (aggregated.TryGetValue (key, out var existing))
                    {
                        // Add the value to the existing entry
                        aggregated[key] = new Tuple<Holding, double>(existing.Item1, existing.Item2 + count);
                    }
                    else
                    {
                        // First instance of this key
                        aggregated[key] = new Tuple<Holding, double>(mat, count);
                    }
                }
            }

            // Convert back to separate lists (no averaging, just sums)
            return new DataSeries (
                aggregated.Values.Select (x => x.Item1),
                aggregated.Values.Select (x => x.Item2));
        }
    }
}
