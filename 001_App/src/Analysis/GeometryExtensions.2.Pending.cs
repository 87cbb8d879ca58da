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

namespace Analysis {
	public static partial class GeometryExtensions {
		public static List<Shipment> FilterBelowValue(this List<Shipment> aa, double ab) {
			// Matches the bottom elevation by exact equality, with no tolerance.
			return aa.Where(ad => (ILevelled)ad != null && ad.Value.Bottom.Elevation == ab).ToList();
		}

		public static List<Shipment> FilterAboveValue(this List<Shipment> aa, double ab) {
			// Matches the top elevation by exact equality, with no tolerance.
			return aa.Where(ad => (ILevelled)ad != null && ad.Value.Top.Elevation == ab).ToList();
		}

		public static List<Shipment> FilterWithinValue(this List<Shipment> aa, double ab) {
			// Matches the middle elevation by exact equality, with no tolerance.
			return aa.Where(ad => (ILevelled)ad != null && ad.Value.Middle.Elevation == ab).ToList();
		}

		/// <summary>
		/// First holds primary shipments matched on Role, Second holds secondary ones matched on
		/// SecondaryRole. A shipment matching neither appears in neither list.
		/// </summary>
		public static PairHolder<List<Shipment>, List<Shipment>> SplitByPredicate(this List<Shipment> aa, UnitRole ab) {
			PairHolder<List<Shipment>, List<Shipment>> ac = new PairHolder<List<Shipment>, List<Shipment>> {
				First = aa.Where(ad => ad is PrimaryShipment && ad.Value.Role == ab).ToList(),
				Second = aa.Where(ad => ad is SecondaryShipment && ad.Value.SecondaryRole == ab).ToList()};
			return ac;
		}

		public static List<Order> FilterByCurveRange(this List<Order> aa, Curve2 ab) {
			// The curve is discretised with tolerance 1e-6 and at most 100 points. Orders are kept
			// only if their outline extent is strictly smaller than the curve's.
			Contour ac = (Contour)GeometryExtensions2.DiscretizeDynamic(ab, 1e-6, 100);
			double ad = GeometryExtensions3.Extent(ac, 1e-6, 1e-6);
			return aa.Where(ad2 => (Polyline)ad2 != null && GeometryExtensions3.Extent(ad2.Value.Outline, 1e-6, 1e-6) < ad).ToList();
		}

		public static List<Order> FilterGroupBelowValue(this List<Order> aa, double ab) {
			return aa.Where(ad => (Polyline)ad != null && ad.Value.Bottom.Elevation == ab).ToList();
		}

		public static List<Order> FilterGroupAboveValue(this List<Order> aa, double ab) {
			return aa.Where(ad => (Polyline)ad != null && ad.Value.Top.Elevation == ab).ToList();
		}

		public static List<Order> FilterGroupWithinValue(this List<Order> aa, double ab) {
			return aa.Where(ad => (Polyline)ad != null && ad.Value.Middle.Elevation == ab).ToList();
		}

		public static List<Order> FilterByInterval(this List<Order> aa, double ab, double ac) {
			// Both bounds are exclusive, so a height equal to ab or ac is left out.
			return aa.Where(ad => ad is LevelledOrder && ad.Height > ab && ad.Height < ac).ToList();
		}

		/// <summary>
		/// Only Classify results 1 and 2 are kept. Orders with any other result appear in neither
		/// list.
		/// </summary>
		public static PairHolder<List<Order>, List<Order>> SplitByCategories(this List<Order> aa, List<UnitCode> ab) {
			PairHolder<List<Order>, List<Order>> ac = new PairHolder<List<Order>, List<Order>> {
				First = aa.Where(ad => ab.Classify(GeometryExtensions2.GetUnitCode(((NamedOrder)ad).Value.Curve, 1e-6)) == 1).ToList(),
				Second = aa.Where(ad => ab.Classify(GeometryExtensions2.GetUnitCode(((NamedOrder)ad).Value.Curve, 1e-6)) == 2).ToList()};
			return ac;
		}

		public static List<Shipment> FilterBelowLimit(this List<Shipment> aa, ValuedSetting ab) {
			// A null list or null limit returns null rather than an empty list, after logging.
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
