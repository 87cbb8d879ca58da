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
using Options = Autodesk.Revit.DB.Options;

public static partial class TagExtensions2
{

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

	private sealed class GridGroupState
	{
		public MultiSegmentGrid Grid;

		internal Element GetElement2(ElementId w)
		{
			return Grid.Document.GetElement(w);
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
			Keys.Add(ActiveViewAccessor.GetElementKey(w));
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

}
