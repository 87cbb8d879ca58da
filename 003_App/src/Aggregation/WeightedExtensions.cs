/*
 * Extension methods that fill in holdings from a pool of source holdings, attach candidates to
 * holdings by name, and set a holding's Rate from its entries. Supplement on a holding sequence
 * pairs each holding with a source through JoinRecords and merges each pair with MergeHolding. The
 * HoldingSet, DataSeries and Portfolio3 overloads rebuild their container around the supplemented
 * points. They keep the original weights or band settings by position, so they depend on the
 * sequence overload returning one holding per input in the same order. Inputs are never edited in
 * place: merges, assignments and aggregation each work on shallow or deep copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aggregation2;
using App.Portfolio;
using Contouring.Text;
namespace Aggregation
{
    public static class WeightedExtensions
    {
        /// <summary>
        /// dotsに定義されていないDotをsourcesから補完する
        /// </summary>
        /// <param name="dots"></param>
        /// <param name="sources"></param>
        /// <param name="overwrite"></param>
        /// <param name="byNamespace"></param>
        /// <returns></returns>
        public static IEnumerable<Holding> Supplement(this IEnumerable<Holding> dots, IEnumerable<Holding> sources, bool overwrite = true, bool byNamespace = true)
        {
            //% 除外判定
            if (Diagnostics2.Cloner.IsNullOrEmpty(dots, StringTable.GetString1(), StringTable.SupplementLabel()))
            {
                // A null or empty dots sequence yields null before the sources are looked at.
                return null;
            }

            //? === 補完元がない場合はそのまま返す ======== 
            if (sources == null || sources.Any() == false)
            {
                Diagnostics.Logger.LogWarning(StringTable.NoSourceHoldingsMessage());
                // With no sources, the same dots instance is returned, not a copy.
                return dots;
            }

            //% 置換用の点を用意
            var holdings = dots.ToList();
            // JoinRecords is expected to return one entry per element of holdings in the same order; a
            // null slot means no matching source, and the element is kept as is.
            var matches = MeasurementExtensions.JoinRecords(holdings, sources.ToList());   // matches は holdings と一対一に対応させたリスト

            //% 結果格納リストの準備
            var result = new List<Holding>();

            //% 置換実態
            for (int i = 0; i < holdings.Count; i++)
            {
                // MergeHolding works on a copy, so the holdings in dots stay unchanged even when a
                // match is merged.
                if (matches[i] != null) result.Add(MergeHolding(holdings[i], matches[i], overwrite, byNamespace));
                else result.Add(holdings[i]);
            }

            return result;

        }

        /// <summary>
        /// setに定義されていないDotをsourcesから補完する
        /// </summary>
        /// <param name="set"></param>
        /// <param name="sources"></param>
        /// <param name="overwrite"></param>
        /// <param name="byNamespace"></param>
        /// <returns></returns>
        public static HoldingSet Supplement(this HoldingSet set, IEnumerable<Holding> sources, bool overwrite = true, bool byNamespace = true)
        {
            // A null set returns null without logging, unlike the missing-sources case below.
            if (set == null) return null;
            if (sources == null || sources.Any() == false)
            {
                Diagnostics.Logger.LogWarning(StringTable.NoSourceForSetMessage());
                return set;
            }

            // Weights are reused by position, which holds only while the supplemented items keep
            // the original count and order.
            return new HoldingSet(Supplement(set.Items, sources, overwrite, byNamespace), set.Weights);

        }

        /// <summary>
        /// seriesに定義されていないDotをsourcesから補完する
        /// </summary>
        /// <param name="series"></param>
        /// <param name="sources"></param>
        /// <param name="overwrite"></param>
        /// <param name="byNamespace"></param>
        /// <returns></returns>
        public static DataSeries Supplement(this DataSeries series, IEnumerable<Holding> sources, bool overwrite = true, bool byNamespace = true)
        {
            if (series == null) return null;
            if (sources == null || sources.Any() == false)
            {

                Diagnostics.Logger.LogWarning(StringTable.NoSourceForSeriesMessage());
                return series;
            }

            // Values stay paired with points by index, as in the HoldingSet overload.
            return new DataSeries(Supplement(series.Points, sources, overwrite, byNamespace), series.Values);

        }

        /// <summary>
        /// portfolioに定義されていないDotをsourcesから補完する
        /// </summary>
        /// <param name="portfolio"></param>
        /// <param name="sources"></param>
        /// <param name="overwrite"></param>
        /// <param name="byNamespace"></param>
        /// <returns></returns>
        public static Portfolio3 Supplement(this Portfolio3 portfolio, IEnumerable<Holding> sources, bool overwrite = true, bool byNamespace = true)
        {
            if (portfolio == null) return null;
            if (sources == null || sources.Any() == false)
            {
                Diagnostics.Logger.LogWarning(StringTable.NoSourceForPortfolioMessage());
                return portfolio;
            }

            // Supplement keeps one output per input in order, so supplemented[i] pairs with Holdings[i]. If
            // it returns null, an empty list is used instead.
            var supplemented = Supplement(portfolio.Holdings.Select(holding => holding.Source), sources, overwrite, byNamespace)?.ToList() ?? new List<Holding>();
            // The loop length follows the supplemented list, so a null result from Supplement
            // leaves settings empty and the returned portfolio with no holdings.
            List<OscillatorSettings> settings = new List<OscillatorSettings>();
            for (int i = 0; i < supplemented.Count; i++)
            {
                var holding = portfolio.Holdings[i];
                // Only Source is replaced; every band, threshold, period and limit value is copied
                // from the original holding at the same index.
                var setting = new OscillatorSettings
                {
                    Source = supplemented[i],
                    UpperBand = holding.UpperBand,
                    LowerBand = holding.LowerBand,
                    MiddleBand = holding.MiddleBand,
                    Threshold = holding.Threshold,
                    Multiplier = holding.Multiplier,
                    SignalLevel = holding.SignalLevel,
                    Period = holding.Period,
                    MinValue = holding.MinValue,
                    MaxValue = holding.MaxValue,

                };
                settings.Add(setting);
            }

            // The new portfolio carries only the rebuilt Holdings; nothing else on the input
            // portfolio is copied over.
            return new Portfolio3
            {
                Holdings = settings
            };

        }

        /// <summary>
        /// dotに定義されていない値をsourceから補完する
        /// </summary>
        /// <param name="dot"></param>
        /// <param name="source"></param>
        /// <param name="overwrite"></param>
        /// <param name="byNamespace"></param>
        /// <returns></returns>
        public static Holding MergeHolding(this Holding dot, Holding source, bool overwrite, bool byNamespace)
        {
            if (dot == null)
            {
                Diagnostics.Logger.LogError(StringTable.HoldingNullMessage());
                return null;
            }
            if (source == null)
            {
                Diagnostics.Logger.LogWarning(StringTable.SourceHoldingNullMessage());
                // A null source returns the original dot instance itself, not a copy.
                return dot;
            }

            // A shallow copy would share dot's Entries list, so a new list is made before editing
            // to keep dot intact; the entry objects are still shared. NaN marks an unset Rate,
            // e.g. dot NaN with source 0.4 gives 0.4, and dot 0.2 with source 0.4 gives 0.4 only
            // when overwrite is set; a NaN source rate never replaces a set one.
            var merged = Diagnostics2.Cloner.ShallowCopy<Holding>(dot);
            merged.Entries = new List<Candidate>(dot.Entries);
            //% Weight が入力されていない場合は source から設定
            if (double.IsNaN(merged.Rate))
                merged.Rate = source.Rate;
            //override が指定され、かつ source に weight がある場合は上書き
            else if (overwrite && !double.IsNaN(source.Rate))
                merged.Rate = source.Rate;

            // Entries clash when their exact runtime types match if byNamespace is false, and when
            // their types share a namespace otherwise.
            if (byNamespace == false)
            {
                //% 型を抽出してリストに入れる
                var existing = dot.Entries.Select(x => x.GetType()).ToList();
                //　source のものを追加する
                foreach (var entry in source.Entries)
                {
                    var entryType = entry.GetType();
                    if (overwrite)
                    {
                        //** _Override優先のときは、一回消してから、入れる
                        if (existing.RemoveAll(t => t == entryType) > 0) merged.Entries.RemoveAll(x => x.GetType() == entryType);    // 被ったものは消す
                        merged.Entries.Add(entry);
                    }
                    //** _Override無視のときは、被りさえしなければそのまま入れる
                    else
                    {
                        // existing lists only dot's types and is never updated, so several source
                        // entries of a type absent from dot are all added.
                        if (existing.Contains(entryType) == false) merged.Entries.Add(entry); ;
                    }

                }
            }
            else
            {
                //% 名前空間で評価
                //% 名前空間を抽出してリストに入れる
                var existing = new HashSet<string>(dot.Entries.Select(x => x.GetType().Namespace));
                //　source のものを追加する
                foreach (var entry in source.Entries)
                {
                    var entryNamespace = entry.GetType().Namespace;
                    if (overwrite)
                    {
                        //** _Override優先のときは、一回消してから、入れる
                        if (existing.Remove(entryNamespace)) merged.Entries.RemoveAll(x => x.GetType().Namespace == entryNamespace);    // 被ったものは消す
                        merged.Entries.Add(entry);
                    }
                    //** _Override無視のときは、被りさえしなければそのまま入れる
                    else
                    {
                        // As in the type branch, a namespace already present in dot blocks all
                        // source entries in that namespace.
                        if (existing.Contains(entryNamespace) == false) merged.Entries.Add(entry); ;
                    }
                }
            }
            return merged;
        }

        /// <summary>
        /// 名前が一致する点に<br></br>
        /// 対応する_LEを追加する
        /// </summary>
        /// <param name="dots"></param>
        /// <param name="names"></param>
        /// <param name="candidates"></param>
        /// <returns></returns>
        public static IEnumerable<Holding> AssignCandidates(this IEnumerable<Holding> dots, List<string> names, List<Candidate> candidates)
        {
            //# 名前の数は_LEの数以下であること
            if (names.Count > candidates.Count)
            {
                // More names than candidates cannot be paired, so the call fails with null.
                Diagnostics.Logger.LogError(StringTable.TooManyNamesMessage());
                return null;
            }

            var keptNames = new List<string>(names);
            // Pads names with nulls up to the candidate count, e.g. 2 names and 3 candidates leave
            // the third candidate with no name, so the loop below drops it.
            keptNames.AddRange(new string[candidates.Count - names.Count]);
            var keptCandidates = new List<Candidate>(candidates);

            //※ 空の時は採用しない
            for (int i = keptNames.Count - 1; i >= 0; i--)
            {
                // The loop walks backwards so that RemoveAt does not shift indices it has yet to
                // visit; a blank name drops its paired candidate too.
                if (string.IsNullOrWhiteSpace(keptNames[i]))
                {
                    keptNames.RemoveAt(i);
                    keptCandidates.RemoveAt(i);
                }
            }


            // Names that repeat after blanks are removed fail the call, so each holding name
            // matches at most one candidate.
            if (keptNames.Count != keptNames.Distinct().Count())
            {
                Diagnostics.Logger.LogError(StringTable.DuplicateNamesMessage());
                return null;
            }

            var result = dots.Select(x =>
            {
                //** 名前が一致する点に対応する_LEを追加する
                for (int i = 0; i < keptNames.Count; i++)
                {
                    if (x.Name == keptNames[i])
                    {
                        // A deep copy keeps the input holding's Entries unchanged when the
                        // candidate is appended; holdings with no matching name are returned as
                        // the same instances.
                        var copy = Diagnostics2.Cloner.DeepCopy<Holding>(x);
                        copy.Entries.Add(keptCandidates[i]);
                        return copy;
                    }
                }
                return x;
            });

            // ToList runs the projection once now, so the copies are not rebuilt each time the
            // result is enumerated.
            return result.ToList();
        }

        /// <summary>
        /// _LE束から値を集計して<br></br>
        /// Rate に設定する
        /// </summary>
        /// <param name="dot"></param>
        /// <param name="options"></param>
        /// <returns></returns>
        public static Holding AggregateRate(
            this Holding dot, AggregateOptions options = null
            )
        {
            if (dot == null)
            {
                Diagnostics.Logger.LogError(StringTable.AggregateHoldingNullMessage());
                return null;
            }

            // The shallow copy shares dot's Entries and differs from it only in Rate.
            var copy = Diagnostics2.Cloner.ShallowCopy<Holding>(dot);
            // Only entries implementing ICopyable are passed to the aggregation.
            var rate = MeasurementExtensions.AggregateSeries(dot.Entries.OfType<ICopyable>(), options, true);
            // A NaN aggregate leaves the copy with the Rate it took from dot.
            if (!double.IsNaN(rate)) copy.Rate = rate;

            return copy;
        }
    }
}
