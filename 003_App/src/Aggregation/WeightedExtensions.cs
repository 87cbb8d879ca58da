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
                return null;
            }

            //? === 補完元がない場合はそのまま返す ======== 
            if (sources == null || sources.Any() == false)
            {
                Diagnostics.Logger.LogWarning(StringTable.NoSourceHoldingsMessage());
                return dots;
            }

            //% 置換用の点を用意
            var cc = dots.ToList();
            // JoinRecords is expected to return one entry per element of cc in the same order; a
            // null slot means no matching source, and the element is kept as is.
            var dd = MeasurementExtensions.JoinRecords(cc, sources.ToList());   // dd は cc と一対一に対応させたリスト

            //% 結果格納リストの準備
            var es = new List<Holding>();

            //% 置換実態
            for (int i = 0; i < cc.Count; i++)
            {
                // Matched elements are merged into copies, so the input holdings are not changed.
                if (dd[i] != null) es.Add(MergeHolding(cc[i], dd[i], overwrite, byNamespace));
                else es.Add(cc[i]);
            }

            return es;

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
            if (set == null) return null;
            if (sources == null || sources.Any() == false)
            {
                Diagnostics.Logger.LogWarning(StringTable.NoSourceForSetMessage());
                return set;
            }

            // Only the items are supplemented; the weights are reused unchanged and stay aligned
            // by position.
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

            // Supplement keeps one output per input in order, so aa[i] pairs with Holdings[i]. If
            // it returns null, an empty list is used instead.
            var aa = Supplement(portfolio.Holdings.Select(cc => cc.Source), sources, overwrite, byNamespace)?.ToList() ?? new List<Holding>();
            List<OscillatorSettings> bb = new List<OscillatorSettings>();
            for (int i = 0; i < aa.Count; i++)
            {
                var cc = portfolio.Holdings[i];
                // Every band and setting is copied from the original holding; only Source is
                // replaced by the supplemented holding.
                var dd = new OscillatorSettings
                {
                    Source = aa[i],
                    UpperBand = cc.UpperBand,
                    LowerBand = cc.LowerBand,
                    MiddleBand = cc.MiddleBand,
                    Threshold = cc.Threshold,
                    Multiplier = cc.Multiplier,
                    SignalLevel = cc.SignalLevel,
                    Period = cc.Period,
                    MinValue = cc.MinValue,
                    MaxValue = cc.MaxValue,

                };
                bb.Add(dd);
            }

            return new Portfolio3
            {
                Holdings = bb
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
                return dot;
            }

            // The Entries list is copied as well as the holding so that adding or removing entries
            // below leaves the caller's list unchanged. The entry objects themselves are still
            // shared.
            var cc = Diagnostics2.Cloner.ShallowCopy<Holding>(dot);
            cc.Entries = new List<Candidate>(dot.Entries);
            //% Weight が入力されていない場合は source から設定
            if (double.IsNaN(cc.Rate))
                cc.Rate = source.Rate;
            //override が指定され、かつ source に weight がある場合は上書き
            else if (overwrite && !double.IsNaN(source.Rate))
                cc.Rate = source.Rate;

            if (byNamespace == false)
            {
                //% 型を抽出してリストに入れる
                var cct = dot.Entries.Select(x => x.GetType()).ToList();
                //　source のものを追加する
                foreach (var ccc in source.Entries)
                {
                    var ccg = ccc.GetType();
                    if (overwrite)
                    {
                        //** _Override優先のときは、一回消してから、入れる
                        if (cct.RemoveAll(t => t == ccg) > 0) cc.Entries.RemoveAll(x => x.GetType() == ccg);    // 被ったものは消す
                        cc.Entries.Add(ccc);
                    }
                    //** _Override無視のときは、被りさえしなければそのまま入れる
                    else
                    {
                        if (cct.Contains(ccg) == false) cc.Entries.Add(ccc); ;
                    }

                }
            }
            else
            {
                //% 名前空間で評価
                //% 名前空間を抽出してリストに入れる
                var cct = new HashSet<string>(dot.Entries.Select(x => x.GetType().Namespace));
                //　source のものを追加する
                foreach (var ccc in source.Entries)
                {
                    var ccgg = ccc.GetType().Namespace;
                    if (overwrite)
                    {
                        //** _Override優先のときは、一回消してから、入れる
                        if (cct.Remove(ccgg)) cc.Entries.RemoveAll(x => x.GetType().Namespace == ccgg);    // 被ったものは消す
                        cc.Entries.Add(ccc);
                    }
                    //** _Override無視のときは、被りさえしなければそのまま入れる
                    else
                    {
                        if (cct.Contains(ccgg) == false) cc.Entries.Add(ccc); ;
                    }
                }
            }
            return cc;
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
                Diagnostics.Logger.LogError(StringTable.TooManyNamesMessage());
                return null;
            }

            var ax = new List<string>(names);
            // Names are padded with nulls up to the candidate count, so candidates without a name
            // are dropped by the filter below.
            ax.AddRange(new string[candidates.Count - names.Count]);
            var bx = new List<Candidate>(candidates);

            //※ 空の時は採用しない
            for (int i = ax.Count - 1; i >= 0; i--)
            {
                if (string.IsNullOrWhiteSpace(ax[i]))
                {
                    ax.RemoveAt(i);
                    bx.RemoveAt(i);
                }
            }


            // Each name must be unique after blanks are removed; otherwise one holding could match
            // several candidates.
            if (ax.Count != ax.Distinct().Count())
            {
                Diagnostics.Logger.LogError(StringTable.DuplicateNamesMessage());
                return null;
            }

            var ss = dots.Select(x =>
            {
                //** 名前が一致する点に対応する_LEを追加する
                for (int i = 0; i < ax.Count; i++)
                {
                    if (x.Name == ax[i])
                    {
                        // Matching holdings are deep-copied before the candidate is added, so the
                        // caller's holdings keep their entries. Only the first matching name is
                        // applied.
                        var cc = Diagnostics2.Cloner.DeepCopy<Holding>(x);
                        cc.Entries.Add(bx[i]);
                        return cc;
                    }
                }
                return x;
            });

            // ToList runs the lazy Select once, so repeated enumeration does not clone again.
            return ss.ToList();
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

            var cc = Diagnostics2.Cloner.ShallowCopy<Holding>(dot);
            var ccc = MeasurementExtensions.AggregateSeries(dot.Entries.OfType<ICopyable>(), options, true);
            // A NaN aggregate leaves the existing Rate on the copy. Only entries that are
            // ICopyable are aggregated.
            if (!double.IsNaN(ccc)) cc.Rate = ccc;

            return cc;
        }
    }
}
