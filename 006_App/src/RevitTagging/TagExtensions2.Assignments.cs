// Closure holders of BuildTagAssignments (TagAssignments) and PreviewTagUpdates (TagUpdates): the review's leader
// directions.
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using App.Codes;
using App.ElementExport;
using App.Slots;
using GeometryModel;
using ItemOperations;
using RequestModel;
using ElementModel;
using ScheduleModel;
using SettingsModels;
using ElementHelpers;
using KeyHelpers;
namespace RevitTagging;

using CurveHelpers;

public static partial class TagExtensions2
{
	private sealed class NegatedFilter
	{
		public ExclusionRule Exclusion;

		public Func<TagElement, bool> Predicate;

		public Func<TagElement, bool> PredicateAlt;

		internal bool IsNotExcluded(TagElement w)
		{
			return !ItemOperations.Geometry.IsInView(w, Exclusion);
		}

		internal bool IsNotExcludedAlt(TagElement w)
		{
			return !ItemOperations.Geometry.IsInView(w, Exclusion);
		}
	}

	private sealed class ConnectorScope
	{
		public Candidate Curve;

		internal Candidate Transform(GeometryCurve w)
		{
			return CurveHelpers.CurveTransforms.Apply(Curve, w);
		}

		internal double Measure(Candidate w)
		{
			return CurveHelpers.CurveMeasures.Distance(w, Curve);
		}
	}

	private sealed class KeyedCache
	{
		public Dictionary<ElementKey, CenterBase> Cache;

		public Action<CenterBase> Setter;

		public Action<CenterBase> SetterAlt;

		internal void Store(CenterBase w)
		{
			// Keys are unique, so a second element with the same key overwrites the earlier one
			// instead of throwing; the last one stored wins.
			Cache[ActiveViewAccessor.GetElementKey(w)] = w;
		}

		internal void StoreAlt(CenterBase w)
		{
			Cache[ActiveViewAccessor.GetElementKey(w)] = w;
		}
	}
}
