/*
 * Extension methods that narrow lists of batches, orders, ranked groups and sample groups by
 * label, span endpoint, id, size, kind or role, plus a few helpers that analyse the results.
 * Overloads taking a NamedMeasure log an error and return null when the list or measure is null.
 * Otherwise they pass the measure's Weight to the double overload, which compares span ends within
 * 1e-9. The sample-group filters build new groups that hold only the matching records and drop
 * groups left empty. ApplyGroupFilter chains them as bound, then limit, then role.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Calibration;
using App.Core;
using App.Instruments;
using App.Ranking;
using App.Sampling;
using Charting.Filters;
using Contouring.Model;
using Contouring.Text;
using Diagnostics2;
using Geometry;
using Geometry.Model;
using x3d03648e77019a9a;


namespace Analysis.Filters
{

	/// <summary>
	/// Extension for "Query" related operations, including searching and filtering.
	/// </summary>
	public static partial class GeometryExtensions2
	{
		/// <summary>
		/// Selects batches whose tags carry the given label.
		/// </summary>
		public static List<Batch> FilterByLabel(this List<Batch> batches, string mepCategory)
		{
			// Each batch is cast to Entity so the shared type filter can run. Survivors must be
			// Tags whose Category equals the label under ordinal string equality, so a null label
			// matches only a null Category.
			var entities = new List<Entity>();
			foreach (var s in batches) entities.Add((Entity)s);
			entities = FilterByType(entities, typeof(Tags));
			entities = entities.Where(e => mepCategory == (e as Tags).Category).ToList();

			// Matches are converted back to batches with as, keeping input order.
			var selected = new List<Batch>();
			foreach (var e in entities) selected.Add(e as Batch);
			return selected;
		}

		public static List<Batch> FilterByLabel(this List<Order> orders, string mepCategory)
		{
			// Orders with a null Batches list are skipped. A batch listed under two orders is
			// added twice and can appear twice in the result.
			var tss = new List<Batch>();
			foreach (var s in orders) if (s.Batches != null) tss.AddRange(s.Batches);
			return tss.FilterByLabel(mepCategory);
		}


		/// <summary>
		/// Selects batches starting at the weight of the given measure.
		/// </summary>
		public static List<Batch> FilterByStart(this List<Batch> batches, NamedMeasure startPoint)
		{
			// Callers must check for null, since a missing list or measure is logged and gives
			// null rather than an exception.
			if (batches == null)
			{
				Logger.LogError(StringTable.StartFilterListNull());
				return null;
			}
			if (startPoint == null)
			{
				Logger.LogError(StringTable.StartFilterPointNull());
				return null;
			}
			return
				batches.FilterByStart(startPoint
					.Weight);
		}


		public static List<Batch> FilterByStart(this List<Batch> batches, double startDistance)
		{
			// The match uses an absolute tolerance. A start of 4.0000000001 matches 4 (difference
			// 1e-10), while 4.00001 does not.
			return
				batches.Where(s => Math.Abs(s.Span.Start - startDistance) < 1e-9).ToList();
		}

		/// <summary>
		/// Selects batches ending at the weight of the given measure.
		/// </summary>
		public static List<Batch> FilterByEnd(this List<Batch> batches, NamedMeasure endPoint)
		{
			if (batches == null)
			{
				Logger.LogError(StringTable.EndFilterListNull());
				return null;
			}
			if (endPoint == null)
			{
				Logger.LogError(StringTable.EndFilterPointNull());
				return null;
			}
			return
				batches.FilterByEnd(
					endPoint.Weight);
		}
		/// <summary>
		/// Selects batches ending at the given distance.
		/// </summary>
		public static List<Batch> FilterByEnd(this List<Batch> batches, double endDistance)
		{

			// Same tolerance as the start filter, applied to Span.End.
			return
				batches.Where(s =>
					Math.Abs(s.Span.End -
						endDistance) < 1e-9).ToList();
		}


		/// <summary>
		/// Selects batches starting or ending at the weight of the given measure.
		/// </summary>
		public static List<Batch> FilterByStartOrEnd(this List<Batch> batches, NamedMeasure startPoint)
		{
			if (batches == null)
			{
				Logger.LogError(StringTable.StartOrEndFilterListNull());
				return null;
			}
			if (startPoint == null)
			{
				Logger.LogError(StringTable.StartOrEndFilterPointNull());
				return null;
			}
			return
				batches.FilterByStartOrEnd(
					startPoint.Weight);
		}


		/// <summary>
		/// Selects batches starting or ending at the given distance.
		/// </summary>
		public static List<Batch> FilterByStartOrEnd(this List<Batch> batches, double startDistance)
		{
			// The one distance is tested against both ends. A batch spanning 0 to 10 matches 0 and
			// 10 but not 5.
			return
				batches.Where(s =>
					Math.Abs(s.Span.Start - startDistance) < 1e-9
					||
					Math.Abs(s.Span.End - startDistance) < 1e-9).ToList();
		}



		/// <summary>
		/// Selects batches with the given element id.
		/// </summary>
		public static List<Batch> FilterById(this List<Batch> batches, string elementID)
		{
			// The comparison is an exact string match on UniqueId. Every batch needs a non-null
			// Element, or the lambda throws NullReferenceException.
			return
				batches.Where(s => s.Element.UniqueId == elementID).ToList();
		}


		/// <summary>
		/// Both lists keep input order, and every batch lands in exactly one of them.
		/// </summary>
		public static Pair<List<Batch>, List<Batch>> SplitByCriteria(this List<Batch> batches, ComponentFlag zone)
		{
			return
				new Pair<List<Batch>, List<Batch>>
				{
					First = batches.Where(s => s.Flag == zone).ToList(),
					Second = batches.Where(s => s.Flag != zone).ToList()
				};
		}

		/// <summary>
		/// Selects orders whose tags carry the given label.
		/// </summary>
		public static List<Order> FilterLegacyByLabel(this List<Order> orders, string mepCategory)
		{
			// Same pipeline as the batch label filter, cast back to Order instead.
			var entities = new List<Entity>();
			foreach (var s in orders) entities.Add((Entity)s);
			entities = FilterByType(entities, typeof(Tags));
			entities = entities.Where(e => mepCategory == (e as Tags).Category).ToList();

			var selected = new List<Order>();
			foreach (var e in entities) selected.Add(e as Order);
			return selected;
		}

		/// <summary>
		/// Selects orders matching the tessellated vertices of the given curve.
		/// </summary>
		/// <param name="mps">Input set of orders</param>
		/// <param name="xyz">Curve to be tessellated</param>
		public static List<Order> FilterByCurve(this List<Order> mps, Curve3 xyz)
		{
			// The curve is tessellated and reduced to a vertex set using 1e-06 tolerances. An
			// order is kept when its outline origin lies within 1e-06 of that set, as measured by
			// GeometryExtensions3.Distance.
			var bb = GeometryExtensions3.GetVertices((Curve2)CurveExtensions2.TessellateDynamic(xyz, 1e-06, 100), 1e-06, 1e-06);

			return mps.Where(mp => GeometryExtensions3.Distance(mp.Outline.Origin, bb) < 1e-06).ToList();
		}

		public static List<Order> FilterByStart(this List<Order> orders, NamedMeasure startPoint)
		{
			// Order overloads mirror the batch ones with their own log messages, and they also
			// return null on a null list or measure.
			if (orders == null)
			{
				Logger.LogError(StringTable.OrderStartFilterListNull());
				return null;
			}
			if (startPoint == null)
			{
				Logger.LogError(StringTable.OrderStartFilterPointNull());
				return null;
			}
			return
				orders.FilterByStart(startPoint
					.Weight);
		}


		public static List<Order> FilterByStart(this List<Order> orders, double startDistance)
		{
			// Same 1e-9 start tolerance as for batches.
			return
				orders.Where(s => Math.Abs(s.Span.Start - startDistance) < 1e-9).ToList();
		}


		public static List<Order> FilterByEnd(this List<Order> orders, NamedMeasure endPoint)
		{
			if (orders == null)
			{
				Logger.LogError(StringTable.OrderEndFilterListNull());
				return null;
			}
			if (endPoint == null)
			{
				Logger.LogError(StringTable.OrderEndFilterPointNull());
				return null;
			}
			return
				orders.FilterByEnd(endPoint
					.Weight);
		}


		public static List<Order> FilterByEnd(this List<Order> orders, double endDistance)
		{

			return
				orders.Where(s =>
					Math.Abs(s.Span.End -
						endDistance) < 1e-9).ToList();
		}

		public static List<Order> FilterByStartOrEnd(this List<Order> orders, NamedMeasure startPoint)
		{
			if (orders == null)
			{
				Logger.LogError(StringTable.OrderStartOrEndFilterListNull());
				return null;
			}
			if (startPoint == null)
			{
				Logger.LogError(StringTable.OrderStartOrEndFilterPointNull());
				return null;
			}
			return
				orders.FilterByStartOrEnd(
					startPoint.Weight);
		}


		public static List<Order> FilterByStartOrEnd(this List<Order> orders, double startDistance)
		{
			return
				orders.Where(s =>
					Math.Abs(s.Span.Start - startDistance) < 1e-9
					||
					Math.Abs(s.Span.End - startDistance) < 1e-9).ToList();
		}


		/// <summary>
		/// Compares Element.UniqueId exactly, like FilterById.
		/// </summary>
		public static List<Order> FilterByText(this List<Order> orders, string elementID)
		{
			return
				orders.Where(s => s.Element.UniqueId == elementID).ToList();
		}

		public static List<Order> FilterByThreshold(this List<Order> orders, double nominalSize)
		{
			// Exact floating-point equality with no tolerance, unlike the span filters. A size of
			// 50.0000001 does not match 50.
			return orders.Where(s => s.NominalSize == nominalSize).ToList();
		}

		public static List<Order> FilterByRange(this List<Order> orders, double nominalDiameterFrom, double nominalDiameterTo)
		{
			// Both bounds are inclusive. If nominalDiameterFrom exceeds nominalDiameterTo, no
			// order matches.
			return
				orders.Where(s =>
					s.NominalSize >= nominalDiameterFrom
					&&
					s.NominalSize <= nominalDiameterTo).ToList();
		}

		/// <summary>
		/// Splits orders by kind; the matching ones are in First, and the not matching ones are in Second.
		/// </summary>
		public static Pair<List<Order>, List<Order>> SplitByTags(this List<Order> orders, List<FeatureKind> mepcategories)
		{
			// First holds orders whose Kind appears in the list and Second the rest. An empty list
			// sends every order to Second, because Any is false and All is true.
			return
				new Pair<List<Order>, List<Order>>
				{
					First = orders.Where(s => mepcategories.Any(me => me == s.Kind)).ToList(),
					Second = orders.Where(s => mepcategories.All(me => me != s.Kind)).ToList()
				};
		}


		public static List<RankedGroup> FilterByComparable(this List<RankedGroup> groups, IComparable compoType)
		{
			// Equals is called on the given value, so a null compoType throws. The group's Kind is
			// the argument.
			return
				groups.Where(s => compoType.Equals(s.Kind)).ToList();
		}
		public static List<RankedGroup> FilterByComparableAlt(this List<RankedGroup> groups, IComparable compoTitle)
		{
			// Same as above but matched against Header.Title.
			return
				groups.Where(s => compoTitle.Equals(s.Header.Title)).ToList();
		}



		public static List<SampleGroup> KeepNonEmptyGroups(this List<SampleGroup> groups, Selector systemRole)
		{

            // Each group is rebuilt with only the records of the given role, carrying over Name
            // and Header. Input groups are left unchanged.
            List<SampleGroup> ass = new List<SampleGroup>();

			foreach (var s in groups)
			{
				var assm = s.Records.Where(r => r.Role == systemRole).ToList();

                // Groups with no matching record are dropped rather than kept empty.
                if (assm.Count > 0)
                {
                    ass.Add(new SampleGroup()
                    {
                        Name = s.Name,
                        Header = s.Header,
                        Records = assm
                    });
                }

            }


			return ass;
		}
		

		public static List<SampleGroup> ApplyGroupFilter(this List<SampleGroup> groups, Bound assemblyType, Limit assemblyKind, Selector systemRole)
		{
			// A group survives only if its bound matches and it has at least one record whose Kind
			// and Role both match. The limit step narrows the records before the role step sees
			// them.
			groups = groups.FilterByBoundAndLimit(assemblyType, assemblyKind);
			return groups.KeepNonEmptyGroups(systemRole);
		}
		public static List<SampleGroup> FilterByBound(this List<SampleGroup> groups, Bound assemblyType)
		{
			return
				groups.Where(s => s.BoundType == assemblyType).ToList();
		}

		public static List<SampleGroup> FilterByBoundAndLimit(this List<SampleGroup> groups, Bound assemblyType, Limit assemblyKind)
		{
			// Bound is checked on whole groups first, so the per-record limit filter only walks
			// groups already kept.
			groups = groups.FilterByBound(assemblyType);
			return groups.FilterByLimit(assemblyKind);
		}
		
		public static List<SampleGroup> FilterByLimit(this List<SampleGroup> groups, Limit assemblyKind)
		{

            List<SampleGroup> ass = new List<SampleGroup>();

			foreach (var s in groups)
			{

				// Same rebuild-and-drop rule as KeepNonEmptyGroups, keyed on record Kind.
				var assm = s.Records.Where(r => r.Kind == assemblyKind).ToList();

                if (assm.Count > 0)
                {
                    ass.Add(new SampleGroup()
                    {
                        Name = s.Name,
                        Header = s.Header,
                        Records = assm
                    });
                }

            }
			

			return ass;
		}

		public static List<List<Order>> FindDuplicateRecords(this List<Order> orders)
		{
			// Every order is compared with every order, so the cost grows with the square of the
			// count. The same group of matching orders can be added once for each of its members.
			var tig = new List<List<Order>>();

			foreach (var mep in orders)
			{
				var tmpss = orders.Where(s => s.Signature.IsSame(mep.Signature)).ToList();
				if (tmpss.Count > 1) tig.Add(tmpss);
			}

			return tig;
		}


		#region element finding

		/// <summary>
		/// Returns the first candidate of the given type, converted to <typeparamref name="A"/>.
		/// </summary>
		public static A GetFirstOfType<A>(this WeightedPoint point, Type type)
		{

			// Only an exact runtime type matches, so subclasses are skipped. With no match,
			// FirstOrDefault passes null to Convert.ChangeType.
			return
				(A)Convert
					.ChangeType(point.Point.Candidates.Where(p => p.GetType() == type).FirstOrDefault(), type);
		}

		#endregion
		
		
		#region analysis
		/// <summary>
		/// Among the orders of the lowest level, merges their outlines and returns the one with the largest area.
		/// </summary>
		/// <param name="orders">Orders to be searched</param>
		/// <param name="tolerance">Tolerance used when merging outlines</param>
		public static Polyline FindBestSolution(this List<Order> orders, double tolerance = 1e-06)
		{

			// The level is the smallest min height among orders whose min and max heights
			// coincide. If no order qualifies, min stays at 1e+10 and every order with a height
			// below that passes the next filter.
			double min = 1e+10;
			foreach (var s in orders)
				if (GetMinHeight(s, 3) == GetMaxHeight(s, 3))
					min = Math.Min(min, GetMinHeight(s, 3));


			// Orders below the level also pass, since their difference is negative.
			var filteredMEP = orders.Where(s => GetMinHeight(s, 3) - min < 1e-06).ToList();

			if (filteredMEP.Count == 0) return null;

			// The kept outlines are merged with the caller's tolerance. An empty merge result
			// gives null.
			var sortedMEPCS = global::Geometry.GeometryExtensions2.MergeSegments(filteredMEP.Select(s=> s.Outline).ToList(), tolerance);

			if (sortedMEPCS.Count < 1) return null;
			var longestEle = sortedMEPCS[0];
			foreach (var cs in sortedMEPCS)
				if (GeometryExtensions3.Area((Curve2)cs, 1e-06) > GeometryExtensions3.Area((Curve2)longestEle, 1e-06)) longestEle = cs;
			return longestEle;
		}



		/// <summary>
		/// It returns the gaps between the sorted weights of <c>starts</c>, followed by the gap between the last weight and <c>distance</c>.
		/// </summary>
		/// <param name="starts">List of start measures</param>
		/// <param name="distance">The standard distance</param>
		public static List<double> ComputeGaps(this List<NamedMeasure> starts, double distance)
		{
			// Sorting a projected copy leaves the starts list in its own order.
			var weights = starts.Select(s => s.Weight).ToList();
			weights.Sort();

			var gaps = new List<double>();

			for (int i = 0; i < weights.Count - 1; i++)
				gaps.Add(weights[i + 1] - weights[i]);

			// An empty list gives no gap; with weights 2, 5, 9 and distance 12, the result is
			// 3, 4, 3.
			if (weights.Count > 0)
				gaps.Add(distance - weights.Last());

			return gaps;
		}
		#endregion analysis

		
		public static double ComputeRelativeChange(this Batch mp)
		{
			if (mp == null)
			{
				Logger.LogError(StringTable.RelativeChangeBatchNull());
				return 0;
			}
			// A null batch or one with no extra shelves is logged and yields 0, which callers
			// cannot tell apart from a real zero change.
			if (mp.ExtraShelves == null || mp.ExtraShelves.Count == 0)
			{
				Logger.LogWarning(string.Format(StringTable.RelativeChangeNoShelvesFormat(),mp.Id));
				return 0;
			}
			// The result is (batch area − shelf area) / batch area. Areas 10 and 7 give 0.3. A
			// zero batch area gives infinity or NaN under double division rather than throwing.
			var btLength = GeometryExtensions3.Area((Curve2)MergeOutline(mp), 1e-06);
			var ftLength = GeometryExtensions3.Area((Curve2)MergeOutline(mp.ExtraShelves), 1e-06);

			return (btLength - ftLength) / btLength;
		}


		public static Point2 GetGeometry(this global::App.Graph.Entry x)
		{
			// A null entry is logged and gives null. Otherwise its Source is returned as is.
			if (x == null)
			{
				Logger.LogError(StringTable.EntrySourceNull());
				return null;
			}
			return x.Source;
		}
		public static Curve3 GetGeometry(this Shelf x)
		{
			// A null shelf is logged and gives null. Otherwise its Contents curve is returned.
			if (x == null)
			{
				Logger.LogError(StringTable.ShelfContentsNull());
				return null;
			}
			return x.Contents;
		}
	}
}
