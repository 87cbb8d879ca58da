/*
 * Turns geometry and chart-filter objects into numbers and data series through extension methods:
 * typed views of IResettable lists, tiered rates, summed amounts, entry weights and durations, a
 * translated present-value curve and cash-flow series. Several public entry points cast their
 * argument to dynamic so that the runtime type picks one of the overloads with hashed names, and
 * an object overload, where one exists, logs and returns 0. Bad input is mostly logged through
 * Logger and answered with 0, NaN or null instead of an exception, so callers must check those
 * values. The series builders meet in BuildScaledSet, which weights a label's plan by its weight
 * times a length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Comp = System.Collections.Generic.Dictionary<double, double>;

using Charting.Panels;
using Charting.Filters;
using Geometry.Model;
using App.Portfolio;
using Diagnostics2;
using Geometry;
using App.Core;
using Charting.Layout;
using Portfolio2;
using Chains;
using Aggregation;
using Contouring.Text;
using ObjectComparison;

namespace GeometryExtensions
{
    public static partial class FlowCalculations
    {
        public static List<OriginGroup> CastToRtList(this List<IResettable> k)
        {
            // Filtering first means every remaining element is an OriginGroup, so the as cast
            // below yields no nulls for items of other types; an empty input gives an empty list.
            k = Cloner.FilterByType(k, typeof(OriginGroup));
            var l = new List<OriginGroup>();
            foreach (var n in k) l.Add(n as OriginGroup);
            return l;
        }

        public static List<FullGroup> CastToRuList(this List<IResettable> k)
        {
            k = Cloner.FilterByType(k, typeof(FullGroup));
            var l = new List<FullGroup>();
            foreach (var n in k) l.Add(n as FullGroup);
            return l;
        }

        public static List<OriginFilter> CastToRvList(this List<IResettable> k)
        {
            k = Cloner.FilterByType(k, typeof(OriginFilter));
            var l = new List<OriginFilter>();
            foreach (var n in k) l.Add(n as OriginFilter);
            return l;
        }

        public static double ComputeRate(this LegLinks k)
        {
            // ReportIfNull returns true when k is null, so the negation forwards to the linked leg
            // only for a present link; a null link yields 0.
            if (!ReportIfNull(k, StringTable.GetString1(), StringTable.RateContext())) return k.LinkedLeg.ComputeRate();
            return 0;
        }

        public static double ComputeRate(this DetailedElement k)
        {
            if (ReportIfNull(k, StringTable.GetString1(), StringTable.RateContext())) return 0;
            // The tier key is the last namespace segment taken from the element, and it picks the
            // scaling in ScaleByRateTier.
            var l = GetLastNamespaceSegment(k);
            return k.Size.ScaleByRateTier(l);
        }

        public static double ComputeRateFor<T>(this double k) where T : DetailedElement
        {
            // Takes the key from the type argument instead of an instance, so a raw size can be
            // rated without building an element.
            var l = GetLastNamespaceSegment(typeof(T));
            return k.ScaleByRateTier(l);
        }
        
        private static double ScaleByRateTier(this double k, string l)
        {
            // Only one tier key is handled; any other key logs an error and gives 0. The factor
            // switches at 0.02: a size of 0.01 gives 0.02, while 0.02 itself takes the higher
            // factor and gives 0.07.
            if (l == StringTable.RateTierKey())
            {
                if (k < 0.02) return 2 * k;
                return 3.5 * k;
            }
            Logger.LogError(StringTable.UnknownRateTierMessage());
            return 0;
        }

        public static double ComputeAmount(this BodyBase k)
        {
            if (k == null)
            {
                Logger.LogError(StringTable.NullBodyMessage());
                return 0;
            }
            if (k.Placement == null)
            {
                Logger.LogError(StringTable.NullPlacementMessage());
                return 0;
            }
            // The amount is curve length times the placement read as a double, so a length of 4
            // and a placement of 0.5 give 2.
            return NodeAccess.CurveLength(k.Curve) * AsDouble(k.Placement);
        }

        public static double ComputeAmount(this CompositeBody k)
        {
            var l = k.GetSequence(true);
            // NaN rather than 0 marks a sequence that could not be built, keeping it apart from a
            // real zero total.
            if (l == null) return double.NaN;
            return l.SumSequence();
        }
        public static double ComputeAmount(this EntryGroup k)
        {
            if (k == null || k.Entries == null)
            {
                Logger.LogError(StringTable.NullEntryGroupMessage());
                return double.NaN;
            }
            // A non-positive sum is logged and turned into 0, so an empty entry list also gives 0.
            var l = k.Entries.Select(m => m.Value).Sum();
            if (l <= 0)
            {
                Logger.LogError(StringTable.NonPositiveAmountMessage());
                return 0;
            }
            return l;
        }

        public static double ComputeAmount(this CurveSettings k)
        {
            if (k == null)
            {
                Logger.LogError(StringTable.NullCurveSettingsMessage());
                return double.NaN;
            }
            var l = k.Tension;
            if (l < 0)
            {
                Logger.LogError(StringTable.NonPositiveAmountMessage());
                return 0;
            }
            return l;
        }

        public static double ComputeAmount(this Leaf k)
        {
            var l = k.ToCashflowSet();
            if (l == null) return double.NaN;
            return l.SumSequence();
        }

        public static double ComputeAmount(this OwnedFilter k)
        {
            if (ReportIfNull(k, StringTable.GetString1(), StringTable.AmountContext())) return double.NaN;
            var l = k.GetSequence(true);
            if (l == null) return double.NaN;
            return l.SumSequence();
        }

        public static double ComputeAmount(this ItemHolder k)
        {
            if (ReportIfNull(k, StringTable.GetString1(), StringTable.AmountContext())) return double.NaN;
            var l = k.Holder.GetSequence(true);
            if (l == null) return double.NaN;
            // Every item is converted before any sum, so a single unconvertible item turns the
            // whole result into NaN.
            var m = k.Items.Select(n => n.ToCashflowSet()).ToList();
            if (m.Any(n => n == null)) return double.NaN;
            // The holder total has the overlap between holder and items removed, with a 1e-9
            // tolerance, and the items' own totals added back; a holder total of 10, overlap 3 and
            // item totals of 2 and 4 give 13.
            return l.SumSequence() - OverlapAmount(k.Holder, k.Items.ToList(), 1e-9) + m.Sum(n => n.SumSequence());
        }

        public static double ToWeight(this Charting.Filters.Label2 k)
        {
            // The dynamic cast defers overload choice to run time: an EntryList sums its weights,
            // and any other label type falls through to the object overload and gives 0.
            return x7b5944144275ea10((dynamic)k);
        }

        public static double x7b5944144275ea10(this Charting.Filters.EntryList k)
        {
            if (k == null)
            {
                Logger.LogError(StringTable.NullEntryListMessage());
                return 0;
            }
            double l = 0;
            // Weights are added as they are, so negative weights lower the total and an empty list
            // gives 0.
            foreach (var n in k.Entries) l += n.Weight;
            return l;
        }

        private static double x7b5944144275ea10(this object k)
        {
            return 0;
        }

        public static Curve3 GetPresentValue(this BodyBase k)
        {
            if (k == null)
            {
                Logger.LogError(StringTable.NullPresentValueBodyMessage());
                return null;
            }
            var l = k.Curve;
            Vector m = null;
            try
            {
                m = ToJgResult(k);
            }
            catch
            {
                Logger.LogError(StringTable.VectorFailedMessage());
                return null;
            }
            if (m == null)
            {
                Logger.LogError(StringTable.NullVectorMessage());
                return null;
            }
            if (k.Placement is PlacementInfo)
            {
                var o = NodeAccess.BoundingBox((k.Placement as PlacementInfo).Style.Elements);
                // The curve is shifted by the vector scaled by the length of the bounding box
                // extent of the placement style's elements; a unit vector and an extent length of
                // 5 move it 5 units.
                return l.TranslateDynamic(m * o.Extent.Length);
            }
            else
            {
                Logger.LogError(StringTable.UnsupportedPlacementMessage());
                return null;
            }
        }

        public static List<EntryList> NormalizeSchedules(this List<EntryList> k, bool l = false)
        {
            var m = new QueryConfig()
            {
                Includes = new List<String>() { StringTable.GetString369() },
                Threshold = 1e-06
            };
            // With l false a second include is added to the comparison, so fewer items count as
            // equal duplicates; values within 1e-06 are treated as equal.
            if (!l) m.Includes.Add(StringTable.GetString294());
            // Nulls are dropped before comparison, so the result never holds null entries.
            return ComparisonExtensions.RemoveDuplicates(k.Where(n => n != null).ToList(), m, true).ToList();
        }

        public static double ComputeDuration(this Charting.Filters.Label2 k)
        {
            if (k == null)
            {
                Logger.LogError(StringTable.NullEntryListMessage());
                return 0;
            }
            // Null is checked before the dynamic call because a null dynamic argument gives the
            // binder no runtime type to choose an overload by.
            return x731c720d3b678c6c((dynamic)k);
        }

        public static double x731c720d3b678c6c(this Charting.Filters.EntryList k)
        {
            if (k == null)
            {
                Logger.LogError(StringTable.NullDurationListMessage());
                return 0;
            }
            if (Cloner.ReportIfMissing(k.Entries, StringTable.GetString1(), StringTable.DurationContext())) return 0;
            if (k.Entries.Any(n => n.Primary == null)) Logger.LogWarning(StringTable.MissingPrimaryMessage());
            // Entries with no Primary are left out of the sum after a warning; weights 2 and 3
            // with the second lacking a Primary give 2.
            return k.Entries.Where(n => n.Primary != null).Sum(n => n.Weight);
        }

        private static double x731c720d3b678c6c(this object k)
        {
            Logger.LogError(StringTable.UnsupportedDurationTypeMessage());
            return 0;
        }

        public static DataSeries x13a2fc38d0b61c35(this CompositeBody k)
        {
            if (k == null)
            {
                Logger.LogError(StringTable.NullCompositeMessage());
                return null;
            }
            if (k.Outline == null)
            {
                Logger.LogError(StringTable.NullCompositeOutlineMessage());
                return null;
            }
            if (k.Label == null)
            {
                Logger.LogError(StringTable.NullCompositeLabelMessage());
                return null;
            }

            // Accumulates the area of every leaf so that the remainder of the outline can be
            // priced by the composite's own label.
            var l = 0.0;

            var m = new List<DataSeries>();
            foreach (var n in k.Leaves)
            {
                var o = n.ToCashflowSet();
                // One leaf that cannot be converted voids the whole composite rather than giving a
                // partial series.
                if (o == null) return null;
                m.Add(o);
                l += NodeAccess.Area(n);
            }

            // The remainder is the outline perimeter at 1e-6 tolerance minus the summed leaf
            // areas; a perimeter of 10 with leaf areas 3 and 2 leaves 5 to scale by the label.
            m.Add(BuildScaledSet(k.Outline.Perimeter(1e-6) - l, k.Label));
            return Aggregator.CombineSeries(m, null);
        }

        /// <summary>
        /// An origin-only leaf contributes an empty series, not null, so combining it adds nothing
        /// and does not fail.
        /// </summary>
        public static DataSeries x13a2fc38d0b61c35(this OriginOnly k) => new DataSeries(new List<Holding>(), new List<double>());

        public static DataSeries x13a2fc38d0b61c35(this OriginFilter k)
        {
            if (k == null)
            {
                Logger.LogError(StringTable.NullOriginFilterMessage());
                return null;
            }
            if (k.Origin == null)
            {
                Logger.LogError(StringTable.NullOriginMessage());
                return null;
            }
            if (k.Filter == null)
            {
                Logger.LogError(StringTable.NullOriginLabelMessage());
                return null;
            }
            return BuildScaledSet(k.Origin.Perimeter(1e-6), k.Filter);
        }

        public static DataSeries x13a2fc38d0b61c35(this FilteredTarget k)
        {
            if (k == null)
            {
                Logger.LogError(StringTable.NullFilteredTargetMessage());
                return null;
            }
            if (k.Target == null)
            {
                Logger.LogError(StringTable.NullTargetMessage());
                return null;
            }
            if (k.Filter == null)
            {
                Logger.LogError(StringTable.NullTargetLabelMessage());
                return null;
            }
            return BuildScaledSet(k.Target.Perimeter(1e-6), k.Filter);
        }

        public static DataSeries x13a2fc38d0b61c35(this OwnedFilter k)
        {
            if (ReportIfNull(k, StringTable.GetString1(), StringTable.SeriesContext())) return null;
            return BuildScaledSet(NodeAccess.Perimeter(k.Owner), k.Filter);
        }

        public static DataSeries x13a2fc38d0b61c35(this DataItem k)
        {
            if (ReportIfNull(k, StringTable.GetString1(), StringTable.SeriesContext())) return null;
            // The item is handled as a BodyBase for both plan and amount, so it takes the
            // curve-length-times-placement amount.
            return WeightedConversions.ToSeries(ToPlan((BodyBase)k), ComputeAmount((BodyBase)k));
        }

        public static DataSeries x13a2fc38d0b61c35(this ItemHolder k)
        {
            if (ReportIfNull(k, StringTable.GetString1(), StringTable.SeriesContext())) return null;
            return WeightedConversions.ToSeries(ToPlan(k), ComputeAmount(k));
        }

        public static DataSeries ToCashflowSet(this Leaf k)
        {
            // Dispatches on the runtime leaf type to the overloads above; unlike the weight,
            // duration and maturity dispatchers there is no object overload here, so a type that
            // matches none makes the dynamic binder throw.
            return x13a2fc38d0b61c35((dynamic)k);
        }

        private static DataSeries BuildScaledSet(double k, Charting.Filters.Label2 l)
        {
            var m = ToPlanDynamic(l);
            if (m == null) return null;
            // An empty plan gives an empty series before any weighting, so a zero-item label never
            // reaches ToSeries.
            if (m.Items.Count == 0) return new DataSeries(new List<Holding>(), new List<double>());

            // The series weight is the label weight times k; a label weight of 0.5 and a length of
            // 8 give 4.
            return WeightedConversions.ToSeries(ToPlanDynamic(l), ToWeight(l) * k);
        }

        public static double GetTimeToMaturity(this Leaf k)
        {
            if (k == null)
            {
                Logger.LogError(StringTable.NullLeafMessage());
                return 0;
            }
            // Only a FilteredTarget has a maturity overload; every other leaf type reaches the
            // object overload, which logs the type name and gives 0.
            return x3019947b6daf18b0((dynamic)k);
        }

        public static double x3019947b6daf18b0(this FilteredTarget k)
        {
            if (k == null)
            {
                Logger.LogError(StringTable.NullMaturityTargetMessage());
                return 0;
            }
            // Maturity here is the planar distance of the target's bounding box; a null Target is
            // not checked at this point.
            return k.Target.Bounds().GetPlanarDistance();
        }

        private static double x3019947b6daf18b0(this object k)
        {
            Logger.LogError(string.Format(StringTable.UnsupportedMaturityTypeFormat(), k.GetType()));
            return 0;
        }

        /// <summary>
        /// Static and readonly: the table is built once when the class is first used, and the field
        /// cannot be reassigned, though its entries could still be changed.
        /// </summary>
        private static readonly Comp TierRates = new Comp()
        {{ 0.006,  2.6 },
            { 0.008,  2.75 },
            { 0.010,  3.5 },
            { 0.012,  4.25 },
            { 0.016,  7.5 },
            { 0.020,  14 },
            { 0.025,  30 },
            { 0.032,  43 },
            { 0.040,  58 }};
    }
}
