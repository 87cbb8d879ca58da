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
}
