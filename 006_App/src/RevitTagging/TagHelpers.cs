/*
 * Builds the default tag parameters for a Revit built-in category and turns them into tag entries.
 * GetDefaultTagParameters starts with two parameters that every category gets, then adds more
 * depending on which category sets contain the category. GetRcList converts that list item by item
 * through ToFilterSettings.
 */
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

			// A category in neither set gets nested-component tagging. A lighting-fixture category
			// that is not a family tag type gets no extra parameters here, apart from the
			// view-category check below.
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

		private static List<TagEntry> GetRcList(BuiltInCategory category)
		{
			// The entries keep the order in which the parameters were added above.
			return GetDefaultTagParameters(category).Select(val => TagExtensions4.ToFilterSettings(val)).ToList();
		}

		#endregion
		#region Method 1:
		#endregion
		#region Method 2:
		#endregion
	}
}
