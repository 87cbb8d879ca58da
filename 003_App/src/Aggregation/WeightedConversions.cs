/*
 * Converts among the weighted-point shapes (Portfolio3, DataSeries and HoldingSet), and builds a
 * HoldingSet or DataSeries from raw holdings and weights, from a single holding, or from a single
 * candidate. Each conversion logs an error and returns null when its input is null. Where a
 * HoldingSet is built from weights, those weights are scaled to sum to one. DataSeries results
 * keep the weights raw, or multiplied by a caller-supplied factor, with no normalization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Portfolio;
using Contouring.Text;
namespace Aggregation
{
    public static class WeightedConversions
    {
        public static Portfolio3 ToPortfolio(DataSeries series)
        {
            if (series == null)
            {
                Diagnostics.Logger.LogError(StringTable.SeriesNullMessage());
                return null;
            }

            // The explicit cast relies on a conversion operator between DataSeries and Portfolio3,
            // and its result is returned without further checks.
            var lineEweight = (Portfolio3)series;
            return lineEweight;
        }
        /// <summary>
        /// 指定の点列・ウエイトから<br></br>
        /// 線ウエイトオブジェクトをつくる
        /// </summary>
        /// <param name="dots"></param>
        /// <param name="weights"></param>
        /// <returns></returns>
        public static HoldingSet ToHoldingSet(IEnumerable<Holding> dots, IEnumerable<double> weights)
        {
            // A null or empty sequence on either side yields null, with HoldingSetLabel passed to
            // the check alongside the shared string.
            if (Diagnostics2.Cloner.IsNullOrEmpty(dots, StringTable.GetString1(), StringTable.HoldingSetLabel()) || Diagnostics2.Cloner.IsNullOrEmpty(weights, StringTable.GetString1(), StringTable.HoldingSetLabel())) return null;
            if (dots.Count() != weights.Count())
            {
                Diagnostics.Logger.LogError(StringTable.CountMismatchMessage());
                return null;
            }

            // Weights within 1e-6 of summing to one pass through unchanged; otherwise each is
            // multiplied by the reciprocal of the total, e.g. weights 1 and 3 give a scale of 0.25
            // and become 0.25 and 0.75.
            if (Math.Abs(1 - weights.Sum()) > 0.000001)
            {
                double big = 1 / weights.Sum();
                return new HoldingSet(dots, weights.Select(w => w * big));
            }

            return new HoldingSet(dots, weights);
        }

        public static HoldingSet ToHoldingSet(Holding dot)
        {
            // Relies on an implicit conversion from Holding to HoldingSet.
            return dot;
        }

        public static HoldingSet ToHoldingSet(Candidate candidate)
        {
            if (candidate == null)
            {
                Diagnostics.Logger.LogError(StringTable.CandidateNullMessage());
                return null;
            }

            // Wraps the candidate in a new Holding named after its Mark, with that candidate as
            // the only entry; the Holding is then implicitly converted to the HoldingSet return
            // type.
            return new Holding
            {
                Name = candidate.Mark,
                Entries = new List<Candidate>
                {
                  candidate
                }
            };
        }

        public static HoldingSet ToHoldingSet(DataSeries series)
        {
            if (series == null)
            {
                Diagnostics.Logger.LogError(StringTable.InputNullMessage());
                return null;
            }
            if (series.Values == null || series.Points == null)
            {
                Diagnostics.Logger.LogError(StringTable.SeriesDataNullMessage());

                return null;
            }
            //% Weight の合計が１になるように正規化する
            var big = series.Values.Sum();

            // Unlike the sequence overload, this always divides by the total, e.g. values 2 and 6
            // sum to 8 and become 0.25 and 0.75.
            return new HoldingSet(series.Points, series.Values.Select(w => w / big));
        }

        public static HoldingSet ToHoldingSet(Portfolio3 portfolio)
        {
            if (portfolio == null)
            {
                Diagnostics.Logger.LogError(StringTable.InputNullMessage());
                return null;
            }
            if (portfolio.Holdings == null)
            {
                Diagnostics.Logger.LogError(StringTable.HoldingsNullMessage());
                return null;
            }
            //% Weight の合計が１になるように正規化する
            var big = portfolio.Holdings.Sum(h => h.UpperBand);
            // Each holding's Source becomes a point and its UpperBand serves as the weight,
            // divided by the sum of all UpperBand values.
            return new HoldingSet(portfolio.Holdings.Select(h => h.Source), portfolio.Holdings.Select(h => h.UpperBand / big));
        }

        public static DataSeries ToDataSeries(IEnumerable<Holding> dots, IEnumerable<double> weights)
        {
            if (Diagnostics2.Cloner.IsNullOrEmpty(dots, StringTable.GetString1(), StringTable.DataSeriesLabel()) || Diagnostics2.Cloner.IsNullOrEmpty(weights, StringTable.GetString1(), StringTable.DataSeriesLabel())) return null;
            if (dots.Count() != weights.Count())
            {
                Diagnostics.Logger.LogError(StringTable.SeriesCountMismatchMessage());
                return null;
            }
            return new DataSeries(dots, weights);
        }

        public static DataSeries ToDataSeries(HoldingSet set, double factor)
        {
            if (set == null)
            {
                Diagnostics.Logger.LogError(StringTable.HoldingSetNullMessage());
                return null;
            }
            if (set.Weights == null || set.Items == null)
            {
                Diagnostics.Logger.LogError(StringTable.HoldingSetDataNullMessage());
                return null;
            }

            // Weights are scaled without renormalizing, e.g. weights 0.25 and 0.75 with factor 4
            // become 1 and 3.
            return new DataSeries(set.Items, set.Weights.Select(w => w * factor));
        }

        public static DataSeries ToDataSeries(Portfolio3 portfolio)
        {
            if (portfolio == null)
            {
                Diagnostics.Logger.LogError(StringTable.PortfolioNullMessage());
                return null;
            }
            // UpperBand values are copied raw here, so the weights are not normalized as they are
            // in ToHoldingSet(Portfolio3).
            return new DataSeries(portfolio.Holdings.Select(h => h.Source), portfolio.Holdings.Select(h => h.UpperBand));
        }
    }
}
