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

		internal bool IsPresent(ElementId id)
		{
			return Source.GetElement(id) != null;
		}
	}

	private sealed class ElementIdFilter
	{
		public HashSet<long> IdSet;

		internal bool Matches(TagRecord record)
		{
			// Ids are compared as long values, so the set must be filled through the same
			// GetIdValue conversion.
			return IdSet.Contains(CurveProvider.GetIdValue(record.GetElementId()));
		}
	}

	private sealed class ReferenceToIdMapper
	{
		public Document Document;

		internal ElementId GetReferenceId(Reference reference)
		{
			// Throws a NullReferenceException if the reference no longer resolves to an element in
			// Document.
			return Document.GetElement(reference).Id;
		}
	}

	private sealed class DimensionTypeContext
	{
		public DimensionOptions Target;

		public List<GridIntersection> Items;

		internal bool MatchesType(DimensionType dimensionType)
		{
			// A dimension type matches only when its name equals the prefix exactly; the
			// comparison is ordinal and case-sensitive, and a null prefix never matches a non-null
			// name.
			return TagExtensions3.GetTypeName(dimensionType) == Target.Prefix;
		}

		internal PointReferenceTag CreateInstance(FamilyInstance instance)
		{
			return new PointReferenceTag(instance, Items);
		}

		internal PointReferenceTag CreateAltInstance(FamilyInstance instance)
		{
			return new PointReferenceTag(instance, Items);
		}

		internal VerticalEdgeTag CreateWrapper(FamilyInstance instance)
		{
			return new VerticalEdgeTag(instance, Items);
		}
	}

	private sealed class DimensionTypeFilter
	{
		public GridOptions Target;

		internal bool MatchesType(DimensionType dimensionType)
		{
			// The grid label must equal the type name exactly, with the same ordinal,
			// case-sensitive comparison used for dimension options.
			return TagExtensions3.GetTypeName(dimensionType) == Target.GridLabel;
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

		internal bool IsVisible(Grid grid)
		{
			return grid.CanBeVisibleInView(View);
		}

		internal BoundingBoxXYZ GetBounds((Grid Grid, Curve Curve) pair)
		{
			return pair.Grid.get_BoundingBox(View);
		}

		internal bool IsNotMapped((Grid Grid, Curve Curve) pair)
		{
			// Grids whose id already has an entry in IdMap are left out here; IsMapped selects the
			// opposite set, so the two split the grids with no overlap.
			return !IdMap.ContainsKey(pair.Grid.Id);
		}

		internal bool IsMapped((Grid Grid, Curve Curve) pair)
		{
			return IdMap.ContainsKey(pair.Grid.Id);
		}

		internal ElementId LookupId((Grid Grid, Curve Curve) pair)
		{
			// Indexes the map directly, so it throws KeyNotFoundException for unmapped grids; call
			// it only after IsMapped has passed.
			return IdMap[pair.Grid.Id];
		}
	}

	private sealed class GridCurveSelector
	{
		public View View;

		internal bool IsVisible(Grid grid)
		{
			return grid.CanBeVisibleInView(View);
		}

		internal (Grid, Curve) PairWithCurve(Grid grid)
		{
			// Only the first view-specific curve is kept; a grid with no curve in this view pairs
			// with a null Curve, which later steps must tolerate.
			return (Grid: grid, Curve: grid.GetCurvesInView(DatumExtentType.ViewSpecific, View).FirstOrDefault());
		}
	}

	private sealed class DeleteState
	{
		public Document Document;

		internal bool IsMissing(ElementId id)
		{
			// True once the element has been removed from the document, for example after a
			// delete.
			return Document.GetElement(id) == null;
		}
	}

	private sealed class GridLookup
	{
		public Document Document;

		public Func<ElementId, Grid> Selector;

		internal Grid FindGrid(ElementId id)
		{
			return Document.GetElement(id) as Grid;
		}
	}

	private sealed class GridGroupState
	{
		public MultiSegmentGrid Grid;

		internal Element GetElement2(ElementId id)
		{
			return Grid.Document.GetElement(id);
		}
	}

	private sealed class MultiSegmentHolder
	{
		public MultiSegmentGrid Grid;

		internal Element GetElement3(ElementId id)
		{
			return Grid.Document.GetElement(id);
		}
	}

	private sealed class EndpointHolder
	{
		public XYZ Point;

		public XYZ PointAlt;

		internal bool IsNearPoint(XYZ point)
		{
			// Two points closer than 1E-06 (in the document's internal length unit) count as the
			// same endpoint, so tiny floating-point drift between segment ends does not split a
			// chain.
			return point.DistanceTo(Point) < 1E-06;
		}

		internal bool IsNearPointAlt(XYZ point)
		{
			return point.DistanceTo(PointAlt) < 1E-06;
		}
	}

	private sealed class GridExclusionFilter
	{
		public HashSet<long> Excluded;

		public HashSet<long> Included;

		public Func<ElementId, bool> Predicate;

		internal bool IsNotExcluded(Grid grid)
		{
			// Grids whose id value is in Excluded are dropped; ids must be stored as long values
			// from GetIdValue.
			return !Excluded.Contains(CurveProvider.GetIdValue(grid.Id));
		}

		internal bool AnyIncluded(MultiSegmentGrid multiGrid)
		{
			// A multi-segment grid passes when at least one of its member grid ids is in Included;
			// a grid with no members never passes.
			return Enumerable.Any(multiGrid.GetGridIds(), Predicate ?? (Predicate = IsIncluded));
		}

		internal bool IsIncluded(ElementId id)
		{
			return Included.Contains(CurveProvider.GetIdValue(id));
		}
	}

	private sealed class DocumentHolder2
	{
		public Document Document;

		internal View GetView(ElementId id)
		{
			return Document.GetElement(id) as View;
		}
	}

	private sealed class ElementLookup
	{
		public Document Document;

		internal Element GetElement4(ElementId id)
		{
			return Document.GetElement(id);
		}

		internal Element GetElementByReference(Reference reference)
		{
			return Document.GetElement(reference);
		}
	}

	private sealed class ChangeSet
	{
		public ICollection<ElementId> Ids;

		internal bool ContainsLink(RevitLinkInstance link)
		{
			// Tests whether the link instance's id is among the ids in this change set.
			return Ids.Contains(link.Id);
		}
	}

	private sealed class DocumentContext
	{
		public Document Document;

		internal bool IsLinkInstance(ElementId id)
		{
			return Document.GetElement(id) is RevitLinkInstance;
		}
	}

	private sealed class ElementKeyCollector
	{
		public Document Document;

		public HashSet<ElementKey> Keys;

		public ClashSettings Context;

		public Action<CenterBase> Action;

		internal Element GetElement5(TagViewEntry entry)
		{
			return Document.GetElement(entry.TagElementId);
		}

		internal void AddKey(CenterBase center)
		{
			// Duplicate keys are ignored by the set, so each key is recorded once however many
			// elements share it.
			Keys.Add(ActiveViewAccessor.GetElementKey(center));
		}

		internal ElementKey MapElement(Element element)
		{
			return ActiveViewAccessor.GetKey(element, Context);
		}

		internal ElementKey MapElementAlt(Element element)
		{
			return ActiveViewAccessor.GetKey(element, Context);
		}
	}

}
