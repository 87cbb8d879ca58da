/*
 * Merges statistical samples, weighted node sets and valued series by grouping entries under the
 * string key that Diagnostics.Cloner.ComputeHash derives from a node and the given config. Each
 * operation has two overloads: one turns editable records into the needed shape through
 * SeriesExtensions2 and forwards, and the other does the keyed merge. A null input logs an error
 * and returns null. In MergeGroups and CombineLedgers, null entries are logged and dropped, and an
 * empty input logs a warning and returns an empty result.
 */
using System.Linq;

namespace Measurement.Aggregation {
    public static class PortfolioAggregator {
        /// <summary>
        /// Null records are dropped before conversion, useWeights is passed to ResolveList for
        /// every record, and the converted groups go to the extension overload below with the same
        /// config.
        /// </summary>
        public static App.Graph2.Graph3 MergeGroups(System.Collections.Generic.IEnumerable<Records4.IEditable> items, bool useWeights = true, App.Contracts3.QueryConfig config = null) {
            if (items == null) {
                Diagnostics.Logger.LogError(Resources.StringTable.ItemsNullError());
                return null;
            } else {
                // The input is enumerated several times here and again after filtering, so it must
                // yield the same records on each pass.
                if (items.Any(item => item == null)) {
                    Diagnostics.Logger.LogWarning(Resources.StringTable.ItemsContainNullWarning());
                    items = items.Where(item => item != null);
                }
                // Because Select is lazy, ResolveList runs again each time the other overload
                // walks the sequence: its null check, its emptiness check and its ToList.
                if (!items.Any()) {
                    Diagnostics.Logger.LogWarning(Resources.StringTable.NoItemsToMergeWarning());
                    return new App.Graph2.Graph3();
                } else return MergeGroups(items.Select(item => SeriesExtensions2.ResolveList(item, useWeights)), config);
            }
        }
        /// <summary>
        /// Flattens the nodes of all groups into one list, merging samples whose Anchor yields the
        /// same key; samples with a key of their own pass through as clones.
        /// </summary>
        public static App.Graph2.Graph3 MergeGroups(this System.Collections.Generic.IEnumerable<App.Graph2.Graph3> groups, App.Contracts3.QueryConfig config = null) {
            if (groups == null) {
                Diagnostics.Logger.LogError(Resources.StringTable.GroupsNullError());
                return null;
            } else {
                if (groups.Any(group => group == null)) {
                    Diagnostics.Logger.LogWarning(Resources.StringTable.GroupsContainNullWarning());
                    groups = groups.Where(group => group != null);
                }
                if (!groups.Any()) {
                    Diagnostics.Logger.LogWarning(Resources.StringTable.NoGroupsToMergeWarning());
                    return new App.Graph2.Graph3();
                } else {
                    // Materialising once gives the nested loops a fixed, indexable list of groups.
                    var groupList = groups.ToList();
                    var keyedSamples = new System.Collections.Generic.Dictionary<string, App.Graph2.Sample>();
                    for(var i = 0; i < groupList.Count; i++) {
                        for(var j = 0; j < groupList[i].Nodes.Count; j++) {
                            var sample = groupList[i].Nodes[j];
                            var key = Diagnostics.Cloner.ComputeHash(sample.Anchor, config, false);
                            // The first sample for a key goes through DeepClone and is stored.
                            // Later matches add every statistic field by field, so Mean 2 and Mean
                            // 3 give 5 and SampleCount 10 and 4 give 14; nothing is averaged or
                            // recomputed.
                            if(keyedSamples.TryGetValue(key, out var existing)) {
                                existing.UpperBound += sample.UpperBound;
                                existing.LowerBound += sample.LowerBound;
                                existing.Mean += sample.Mean;
                                existing.Median += sample.Median;
                                existing.SampleCount += sample.SampleCount;
                                existing.Variance += sample.Variance;
                                existing.StandardDeviation += sample.StandardDeviation;
                                existing.Skewness += sample.Skewness;
                                existing.Kurtosis += sample.Kurtosis;
                            } else existing = Diagnostics.Cloner.DeepClone<App.Graph2.Sample>(sample);
                            // Writing existing back keeps the totals stored even if Sample is a
                            // value type; for a new key it inserts the clone.
                            keyedSamples[key] = existing;
                        }
                    }
                    // The result holds one sample per distinct key.
                    return new App.Graph2.Graph3 {
                        Nodes = keyedSamples.Values.ToList(),
                    };
                }
            }
        }

