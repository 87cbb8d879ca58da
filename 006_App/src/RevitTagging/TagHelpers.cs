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
	public static partial class TagHelpers
	{
		#region Method 0:
		public static List<TagParameter> GetDefaultTagParameters(BuiltInCategory category)
		{
			List<TagParameter> familyParameterList = new List<TagParameter>
			{
				new TagParameter(EnumParameter.TagLinkedElements),
				new TagParameter(EnumParameter.ExcludeElementsNotOnViewLevel)
			};

			bool isFamily = CategoryMap.FamilyTagTypes.Contains(category);
			bool isLightingFixtures = CategoryMap.LightingFixtures.Contains(category);

			// Nested components are offered only for categories that are neither family tag types
			// nor lighting fixtures.
			if (!isFamily && !isLightingFixtures) familyParameterList.Add(new TagParameter(EnumParameter.TagNestedComponents));
			if (isFamily)
			{
				familyParameterList.Add(new TagParameter(EnumParameter.AngleInView));
				familyParameterList.Add(new TagParameter(TextParameter.AngleInViewTolerance, null));
				familyParameterList.Add(new TagParameter(TextParameter.MinLength, null));
			}
			if (CategoryCatalog.ViewCategories.Contains(category))
				familyParameterList.Add(new TagParameter(TextParameter.AvoidDuplicatedTagsWithin, null));
			return familyParameterList;
		}

		public static TagSetBase CreateTagSetting(BuiltInCategory category, FamilySymbol fs = null, bool generic = false)
		{
			Category cat = Category.GetCategory(Fentetor.App.RevitSession.ActiveDocument, category);

			TagEntry categoryRc = new TagEntry
			{
				Placement = new PlacementKind { Name = StringTable.LazyString198(), Role = ParameterRole.System, MyParameter = FactoryParameter.Category },
				Position = default,
				TagText = cat.Name
			};
			TagEntry curveEnabledRc = new TagEntry
			{
				Placement = new PlacementKind { Name = TreeHelper.ToSpace(EnumParameter.TagLinkedElements.ToString()), MyEnum = EnumParameter.TagLinkedElements },
				Position = default,
				TagText = TagLinkedElements.Yes.ToString()
			};
			TagEntry loadedModelRc = new TagEntry
			{
				Placement = new PlacementKind { Name = TreeHelper.ToSpace(EnumParameter.ExcludeElementsNotOnViewLevel.ToString()), MyEnum = EnumParameter.ExcludeElementsNotOnViewLevel },
				Position = default,
				TagText = ExcludeElementsNotOnViewLevel.No.ToString()
			};
			TagEntry nestedComponentsRc = new TagEntry
			{
				Placement = new PlacementKind { Name = TreeHelper.ToSpace(EnumParameter.TagNestedComponents.ToString()), MyEnum = EnumParameter.TagNestedComponents },
				Position = default,
				TagText = TagNestedComponents.No.ToString()
			};

			ViewMode tagTargetType = TagExtensions3.GetTagTargetKind(category);
			List<TagEntry> rcs = new List<TagEntry> { categoryRc, curveEnabledRc, loadedModelRc, nestedComponentsRc };
			// Generic settings keep only the category entry and then take their entries from the
			// default parameter list of the category, in place of the four fixed entries.
			if (generic) rcs = new List<TagEntry> { categoryRc }.Concat(GetRcList(category)).ToList();
			TagSetBase result;
			FilterElement RcRow;
			TagRequest Map;
			BuiltInCategory tagCategory;
			// The tag target kind picks the settings type. Medium and Large give dimension
			// settings, Wide gives alignment settings, and anything else gives row settings.
			if (tagTargetType == ViewMode.Medium || tagTargetType == ViewMode.Large)
			{
				DimensionSettings rcObj = new DimensionSettings();
				RcRow = rcObj.Dimension;
				result = rcObj;
			}
			else if (tagTargetType == ViewMode.Wide)
			{
				AlignmentSettings rcObj = new AlignmentSettings();
				RcRow = rcObj.LeaderStyle;
				result = rcObj;
			}
			else
			{
				RowSettings rcObj = new RowSettings();
				RcRow = rcObj.RowOptions;
				result = rcObj;
			}
			Map = ActiveViewAccessor.GetSettings(RcRow).GetRequest();
			// 45 degrees is the default; generic settings replace it with the angle for the target
			// kind.
			Map.SetAngle(45d);
			if (generic)
			{
				Map.SetAngle(TagExtensions3.GetTagAngle(tagTargetType));
				(bool, bool, bool, bool) tagFlags = TagExtensions3.GetTagFlags(category);
				Map.SetAttachLeader(tagFlags.Item3);
				Map.SetAlignToHost(tagFlags.Item4);
			}
			Map.SetMinDistance(100d);
			Map.SetMaxDistance(1000d);
			RcRow.GetScope().SetEnabled(true);
			RcRow.GetScope().SetCategoryId(CurveProvider.GetIdValue(cat.Id));
			if (CategoryMap.TagCategories.TryGetValue(category, out tagCategory)) RcRow.GetScope().SetTagCategoryId((int)tagCategory);
			if (fs != null)
			{
				TagGroupItem typeItem = new TagGroupItem();
				typeItem.SetName(TagExtensions3.GetTypeName(fs));
				typeItem.SetTargetCode(TagExtensions4.ToTargetCode(TagTargetType.TagIndividualHosts, tagTargetType));
				typeItem.SetTagTypeId(ActiveViewAccessor.GetTagTypeId(fs));
				TagExtensions5.AttachLeaderHandle(typeItem, CurveProvider.GetIdValue(fs.Id));
				Map.GetItems().Add(typeItem);
			}
			RcRow.SetName(cat.Name);
			result.Label = cat.Name;
			result.IsVisible = true;
			result.IsSelected = true;
			// Non-generic settings are always hidden. Generic ones take the second tag flag of the
			// category.
			result.IsHidden = generic ? TagExtensions3.GetTagFlags(category).Item2 : true;
			result.Entries = rcs;
			return result;
		}

		private static List<TagEntry> GetRcList(BuiltInCategory category)
		{
			return GetDefaultTagParameters(category).Select(val => TagExtensions4.ToFilterSettings(val)).ToList();
		}

		#endregion
		#region Method 1:
		#endregion
		#region Method 2:
		public static List<CategoryItem> GetTaggableCategories(Document doc)
		{
			List<CategoryItem> catAndBICList = new List<CategoryItem>();
			// Distinct stops a category listed twice from appearing twice. Categories missing from
			// the document return null and are skipped.
			foreach (BuiltInCategory bic in CategoryMap.TaggableCategories.Distinct())
			{
				Category cat = Category.GetCategory(doc, bic);
				if (cat is null) continue;
				CategoryItem categoryItem = new CategoryItem();
				categoryItem.SetName(cat.Name);
				categoryItem.SetIsChecked(true);
				categoryItem.SetIsEnabled(true);
				categoryItem.SetCategoryId((int)bic);
				catAndBICList.Add(categoryItem);
			}
			return catAndBICList;
		}

		public static RowSettings CreateDefaultTagSetting()
		{
			// The cast holds because generic models resolve to the row-settings branch of
			// CreateTagSetting; a different target kind here would throw InvalidCastException.
			return (RowSettings)CreateTagSetting(BuiltInCategory.OST_GenericModel, null, false);
		}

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
		#endregion
	}
}
