// Members of ElementExtensions.3.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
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

namespace App.RebarGeometry;

public static partial class ElementExtensions
{
	public static TagLists CreateTagBundle( 
		this ExportOptions ay,
		IExportSettings az)
	{
		Document ba = az.Document;

		ElementId bb = az.Profile.ActiveView.Id;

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

			// Null means no id filter applies, so every tag found in that section is kept.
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
					
					// Filtering is by the tag's type id, which is the id that gets checked against
					// the loaded list.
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
					// The same independent tag may appear in more than one section; it is recorded
					// only once.
					if (bd.Contains(bt.Id))
					{
						continue;
					}

					bd.Add(bt.Id);
					bh.Add(cg);
					List<ElementId> ci = cg.GetTaggedLocalElementIds();

					if (bo == null || bo.Contains(bu))
					{
						be.AddRange(ci);
					}

					// Records are made only for tag types whose id appears among the section
					// parameter values.
					if (bc.Contains(RevitElementExtensions.GetIntegerId(bu)))
					{
						bi.Add(new ElementRecord
						{
							LevelId = bt.Id,
							ReferencedElements = ci
								.Select(DelegateCache.Instance.ToIdBox)
								.ToHashSet()
						});
					}
				} // independent tag
			} // tags in given view
		}

		// Text notes are taken from the active view no matter which sections are enabled.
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
	public static int SumConnectorAirFlow( 
		this Element ay)
	{
		ConnectorSet az = (ay as FamilyInstance)
			?.MEPModel?.ConnectorManager?.Connectors;

		if (az == null)
		{
			// A -1 result means the element has no connector set; an instance whose connectors all
			// carry zero flow returns 0 instead.
			return -1;
		}

		int ba = 0;

		foreach (Connector be in az)
		{
			// AssignedFlow is converted to internal air-flow units and scaled by 1000, so each
			// connector adds a whole-number value; Convert.ToInt32 rounds half to even, e.g. 2.5
			// becomes 2 and 3.5 becomes 4.
			double bf = ElementConverters.ConvertToInternal(
				be.AssignedFlow, SpecTypeId.AirFlow) * 1000.0;

			int bg = Convert.ToInt32(bf);

			ba += bg;
		}

		return ba;
	}
	public static List<ElementKey2> GetMemberIds( 
		this Element ay,
		IExportSettings az)
	{
		List<ElementId> ba = ay.GetMemberIds();

		long bb = ay.Document
			.GetLinkInstanceId(az);

		// Every member key shares the link instance id of the element's document, which is -1 for
		// a host document.
		return ba.Select(delegate(ElementId bf) 
			{
				return new ElementKey2(bb, RevitElementExtensions.GetIntegerId(bf));
			})
			.ToList();
	}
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

		// Geometry for all tag kinds is exported in a single call and then shared by the spatial
		// and independent entry builders.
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

		// Text-note entries are added only when the text-note category is included in the
		// settings.
		if (ay.IncludedCategories.Contains(bf))
		{
			be.AddRange(bd.BuildTextNoteEntries(
				ba, 
				ay.Profile));
		}
		
		return be;
	}
}
