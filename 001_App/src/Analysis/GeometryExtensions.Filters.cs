/*
 * Extension methods that narrow lists of shipments, orders, item sets and sortable groups by tag,
 * name, kind, cue, style, role, elevation, height, unit code or geometric size, plus a few
 * area-based helpers. The filters build new lists with LINQ or loops and do not reorder the list
 * they are given. The item-set filters copy each set with only its matching entries and drop sets
 * left empty, so several can be chained. The Limit wrappers check for a null list or setting, log
 * an error and return null, then pass the setting's Amount to the matching Value filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using App.Models4;
using App.Geometry;
using Geometry;
using Elements2;
using Models;
using App.Configuration;
using App.Results;
using App.Graph2;
using Resources;
using Diagnostics;
using App.Contracts3;
using App.Model.Basic;
using App.Model.Sortable;
using App.Profiles;
using Element2 = App.Graph2.Element2;

namespace Analysis {
	public static partial class GeometryExtensions {
		/// <summary>
		/// Each shipment is upcast to Container so it can pass through FilterByType. Those whose
		/// Tag equals ab by ordinal string equality are kept and cast back to Shipment with as.
		/// </summary>
		public static List<Shipment> SelectByTag(this List<Shipment> aa, string ab) {
			List<Container> ac = new List<Container>();
			foreach (Shipment ai in aa) ac.Add((Container)ai);
			ac = FilterByType(ac, typeof(TextFields));
			ac = ac.Where(ad => (TextFields)ad != null && ((TextFields)ad).Tag == ab).ToList();
			List<Shipment> ae = new List<Shipment>();
			foreach (Container aj in ac) ae.Add(aj as Shipment);
			return ae;
		}
		public static List<Shipment> SelectByTag(this List<Order> aa, string ab) {
			List<Shipment> ac = new List<Shipment>();
			// Flattens the shipments of all orders (none for an order without shipments), then
			// applies the tag filter to that flat list.
			foreach (Order ae in aa) if (ae.Shipments != null) ac.AddRange(ae.Shipments);
			return ac.SelectByTag(ab);
		}
		/// <summary>
		/// Uses the same type-then-tag pipeline as the Shipment overload, but keeps the orders
		/// themselves instead of their shipments.
		/// </summary>
		public static List<Order> SelectGroupByTag(this List<Order> aa, string ab) {
			List<Container> ac = new List<Container>();
			foreach (Order ai in aa) ac.Add((Container)ai);
			ac = FilterByType(ac, typeof(TextFields));
			ac = ac.Where(ad => (TextFields)ad != null && ((TextFields)ad).Tag == ab).ToList();
			List<Order> ae = new List<Order>();
			foreach (Container aj in ac) ae.Add(aj as Order);
			return ae;
		}
		/// <summary>
		/// Each matching set is copied into a new ItemSet with the same Description and Kind,
		/// holding only the entries whose Style equals ab. A set with entries of styles A, B, A and
		/// rank A yields a copy with two entries. A set with no match is left out, so the result
		/// can be shorter than aa.
		/// </summary>
		public static List<ItemSet> FilterEntries(this List<ItemSet> aa, Rank ab) {
			List<ItemSet> ac = new List<ItemSet>();
			foreach (ItemSet ae in aa) {
				List<App.Model.Basic.Sample> ad = ae.Entries.Where(af => af.Style == ab).ToList();
				if (ad.Count > 0) ac.Add(new ItemSet { Description = ae.Description, Kind = ae.Kind, Entries = ad });
			}
			return ac;
		}
		/// <summary>
		/// Narrows in three stages: by Kind, then by entry Cue, then by entry Style. Any stage can
		/// drop a set whose entries all fail.
		/// </summary>
		public static List<ItemSet> FilterAndPrune(this List<ItemSet> aa, Tick ab, Cue ac, Rank ad) {
			aa = aa.FilterByGroupAndSubset(ab, ac);
			return aa.FilterEntries(ad);
		}
		public static List<ItemSet> FilterByGroup(this List<ItemSet> aa, Tick ab) {
			return aa.Where(ac => ac.Kind == ab).ToList();
		}
		public static List<ItemSet> FilterByGroupAndSubset(this List<ItemSet> aa, Tick ab, Cue ac) {
			aa = aa.FilterByGroup(ab);
			return aa.FilterSubsets(ac);
		}
		/// <summary>
		/// Works like FilterEntries, but matches each entry's Cue instead of its Style.
		/// </summary>
		public static List<ItemSet> FilterSubsets(this List<ItemSet> aa, Cue ab) {
			List<ItemSet> ac = new List<ItemSet>();
			foreach (ItemSet ae in aa) {
				List<App.Model.Basic.Sample> ad = ae.Entries.Where(af => af.Cue == ab).ToList();
				if (ad.Count > 0) ac.Add(new ItemSet { Description = ae.Description, Kind = ae.Kind, Entries = ad });
			}
			return ac;
		}
		/// <summary>
		/// Every order is compared with the whole list through Equals, so each member of a
		/// duplicate group adds the group once. For A, A2 and B, where A equals A2, the result is
		/// [A, A2] twice. Orders with no equal partner add nothing. The cost grows with the square
		/// of the count.
		/// </summary>
		public static List<List<Order>> GroupDuplicates(this List<Order> aa) {
			List<List<Order>> ab = new List<List<Order>>();
			foreach (Order ad in aa) {
				var ac = aa.Where(ae => ae.Equals(ad)).ToList();
				if (ac.Count > 1) ab.Add(ac);
			}
			return ab;
		}
		public static List<double> ComputeGaps(this List<ValuedSetting> aa, double ab) {
			// The amounts are copied into a new list, so the sort below does not reorder aa.
			List<double> ac = aa.Select(e => e.Amount).ToList();
			ac.Sort();
			List<double> ad = new List<double>();
			// Gaps between neighbours after sorting, followed by the gap from the highest amount
			// up to ab. For amounts 3, 1, 6 and ab 10 this gives 2, 3, 4; no amounts give no gap.
			for (int ae = 0; ae < ac.Count - 1; ae++) ad.Add(ac[ae + 1] - ac[ae]);
			if (ac.Count > 0) ad.Add(ab - ac.Last());
			return ad;
		}
		/// <summary>
		/// Returns the part of the shipment's outline area not matched by the outline of its
		/// returns: (shipment area − returns area) / shipment area. Areas of 100 and 25 give 0.75.
		/// A null shipment or one with no returns is logged and yields 0.
		/// </summary>
		public static double ComputeRelativeChange(this Shipment aa) {
			if (aa == null) {
				Logger.LogError(StringTable.RelativeChangeNullShipment());
				return 0;
			}
			if (aa.Returns == null || aa.Returns.Count == 0) {
				Logger.LogWarning(string.Format(StringTable.RelativeChangeNoReturns(), aa.UniqueId));
				return 0;
			}
			double ac = GeometryExtensions3.Area((Contour)ToPolyline(aa), 1e-6);
			double ad = GeometryExtensions3.Area((Contour)ToPolyline(aa.Returns), 1e-6);
			double ae = ac - ad;
			return ae / ac;
		}
		/// <summary>
		/// Logs and returns null for a null result, otherwise its Source.
		/// </summary>
		public static Vector3D GetPrimaryCurve(this ResultItem aa) {
			if (aa == null) {
				Logger.LogError(StringTable.PrimaryCurveNullResult());
				return null;
			}
			return aa.Source;
		}
		/// <summary>
		/// Logs and returns null for a null record, otherwise its Details.
		/// </summary>
		public static Curve2 GetPrimaryCurve(this Record aa) {
			if (aa == null) {
				Logger.LogError(StringTable.PrimaryCurveNullRecord());
				return null;
			}
			return aa.Details;
		}

		/// <summary>
		/// ac starts at 10000000000 and becomes the lowest Y of any flat order, one whose min and
		/// max Y (both taken with argument 3) are equal. Only orders lying strictly below that
		/// level are kept. With flat orders at 5 and 8, ac is 5, so an order spanning 0 to 4 stays
		/// and one spanning 3 to 6 is dropped. The kept outlines are merged into regions with
		/// tolerance ab, and the region with the largest area is returned. On equal areas the
		/// earlier region wins. The result is null when no order or no region remains.
		/// </summary>
		public static Polyline FindPeakSolution(this List<Order> aa, double ab = 1e-6) {
			double ac = 10000000000;
			foreach (var ad in aa) if (GetMinY(ad, 3) == GetMaxY(ad, 3)) ac = Math.Min(ac, GetMinY(ad, 3));
			List<Order> ad2 = aa.Where(b => GetMaxY(b, 3) < ac).ToList();
			if (ad2.Count == 0) return null;
			List<Polyline> ae = ad2.Select(a => a.ToRecord() as Polyline).ToList();
			List<Polyline> af = App.Geometry.GeometryExtensions.BuildRegions(ae, ab);
			if (af.Count < 1) return null;
			Polyline ah = af[0];
			foreach (var ap in af) if (GeometryExtensions3.Area((Contour)ap, 1e-6) > GeometryExtensions3.Area((Contour)ah, 1e-6)) ah = ap;
			return ah;
		}

		/// <summary>
		/// Only a link whose runtime type is exactly ab counts; subclasses of ab do not. The first
		/// such link is converted to ab and cast to T through object.
		/// </summary>
		public static T ConvertFirstMatch<T>(this Models.Sample aa, Type ab) {
			Element2 ac = aa.Details.Links.Where(c => c.GetType() == ab).FirstOrDefault();
			return (T)(Object)Convert.ChangeType(ac, ab);
		}

		public static List<Shipment> FilterByName2(this List<Shipment> aa, string ab) {
			return aa.Where(ad => ad is NamedShipment && ((NamedShipment)ad).Name == ab).ToList();
		}

		public static List<Order> FilterGroupByName(this List<Order> aa, string ab) {
			return aa.Where(ad => ad is NamedOrder && ((NamedOrder)ad).Name == ab).ToList();
		}

		/// <summary>
		/// Elevation must equal ab exactly under double ==, so 3.0 and 2.9999999 do not match.
		/// </summary>
		public static List<Order> FilterByScore(this List<Order> aa, double ab) {
			return aa.Where(ad => ad is LevelledOrder && ((LevelledOrder)ad).Elevation == ab).ToList();
		}

		/// <summary>
		/// A RangeGroup is kept when its key is at least ab. A ValueGroup is kept only when its key
		/// == ab.
		/// </summary>
		public static List<SortableGroup> FilterByLowerBound(this List<SortableGroup> aa, IComparable ab) {
			return aa.Where(ad => ((ad as RangeGroup)?.GroupKey).IsAtLeast(ab) || (ad as ValueGroup)?.GroupKey == ab).ToList();
		}

		public static List<SortableGroup> FilterByUpperBound(this List<SortableGroup> aa, IComparable ab) {
			return aa.Where(ad => ((ad as RangeGroup)?.GroupKey).IsAtMost(ab) || (ad as ValueGroup)?.GroupKey == ab).ToList();
		}

		/// <summary>
		/// Despite the name, this is an exact-equality match on the bottom elevation. The Above and
		/// Within variants below match the top and middle elevation in the same way.
		/// </summary>
		public static List<Shipment> FilterBelowValue(this List<Shipment> aa, double ab) {
			return aa.Where(ad => (ILevelled)ad != null && ad.Value.Bottom.Elevation == ab).ToList();
		}

		public static List<Shipment> FilterAboveValue(this List<Shipment> aa, double ab) {
			return aa.Where(ad => (ILevelled)ad != null && ad.Value.Top.Elevation == ab).ToList();
		}

		public static List<Shipment> FilterWithinValue(this List<Shipment> aa, double ab) {
			return aa.Where(ad => (ILevelled)ad != null && ad.Value.Middle.Elevation == ab).ToList();
		}

		/// <summary>
		/// First holds primary shipments whose Role is ab, and Second holds secondary shipments
		/// whose SecondaryRole is ab. A shipment of neither kind, or with another role, is in
		/// neither list.
		/// </summary>
		public static PairHolder<List<Shipment>, List<Shipment>> SplitByPredicate(this List<Shipment> aa, UnitRole ab) {
			PairHolder<List<Shipment>, List<Shipment>> ac = new PairHolder<List<Shipment>, List<Shipment>> {
				First = aa.Where(ad => ad is PrimaryShipment && ad.Value.Role == ab).ToList(),
				Second = aa.Where(ad => ad is SecondaryShipment && ad.Value.SecondaryRole == ab).ToList()};
			return ac;
		}

		/// <summary>
		/// The curve is discretized into a contour and its extent measured. Only orders whose
		/// outline extent is strictly smaller than that are kept.
		/// </summary>
		public static List<Order> FilterByCurveRange(this List<Order> aa, Curve2 ab) {
			Contour ac = (Contour)GeometryExtensions2.DiscretizeDynamic(ab, 1e-6, 100);
			double ad = GeometryExtensions3.Extent(ac, 1e-6, 1e-6);
			return aa.Where(ad2 => (ILevelled)ad2 != null && GeometryExtensions3.Extent(ad2.Value.Outline, 1e-6, 1e-6) < ad).ToList();
		}

		/// <summary>
		/// These three match the order's bottom, top or middle elevation exactly, like the Shipment
		/// versions.
		/// </summary>
		public static List<Order> FilterGroupBelowValue(this List<Order> aa, double ab) {
			return aa.Where(ad => (ILevelled)ad != null && ad.Value.Bottom.Elevation == ab).ToList();
		}

		public static List<Order> FilterGroupAboveValue(this List<Order> aa, double ab) {
			return aa.Where(ad => (ILevelled)ad != null && ad.Value.Top.Elevation == ab).ToList();
		}

		public static List<Order> FilterGroupWithinValue(this List<Order> aa, double ab) {
			return aa.Where(ad => (ILevelled)ad != null && ad.Value.Middle.Elevation == ab).ToList();
		}

		/// <summary>
		/// The interval is open. With bounds 2 and 5, a height of 3 is kept while 2 and 5 are
		/// dropped. If ab is not below ac, nothing is returned.
		/// </summary>
		public static List<Order> FilterByInterval(this List<Order> aa, double ab, double ac) {
			return aa.Where(ad => ad is LevelledOrder && ad.Height > ab && ad.Height < ac).ToList();
		}

		/// <summary>
		/// Each order is treated as a NamedOrder, and its curve's unit code is classified against
		/// ab. A result of 1 puts the order in First and 2 in Second; any other result puts it in
		/// neither list.
		/// </summary>
		public static PairHolder<List<Order>, List<Order>> SplitByCategories(this List<Order> aa, List<UnitCode> ab) {
			PairHolder<List<Order>, List<Order>> ac = new PairHolder<List<Order>, List<Order>> {
				First = aa.Where(ad => ab.Classify(GeometryExtensions2.GetUnitCode(((NamedOrder)ad).Value.Curve, 1e-6)) == 1).ToList(),
				Second = aa.Where(ad => ab.Classify(GeometryExtensions2.GetUnitCode(((NamedOrder)ad).Value.Curve, 1e-6)) == 2).ToList()};
			return ac;
		}

		/// <summary>
		/// A null list or null setting returns null rather than an empty list, so callers must
		/// check for null. Otherwise the shipments are matched exactly against the setting's Amount
		/// on bottom elevation.
		/// </summary>
		public static List<Shipment> FilterBelowLimit(this List<Shipment> aa, ValuedSetting ab) {
			if (aa == null) {
				Logger.LogError(StringTable.FilterBelowNullList());
				return null;
			}
			if (ab == null) {
				Logger.LogError(StringTable.FilterBelowNullLimit());
				return null;
			}
			return aa.FilterBelowValue(ab.Amount);
		}

		public static List<Shipment> FilterAboveLimit(this List<Shipment> aa, ValuedSetting ab) {
			if (aa == null) {
				Logger.LogError(StringTable.FilterAboveNullList());
				return null;
			}
			if (ab == null) {
				Logger.LogError(StringTable.FilterAboveNullLimit());
				return null;
			}
			return aa.FilterAboveValue(ab.Amount);
		}

		public static List<Shipment> FilterWithinLimit(this List<Shipment> aa, ValuedSetting ab) {
			if (aa == null) {
				Logger.LogError(StringTable.FilterWithinNullList());
				return null;
			}
			if (ab == null) {
				Logger.LogError(StringTable.FilterWithinNullLimit());
				return null;
			}
			return aa.FilterWithinValue(ab.Amount);
		}

		/// <summary>
		/// Follows the same null handling as the Shipment Limit wrappers, returning null. Otherwise
		/// it delegates to the group Value filter of the same direction.
		/// </summary>
		public static List<Order> FilterGroupBelowLimit(this List<Order> aa, ValuedSetting ab) {
			if (aa == null) {
				Logger.LogError(StringTable.GroupBelowNullList());
				return null;
			}
			if (ab == null) {
				Logger.LogError(StringTable.GroupBelowNullLimit());
				return null;
			}
			return aa.FilterGroupBelowValue(ab.Amount);
		}

		public static List<Order> FilterGroupAboveLimit(this List<Order> aa, ValuedSetting ab) {
			if (aa == null) {
				Logger.LogError(StringTable.GroupAboveNullList());
				return null;
			}
			if (ab == null) {
				Logger.LogError(StringTable.GroupAboveNullLimit());
				return null;
			}
			return aa.FilterGroupAboveValue(ab.Amount);
		}

		public static List<Order> FilterGroupWithinLimit(this List<Order> aa, ValuedSetting ab) {
			if (aa == null) {
				Logger.LogError(StringTable.GroupWithinNullList());
				return null;
			}
			if (ab == null) {
				Logger.LogError(StringTable.GroupWithinNullLimit());
				return null;
			}
			return aa.FilterGroupWithinValue(ab.Amount);
		}
	}
}
