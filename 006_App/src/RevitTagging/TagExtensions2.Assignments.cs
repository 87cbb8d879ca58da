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

		internal bool IsNotExcluded(TagElement tag)
		{
			return !ItemOperations.Geometry.IsInView(tag, Exclusion);
		}

		internal bool IsNotExcludedAlt(TagElement tag)
		{
			return !ItemOperations.Geometry.IsInView(tag, Exclusion);
		}
	}

	private sealed class ConnectorScope
	{
		public Candidate Curve;

		internal Candidate Transform(GeometryCurve curve)
		{
			return CurveHelpers.CurveTransforms.Apply(Curve, curve);
		}

		internal double Measure(Candidate candidate)
		{
			return CurveHelpers.CurveMeasures.Distance(candidate, Curve);
		}
	}

	private sealed class KeyedCache
	{
		public Dictionary<ElementKey, CenterBase> Cache;

		public Action<CenterBase> Setter;

		public Action<CenterBase> SetterAlt;

		internal void Store(CenterBase center)
		{
			// Keys are unique, so a second element with the same key overwrites the earlier one
			// instead of throwing; the last one stored wins.
			Cache[ActiveViewAccessor.GetElementKey(center)] = center;
		}

		internal void StoreAlt(CenterBase center)
		{
			Cache[ActiveViewAccessor.GetElementKey(center)] = center;
		}
	}
}