        /// <summary>
        /// Each record supplies one NodeSet and one weight, both resolved with true. A null items
        /// list passes two nulls and so takes the SetsNullError path. Null records are not filtered
        /// here.
        /// </summary>
        public static App.Graph2.NodeSet WeightedAverage(System.Collections.Generic.IEnumerable<Records4.IEditable> items, App.Contracts3.QueryConfig config = null)
            => WeightedAverage(items?.Select(item => SeriesExtensions2.ResolveData(item, true)), items?.Select(item => SeriesExtensions2.ResolveValue(item, true)), config);
        /// <summary>
        /// Scales each set's element weights by that set's factor, sums them per element key, then
        /// normalises the totals to add up to 1. No null filtering happens here, so each set must
        /// be non-null.
        /// </summary>
        public static App.Graph2.NodeSet WeightedAverage(this System.Collections.Generic.IEnumerable<App.Graph2.NodeSet> sets, System.Collections.Generic.IEnumerable<double> weights, App.Contracts3.QueryConfig config = null) {
            if (sets == null) {
                Diagnostics.Logger.LogError(Resources.StringTable.SetsNullError());
                return null;
            } else if (weights == null) {
                Diagnostics.Logger.LogError(Resources.StringTable.WeightsNullError());
                return null;
            } else {
                var setList = sets.ToList();
                var weightList = weights.ToList();
                // Sets and factors pair by position, so the counts must match, and each set's
                // Weights must have an entry for every index of its Elements.
                if (!(setList.Count == weightList.Count)) {
                    Diagnostics.Logger.LogError(Resources.StringTable.SetWeightCountMismatchError());
                    return null;
                } else if (setList.Count == 0) return new App.Graph2.NodeSet(new System.Collections.Generic.List<App.Graph2.Node>(), new System.Collections.Generic.List<double>());
                else {
                    var dic = new System.Collections.Generic.Dictionary<string, System.Tuple<App.Graph2.Node, double>>();
                    for(var i = 0; i < setList.Count; i++) {
                        var factor = weightList[i];
                        for(var j = 0; j < setList[i].Elements.Count; j++) {
                            var part = setList[i].Elements[j];
                            // For example, set A with factor 2 holding x at 0.5, and set B with
                            // factor 1 holding x at 1 and y at 1, give x = 1 + 1 = 2 and y = 1.
                            var value = setList[i].Weights[j] * factor;
                            var key = Diagnostics.Cloner.ComputeHash(part, config, false);
                            System.Tuple<App.Graph2.Node, double> tuple;
                            // The first Node seen for a key stays as its representative; Tuple is
                            // immutable, so a new tuple carries the running sum.
                            if(dic.TryGetValue(key, out tuple)) tuple = new System.Tuple<App.Graph2.Node, double>(tuple.Item1, tuple.Item2 + value);
                            else tuple = new System.Tuple<App.Graph2.Node, double>(part, value);
                            dic[key] = tuple;
                        }
                    }
                    // Multiplying by the reciprocal of the total makes the shares sum to 1: with
                    // the totals above, 1/3 turns x into 0.667 and y into 0.333. A zero total
                    // makes the factor non-finite, so the shares come out non-finite too.
                    var summedMaterials = 1 / dic.Sum(entry => entry.Value.Item2);
                    return new App.Graph2.NodeSet(dic.Values.Select(entry => entry.Item1), dic.Values.Select(entry => entry.Item2 * summedMaterials));
                }
            }
        }

        /// <summary>
        /// Mirrors the record overload of MergeGroups but resolves each record with ResolveSeries;
        /// an empty input yields an empty Series rather than null.
        /// </summary>
        public static App.Graph2.Series CombineLedgers(System.Collections.Generic.IEnumerable<Records4.IEditable> items, bool useWeights = true, App.Contracts3.QueryConfig config = null) {
            if (items == null) {
                Diagnostics.Logger.LogError(Resources.StringTable.ItemsNullError());
                return null;
            } else {
                if (items.Any(item => item == null)) {
                    Diagnostics.Logger.LogWarning(Resources.StringTable.ItemsContainNullWarning());
                    items = items.Where(item => item != null);
                }
                if (!items.Any()) {
                    Diagnostics.Logger.LogWarning(Resources.StringTable.NoItemsToCombineWarning());
                    return new App.Graph2.Series(new System.Collections.Generic.List<App.Graph2.Node>(), new System.Collections.Generic.List<double>());
                } else return CombineLedgers(items.Select(item => SeriesExtensions2.ResolveSeries(item, useWeights)), config);
            }
        }
        /// <summary>
        /// Sums the Values of points that share a key across all ledgers, with no weighting or
        /// normalisation. Points and Values pair by index, so Values needs an entry for each point.
        /// </summary>
        public static App.Graph2.Series CombineLedgers(System.Collections.Generic.IEnumerable<App.Graph2.Series> ledgers, App.Contracts3.QueryConfig config = null) {
            if (ledgers == null) {
                Diagnostics.Logger.LogError(Resources.StringTable.SeriesNullError());
                return null;
            } else {
                if (ledgers.Any(ledger => ledger == null)) {
                    Diagnostics.Logger.LogWarning(Resources.StringTable.SeriesContainNullWarning());
                    ledgers = ledgers.Where(ledger => ledger != null);
                }
                if (!ledgers.Any()) {
                    Diagnostics.Logger.LogWarning(Resources.StringTable.NoSeriesToCombineWarning());
                    return new App.Graph2.Series(new System.Collections.Generic.List<App.Graph2.Node>(), new System.Collections.Generic.List<double>());
                } else {
                    var ledgerList = ledgers.ToList();
                    var dic = new System.Collections.Generic.Dictionary<string, System.Tuple<App.Graph2.Node, double>>();
                    for(var i = 0; i < ledgerList.Count; i++) {
                        for(var j = 0; j < ledgerList[i].Points.Count; j++) {
                            var part = ledgerList[i].Points[j];
                            var value = ledgerList[i].Values[j];
                            var key = Diagnostics.Cloner.ComputeHash(part, config, false);
                            System.Tuple<App.Graph2.Node, double> tuple;
                            // For example, one ledger with x at 3 and another with x at 4 and y at
                            // 1 give x = 7 and y = 1; the first point seen for a key represents
                            // it.
                            if(dic.TryGetValue(key, out tuple)) tuple = new System.Tuple<App.Graph2.Node, double>(tuple.Item1, tuple.Item2 + value);
                            else tuple = new System.Tuple<App.Graph2.Node, double>(part, value);
                            dic[key] = tuple;
                        }
                    }
                    return new App.Graph2.Series(dic.Values.Select(entry => entry.Item1), dic.Values.Select(entry => entry.Item2));
                }
            }
        }
    }
}
