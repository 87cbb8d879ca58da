/*
 * Classifies Revit elements and documents for export by spatial kind, masking, round MEP shape,
 * in-place or nested family status, tag orphaning, level and discipline visibility. Several
 * helpers resolve identifiers by walking sub-component trees, group or assembly members and
 * curtain panels, and pair each id with the owning link instance id looked up in the settings'
 * LinksByName map by document path. GetConnectionKind stores its result per element in the bundle
 * context. CreateTagBundle gathers room, space and independent tags plus text notes from the
 * export sections into a TagLists. CollectTagRecords reads a TagLists from the settings and turns
 * it into element records through geometry export and entry builders.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;

using Parameter = Autodesk.Revit.DB.Parameter;
using RevitElementExtensions = RevitExtensions.ElementExtensions;

using ElementTagExport;
using App.Settings;
using RevitExtensions;
using Diagram.Model;
using Model.Options;
using RevitHelpers;
using Geometry;
using ExportOptions = App.Settings.ExportOptions;

namespace App.RebarGeometry;

public static partial class ElementExtensions
{
	
	/// <summary>
	/// Rooms give Kind2, MEP spaces Kind1 and areas Kind3; any other element, including null, falls
	/// through to Kind0.
	/// </summary>
	public static SharedKindF GetSpatialKind( 
		this Element ay)
	{
		if (ay is Room)
		{
			return SharedKindF.Kind2;
		}
		else if (ay is Autodesk.Revit.DB.Mechanical.Space)
		{
			return SharedKindF.Kind1;
		}
		else if (ay is Area)
		{
			return SharedKindF.Kind3;
		}

		return SharedKindF.Kind0;
	}
	
	/// <summary>
	/// Only elements whose category is in the pipe category preset can qualify, and a missing
	/// category falls back to the invalid id. Inside the preset, elements that are not filled
	/// regions count as masking outright. A filled region counts as masking if either the instance
	/// or its type reports masking.
	/// </summary>
	public static bool IsMaskingRegion( 
		this Element ay)
	{
		BuiltInCategory az = 
			(BuiltInCategory)(int)RevitElementExtensions.GetIntegerId(ay.Category?.Id ?? ElementId.InvalidElementId);

		if (CategoryPresets.PipeCategories.Contains(az))
		{
			if (ay is FilledRegion bb)
			{
				bool bd = bb.IsMasking;

				if (!bd)
				{
					if (ay.Document.GetElement(ay.GetTypeId()) 
						is FilledRegionType bf)
					{
						bd = bf.IsMasking;
					}
				}

				return bd;
			}

			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Returns the instance's own id followed by a depth-first flattening. Sub-components with
	/// their own sub-components are expanded recursively, their own id first. Leaf sub-components
	/// are added directly, and ids that do not resolve to a FamilyInstance are skipped.
	/// </summary>
	public static List<ElementId> GetNestedComponentIds( 
		this FamilyInstance ay)
	{
		List<ElementId> az = new List<ElementId> { ay.Id };

		foreach (ElementId bb in ay.GetSubComponentIds())
		{
			if (ay.Document.GetElement(bb) 
				is not FamilyInstance bc)
			{
				continue;
			}

			if (bc.GetSubComponentIds().Count > 0)
			{
				az.AddRange(GetNestedComponentIds(bc));
			}
			else
			{
				az.Add(bb);
			}
		}

		return az;
	}
	
	
	/// <summary>
	/// Yields -1 for host documents, for linked documents whose path is not in LinksByName, and for
	/// null or stale link instances. Otherwise it yields the link instance's integer id, which
	/// GetMemberIds uses as the link part of each key.
	/// </summary>
	public static long GetLinkInstanceId( 
		this Document ay,
		IExportSettings az)
	{
		if (!ay.IsLinked)
		{
			return -1L;
		}

		RevitLinkInstance ba = null;

		if (!az.LinksByName.TryGetValue(ay.PathName, out ba))
		{
			return -1L;
		}

		if (ba == null || !ba.IsValidObject)
		{
			return -1L;
		}

		return RevitElementExtensions.GetIntegerId(ba.Id);
	}
	
	/// <summary>
	/// Every pipe counts as round; a duct is round only when its duct type's connector shape is
	/// Round, and other elements return false.
	/// </summary>
	public static bool IsRoundPipeOrDuct( 
		this Element ay)
	{
		if (ay is Pipe)
		{
			return true;
		}

		if (ay is Duct az)
		{
			return ((MEPCurveType)az.DuctType).Shape == ConnectorProfileType.Round;
		}

		return false;
	}
	
	
	/// <summary>
	/// Non-instances return false; for an instance, the family of its symbol decides.
	/// </summary>
	public static bool IsInPlaceFamily( 
		this Element ay)
	{
		if (ay is not FamilyInstance az)
		{
			return false;
		}

		FamilySymbol ba = 
			ay.Document.GetElement(az.GetTypeId()) as FamilySymbol;

		return ba.Family.IsInPlace;
	}
	
	public static bool IsSubComponent( 
		this Element ay)
	{
		return ay is FamilyInstance az
			&& az.SuperComponent != null;
	}
	
	/// <summary>
	/// The element counts as on the view's level whenever the view has no level or the element's
	/// level cannot be resolved, so only a mismatch between two known levels returns false.
	/// </summary>
	public static bool IsOnViewLevel( 
		this Element ay,
		View az)
	{
		ElementId ba = az.GenLevel?.Id;

		if (ba == null || ba == ElementId.InvalidElementId)
		{
			return true;
		}

		ElementId bb = ay.GetLevelId();

		if (bb == null)
		{
			return true;
		}

		return bb == ba;
	}
	
	public static bool IsOrphanedTag( 
		this Element ay)
	{
		if (ay is SpatialElementTag az)
		{
			return az.IsOrphaned;
		}

		if (ay is IndependentTag ba)
		{
			return ba.IsOrphaned;
		}

		return false;
	}
	
	
	
	
	/// <summary>
	/// Resolves a level in three stages: the element's own LevelId, then the reference level of an
	/// MEP curve, then the first listed parameter that stores a valid ElementId. Earlier list
	/// entries win. Returns null when nothing resolves, which IsOnViewLevel treats as a match.
	/// </summary>
	public static ElementId GetLevelId( 
		this Element ay)
	{
		ElementId az = ay.LevelId;
		
		if (az.IsValidId())
		{
			return az;
		}

		if (ay is MEPCurve ba)
		{
			az = ba.ReferenceLevel?.Id;

			if (az.IsValidId())
			{
				return az;
			}
		}

		var bb = new List<BuiltInParameter> {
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
			(BuiltInParameter)(-1001350) };

		foreach (BuiltInParameter bh in bb)
		{
			Parameter bi = ay.get_Parameter(bh);

			if (bi != null && 
				bi.StorageType == StorageType.ElementId)
			{
				az = bi.AsElementId();

				if (az.IsValidId())
				{
					return az;
				}
			}
		}

		return null;
	}
	
	/// <summary>
	/// A null id and InvalidElementId both count as invalid.
	/// </summary>
	public static bool IsValidId( 
		this ElementId ay)
	{
		return ay != null && ay != ElementId.InvalidElementId;
	}
	
	/// <summary>
	/// Assemblies and groups give their members, and family instances give only their direct
	/// sub-components, unlike GetNestedComponentIds. Curtain walls give their dependent panels and
	/// mullions. Anything else yields an empty list, never null.
	/// </summary>
	public static List<ElementId> GetMemberIds( 
		this Element ay)
	{
		if (ay is AssemblyInstance az)
		{
			return az.GetMemberIds().ToList();
		}

		if (ay is Group bb)
		{
			return bb.GetMemberIds().ToList();
		}

		if (ay is FamilyInstance bd)
		{
			return bd.GetSubComponentIds().ToList();
		}

		if (ay is Wall bf)
		{
			if (bf.WallType.Kind == WallKind.Curtain)
			{
				LogicalOrFilter bi = new LogicalOrFilter(
					new ElementCategoryFilter(
						BuiltInCategory.OST_CurtainWallPanels),
					new ElementCategoryFilter(
						BuiltInCategory.OST_CurtainWallMullions));

				return bf.GetDependentElements(bi).ToList();
			}
		}

		return new List<ElementId>();
	}
	
	
	
	
	
	/// <summary>
	/// Returns false for elements without a category, for architectural views and for non-model
	/// categories. In structural views, a category in the ViewCategories preset qualifies, and a
	/// wall qualifies only if the listed parameter equals 1. In mechanical, electrical and plumbing
	/// views, the category must be in the discipline set, built on first use and shared by all
	/// three disciplines.
	/// </summary>
	public static bool IsVisibleInDiscipline( 
		this Element ay,
		ViewExportContext az)
	{
		if (ay.Category == null || az.ActiveView.Discipline == ViewDiscipline.Architectural)
		{
			return false;
		}

		if (ay.Category.CategoryType 
			!= CategoryType.Model)
		{
			return false;
		}

		ViewDiscipline ba = 
			az.ActiveView.Discipline;

		BuiltInCategory bb = 
			(BuiltInCategory)(int)RevitElementExtensions.GetIntegerId(ay.Category.Id);

		if (ba == ViewDiscipline.Structural)
		{
			if (CategoryPresets.ViewCategories.Contains(bb))
			{
				return true;
			}

			if (ay is Wall)
			{
				Parameter bh = ay.get_Parameter(
					(BuiltInParameter)(-1001596));

				return bh != null && bh.AsInteger() == 1;
			}
		}
		else if (ba is ViewDiscipline.Mechanical
			or ViewDiscipline.Electrical
			or ViewDiscipline.Plumbing)
		{
			if (categoryCache == null)
			{
				categoryCache = BuildDisciplineCategories();
			}

			return categoryCache.Contains(bb);
		}

		return false;
	}
	/// <summary>
	/// Combines the mechanical, electrical and piping sets, then removes categories found in the
	/// architecture, structure and coordination sets together, meaning their three-way
	/// intersection. Finally it drops duplicates. For example, a category in both mechanical and
	/// piping appears once, and one shared by all three excluded buckets is removed even if it is
	/// mechanical.
	/// </summary>
	public static List<BuiltInCategory> 
		BuildDisciplineCategories() 
	{
		var ay = RevitExtensions2.GetCategories(Bucket.Mechanical).ToList();
		ay.AddRange(RevitExtensions2.GetCategories(Bucket.Electrical));
		ay.AddRange(RevitExtensions2.GetCategories(Bucket.Piping));

		HashSet<BuiltInCategory> az = RevitExtensions2.GetCategories(Bucket.Architecture);
		HashSet<BuiltInCategory> ba = RevitExtensions2.GetCategories(Bucket.Structure);
		HashSet<BuiltInCategory> bb = RevitExtensions2.GetCategories(Bucket.Coordination);

		HashSet<BuiltInCategory> bc = 
			ba.Intersect(az)
			.Intersect(bb)
			.ToHashSet();

		ay = ay.Except(bc).ToList();

		return ay.Distinct().ToList();
	}

	/// <summary>
	/// Decided by the type only: a filled region whose type is not masking returns true, and filled
	/// regions whose type cannot be resolved return false.
	/// </summary>
	public static bool IsNonMaskingRegion( 
		this Element ay)
	{
		if (ay is FilledRegion)
		{
			if (ay.Document.GetElement(
				ay.GetTypeId()) is FilledRegionType ba)
			{
				return ba.IsMasking == false;
			}
		}

		return false;
	}

	/// <summary>
	/// A floor counts as large when it has no sketch. For other elements the largest network count
	/// decides: counts of 120, 600, 0 and 30 give a maximum of 600, which is above 500, so the
	/// result is true.
	/// </summary>
	public static bool IsLargeGeometry( 
		this Element ay,
		Network2 az)
	{
		if (ay is Floor ba)
		{
			return ba.SketchId == ElementId.InvalidElementId;
		}

		int bc = 500;

		double[] bd = new double[] { 
			az.Labels4.Count, 
			az.Edges.Count, 
			az.RemovedEdges.Count, 
			az.PendingEdges.Count };

		return bd.Max() > bc;
	}
	/// <summary>
	/// MEP curves take the vector of their location computed with the export settings, family
	/// instances take their hand orientation, and other elements return null.
	/// </summary>
	public static Vector3 GetHandOrientation( 
		this Element ay,
		IExportSettings az)
	{
		Vector3 ba = null;

		if (ay is MEPCurve bb)
		{
			ba = ElementConverters.ToVectorData(
				bb.GetElementLocation(az));
		}
		else if (ay is FamilyInstance bd)
		{
			ba = ElementConverters.ToVectorData(
				bd.HandOrientation);
		}

		return ba;
	}
	/// <summary>
	/// Checks the stored result for the element's id pair first. Otherwise it defaults to Kind1 and
	/// upgrades to Kind2 when any connector of a family instance links to a connector owned by an
	/// MEP curve. The result, computed or default, is stored so later calls skip the connector
	/// walk.
	/// </summary>
	public static SharedKindH GetConnectionKind( 
		this Element ay,
		BundleContext az)
	{
		if (az.ConnectionKinds.TryGetValue(
			ay.ToIdPair((IExportSettings)az), out SharedKindH ba))
		{
			return ba;
		}

		ba = SharedKindH.Kind1;

		if (ay is FamilyInstance bb)
		{
			ConnectorSet bf = bb.MEPModel?.ConnectorManager?.Connectors;

			if (bf != null)
			{
				foreach (Connector bi in bf)
				{
					foreach (Connector bl in bi.AllRefs)
					{
						if (bl.Owner is MEPCurve)
						{
							ba = SharedKindH.Kind2;
							// Leaves only the inner reference loop; the outer loop continues but
							// nothing resets the value to Kind1.
							break;
						}
					}
				}
			}
		}

		az.ConnectionKinds[ay.ToIdPair((IExportSettings)az)] 
			= ba;

		return ba;
	}
	/// <summary>
	/// Explicit ids win when the list is non-empty. Otherwise the link key, -1 for host documents
	/// or unmatched links, selects a stored id list from the profile's ElementLinks. An absent or
	/// empty list yields null, so callers must handle null.
	/// </summary>
	public static FilteredElementCollector GetFilteredCollector( 
		this Document ay,
		List<ElementId> az,
		IExportSettings ba)
	{
		if (az != null && az.Any())
		{
			return new FilteredElementCollector(ay, az);
		}

		long bb = -1L;

		if (ay.IsLinked)
		{
			if (ba.LinksByName.TryGetValue(
				ay.PathName, out RevitLinkInstance bf))
			{
				bb = RevitElementExtensions.GetIntegerId(bf.Id);
			}
		}

		if (ba.Profile.ElementLinks.TryGetValue(
			bb, out List<long> bc))
		{
			var bi = bc
				.Select(DelegateCache.Instance.IdFromLong)
				.ToList();

			if (bi.Any())
			{
				return new FilteredElementCollector(ay, bi);
			}
		}

		return null;
	}
	/// <summary>
	/// Converts each connector's assigned flow with the air flow spec, multiplies it by 1000 and
	/// rounds it with Convert.ToInt32, which rounds halves to even, before adding it to the total.
	/// Returns -1 when there is no connector set, unlike 0 for an empty set or zero flows.
	/// </summary>
	public static int SumConnectorAirFlow( 
		this Element ay)
	{
		ConnectorSet az = (ay as FamilyInstance)
			?.MEPModel?.ConnectorManager?.Connectors;

		if (az == null)
		{
			return -1;
		}

		int ba = 0;

		foreach (Connector be in az)
		{
			double bf = ElementConverters.ConvertToInternal(
				be.AssignedFlow, SpecTypeId.AirFlow) * 1000.0;

			int bg = Convert.ToInt32(bf);

			ba += bg;
		}

		return ba;
	}
	/// <summary>
	/// Pairs every member id with the link instance id of the element's document, so members of a
	/// host element get -1.
	/// </summary>
	public static List<ElementKey2> GetMemberIds( 
		this Element ay,
		IExportSettings az)
	{
		List<ElementId> ba = ay.GetMemberIds();

		long bb = ay.Document
			.GetLinkInstanceId(az);

		return ba.Select(delegate(ElementId bf) 
			{
				return new ElementKey2(bb, RevitElementExtensions.GetIntegerId(bf));
			})
			.ToList();
	}
	/// <summary>
	/// Runs geometry export once over the ids of all independent, room and space tags, then passes
	/// that shared map to both the spatial and the independent tag builders.
	/// </summary>
	public static List<ElementRecord> CollectTagRecords( 
		this IExportSettings ay,
		Dictionary<ElementKey2, ISharedSettings> az)
	{
		TagLists ba = ay.Options;

		List<ElementId> bb = ba.IndependentTags
			.Select(t => t.Id)
			.Concat(ba.RoomTags.Select(t => t.Id))
			.Concat(ba.SpaceTags.Select(t => t.Id))
			.ToList();

		Dictionary<ElementId, ElementRecord> bc = bb
			.ExportElementGeometry(ay, null, null, null);

		Document bd = ay.Document;

		var be = new List<ElementRecord>();

		be.AddRange(bd
			.BuildSpatialTagEntries(
				ba, bc, ay, az));

		be.AddRange(bd
			.BuildIndependentTagEntries(
				ba, bc, ay, az));

		var bf = (BuiltInCategory)(int)
			RevitElementExtensions.GetIntegerId(Category.GetCategory(
				bd, 
				BuiltInCategory.OST_TextNotes).Id);

		// Text note entries are added only when the text note category is among the settings'
		// included categories.
		if (ay.IncludedCategories.Contains(bf))
		{
			be.AddRange(bd.BuildTextNoteEntries(
				ba, 
				ay.Profile));
		}
		
		return be;
	}
	/// <summary>
	/// Walks the taggable elements of each enabled section. For a loaded section, only tags whose
	/// type id is in CollectElementIds pass the filter; otherwise every tag passes. Text notes come
	/// from the active view alone, unfiltered.
	/// </summary>
	public static TagLists CreateTagBundle( 
		this ExportOptions ay,
		IExportSettings az)
	{
		Document ba = az.Document;

		ElementId bb = az.Profile.ActiveView.Id;

		// Section parameter values with null references skipped; an independent tag whose type id
		// matches one gets an ElementRecord, whether or not it passed the type filter.
		long[] bc = ay.Sections
			.Select(DelegateCache.Instance.ToParameterRef)
			.Where(DelegateCache.Instance.IsNotNull)
			.Select(DelegateCache.Instance.ParameterRefValue)
			.ToArray();

		var bd = new HashSet<ElementId>();
		var be = new List<ElementId>();
		var bf = new List<RoomTag>();
		var bg = new List<SpaceTag>();
		var bh = new List<IndependentTag>();
		var bi = new List<ElementRecord>();

		foreach (SettingsBase bm in ay.Sections)
		{
			ProjectSettings bn = bm.Detail;

			if (!bn.IsEnabled)
			{
				continue;
			}

			List<ElementId> bo = null;

			if (bn.IsLoaded)
			{
				bo = CollectElementIds(bm);
			}

			foreach (Element bt in bm
				.GetTaggableElements(az, null))
			{
				ElementId bu = bt.GetTypeId();

				if (bt is RoomTag bv)
				{
					ElementId bx = bv.GetTaggedElement(
						out Transform ca).Id;
					
					if (bo == null || bo.Contains(bu))
					{
						bf.Add(bv);
					}
				} // room tag
				else if (bt is SpaceTag cc)
				{ 
					ElementId ce = cc.GetTaggedElement(
						out Transform cd).Id;
					
					if (bo == null || bo.Contains(bu))
					{
						bg.Add(cc);
					}
				} // space tag
				else if (bt is IndependentTag cg)
				{
					// A tag seen in an earlier section is skipped entirely, so its tagged elements
					// and record are added only once.
					if (bd.Contains(bt.Id))
					{
						continue;
					}

					bd.Add(bt.Id);
					bh.Add(cg);
					List<ElementId> ci = GetTaggedLocalElementIds(cg);

					if (bo == null || bo.Contains(bu))
					{
						be.AddRange(ci);
					}

					if (bc.Contains(RevitElementExtensions.GetIntegerId(bu)))
					{
						// LevelId holds the tag's own id here, and the tagged elements become host
						// and link key pairs.
						bi.Add(new ElementRecord
						{
							LevelId = bt.Id,
							ReferencedElements = ci
								.Select(DelegateCache.Instance.ToIdBox)
								.Select(key => new ElementKey { HostId = key.ElementIdValue, LinkId = key.LinkId })
								.ToHashSet()
						});
					}
				} // independent tag
			} // tags in given view
		}

		List<TextNote> bj = new FilteredElementCollector(ba, bb)
			.OfClass(typeof(TextNote))
			.Cast<TextNote>()
			.ToList();

		var bk = new TagLists
		{
			ElementIds = be,
			RoomTags = bf,
			SpaceTags = bg,
			TextNotes = bj,
			IndependentTags = bh,
			Entries = bi
		};

		return bk;
	}
}
