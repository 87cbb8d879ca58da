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

	private sealed class ElementPresenceCheck
	{
		public Document Source;

		internal bool IsPresent(ElementId w)
		{
			return Source.GetElement(w) != null;
		}
	}

	private sealed class ElementIdFilter
	{
		public HashSet<long> IdSet;

		internal bool Matches(TagRecord w)
		{
			// Ids are compared as long values, so the set must be filled through the same
			// GetIdValue conversion.
			return IdSet.Contains(CurveProvider.GetIdValue(w.GetElementId()));
		}
	}

	private sealed class ReferenceToIdMapper
	{
		public Document Document;

		internal ElementId GetReferenceId(Reference w)
		{
			// Throws a NullReferenceException if the reference no longer resolves to an element in
			// Document.
			return Document.GetElement(w).Id;
		}
	}

	private sealed class DimensionTypeContext
	{
		public DimensionOptions Target;

		public List<GridIntersection> Items;

		internal bool MatchesType(DimensionType w)
		{
			// A dimension type matches only when its name equals the prefix exactly; the
			// comparison is ordinal and case-sensitive, and a null prefix never matches a non-null
			// name.
			return TagExtensions3.GetTypeName(w) == Target.Prefix;
		}

		internal PointReferenceTag CreateInstance(FamilyInstance w)
		{
			return new PointReferenceTag(w, Items);
		}

		internal PointReferenceTag CreateAltInstance(FamilyInstance w)
		{
			return new PointReferenceTag(w, Items);
		}

		internal VerticalEdgeTag CreateWrapper(FamilyInstance w)
		{
			return new VerticalEdgeTag(w, Items);
		}
	}

	private sealed class DimensionTypeFilter
	{
		public GridOptions Target;

		internal bool MatchesType(DimensionType w)
		{
			// The grid label must equal the type name exactly, with the same ordinal,
			// case-sensitive comparison used for dimension options.
			return TagExtensions3.GetTypeName(w) == Target.GridLabel;
		}
	}

	private sealed class GridVisibilityHelper
	{
		public View View;

		public Dictionary<ElementId, ElementId> IdMap;

		public Func<(Grid, Curve), BoundingBoxXYZ> BoundsSelector;

		public Func<(Grid, Curve), bool> VisibleSelector;

		public Func<(Grid, Curve), bool> MappedFilter;

		public Func<(Grid, Curve), ElementId> IdSelector;

		internal bool IsVisible(Grid w)
		{
			return w.CanBeVisibleInView(View);
		}

		internal BoundingBoxXYZ GetBounds((Grid Grid, Curve Curve) x)
		{
			return x.Grid.get_BoundingBox(View);
		}

		internal bool IsNotMapped((Grid Grid, Curve Curve) x)
		{
			// Grids whose id already has an entry in IdMap are left out here; IsMapped selects the
			// opposite set, so the two split the grids with no overlap.
			return !IdMap.ContainsKey(x.Grid.Id);
		}

		internal bool IsMapped((Grid Grid, Curve Curve) x)
		{
			return IdMap.ContainsKey(x.Grid.Id);
		}

		internal ElementId LookupId((Grid Grid, Curve Curve) x)
		{
			// Indexes the map directly, so it throws KeyNotFoundException for unmapped grids; call
			// it only after IsMapped has passed.
			return IdMap[x.Grid.Id];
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

	private sealed class GridCurveSelector
	{
		public View View;

		internal bool IsVisible(Grid w)
		{
			return w.CanBeVisibleInView(View);
		}

		internal (Grid, Curve) PairWithCurve(Grid w)
		{
			// Only the first view-specific curve is kept; a grid with no curve in this view pairs
			// with a null Curve, which later steps must tolerate.
			return (Grid: w, Curve: w.GetCurvesInView(DatumExtentType.ViewSpecific, View).FirstOrDefault());
		}
	}

	private sealed class DeleteState
	{
		public Document Document;

		internal bool IsMissing(ElementId w)
		{
			// True once the element has been removed from the document, for example after a
			// delete.
			return Document.GetElement(w) == null;
		}
	}

	private sealed class GridLookup
	{
		public Document Document;

		public Func<ElementId, Grid> Selector;

		internal Grid FindGrid(ElementId w)
		{
			return Document.GetElement(w) as Grid;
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

	private sealed class GridGroupState
	{
		public MultiSegmentGrid Grid;

		internal Element GetElement2(ElementId w)
		{
			return Grid.Document.GetElement(w);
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

	private sealed class MultiSegmentHolder
	{
		public MultiSegmentGrid Grid;

		internal Element GetElement3(ElementId w)
		{
			return Grid.Document.GetElement(w);
		}
	}

	private sealed class EndpointHolder
	{
		public XYZ Point;

		public XYZ PointAlt;

		internal bool IsNearPoint(XYZ w)
		{
			// Two points closer than 1E-06 (in the document's internal length unit) count as the
			// same endpoint, so tiny floating-point drift between segment ends does not split a
			// chain.
			return w.DistanceTo(Point) < 1E-06;
		}

		internal bool IsNearPointAlt(XYZ w)
		{
			return w.DistanceTo(PointAlt) < 1E-06;
		}
	}

	private sealed class GridExclusionFilter
	{
		public HashSet<long> Excluded;

		public HashSet<long> Included;

		public Func<ElementId, bool> Predicate;

		internal bool IsNotExcluded(Grid w)
		{
			// Grids whose id value is in Excluded are dropped; ids must be stored as long values
			// from GetIdValue.
			return !Excluded.Contains(CurveProvider.GetIdValue(w.Id));
		}

		internal bool AnyIncluded(MultiSegmentGrid w)
		{
			// A multi-segment grid passes when at least one of its member grid ids is in Included;
			// a grid with no members never passes.
			return Enumerable.Any(w.GetGridIds(), Predicate ?? (Predicate = IsIncluded));
		}

		internal bool IsIncluded(ElementId w)
		{
			return Included.Contains(CurveProvider.GetIdValue(w));
		}
	}

	private sealed class DocumentHolder2
	{
		public Document Document;

		internal View GetView(ElementId w)
		{
			return Document.GetElement(w) as View;
		}
	}

	private sealed class ElementLookup
	{
		public Document Document;

		internal Element GetElement4(ElementId w)
		{
			return Document.GetElement(w);
		}

		internal Element GetElementByReference(Reference w)
		{
			return Document.GetElement(w);
		}
	}

	private sealed class ChangeSet
	{
		public ICollection<ElementId> Ids;

		internal bool ContainsLink(RevitLinkInstance w)
		{
			// Tests whether the link instance's id is among the ids in this change set.
			return Ids.Contains(w.Id);
		}
	}

	private sealed class DocumentContext
	{
		public Document Document;

		internal bool IsLinkInstance(ElementId w)
		{
			return Document.GetElement(w) is RevitLinkInstance;
		}
	}

	private sealed class ElementKeyCollector
	{
		public Document Document;

		public HashSet<ElementKey> Keys;

		public ClashSettings Context;

		public Action<CenterBase> Action;

		internal Element GetElement5(TagViewEntry w)
		{
			return Document.GetElement(w.TagElementId);
		}

		internal void AddKey(CenterBase w)
		{
			// Duplicate keys are ignored by the set, so each key is recorded once however many
			// elements share it.
			Keys.Add(ActiveViewAccessor.GetKey(w));
		}

		internal ElementKey MapElement(Element w)
		{
			return ActiveViewAccessor.GetKey(w, Context);
		}

		internal ElementKey MapElementAlt(Element w)
		{
			return ActiveViewAccessor.GetKey(w, Context);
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
