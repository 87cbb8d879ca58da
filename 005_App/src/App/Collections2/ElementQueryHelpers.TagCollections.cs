/*
 * Gathers Revit tags, text notes and related element data from the view in the project context,
 * for export. Static helpers decide whether an element's tag suits a view's discipline, find an
 * element's level, members and orientation, and build collectors over stored element ids.
 * BuildTagBundle walks the export records and uses CollectTaggedElements to pull each record's
 * tags from the settings view, sorting them into room, space and independent tag lists.
 * CollectTagGroups turns the TagLists held in the context's Selection into LevelEntry results.
 * When independent tags have leaders, their ends are freed inside a transaction that is then
 * rolled back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Structure;
using System.Text.RegularExpressions;
using System.ComponentModel;
using App.Strings;
using App.Scheduling;
using ElementFiltering;
using ExportModel;
using Geometry;
using Materials;
using Projects;
using RevitExtensions;

namespace App.Collections2;

public static partial class ElementQueryHelpers
{

	/// <summary>
	/// Returns true only for model elements whose category suits the view's discipline.
	/// Architectural views, elements with no category and non-model categories give false.
	/// Structural views accept the listed structural categories and structurally significant walls.
	/// Mechanical, electrical and plumbing views check the cached category list, and any other
	/// discipline gives false.
	/// </summary>
	public static bool IsTagVisibleInView(this Autodesk.Revit.DB.Element element
		, ViewContext RVT)
	{
		if(element.Category == null) return false;

        if(RVT.View.Discipline == ViewDiscipline.Architectural) return false;
        if(element.Category.CategoryType != CategoryType.Model) return false;
        
        ViewDiscipline viewDiscipline  = RVT.View.Discipline;
        // The category id value is read as a BuiltInCategory so it can be matched against the
        // category lists below.
        BuiltInCategory test_cat = (BuiltInCategory)ElementExtensions2.ToLongId(element.Category.Id);

        if(viewDiscipline == ViewDiscipline.Structural 
	        && CategoryGroups.VIEW_STRUCTURAL_CATEGORIES.Contains(test_cat)) return true;

        // A wall whose category is not in the structural list passes only when
        // WALL_STRUCTURAL_SIGNIFICANT is 1; a missing parameter gives false.
        if(viewDiscipline == ViewDiscipline.Structural 
	        && element is Wall)
        {
            var param_structural = element
	            .get_Parameter(BuiltInParameter.WALL_STRUCTURAL_SIGNIFICANT);
            return param_structural != null && param_structural
	            .AsInteger() == 1;
        };


        if (viewDiscipline is ViewDiscipline.Mechanical 
            or ViewDiscipline.Electrical 
            or ViewDiscipline.Plumbing)
        {
            // The list is built on the first MEP-discipline call and reused afterwards.
            if (View_BIC == null)
                View_BIC = BuildHiddenCategoryList();
        
            return View_BIC.Contains(test_cat);
        }
        
        return false;
	}

	/// <summary>
	/// Joins the categories of fields Value2, Value3 and Value4, then removes any category found in
	/// all three of Value1, Value0 and Value5 at once. A category missing from any one of those
	/// three stays, and duplicates are dropped at the end.
	/// </summary>
	public static List<BuiltInCategory> BuildHiddenCategoryList()
	{
	
		var list_list_bic = new List<BuiltInCategory>
		(
			UnitHelper.GetCategories(ScheduleField.Value2).ToList()
				.Concat(UnitHelper.GetCategories(ScheduleField.Value3).ToList())
				.Concat(UnitHelper.GetCategories(ScheduleField.Value4).ToList())
				.ToList()
		);

		var disc_HVAC = UnitHelper.GetCategories(ScheduleField.Value1);
		var viewDisc_MEP = UnitHelper.GetCategories(ScheduleField.Value0);
		var viewDisc_STRUCT = UnitHelper.GetCategories(ScheduleField.Value5);

		var except_categories = disc_HVAC
			.Intersect(viewDisc_MEP)
			.Intersect(viewDisc_STRUCT)
			.ToHashSet();

		list_list_bic = list_list_bic.Except(except_categories).ToList();
		return list_list_bic.Distinct().ToList();
	}
	/// <summary>
	/// Returns the first valid level id, trying in order the element's own LevelId, a MEP curve's
	/// reference level, and then the listed parameters that store an ElementId. Returns null when
	/// none gives one.
	/// </summary>
	public static ElementId? GetLevelId(this Element element)
	{
		ElementId elementRef = element.LevelId;
		if(elementRef.IsValidElementId())return elementRef;

		if(element is MEPCurve mEPCurve)
		{
			elementRef = mEPCurve.ReferenceLevel?.Id;
			// IsValidElementId is an extension method, so the null left by a missing reference
			// level reaches it and yields false.
			if(elementRef.IsValidElementId())return elementRef;
		}

		var elementIdsList = new List<BuiltInParameter>()
		{
			(BuiltInParameter)(-1002062),
			(BuiltInParameter)(-1001365),
			(BuiltInParameter)(-1002063),
			(BuiltInParameter)(-1140916),
			(BuiltInParameter)(-1140709),
			(BuiltInParameter)(-1114817),
			(BuiltInParameter)(-1012801),
			(BuiltInParameter)(-1007200),
			(BuiltInParameter)(-1008620),
			(BuiltInParameter)(-1001952),
			(BuiltInParameter)(-1001715),
			(BuiltInParameter)(-1001708),
			(BuiltInParameter)(-1001383),
			(BuiltInParameter)(-1001352),
			(BuiltInParameter)(-1001350)
		};
		// List order sets priority; absent parameters and those storing another type are skipped.
		foreach(var CurrentBuiltInParameter in elementIdsList)
		{
			Parameter parameter = element.get_Parameter(CurrentBuiltInParameter);
			if( parameter != null
				&& parameter.StorageType == StorageType.ElementId)
			{
				elementRef = parameter.AsElementId();
				if(elementRef.IsValidElementId())return elementRef;
			}
		}
		return null;
	}

	/// <summary>
	/// False for null and for ElementId.InvalidElementId; any other id passes, whether or not it
	/// names an existing element.
	/// </summary>
	public static bool IsValidElementId(this ElementId elementId)
	{
		return elementId != null
			&& elementId != ElementId.InvalidElementId;
	}

	/// <summary>
	/// Handles assemblies, groups, family sub-components and curtain walls; any other element gives
	/// a new empty list.
	/// </summary>
	public static List<ElementId> GetMemberElementIds(this Element element)
	{
		if(element is AssemblyInstance asm) 
		{
			return asm.GetMemberIds().ToList();
		}
		else if(element is Group group) 
		{
			return group.GetMemberIds().ToList();
		}
		else if(element is FamilyInstance familyInstance)
		{
			return familyInstance.GetSubComponentIds().ToList();
		}
		else if(element is Wall wall)
		{
			// Only curtain walls give members here, their panels and mullions; any other wall returns an empty list.
			if(wall.WallType.Kind == WallKind.Curtain)
			{
				var filters = new LogicalOrFilter
				(new ElementCategoryFilter(BuiltInCategory.OST_CurtainWallPanels), 
					new ElementCategoryFilter(BuiltInCategory.OST_CurtainWallMullions));

				return wall.GetDependentElements(filters).ToList();
			}
		}
		return [];
	}

	/// <summary>
	/// One lookup function is built for the element's document and applied to each member id,
	/// keeping member order.
	/// </summary>
	public static List<ElementRef> GetMemberKeys(this Element element, IProjectContext utilConnector)
	{
		var members_elment_id = GetMemberElementIds(element);
		var findCordTransFunc =
			CreateFindCordTrans(element.Document, utilConnector);
		
		return members_elment_id.Select(findCordTransFunc).ToList();
	}

	/// <summary>
	/// MEP curves use their curve direction and family instances their hand orientation; other
	/// elements return null.
	/// </summary>
	public static Vector3 GetOrientation(this Element element, IProjectContext utilConnector)
	{
		Vector3 handOrient = null;

		if(element is MEPCurve MEPC)
		{
			handOrient = ElementBuilders.ToVector3(GetCurveDirection(MEPC, utilConnector));
		} 
		else if(element is FamilyInstance fi) 
		{
			handOrient = ElementBuilders.ToVector3(fi.HandOrientation);	
		}
		return handOrient;
	}

	/// <summary>
	/// Given an id list, returns a collector over those ids, or null when the list is empty.
	/// Without one, it reads the stored child ids keyed by the link's id for a linked document
	/// found by path, or by -1 otherwise. It returns null when no ids are stored.
	/// </summary>
	public static FilteredElementCollector? CreateLinkedCollector(this Document Doc
		, List<ElementId>? CategploryIds, IProjectContext utilConnector)
	{
		if(CategploryIds != null)
		{
			if(CategploryIds.Any()) return new FilteredElementCollector(Doc, CategploryIds);
			else return null;
		}

		// -1 stays the key for a host document and for a linked document whose path is not in
		// LINKEDFILES.
		long LinkedFileDocumentId = -1;
		if(Doc.IsLinked)
		{
			if(utilConnector.LINKEDFILES.TryGetValue(Doc.PathName, out var linkedFile)) 
			{
				LinkedFileDocumentId = ElementExtensions2.ToLongId(linkedFile.Id); 
			}
		}

		if(utilConnector.Settings.ChildIds.TryGetValue(LinkedFileDocumentId, out var ColElementsIds))
		{
			List<ElementId> ElementIds = ColElementsIds.Select(id => new ElementId(id)).ToList();
			if(ElementIds.Any())
			{
				return new FilteredElementCollector(Doc,ElementIds);
			}
		}
		return null;
	}

	/// <summary>
	/// For each record that filters rooms and spaces, collects that record's tags in the settings
	/// view and splits them by kind. With ONLY_THIS_ELEMENT set, only tags whose type id is in the
	/// record's list add to the room, space and tagged-id lists.
	/// </summary>
	public static TagLists BuildTagBundle(this ExportOptions element, IProjectContext utilConnector)
	{
		var doc = utilConnector.Document;
		var viewId = ((Element)utilConnector.Settings.View).Id;

		// These are the tag type ids of all records as long values; an independent tag of one of
		// these types also gets a LevelEntry.
		long[] RoomsAndSpaceTagsIds = element.ElementsIdCategories
			.Select(beic => beic.TagType)
			.Where(tagType => tagType != null)
			.Select(tagType => tagType.Id)
			.ToArray();
		HashSet<ElementId> IdsFiledPlacedRoomsSpaces = [];

		List<ElementId> idEidsIdIndependentTag = []; 
		var roomTags = new List<RoomTag>();
		var spaceTags  = new List<SpaceTag>();
		var IndTags = new List<IndependentTag>();

		var rqMdTags = new List<LevelEntry>();
		foreach(Record beic in element.ElementsIdCategories)
		{
			CategoryInfo eP_BIC = beic.BuiltInParametersValuePairs;
			if(!eP_BIC.FilterRoomsSpaces) continue;
			
			List<ElementId> onlyThisElementId = null;
			if(eP_BIC.ONLY_THIS_ELEMENT) 
				onlyThisElementId = CollectElementIdList(beic);
			
			// A null host list leaves tags unrestricted by host.
			var catElements = beic.CollectTaggedElements(utilConnector, null);
			foreach(Element curElem in catElements)
			{
				var element_typeId = curElem.GetTypeId();
				if(curElem is RoomTag roomTag) 
				{
					var getTransoForProjPoint = GetTaggedElement(roomTag, out var transformations);
					var tag_room_id = getTransoForProjPoint.Id;
					
					if(onlyThisElementId == null || onlyThisElementId.Contains(element_typeId))
						roomTags.Add(roomTag);
				}
				else if(curElem is SpaceTag spaceTag) 
				{
                    var tag_space_ref_id = GetTaggedElement(spaceTag, out var transformations).Id;

					if(onlyThisElementId == null || onlyThisElementId.Contains(element_typeId))
						spaceTags.Add(spaceTag);
				}
				else if(curElem is IndependentTag independentTag) 
				{
					// An independent tag is handled only by the first record that yields it, even
					// when that record's type filter leaves its tagged ids out. It joins IndTags
					// whatever its type.
					if(IdsFiledPlacedRoomsSpaces.Contains(curElem.Id)) {continue;}
					IdsFiledPlacedRoomsSpaces.Add(curElem.Id);
					IndTags.Add(independentTag);
					
					var tag_room_ids = GetTaggedLocalElementIds(independentTag);
					if(onlyThisElementId == null || onlyThisElementId.Contains(element_typeId))
						idEidsIdIndependentTag.AddRange(tag_room_ids);

					// The entry owns the tag id and holds its tagged ids converted with AsHost.
					if(RoomsAndSpaceTagsIds.Contains(ElementExtensions2.ToLongId(element_typeId)))
					{
						rqMdTags.Add(new LevelEntry 
						{
							OwnerId = curElem.Id,
							SelectedElements = tag_room_ids.Select(t => t.AsHost()).ToHashSet()
						});
					}
				}
			}
		}

		// Every text note visible in the settings view is taken, whatever the records say.
		var tet_notes = new FilteredElementCollector(doc, viewId)
			.OfClass(typeof(TextNote))
			.Cast<TextNote>().ToList();

		return new TagLists 
		{
			ElementIds = idEidsIdIndependentTag,
			RoomTags = roomTags,
			SpaceTags = spaceTags,
			TextNotes = tet_notes,
			IndependentTags = IndTags,
			Entries = rqMdTags
		};

	}

	/// <summary>
	/// Entries for all selected tag ids are built once and shared. Spatial tags and independent
	/// tags then add their entries, and text notes follow only when their category is among the
	/// export categories.
	/// </summary>
	public static List<LevelEntry> CollectTagGroups(this IProjectContext utilConnector, Dictionary<ElementRef, IMaterialProperties> hostProperties)
	{
		TagLists tagLists = utilConnector.Selection;
		List<ElementId> tagIds = tagLists.IndependentTags.Select(tag => tag.Id)
			.Concat(tagLists.RoomTags.Select(tag => tag.Id))
			.Concat(tagLists.SpaceTags.Select(tag => tag.Id))
			.ToList();

		Dictionary<ElementId, LevelEntry> entriesById = BuildLevelEntries(tagIds, utilConnector, null, null, null);
		Document doc = utilConnector.Document;

		var entries = new List<LevelEntry>();
		entries.AddRange(CollectSpatialTagEntries(doc, tagLists, entriesById, utilConnector, hostProperties));
		entries.AddRange(CollectTagsWithLeaderEnds(doc, tagLists, entriesById, utilConnector, hostProperties));

		BuiltInCategory textNoteCategory = (BuiltInCategory)ElementExtensions2.ToLongId(
			Category.GetCategory(doc, BuiltInCategory.OST_TextNotes).Id);
		if(utilConnector.ExportCategories.Contains(textNoteCategory))
		{
			entries.AddRange(CollectTextNoteEntries(doc, tagLists, utilConnector.Settings));
		}
		return entries;
	}

	/// <summary>
	/// Returns the non-type elements in the settings view that belong to the tag category and tag
	/// at least one host; with hosts given, they must share one of them. For host categories
	/// outside UNFILTERED_HOST_CATEGORIES, multi-category tags are also taken, and independent tags
	/// must tag only host-category elements in the view.
	/// </summary>
	public static List<Element> CollectTaggedElements(this Record record, IProjectContext utilConnector, List<ElementRef> hosts)
	{
		Document doc = utilConnector.Document;
		CategoryInfo categoryInfo = record.BuiltInParametersValuePairs;
		BuiltInCategory tagCategory = (BuiltInCategory)categoryInfo.TagCategoryId;
		BuiltInCategory hostCategory = (BuiltInCategory)categoryInfo.HostCategoryId;

		ElementFilter filter = null;
		ICollection<ElementId> hostIds = null;
		if(CategoryGroups.UNFILTERED_HOST_CATEGORIES.Contains(hostCategory))
		{
			filter = new ElementCategoryFilter(tagCategory);
		}
		else
		{
			// Host ids come from the same view, so a tag whose host is not in that view fails the
			// check below.
			hostIds = new FilteredElementCollector(doc, ((Element)utilConnector.Settings.View).Id)
				.WhereElementIsNotElementType()
				.WherePasses(new ElementCategoryFilter(hostCategory))
				.ToElementIds();
			filter = new LogicalOrFilter(new List<ElementFilter>
			{
				new ElementCategoryFilter(tagCategory),
				new ElementCategoryFilter(BuiltInCategory.OST_MultiCategoryTags)
			});
		}

		List<Element> candidates = new FilteredElementCollector(doc, ((Element)utilConnector.Settings.View).Id)
			.WhereElementIsNotElementType()
			.WherePasses(filter)
			.ToList();

		var taggedElements = new List<Element>();
		foreach(Element candidate in candidates)
		{
			List<ElementRef> taggedHosts = candidate == null
				? null
				: GetTaggedHostKeys(candidate)?.ToList();
			if(taggedHosts == null || !taggedHosts.Any()) continue;

			if(hosts != null && !hosts.Intersect(taggedHosts).Any()) continue;

			if(hostIds != null && candidate is IndependentTag independentTag)
			{
				// For example, with walls as host category, a multi-category tag on a door is
				// dropped because the door id is not among the wall ids. Only independent tags are
				// checked here.
				if(!GetTaggedLocalElementIds(independentTag).All(id => hostIds.Contains(id))) continue;
			}
			taggedElements.Add(candidate);
		}
		return taggedElements;
	}

	/// <summary>
	/// When no tag has a leader, the entries are read directly. Otherwise leader ends are set to
	/// Free, the entries are read, and the transaction is rolled back so the document is unchanged.
	/// </summary>
	public static List<LevelEntry> CollectTagsWithLeaderEnds(this Document doc, TagLists tagLists
		, Dictionary<ElementId, LevelEntry> entriesById, IProjectContext utilConnector
		, Dictionary<ElementRef, IMaterialProperties> hostProperties)
	{
		var entries = new List<LevelEntry>();
		List<IndependentTag> independentTags = tagLists.IndependentTags;
		if(!independentTags.Any(tag => tag.HasLeader))
		{
			entries = CollectIndependentTagEntries(doc, tagLists, entriesById, utilConnector, hostProperties);
		}
		else
		{
			// The UI selection is saved before the temporary edit and put back afterwards, only
			// when it held anything.
			Selection selection = new UIDocument(doc).Selection;
			List<ElementId> selectedIds = selection.GetElementIds().ToList();
			using(Transaction transaction = new Transaction(doc, StringTable.TransactionTitle()))
			{
				transaction.Start();
				LeaderEndCondition freeEnd = LeaderEndCondition.Free;
				foreach(IndependentTag tag in independentTags)
				{
					// Tags that are already free, or whose end cannot be made free, keep their
					// condition.
					if(tag.LeaderEndCondition != freeEnd && tag.CanLeaderEndConditionBeAssigned(freeEnd))
					{
						tag.LeaderEndCondition = freeEnd;
					}
				}
				entries = CollectIndependentTagEntries(doc, tagLists, entriesById, utilConnector, hostProperties);
				// Rolling back discards the leader changes; the entries were read while those
				// changes applied.
				transaction.RollBack();
			}
			if(selectedIds.Any()) selection.SetElementIds(selectedIds);
		}
		return entries;
	}
}
