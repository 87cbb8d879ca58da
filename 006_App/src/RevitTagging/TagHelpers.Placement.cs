using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

using App.Codes;
using App.ElementExport;
using App.Modes;
using App.Slots;
using App.Strings;
using CategoryEditor;
using CurveHelpers;
using ElementHelpers;
using ElementModel;
using GeometryModel;
using ItemOperations;
using KeyHelpers;
using LayoutModel;
using RequestModel;
using ScheduleModel;
using SettingsModels;
using Fentetor.Data;
using TreeModel;
using FilterElement = LayoutModel.FilterElement;

namespace RevitTagging
{
	/// <summary>
	/// Places the tags of a group in the view and rearranges them.
	/// </summary>
	public static partial class TagHelpers
	{
		public static List<TagElement> PlaceTags(this TagGroup group, ClashSettings settings, TagPlacement placement, LayoutRules rules)
		{
			int stepCount = 6;
			// Each of the six steps checks for abort before running. An abort returns an empty
			// list, and before the transaction nothing has been written to the document.
			if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString364(), 1, stepCount)) return new List<TagElement>();

			Document doc = settings.GetContext().GetView().Document;
			List<TagElement> groupElements = group.GetElements();
			Dictionary<TagElement, FilterElement> filters = ActiveViewAccessor.GetFilters(groupElements, placement, settings);
			Dictionary<ElementId, TagElement> tagMap = TagPlanner.CreateTags(groupElements, settings, filters);
			List<ElementId> tagIdList = tagMap.Keys.ToList();
			Dictionary<ElementId, double> tagWidths = TagPlanner.GetTagWidths(tagMap, settings);
			if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString364(), 2, stepCount)) return new List<TagElement>();

			Dictionary<ElementId, TagRecord> records = ActiveViewAccessor.GetTagRecords(tagIdList, settings, tagWidths, null, null);
			if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString364(), 3, stepCount)) return new List<TagElement>();

			List<Element> tags = tagIdList.Select(id => doc.GetElement(id)).ToList();
			List<TagElement> tagElements = tagMap.Values.ToList();
			List<ElementId> clashIds = ClashHelpers.FindClashes(tagElements, tags, records, settings);
			if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString364(), 4, stepCount)) return new List<TagElement>();

			TagPlanner.ResolveClashes(records, clashIds, settings, tagWidths);
			Dictionary<ElementKey, TagElement> keyMap = new Dictionary<ElementKey, TagElement>();
			foreach (TagElement groupElement in groupElements)
			{
				ElementKey key = ActiveViewAccessor.GetKey(groupElement);
				// Elements whose key is -1 are left out of the row map. A later element with the
				// same key replaces the earlier one.
				if (key.GetValue() != -1L) keyMap[key] = groupElement;
			}
			if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString364(), 5, stepCount)) return new List<TagElement>();

			Dictionary<double, List<Element>> rows = ActiveViewAccessor.GroupByRow(tagMap, doc, filters);
			// Leader ends and row layout are changed in a single transaction, so they are
			// committed together, with warnings suppressed.
			using (Transaction transaction = new Transaction(doc, StringTable.LazyString258()))
			{
				transaction.Start();
				ClashHelpers.SuppressWarnings(transaction);
				tags.ApplyLeaderEndConditions(rules, settings, filters, tagMap);
				ClashHelpers.ArrangeRows(rows, records, settings, keyMap);
				transaction.Commit();
			}

			List<TagElement> elements = new List<TagElement>();
			foreach (Element tag in tags)
			{
				ElementId tagId = tag.Id;
				// Only tags created for a group element are returned. An element without a record
				// still gets a link, but with no target.
				if (!tagMap.TryGetValue(tagId, out TagElement tagElement)) continue;

				ElementLink link = new ElementLink { TargetId = tagId };
				if (records.TryGetValue(tagId, out TagRecord record))
				{
					// Item and planar centers are used when there are any; otherwise the element's
					// single center is used.
					if (tagElement is ItemRecord itemRecord && itemRecord.GetCenters().Any()) record.SetCenters(itemRecord.GetCenters());
					else if (tagElement is PlanarElement planarElement && planarElement.GetCenters().Any()) record.SetCenters(planarElement.GetCenters());
					else record.SetCenters(new List<CenterBase> { tagElement.GetCenter() });
					link.Target = record;
				}
				tagElement.GetLinks().Add(link);
				elements.Add(tagElement);
			}
			return elements;
		}

		private static void ApplyLeaderEndConditions(this List<Element> tags, LayoutRules rules, ClashSettings settings, Dictionary<TagElement, FilterElement> filters, Dictionary<ElementId, TagElement> tagMap)
		{
			LeaderEndCondition defaultCondition = rules.GetLeaderMode() == LeaderMode.Attached ? LeaderEndCondition.Attached : LeaderEndCondition.Free;
			foreach (Element tag in tags)
			{
				// Only IndependentTag has a leader end condition; other tag elements are left as
				// they are.
				if (!(tag is IndependentTag independentTag)) continue;

				LeaderEndCondition condition = TagExtensions3.GetLeaderEndCondition(independentTag, defaultCondition, settings, tagMap, filters);
				if (independentTag.LeaderEndCondition != condition)
				{
					// The condition is written only when it differs and the tag allows it, because
					// assigning a condition the tag cannot take would fail.
					if (independentTag.CanLeaderEndConditionBeAssigned(condition)) independentTag.LeaderEndCondition = condition;
				}
			}
		}
	}
}
