using Annotations3;
using App.Catalog;
using App.Geometry;
using App.Graph2;
using App.Models3;
using App.Quoting;
using Diagnostics;
using Drawing;
using Geometry;
using Geometry.Sections;
using Geometry6;
using Ledger.Scaling;
using Loading;
using Mechanics;
using Model;
using Models;
using Pricing;
using Records4;
using Resources;
using Valuation;
using System;
using System.Collections.Generic;
using System.Linq;
using ShapeExtensions = Geometry.Sections.ShapeExtensions;
using Sample = Models.Sample;
namespace Geometry4
{
	public static partial class DynamicBindingHelpers
    {
		/// <summary>
		/// Returns one list per input binding, in input order; a binding that fails still
		/// contributes an empty list, so index i of the result always matches index i of the input.
		/// The default angle tolerance is pi/20 (9 degrees).
		/// </summary>
		public static List<List<DataRecord>> TraceAll(this List<IPivotBinding> ad, double ae = 0.15707963267948966, int af = 10)
		{
			List<List<DataRecord>> list = new List<List<DataRecord>>();
			// The section cache is shared across all bindings, so bindings that reference the same
			// quote build their section only once.
			Dictionary<AbstractTypeRule, object> dictionary = new Dictionary<AbstractTypeRule, object>();
			foreach (IPivotBinding current in ad)
			{
				// A failure in one binding is logged and does not stop the remaining bindings from
				// being traced.
				try
				{
					list.Add(TraceRays(current.Extent, current.Pivot, current.Name, ae, af, ref dictionary));
				}
				catch (Exception ex)
				{
					list.Add(new List<DataRecord>());
					string value = StringTable.UnknownElementName();
					if (current != null && current.Name != null)
					{
						value = StringTable.ElementNamePrefix() + current.Name;
					}
					string text = StringTable.Text010();
					// The inner exception's message is preferred when present, because an outer
					// wrapper message is usually less specific.
					if (ex.InnerException != null && !string.IsNullOrEmpty(ex.InnerException.Message))
					{
						text = ex.InnerException.Message;
					}
					else
					{
						text = ex.Message;
					}
					Logger.Error(StringTable.TraceFailedPrefix() + value + StringTable.TraceFailedReasonSeparator() + text);
				}
			}
			return list;
		}

		/// <summary>
		/// Returns an empty list, without throwing, for parametric curves or a missing quote.
		/// </summary>
		private static List<DataRecord> TraceRays(PriceQuote ad, Curve2 ae, string af, double ah, int ai, ref Dictionary<AbstractTypeRule, object> aj)
		{
			if (ae is ParametricCurve)
			{
				Logger.Error(StringTable.UnsupportedCurveMessage());
				return new List<DataRecord>();
			}
			if (ad == null)
			{
				Logger.Error(StringTable.MissingQuoteMessage());
				return new List<DataRecord>();
			}
			// Closed curves have no single plane pose, so the quote's Amount is passed straight
			// through as the member rotation. Open curves instead rotate the pose normal by Amount
			// about each segment's direction.
			bool flag = GeometryExtensions3.IsClosedDynamic(ae, 1E-06);
			Pose pose = null;
			if (!flag)
			{
				pose = GeometryExtensions.FitPlaneDynamic(ae, 1E-06);
			}
			IAnalysisMetrics metrics;
			// The cached value is read back with an "as" cast, so an entry that is not an
			// IAnalysisMetrics yields null metrics rather than an exception.
			if (aj.ContainsKey(ad))
			{
				metrics = aj[ad] as IAnalysisMetrics;
			}
			else
			{
				metrics = BuildSourceModel(ad);
				aj[ad] = metrics;
			}
			List<DataRecord> list = new List<DataRecord>();
			// Each sub-curve is discretised using the angle tolerance and segment limit, then
			// flattened into straight segments. Every segment becomes one fix-fix frame member.
			foreach (Curve2 current in GeometryExtensions3.ExpandInstrument(ae))
			{
				foreach (LineSegment current2 in GeometryExtensions3.ToPeriods(GeometryExtensions2.DiscretizeDynamic(current, ah, ai)))
				{
					if (flag)
					{
						list.Add(ModelFactory.CreateFrameMember(current2, metrics, ad.Amount, ModelFactory.CreateFixFixSupport(StringTable.FixFixSupportName()), FillKind.Solid, af));
					}
					else
					{
						Vector3 direction = GeometryExtensions2.RotateAroundAxis(pose.Normal, ad.Amount, GeometryExtensions3.UnitEdgeVector(current2, 1E-06));
						list.Add(ModelFactory.CreateFrameMember(current2, metrics, direction, ModelFactory.CreateFixFixSupport(StringTable.FixFixSupportName()), FillKind.Solid, af));
					}
				}
			}
			return list;
		}

    		private static IAnalysisMetrics BuildSourceModel(PriceQuote ad)
		{
			Node unit = ad.Unit;
			IAnalysisBase model;
			// A missing unit or an ambiguous unit still produces a placeholder section, so tracing
			// continues with a warning instead of failing.
			if (unit == null)
			{
				Logger.Error(StringTable.MissingUnitMessage());
				model = new SummaryRecord();
			}
			else if (!HasSingleEntry(unit))
			{
				string text = unit.Description ?? StringTable.Text010();
				Logger.Warning(StringTable.InvalidUnitPrefix() + text + StringTable.InvalidUnitSuffix());
				model = new SummaryRecord
				{
					Description = text
				};
			}
			else
			{
				model = FindFirstMatch(unit);
			}
			return ModelFactory.CreateSectionByKind(ad.Source, model, ad.Description);
		}
}
}
