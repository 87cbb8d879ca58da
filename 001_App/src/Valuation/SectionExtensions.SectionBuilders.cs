/*
 * Extension methods that turn records, bindings and accounts into scalar values or weighted
 * series, logging an error through Logger and returning NaN, 0 or null instead of throwing. The
 * section builders check their inputs in order, compute an area from one part of the record and
 * pass it with a value to BuildScaledSection, which spreads that value times the area over a node
 * set. DelegateCache keeps static delegate slots and a shared Instance whose helper methods back
 * the lambdas used here. Several methods call each other, so ComputeItemValue also sets the total
 * weight in BuildMemberSection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Curves;
using App.Geometry;
using App.Graph2;
using Diagnostics;
using Diffing;
using Forces;
using Geometry;
using Geometry.Sections;
using Loading;
using Measurement.Aggregation;
using Model;
using Models;
using Resources;
using Curve2 = Geometry.Curve2;
using Sample = Models.Sample;


namespace Valuation
{
	public static partial class SectionExtensions
	{

		/// <summary>
		/// A null adjustment logs an error and gives NaN. A negative Rate logs an error and gives
		/// 0. Zero and positive rates pass through unchanged, so a Rate of -2 yields 0 and a Rate
		/// of 0 yields 0 without any log.
		/// </summary>
		public static double GetStoredValue(this Adjustment c)
		{
			if (c == null)
			{
				Logger.AddError(StringTable.MissingAdjustmentText());
				return double.NaN;
			}
			else
			{
				double comp = c.Rate;
				if (comp < 0)
				{
					Logger.AddError(StringTable.NonPositiveValueText());
					return 0;
				}
				else return comp;
			}
		}

		/// <summary>
		/// Always logs and returns 0, so a caller can return its result directly as the fallback
		/// value.
		/// </summary>
		private static double ReportUnsupportedLoad(this object k)
		{
			Logger.AddError(StringTable.UnsupportedLoadText());
			return 0;
		}

		/// <summary>
		/// Returns a new series with empty node and weight lists, whatever the record holds.
		/// </summary>
		public static Series BuildEmptySection(this NoteRecord d)
		{
			return new Series(new List<Node>(), new List<double>());
		}

		/// <summary>
		/// Checks run in order (record, Recipient, Signer), and the first missing part logs its own
		/// message and returns null. The area of the Recipient loop, at tolerance 1e-06, scales the
		/// Signer's value.
		/// </summary>
		public static Series BuildPlainSection(this RefundRecord c)
		{
			if (c == null)
			{
				Logger.AddError(StringTable.MissingRefundText());
				return null;
			}
			else if (c.Recipient == null)
			{
				Logger.AddError(StringTable.MissingRecipientText());
				return null;
			}
			else if (c.Signer == null)
			{
				Logger.AddError(StringTable.MissingSignerText());
				return null;
			}
			else return BuildScaledSection(GeometryExtensions3.LoopArea(c.Recipient, 1e-06), c.Signer);
		}

		/// <summary>
		/// Uses the same pattern as BuildPlainSection: Start supplies the loop area and Limits
		/// supplies the value that is spread.
		/// </summary>
		public static Series BuildBarSection(this ContractRecord i)
		{
			if (i == null)
			{
				Logger.AddError(StringTable.MissingContractText());
				return null;
			}
			else if (i.Start == null)
			{
				Logger.AddError(StringTable.MissingContractStartText());
				return null;
			}
			else if (i.Limits == null)
			{
				Logger.AddError(StringTable.MissingContractLimitsText());
				return null;
			}
			return BuildScaledSection(GeometryExtensions3.LoopArea(i.Start, 1e-06), i.Limits);
		}

		/// <summary>
		/// Builds a weighted series from the node set of value, with the total weight equal to
		/// ConvertedValueToDouble(value) * area. A null node set gives null, and an empty one gives an
		/// empty series, not a zero-weight one.
		/// </summary>
		private static Series BuildScaledSection(double area, ConvertedValue value)
		{
			// The node set is computed here only to test for null or empty. The weighting call
			// converts the value again. For example, a value converting to 2.5 with an area of 4
			// gives a total weight of 10.
			NodeSet nodes = ToCurveFromConvertedValue(value);
			if (nodes == null) return null;
			else if (nodes.Elements.Count == 0) return new Series(new List<Node>(), new List<double>());
			else return SeriesConversions.ToWeightings(ToCurveFromConvertedValue(value), ConvertedValueToDouble(value) * area);
		}

		/// <summary>
		/// Only ContractRecord bindings are handled. Any other runtime type logs that type's name
		/// and yields 0.
		/// </summary>
		public static double ComputeNodeCoefficient(this IParentBinding k)
		{
			if (k == null)
			{
				Logger.AddError(StringTable.MissingNodeText());
				return 0;
			}
			object value = k;
			if (value is ContractRecord bar) return ComputeBarArea(bar);
			return ReportUnsupportedBar(value);
		}

		public static double ComputeBarArea(this ContractRecord k)
		{
			if (k == null)
			{
				Logger.AddError(StringTable.MissingBarText());
				return 0;
			}
			// The result is GetDistance of the dynamic bounds of Start. Start is not null-checked
			// here.
			return GeometryExtensions3.GetDistance(GeometryExtensions3.DynamicBounds(k.Start));
		}

		private static double ReportUnsupportedBar(this object k)
		{
			// The message includes the runtime type of the argument, so k must not be null when
			// this is reached.
			Logger.AddError(string.Format(StringTable.UnsupportedBarFormat(), k.GetType()));
			return 0;
		}


		[Serializable]
		private sealed partial class DelegateCache
		{
			/// <summary>
			/// Static delegate slots. The extension methods call helpers through the shared
			/// Instance below.
			/// </summary>
			public static Func<LedgerEntry, bool> ItemNotEmpty;
			public static Func<Vector3D, double> ValueByOrder;
			public static Func<LedgerEntry, Vector3D> ItemToPoint;
			public static Func<Curve2, Polyline> PointToResult;
			public static Func<Curve2, Polyline> PointToAnswer;
			public static Func<IParentBinding, Curve2> NodeToPoint;
			public static Func<Curve2, bool> PointIsSet;
			public static Func<LedgerEntry, Curve2> ItemToPointSet;
			public static Func<Curve2, Polyline> PointToRecord;
			public static Func<Curve2, Polyline> PointToRecordAlt;
			public static Func<LedgerEntry, bool> ItemIsBlank;
			public static Func<LedgerEntry, bool> ItemIsNull;
			public static Func<Vector3D, double> LineToValue;
			public static Func<LedgerEntry, Vector3D> ItemToLineSet;
			public static Func<Node, double, double> SectionValueFunc;
			public static Func<LedgerEntry, Series> ItemToSection;
			public static Func<Sample, bool> LoadFlagA;
			public static Func<Sample, bool> LoadFlagB;
			public static Func<Sample, bool> LoadFlagC;
			public static Func<Sample, Node> LoadToSection;
			public static Func<Sample, double> LoadToValue;
			public static Func<Curve2, Polyline> PointToResultA;
			public static Func<Curve2, Polyline> PointToResultB;
			public static Func<Element3, double> SetValueSelector;
			public static Func<LedgerEntry, Series> ItemToSectionSet;
			public static Func<Series, double> SectionToValue;
			public static Func<EntryList, bool> LoadFilter;
			public static Func<Sample, bool> LoadNotZero;
			public static Func<Sample, bool> LoadPositive;
			public static Func<Sample, double> LoadMagnitude;
			public static readonly DelegateCache Instance = new DelegateCache();

			internal bool IsItemNotEmpty(LedgerEntry k) => ReportMissing(k, StringTable.Text010(), StringTable.MissingLedgerEntryText());

			/// <summary>
			/// OrderBy sorts the Debit points by ascending Z, and Last picks the point with the
			/// largest Z. Because the sort is stable, among tied maxima the last one in the
			/// original order wins. An empty point list makes Last throw.
			/// </summary>
			internal Vector3D SelectLastByValue(LedgerEntry k) => GeometryExtensions3.AsPointList(k.Debit).OrderBy(GetLineValue).Last();

			internal double GetLineValue(Vector3D k) => k.Z;

			/// <summary>
			/// SolvePointA and SolvePointB discretize with the same arguments, tolerance 1e-06 and
			/// 100.
			/// </summary>
			internal Polyline SolvePointA(Curve2 k) => GeometryExtensions2.DiscretizeDynamic(k, 1e-06, 100);

			internal Polyline SolvePointB(Curve2 k) => GeometryExtensions2.DiscretizeDynamic(k, 1e-06, 100);

			/// <summary>
			/// Walks up two parent levels. It yields null when the binding is null, its parent is
			/// not a ConstraintGroup, or that group has no parent.
			/// </summary>
			internal Curve2 GetPointFromNode(IParentBinding k) => (k?.Parent as ConstraintGroup)?.Parent;

			internal bool IsPointSet(Curve2 k) => k != null;

			/// <summary>
			/// The cast throws if the entry does not implement IPivotBinding.
			/// </summary>
			internal Curve2 GetSectionFromItem(LedgerEntry k) => GetPivotCurve((IPivotBinding)k);
		}


		/// <summary>
		/// A null batch or null Records gives NaN. A sum of zero or less logs an error and gives 0,
		/// so item values of 3 and -5 (sum -2) yield 0.
		/// </summary>
		public static double ComputeSumOfItems(this BatchRecord batch)
		{
			if (batch == null || batch.Records == null)
			{
				Logger.AddError(StringTable.MissingRecordsText());
				return double.NaN;
			}
			else
			{
				double n = batch.Records.Sum(x => DelegateCache.Instance.ComputeQuoteValue(x));
				if (n <= 0)
				{
					Logger.AddError(StringTable.NonPositiveValueText());
					return 0;
				}
				else return n;
			}
		}

		public static double ComputeSetValue(this IBindingSet set)
		{
			// NaN when no series resolves from the set. Otherwise the result is the series' sum.
			Series series = SeriesExtensions2.ResolveSeries(set, true);
			if (series == null) return double.NaN;
			else return SeriesExtensions2.SumOf(series);
		}


		public static double ComputeSpanValue(this Account account)
		{
			// Returns NaN as soon as ReportMissing reports the account as missing, before any
			// series is resolved.
			if (ReportMissing(account, StringTable.Text010(), StringTable.MissingValueSourceText())) return double.NaN;
			Series series = SeriesExtensions2.ResolveSeries(account, true);
			if (series == null) return double.NaN;
			else return SeriesExtensions2.SumOf(series);
		}

		public static List<ReceiptRecord> SelectReceiptRecords(this List<IEntity> l)
		{
			// Reassigning l replaces only the local reference. The `as` casts cannot yield null
			// for matched items because the list has already been filtered to ReceiptRecord.
			l = Cloner.FilterOfType(l, typeof(ReceiptRecord));
			List<ReceiptRecord> outList = new List<ReceiptRecord>();
			foreach (IEntity i in l) outList.Add(i as ReceiptRecord);
			return outList;
		}

		/// <summary>
		/// Uses the same filter-then-cast pattern as SelectReceiptRecords, but for PaymentRecord.
		/// </summary>
		public static List<PaymentRecord> SelectFRecords(this List<IEntity> l)
		{
			l = Cloner.FilterOfType(l, typeof(PaymentRecord));
			List<PaymentRecord> outList = new List<PaymentRecord>();
			foreach (IEntity i in l) outList.Add(i as PaymentRecord);
			return outList;
		}

		/// <summary>
		/// Uses the same filter-then-cast pattern, but for RefundRecord.
		/// </summary>
		public static List<RefundRecord> SelectSectionItems(this List<IEntity> l)
		{
			l = Cloner.FilterOfType(l, typeof(RefundRecord));
			List<RefundRecord> outList = new List<RefundRecord>();
			foreach (IEntity i in l) outList.Add(i as RefundRecord);
			return outList;
		}

		/// <summary>
		/// The result is the pivot length times the numeric extent; a length of 2 with an extent of
		/// 3 gives 6. Pivot itself is not null-checked.
		/// </summary>
		public static double ComputeItemValue(this IPivotBinding binding)
		{
			if (binding == null)
			{
				Logger.AddError(StringTable.MissingPivotBindingText());
				return 0;
			}
			else if (binding.Extent == null)
			{
				Logger.AddError(StringTable.MissingPivotExtentText());
				return 0;
			}
			else return Geometry.Sections.ShapeExtensions.GetLength(binding.Pivot) * ToNumber(binding.Extent);
		}

		public static Curve2 ComputeItemResult(this IPivotBinding binding)
		{
			if (binding == null)
			{
				Logger.AddError(StringTable.MissingResultSourceText());
				return null;
			}
			Curve2 curve = binding.Pivot;
			Vector3 schedule = null;
			// Any exception from ToSchedule is caught and logged, and the method returns null.
			try
			{
				schedule = ToSchedule(binding);
			}
			catch
			{
				Logger.AddError(StringTable.ScheduleFailedText());
				return null;
			}
			if (schedule == null)
			{
				Logger.AddError(StringTable.MissingScheduleText());
				return null;
			}
			else if (binding.Extent is PriceQuote quote && quote.Source != null
				&& Geometry.Sections.ShapeExtensions.GetBoundingBoxOfShapes(quote.Source.Links) is BoundingBox box)
			{
				// The curve is shifted by the schedule vector scaled by the top Y of the bounding
				// box around the quote source's links. Only PriceQuote extents with a source and a
				// box are supported; any other is logged and yields null.
				return GeometryExtensions2.TranslatePrimitive(curve, schedule * box.Max.Y);
			}
			else
			{
				Logger.AddError(StringTable.UnsupportedExtentText());
				return null;
			}
		}

		public static List<EntryList> FilterActiveLoads(this List<EntryList> loads, bool excl = false)
		{
			// The first tag is always included. The second is added only when excl is false.
			// Weight is fixed at 1e-06.
			var o = new DefaultQuery { IncludedTags = new List<string> { StringTable.GetCachedText432() }, Weight = 1e-06 };
			if (!excl)
				o.IncludedTags.Add(StringTable.Text117());

			// Lists without a value are dropped first, then only the first list per key is kept.
			List<EntryList> active = loads.Where(x => DelegateCache.Instance.HasValue(x)).ToList();
			List<EntryList> output = Diffing.EntityCollections.SelectFirstPerKey<EntryList>(active, o, true).ToList();
			return output;
		}

		public static double ComputeLoadTotal(this EntryList k)
		{
			if (k == null)
			{
				Logger.AddError(StringTable.MissingLoadListText());
				return 0;
			}
			else if (Cloner.IsNullOrEmpty<Sample>(k.Entries, StringTable.Text010(), StringTable.MissingLoadEntriesText())) return 0;
			// A single warning covers all entries lacking a value. Those entries are then excluded
			// from the sum, and a null or empty entry list returns 0 beforehand.
			if (k.Entries.Any(x => DelegateCache.Instance.LacksDun(x)))
				Logger.AddWarning(StringTable.EntriesWithoutValueText());
			return k.Entries
				.Where(x => DelegateCache.Instance.HasDunPresent(x))
				.Sum(x => DelegateCache.Instance.GetDuOValue(x));
		}

		public static Series BuildSpanSection(this Account k)
		{
			if (ReportMissing(k, StringTable.Text010(), StringTable.MissingSectionSourceText())) return null;
			// The area comes from Owner and the spread value from Balance. A missing account logs
			// and yields null.
			return BuildScaledSection(Geometry.Sections.ShapeExtensions.ComputeAreaDynamic(k.Owner), k.Balance);
		}

		public static Series BuildMemberSection(this LedgerEntry i)
		{
			// The total weight equals ComputeItemValue for the same entry. Both the cast here and
			// the one inside that call require IPivotBinding.
			if (ReportMissing(i, StringTable.Text010(), StringTable.MissingSectionSourceText())) return null;
			else return SeriesConversions.ToWeightings(ToWeighted((IPivotBinding)i), ComputeItemValue(i));
		}

    		/// <summary>
    		/// Only EntryList values are summed, via ComputeLoadTotal. Any other type is reported
    		/// as an unsupported load and gives 0.
    		/// </summary>
    		public static double ConvertedValueToDoubleValue(this ConvertedValue v)
		{
			if (v == null)
			{
				Logger.AddError(StringTable.MissingEntryListText());
				return 0;
			}
			object value = v;
			// Unlike ConvertedValueToDouble, this version logs an error for unsupported types and sums
			// only the entries that have a value.
			if (value is EntryList entries) return ComputeLoadTotal(entries);
			return ReportUnsupportedLoad(value);
		}
	}
}
