// Members of TagExtensions3 that the settings editor and the settings file use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;
using App.ElementExport;
using App.Modes;
using App.Strings;
using ElementModel;
using LayoutModel;
using SettingsModels;
using RequestModel;
using ScheduleModel;
using KeyHelpers;
using FilterElement = LayoutModel.FilterElement;

namespace RevitTagging
{
    public static partial class TagExtensions3
    {
        public static string ExtractMatch(this string text)
        {
            string pattern = StringTable.LazyString380();
            Regex regex = new Regex(pattern);
            Match match = regex.Match(text);
            if (match.Success)
                return match.Value;
            return null;
        }

        public static ViewMode GetTagTargetKind(this FilterElement filter)
        {
            Type filterType = filter.GetType();
            if (typeof(DimensionLayoutBase).IsAssignableFrom(filterType))
            {
                BuiltInCategory category = (BuiltInCategory)filter.GetCategoryInfo().GetCategoryId();
                if (CategoryMap.LargeCategories.Contains(category))
                    return ViewMode.Large;
                return ViewMode.Medium;
            }
            else if (typeof(RowLayoutBase).IsAssignableFrom(filterType))
            {
                return ViewMode.Small;
            }
            else if (typeof(LeaderLayoutBase).IsAssignableFrom(filterType))
            {
                return ViewMode.Wide;
            }
            return ViewMode.Tall;
        }

        public static ViewMode GetTagTargetKind(this BuiltInCategory category)
        {
            if (CategoryMap.LargeCategories.Contains(category))
                return ViewMode.Large;
            else if (CategoryMap.MediumCategories.Contains(category))
                return ViewMode.Medium;
            else if (CategoryMap.WideCategories.Contains(category) || CategoryMap.ExtraWideCategories.Contains(category))
                return ViewMode.Wide;
            return ViewMode.Small;
        }

        public static FilterElement GetAccessorSource(this TagSetBase tagSet)
        {
            if (tagSet is RowSettings rowSettings)
                return rowSettings.RowOptions;
            if (tagSet is DimensionSettings dimensionSettings)
                return dimensionSettings.Dimension;
            if (tagSet is AlignmentSettings alignmentSettings)
                return alignmentSettings.LeaderStyle;
            return null;
        }

        public static FilterElement CreateTagAccessor(this TagConfigViewModel viewModel, LayoutSource source, TagRequest request)
        {
            FilterElement filter = null;
            switch (viewModel.TagKind)
            {
                case ViewMode.Small:
                    RowLayout rowLayout = new RowLayout();
                    rowLayout.SetSource(source);
                    RowRequest rowRequest = new RowRequest();
                    rowRequest.SetTagRequest(request);
                    rowLayout.SetRequest(rowRequest);
                    filter = rowLayout;
                    break;
                case ViewMode.Medium:
                case ViewMode.Large:
                    DimensionFormat dimensionFormat = new DimensionFormat();
                    dimensionFormat.SetSource(source);
                    DimensionRequest dimensionRequest = new DimensionRequest();
                    dimensionRequest.SetTagRequest(request);
                    dimensionFormat.SetRequest(dimensionRequest);
                    filter = dimensionFormat;
                    break;
                case ViewMode.Wide:
                    LeaderStyleOptions leaderStyle = new LeaderStyleOptions();
                    leaderStyle.SetSource(source);
                    LeaderRequest leaderRequest = new LeaderRequest();
                    leaderRequest.SetTagRequest(request);
                    leaderStyle.SetRequest(leaderRequest);
                    filter = leaderStyle;
                    break;
            }
            return filter;
        }


    }
}
