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
	private sealed partial class DocumentHolder
	{
		internal bool IsPresent(ElementId w)
		{
			return Source.GetElement(w) != null;
		}
	}

	private sealed class GridLineContext
	{
		public XYZ Start;

		public XYZ End;

		public Func<XYZ, double> DistanceKey;

		internal double MidpointDistance((Grid Grid, Curve Curve) x)
		{
			// The curve is sampled at normalized parameter 0.5, its midpoint, and that point is
			// projected onto the Start–End line to sort grids along it.
			return ActiveViewAccessor.ProjectDistance(x.Curve.Evaluate(0.5, true), Start, End);
		}

		internal XYZ NearestPoint(List<XYZ> w)
		{
			// Throws if the list is empty, because First is called on the ordered points; callers
			// must pass at least one point.
			return Enumerable.OrderBy(w, DistanceKey ?? (DistanceKey = DistanceFromStart)).First();
		}

		internal double DistanceFromStart(XYZ w)
		{
			return ActiveViewAccessor.ProjectDistance(w, Start, End);
		}

		internal double DistanceFromStartAlt(XYZ w)
		{
			return ActiveViewAccessor.ProjectDistance(w, Start, End);
		}

		internal double DistanceFromStartThird(XYZ w)
		{
			return ActiveViewAccessor.ProjectDistance(w, Start, End);
		}
	}

	private sealed class GridCurveExtractor
	{
		public Options Options;

		public Func<Grid, Curve> Selector;

		internal Curve GetFirstCurve(Grid w)
		{
			// Returns null both when the helper yields no list and when the list is empty, so
			// callers get one null case for a grid without geometry.
			List<Curve> list = CurveProvider.GetCurves(w, Options, null, false);
			if (list != null)
			{
				return list.FirstOrDefault();
			}
			return null;
		}
	}

	private sealed class GridFirstCurve
	{
		public Options Options;

		public Func<Grid, Curve> Selector;

		internal Curve GetFirstCurveAlt(Grid w)
		{
			List<Curve> list = CurveProvider.GetCurves(w, Options, null, false);
			if (list != null)
			{
				return list.FirstOrDefault();
			}
			return null;
		}
	}

	private sealed class LineCollector
	{
		public List<Line> Lines;

		public Action<GeometryCurve> Action;

		internal void AddLine(GeometryCurve w)
		{
			Lines.Add(VectorConverter.ToRevit(w));
		}
	}

	private sealed class EdgeCollector
	{
		public double Threshold;

		public List<Line> Lines;

		public Func<GeometryCurve, bool> Predicate;

		public Action<GeometryCurve> Action;

		public Func<GeometryCurve, bool> PredicateAlt;

		public Action<GeometryCurve> ActionAlt;

		public Action<GeometrySketch> SketchAction;

		internal bool IsLongerThan(GeometryCurve w)
		{
			// Strictly longer than Threshold; a curve exactly at the threshold length is skipped.
			return CurveHelpers.CurveMeasures.Length(w) > Threshold;
		}

		internal void AddLine(GeometryCurve w)
		{
			Lines.Add(VectorConverter.ToRevit(w));
		}

		internal void AddLongLines(GeometrySketch w)
		{
			// Only segments of the sketch longer than Threshold are converted to Revit lines and
			// appended; shorter ones are discarded.
			Enumerable.Where(CurveHelpers.CurveMeasures.GetSegments(w), PredicateAlt ?? (PredicateAlt = IsLongerThanAlt)).ToList().ForEach(ActionAlt ?? (ActionAlt = AddLineAlt));
		}

		internal bool IsLongerThanAlt(GeometryCurve w)
		{
			return CurveHelpers.CurveMeasures.Length(w) > Threshold;
		}

		internal void AddLineAlt(GeometryCurve w)
		{
			Lines.Add(VectorConverter.ToRevit(w));
		}
	}

	private sealed class LineGenerator
	{
		public XYZ End;

		public XYZ Start;

		internal IEnumerable<Line> GetLines(Candidate w)
		{
			// End is passed before Start to CreateCrossLines.
			return CreateCrossLines(VectorConverter.ToRevit(w), End, Start);
		}
	}

	private sealed class DetailCurveBuilder
	{
		public Document Document;

		public View View;

		public List<DetailCurveArray> Curves;

		internal void CreateDetail(GeometrySketch w)
		{
			PreviewPolyline(Document, w, View, false);
		}

		internal void CollectDetail(GeometrySketch w)
		{
			// Keeps the created detail curves so they can be removed or inspected later;
			// CreateDetail draws the same preview without keeping it.
			Curves.Add(PreviewPolyline(Document, w, View, false));
		}
	}

	private sealed partial class AsyncExecutor : IAsyncStateMachine
	{
		public int State;

		public AsyncTaskMethodBuilder<ElementGroup> Builder;

		public ItemContext Context;

		public RequestSource Source;

		public int Mode2;

		private PlacementContext Settings;

		private int Phase;

		private Task<GroupResult> GroupTask;

		private Task<CollisionResult> PlanTask;

		private Task<List<List<TagElement>>> GroupsTask;

		private List<List<TagElement>> Groups;

		private List<List<TagElement>> Result;

		private List<List<TagElement>> Pending;

		private bool Completed;

		private List<List<TagElement>> Buffer;

		private TagSetContext Mode;

		private int Index;

		private ItemBatchAdder Helper;

		private List<List<TagElement>> Aggregate;

		private List<TagElement> Current;

		private ConfiguredTaskAwaitable.ConfiguredTaskAwaiter Awaiter;
	}

}
