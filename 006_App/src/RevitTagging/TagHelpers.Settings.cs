// The default setting card of TagHelpers (CreateDefaultTagSetting, CreateTagSetting) and the
// category's default entries.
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
using VisualHelpers;
using FilterElement = LayoutModel.FilterElement;
using CategoryItem = SettingsModels.CategorySelection;

namespace RevitTagging
{
	public static partial class TagHelpers
	{
		public static RowSettings CreateDefaultTagSetting()
		{
			// The cast holds because generic models resolve to the row-settings branch of
			// CreateTagSetting; a different target kind here would throw InvalidCastException.
			return (RowSettings)CreateTagSetting(BuiltInCategory.OST_GenericModel, null, false);
		}

		public static TagSetBase CreateTagSetting(BuiltInCategory category, FamilySymbol fs = null, bool generic = false)
		{
			Category cat = Category.GetCategory(Fentetor.App.cFe.Document, category);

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
			Map = ActiveViewAccessor.RequestFor(RcRow).GetTagRequest();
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
				typeItem.SetCategoryKey(TagExtensions4.ToTargetCode(TagTargetType.TagIndividualHosts, tagTargetType));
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
				categoryItem.SetIncluded(true);
				categoryItem.SetVisible(true);
				categoryItem.SetCategoryId((int)bic);
				catAndBICList.Add(categoryItem);
			}
			return catAndBICList;
		}
	}
}
