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







		public static double ComputeNodeValue(this IParentBinding c)
		{
			Series comp = ResolveNodeSection(c);
			if (comp == null) return double.NaN;
			else return SeriesExtensions2.SumOf(comp);
		}

		public static double ComputeGroupValue(this EntryGroup group)
		{
			if (ReportMissing(group, StringTable.Text010(), StringTable.MissingValueSourceText())) return double.NaN;
			Series series = SeriesExtensions2.ResolveSeries(group.Parent, true);
			if (series == null) return double.NaN;
			List<Series> childSeries = group.Children.Select(x => BuildMemberSection(x)).ToList();
			// Result = parent series sum − effective area of the children (tolerance 1e-09) + the
			// summed child curve values. A null parent series returns NaN before the child curves
			// are resolved.
			return SeriesExtensions2.SumOf(series)
				- ComputeEffectiveArea(group.Parent, group.Children.ToList(), 1e-09)
				+ childSeries.Sum(x => SeriesExtensions2.SumOf(x));
		}




		public static Series BuildCompositeSection(this IBindingSet set)
		{
			if (set == null)
			{
				Logger.AddError(StringTable.MissingBindingSetText());
				return null;
			}
			else if (set.Root == null)
			{
				Logger.AddError(StringTable.MissingBindingRootText());
				return null;
			}
			else if (set.Placement == null)
			{
				Logger.AddError(StringTable.MissingBindingPlacementText());
				return null;
			}
			double usedArea = 0;
			List<Series> parts = new List<Series>();
			foreach (IParentBinding child in set.Children)
			{
				Series part = ResolveNodeSection(child);
				// One unresolved child makes the whole composite null, so no partial sum is ever
				// returned.
				if (part == null) return null;
				parts.Add(part);
				usedArea += Geometry.Sections.ShapeExtensions.ComputeRegionArea((Records4.IPersistable)child);
			}
			// The root loop area minus the summed child region areas is added as one more section.
			// Example: a root of 10 with children of 3 and 2 adds a remainder section over an area
			// of 5. Children are walked first because the remainder depends on their total.
			parts.Add(BuildScaledSection(GeometryExtensions3.LoopArea(set.Root, 1e-06) - usedArea, set.Placement));
			return PortfolioAggregator.CombineLedgers(parts, (QueryConfig)null);
		}

		public static Series BuildGroupSection(this EntryGroup i)
		{
			if (ReportMissing(i, StringTable.Text010(), StringTable.MissingSectionSourceText())) return null;
			else return SeriesConversions.ToWeightings(ToWeighted(i), ComputeGroupValue(i));
		}


		/// <summary>
		/// Sends each supported binding kind to its own section builder. Any other kind throws
		/// NotSupportedException instead of returning null.
		/// </summary>
		public static Series ResolveNodeSection(this IParentBinding h)
		{
			switch (h)
			{
				case ContractRecord bar:
					return BuildBarSection(bar);
				case LedgerEntry entry:
					return BuildMemberSection(entry);
				case RefundRecord refund:
					return BuildPlainSection(refund);
				case NoteRecord note:
					return BuildEmptySection(note);
				case EntryGroup group:
					return BuildGroupSection(group);
				case Account account:
					return BuildSpanSection(account);
				case IBindingSet set:
					return BuildCompositeSection(set);
				default:
					throw new NotSupportedException();
			}
		}
}
}
