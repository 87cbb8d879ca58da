/*
 * Resolves a number, node set, series or graph from an editable object, aggregates link strengths
 * into one value, and matches nodes to candidate nodes. Each Resolve method tries sources in a
 * fixed order: an optional entity conversion first, then named properties read through
 * Logger.TryGetProperty, then conversions from other shapes. When nothing fits, they log an error
 * and return null or NaN. MapToMatches builds two indexes once, and FindMatch and CountSharedLinks
 * use them for each node.
 */
using App.Contracts3;
using App.Graph2;
using Configuration3;
using Diagnostics;
using Records4;
using Resources;
using Model;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Measurement.Aggregation
{
	public static class SeriesExtensions2
	{
		/// <summary>
		/// Checks whether all link strengths agree with the node weight within a tolerance.
		/// </summary>
		public static bool AllValuesAgree(this Node c, double d = 1E-06)
		{
			// A null node gives false without logging, while a NaN weight is logged first.
			if (c == null)
			{
				return false;
			}
			else if (double.IsNaN(c.Weight))
			{
				Logger.Warning(StringTable.NodeWeightUndefinedText());
				return false;
			}
			// Only links that implement IStrength are checked, so a node with none returns true.
			// For example, with weight 2.0 and d = 1E-06, a strength of 2.0000005 passes and 1.9
			// returns false.
			foreach (IStrength q in c.Links.OfType<IStrength>())
			{
				if (double.IsNaN(q.Strength))
				{
					Logger.Warning(StringTable.StrengthUndefinedPrefix() + q.GetType().Name + StringTable.StrengthUndefinedSuffix());
					return false;
				}
				else if (Math.Abs(q.Strength - c.Weight) > d)
				{
					return false;
				}
			}
			return true;
		}
		public static double GetValueOrNaN(this Node c)
		{
			if (c == null)
			{
				return double.NaN;
			}
			else
			{
				return c.Weight;
			}
		}
		/// <summary>
		/// The flag e only switches logging on or off; the returned values are the same either way.
		/// </summary>
		public static double Aggregate(this IEnumerable<IStrength> c, ParameterSet d, bool e = true)
		{
			if (c == null)
			{
				if (e)
				{
					Logger.Error(StringTable.NullStrengthsText());
				}
				return double.NaN;
			}
			// The input is copied to a list so that it is enumerated once.
			List<IStrength> f = c.ToList();
			if (f.Count == 0)
			{
				if (e)
				{
					Logger.Warning(StringTable.EmptyStrengthsText());
				}
				return double.NaN;
			}
			// A null ParameterSet is replaced by a default one, so the later reads of d never see
			// null.
			d = d ?? new ParameterSet();
			Type g = d.TargetType;
			List<IStrength> h;
			if (g == null)
			{
				h = f;
			}
			else if (typeof(IStrength).IsAssignableFrom(g))
			{
				// Items whose runtime type is g or derives from it are kept.
				h = f.Where(q => g.IsAssignableFrom(q.GetType())).ToList();
				if (h.Count == 0)
				{
					// When no items have the target type, Active decides between falling back to
					// every item and returning NaN.
					if (d.Active)
					{
						if (e)
						{
							Logger.Warning(StringTable.NoItemsOfTypePrefix() + g.Name + StringTable.FallbackToAllSuffix());
						}
						h = f;
					}
					else
					{
						if (e)
						{
							Logger.Warning(StringTable.NoItemsOfTypePrefix() + g.Name + StringTable.NoItemsOfTypeSuffix());
						}
						return double.NaN;
					}
				}
			}
			else
			{
				// A TargetType that does not implement IStrength can never match, so it is treated
				// as an error.
				if (e)
				{
					Logger.Error(StringTable.InvalidTargetTypeText());
				}
				return double.NaN;
			}
			List<double> i = h.Select(q => q.Strength).ToList();
			// When Enabled, values at or below Epsilon are dropped. For example, with Epsilon
			// 0.01, [0.005, 3, 4] becomes [3, 4], and [0.005] alone gives NaN.
			if (d.Enabled)
			{
				if (i.All(q => q <= d.Epsilon))
				{
					if (e)
					{
						Logger.Warning(StringTable.AllValuesBelowLimitText());
					}
					return double.NaN;
				}
				i = i.Where(q => q > d.Epsilon).ToList();
			}
			// A single remaining value is returned as it is, skipping both Mode and the tolerance
			// check.
			if (i.Count == 1)
			{
				return i[0];
			}
			// Any Mode other than Average, Max or Min falls through to the agreement check below.
			switch (d.Mode)
			{
				case SignalLevel.Average:
					return i.Average();
				case SignalLevel.Max:
					return i.Max();
				case SignalLevel.Min:
					return i.Min();
			}
			// For [9.8, 10.2] the midpoint is 10 and the relative spread is 0.04, so a Tolerance
			// of 0.05 returns 10 and a Tolerance of 0.03 returns NaN.
			if (IsWithinTolerance(i, d.Tolerance, d.Epsilon))
			{
				return i.Average();
			}
			else
			{
				if (e)
				{
					Logger.Warning(StringTable.ValuesDisagreeText());
				}
				return double.NaN;
			}
		}
		/// <summary>
		/// Returns true if the spread of the values relative to their midpoint is within tolerance.
		/// </summary>
		private static bool IsWithinTolerance(IEnumerable<double> c, double d, double e = 1E-06)
		{
			double f = c.Min();
			double g = c.Max();
			// When even the largest value is under e, the values count as agreeing, and the
			// division by a near-zero midpoint is never reached.
			if (g < e)
			{
				// if value im below tolerance, it is within tolerance of itself
				return true;
			}
			double h = (f + g) / 2.0;
			// The spread is compared relative to the midpoint; for example, [9, 11] gives 2 / 10 =
			// 0.2.
			return (g - f) / h < d;
		}
		public static Adjustment ToSummary(this IEntity c)
		{
			if (c == null)
			{
				Logger.Error(StringTable.NullEntityText());
				return null;
			}
			// If the entity cannot be converted, the method returns null without logging.
			Series d = Cloner.ConvertTo<Series>(c, null);
			if (d == null)
			{
				return null;
			}
			else
			{
				return new Adjustment() { Tax = SeriesConversions.ToWeighted(d), Rate = SumOf(d) };
			}
		}
		/// <summary>
		/// The order is: entity series (only when d is true), then the List property, then the
		/// Series property, then the Data and Value properties together. Both of the last two must
		/// be found.
		/// </summary>
		public static Graph3 ResolveList(this IEditable c, bool d = true)
		{
			if (c == null)
			{
				Logger.Error(StringTable.NullListSourceText());
				return null;
			}
			Graph3 e;
			Series i;
			NodeSet m;
			double n;
			if (d && TryGetEntitySeries(c, out i))
			{
				return SeriesConversions.AsTable(i);
			}
			else if (c.TryGetList(out e))
			{
				return e;
			}
			else if (TryGetSeries(c, out i))
			{
				return SeriesConversions.AsTable(i);
			}
			else if (TryGetData(c, out m) && c.TryGetAmount(out n))
			{
				return SeriesConversions.AsTable(SeriesConversions.ToWeightings(m, n));
			}
			else
			{
				Logger.Error(string.Format(StringTable.UnresolvableListFormat(), c.GetType()));
				return null;
			}
		}
		private static bool TryGetList(this IEditable c, out Graph3 d)
		{
			// The result says whether the property was found, not whether it holds a Graph3, so d
			// can be null while the method returns true.
			bool f = Logger.TryGetProperty(c, StringTable.ListPropertyName(), out object e);
			d = e as Graph3;
			return f;
		}
		/// <summary>
		/// The flag e chooses whether entity conversion is tried; f and g are passed through to
		/// MergeSeries. Unlike the Resolve methods, a null source returns null without logging.
		/// </summary>
		public static Graph3 ComputeListResult(this IEditable c, IEnumerable<Node> d,
			bool e = true, bool f = true, bool g = true)
		{
			if (c == null)
			{
				return null;
			}
			return SeriesExtensions.MergeSeries(c.ResolveList(e), d, f, g);
		}
		public static NodeSet ComputeSeriesResult(this IEditable c, IEnumerable<Node> d,
			bool e = true, bool f = true, bool g = true)
		{
			if (c == null)
			{
				return null;
			}
			return SeriesExtensions.MergeSeries(c.ResolveData(e), d, f, g);
		}
		public static Series ComputeSummaryResult(this IEditable c, IEnumerable<Node> d,
			bool e = true, bool f = true, bool g = true)
		{
			if (c == null)
			{
				return null;
			}
			return SeriesExtensions.MergeSeries(c.ResolveSeries(e), d, f, g);
		}
		/// <summary>
		/// A null source logs an error and returns 0, while an unresolvable series returns NaN.
		/// </summary>
		public static double WeightedSum(this IEditable c)
		{
			if (c == null)
			{
				Logger.Error(StringTable.NullWeightedSumSourceText());
				return 0;
			}
			Series d = c.ResolveSeries(true);
			if (d == null)
			{
				return double.NaN;
			}
			// Any NaN weight makes the sum NaN, and the error lists the descriptions of those
			// points.
			if (d.Points.Any(q => double.IsNaN(q.Weight)))
			{
				Logger.Error(StringTable.UndefinedWeightsPrefix()
					+ string.Join(StringTable.Text289(), d.Points.Where(c1 => double.IsNaN(c1.Weight))
						.Select(c1 => c1.Description)) + StringTable.Text166());
				return double.NaN;
			}
			// Zero weights are only reported; the sum still goes ahead.
			if (d.Points.Any(q => q.Weight == 0))
			{
				Logger.Warning(StringTable.ZeroWeightsPrefix()
					+ string.Join(StringTable.Text289(), d.Points.Where(c1 => c1.Weight == 0)
						.Select(c1 => c1.Description))
						+ StringTable.Text166());
			}
			// Weights and values are paired by position, and Zip stops at the shorter sequence.
			// Weights [0.5, 2] with values [4, 3] give 2 + 6 = 8.
			return d.Points.Zip(d.Values, (k, j) => k.Weight * j).Sum();
		}
		/// <summary>
		/// The result lines up with c, one entry per node, and holds null wherever no single match
		/// was found.
		/// </summary>
		public static List<Node> MapToMatches(this List<Node> c, List<Node> d)
		{
			if (Cloner.IsNullOrEmpty(c, StringTable.Text010(), StringTable.MapToMatchesText()))
			{
				return null;
			}
			if (d == null || !d.Any())
			{
				Logger.Warning(StringTable.NoCandidatesText());
				// With no candidates, every entry is null, but the list still has c.Count entries.
				return Enumerable.Repeat<Node>(null, c.Count).ToList();
			}
			var e = d.ToLookup(c1 => c1.Description);
			// Each (link type, link name) key maps to the candidates that carry such a link. A
			// candidate with two links of the same key is added twice; FindMatch removes the
			// duplicates later.
			var f = new Dictionary<Tuple<Type, string>, List<Node>>();
			foreach (Node i in d)
			{
				foreach (Element2 j in i.Links)
				{
					var k = new Tuple<Type, string>(j.GetType(), j.Name);
					if (f.ContainsKey(k))
					{
						f[k].Add(i);
					}
					else
					{
						f[k] = new List<Node>() { i };
					}
				}
			}
			return c.Select(c1 => c1.FindMatch(e, f)).ToList();
		}
		private static Node FindMatch(this Node c, System.Linq.ILookup<string, Node> d,
			Dictionary<Tuple<Type, string>, List<Node>> e)
		{
			// Matching descriptions take priority. If there are two or more, the link fallback is
			// skipped and the result is ambiguous.
			var f = d[c.Description].ToList(); // matches
			if (f.Count == 0)
			{
				foreach (Element2 i in c.Links)
				{
					var j = new Tuple<Type, string>(i.GetType(), i.Name);
					if (e.TryGetValue(j, out List<Node> k))
					{
						f.AddRange(k);
					}
				}
				// Duplicates are removed by description, keeping the first candidate met.
				f = f.GroupBy(c1 => c1.Description).Select(c1 => c1.First()).ToList(); // remove duplicated
				// Candidates are grouped by their shared-link score. Scores of zero or below,
				// including the -1 conflict, are dropped, and the best group is kept. If A and B
				// both score 3 and C scores 1, the group {A, B} is ambiguous and null is returned.
				var g = f.GroupBy(c1 => c1.CountSharedLinks(c)).Where(c1 => c1.Key > 0).OrderByDescending(c1 => c1.Key).FirstOrDefault();
				f = g == null ? null : g.ToList();
				if (f == null)
				{
					f = new List<Node>();
				}
			}
			if (f.Count == 1)
			{
				return f[0];
			}
			else if (f.Count == 0)
			{
				Logger.Warning(StringTable.NoMatchPrefix() + c.Description);
				return null;
			}
			Logger.Warning(StringTable.MultipleMatchesPrefix() + c.Description + StringTable.MultipleMatchesInfix()
				+ string.Join(StringTable.Text238(), f.Select(d1 => d1.Description)) + StringTable.MultipleMatchesSuffix());
			return null;
		}
		// returns the number of identical links
		private static int CountSharedLinks(this Node c, Node d)
		{
			// For each link of c, only d's links of the same runtime type are compared. Types that
			// d lacks are ignored. If d has a type but no link with the same name, the result is
			// -1. For example, c {X:"a", Y:"b"} against d {X:"a", Y:"q"} gives -1.
			var e = 0;
			ILookup<Type, Element2> f = d.Links.ToLookup(c1 => c1.GetType());
			foreach (Element2 i in c.Links)
			{
				var name = i.Name;
				var j = i.GetType();

				var k = f[j];

				if (k.Any())
				{
					if (k.Any(c1 => c1.Name == name))
						++e;
					else
						return -1; // differ
				}
			}
			return e;
		}
		#region Data
		/// <summary>
		/// The order is: entity series converted to weighted, then the Data property, then the
		/// Series property converted, then the List property converted.
		/// </summary>
		public static NodeSet ResolveData(this IEditable c, bool d = true)
		{
			if (c == null)
			{
				Logger.Error(StringTable.NullDataSourceText());
				return null;
			}
			NodeSet e;
			Series h;
			if (d && TryGetEntitySeries(c, out h))
				return SeriesConversions.ToWeighted(h);
			else if (TryGetData(c, out e))
				return e;
			else if (TryGetSeries(c, out h))
				return SeriesConversions.ToWeighted(h);
			else if (c.TryGetList(out Graph3 k))
				return SeriesConversions.ToWeighted(k);
			else
			{
				Logger.Error(string.Format(StringTable.UnresolvableDataFormat(), c.GetType()));
				return null;
			}
		}
		private static bool TryGetData(this IEditable c, out NodeSet d)
		{
			bool f = Logger.TryGetProperty(c, StringTable.DataPropertyName(), out object e);
			d = e as NodeSet;
			return f;
		}
		#endregion
		#region Value
		/// <summary>
		/// The order is: sum of the entity series, then the Value property, then the sum of the
		/// Series property, then the sum of the lower bounds in the List property.
		/// </summary>
		public static double ResolveValue(this IEditable c, bool d = true)
		{
			if (c == null)
			{
				Logger.Error(StringTable.NullValueSourceText());
				return double.NaN;
			}
			double e;
			Series h;
			if (d && TryGetEntitySeries(c, out h))
			{
				return SumOf(h);
			}
			else if (TryGetAmount(c, out e))
			{
				return e;
			}
			else if (TryGetSeries(c, out h))
			{
				return SumOf(h);
			}
			else if (c.TryGetList(out Graph3 k))
			{
				return SumOf(k);
			}
			else
			{
				Logger.Error(string.Format(StringTable.UnresolvableValueFormat(), c.GetType()));
				return double.NaN;
			}
		}
		public static double SumOf(this Series c)
		{
			if (c == null)
			{
				Logger.Error(StringTable.NullSeriesText());
				return double.NaN;
			}
			return c.Values.Sum();
		}
		public static double SumOf(this Graph3 c)
		{
			if (c == null)
			{
				Logger.Error(StringTable.NullGraphText());
				return double.NaN;
			}
			// A graph is summed through each node's LowerBound.
			return c.Nodes.Sum(c1 => c1.LowerBound);
		}
		private static bool TryGetAmount(this IEditable c, out double d)
		{
			bool f = Logger.TryGetProperty(c, StringTable.ValuePropertyName(), out object e);
			// A found value must be a boxed double for this unboxing cast to succeed; when nothing
			// is found, the result is NaN.
			d = f ? (double)e : double.NaN;
			return f;
		}
		#endregion
		#region Series
		/// <summary>
		/// The order is: entity series, then the Series property, then weightings from the List
		/// property, then weightings from the Data and Value properties together.
		/// </summary>
		public static Series ResolveSeries(this IEditable c, bool d = true)
		{
			if (c == null)
			{
				Logger.Error(StringTable.NullListSourceText());
				return null;
			}
			Series e;
			if (d)
			{
				if (TryGetEntitySeries(c, out e))
				{
					return e;
				}
			}
			if (TryGetSeries(c, out e))
			{
				return e;
			}
			else if (c.TryGetList(out Graph3 j))
			{
				return SeriesConversions.ToWeightings(j);
			}
			else if (TryGetData(c, out NodeSet k) && c.TryGetAmount(out double l))
			{
				return SeriesConversions.ToWeightings(k, l);
			}
			else
			{
				Logger.Error(string.Format(StringTable.UnresolvableListFormat(), c.GetType()));
				return null;
			}
		}
		#region Series source
		private static bool TryGetSeries(this IEditable c, out Series d)
		{
			bool f = Logger.TryGetProperty(c, StringTable.SeriesPropertyName(), out object e);
			d = e as Series;
			return f;
		}
		#endregion

		#region Entity source
		private static bool TryGetEntitySeries(this IEditable c, out Series d)
		{
			d = null;
			// Only IEntity sources are converted. A null conversion returns false, so the caller
			// goes on to its other sources.
			if (c is IEntity e)
			{
				d = Cloner.ConvertTo<Series>(e, null);
				if (d != null)
				{
					Logger.Info(StringTable.SeriesFromEntityText());
					return true;
				}
			}
			return false;
		}
		#endregion
		#endregion
	}
}
