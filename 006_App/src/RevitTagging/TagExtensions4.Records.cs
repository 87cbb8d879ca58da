/*
 * Turns each tag config view model into a persisted record and turns saved host-filter entries
 * back into filter models. The three To*Record methods share one shape: they build the rule with
 * ToTagSettings, cast it to their own filter-element subtype, copy the entries and copy four
 * flags. ToTagSettings collects leader, offset and grouping options and rule options from the view
 * model, lets CreateTagAccessor produce the concrete rule, then adds row-only or dimension-only
 * extras. ToFilterSettings and ToFilterModel convert one host filter in each direction.
 */
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Fentetor.Data;
using App.ElementExport;
using CategoryEditor;
using ElementHelpers;
using ElementModel;
using RequestModel;
using Sessions;
using SettingsModels;
using LayoutModel;
using FilterElement = LayoutModel.FilterElement;

namespace RevitTagging
{
    public static partial class TagExtensions4
    {
        public static RowSettings ToGroupRecord(this TagConfigViewModel config)
        {
            FilterElement rule = ToTagSettings(config);
            // The cast with as gives null when the created rule is not a RowLayout, and RowOptions
            // is then null.
            RowLayout layout = rule as RowLayout;
            var entries = config.TagHostsViewModel.HostFilters
                .Select(filter => filter.ToFilterSettings())
                .ToList();
            return new RowSettings
            {
                Entries = entries,
                RowOptions = layout,
                Label = config.DisplayName,
                IsLocked = config.TagTypesViewModel.GroupHosts,
                IsVisible = config.TagLeadersViewModel.UseTagLeader,
                IsSelected = config.TagLeadersViewModel.UseInternalTag,
                IsHidden = config.TagLeadersViewModel.UseStandardTags
            };
        }

        public static DimensionSettings ToDimensionRecord(this TagConfigViewModel config)
        {
            FilterElement rule = ToTagSettings(config);
            // DimensionFormat is null here when the rule created is of another subtype.
            DimensionFormat format = rule as DimensionFormat;
            var entries = config.TagHostsViewModel.HostFilters
                .Select(filter => filter.ToFilterSettings())
                .ToList();
            return new DimensionSettings
            {
                Entries = entries,
                Dimension = format,
                Label = config.DisplayName,
                IsLocked = config.TagTypesViewModel.GroupHosts,
                IsVisible = config.TagLeadersViewModel.UseTagLeader,
                IsSelected = config.TagLeadersViewModel.UseInternalTag,
                IsHidden = config.TagLeadersViewModel.UseStandardTags
            };
        }

        public static AlignmentSettings ToLeaderRecord(this TagConfigViewModel config)
        {
            FilterElement rule = ToTagSettings(config);
            // LeaderStyle is null when the rule created is not LeaderStyleOptions.
            LeaderStyleOptions style = rule as LeaderStyleOptions;
            var entries = config.TagHostsViewModel.HostFilters
                .Select(filter => filter.ToFilterSettings())
                .ToList();
            return new AlignmentSettings
            {
                Entries = entries,
                LeaderStyle = style,
                Label = config.DisplayName,
                IsLocked = config.TagTypesViewModel.GroupHosts,
                IsVisible = config.TagLeadersViewModel.UseTagLeader,
                IsSelected = config.TagLeadersViewModel.UseInternalTag,
                IsHidden = config.TagLeadersViewModel.UseStandardTags
            };
        }

        /// <summary>
        /// The rule's concrete subtype is chosen by CreateTagAccessor. This method only fills in
        /// options and then adds the extras that suit that subtype.
        /// </summary>
        public static FilterElement ToTagSettings(this TagConfigViewModel config)
        {
            var options = new PlacementOptions();
            options.SetIsPreview(false);
            options.SetNoLeaderFallback(config.TagLeadersViewModel.UseNoLeaderFallBackTag);
            options.SetStraightLeaderFallback(config.TagLeadersViewModel.UseStraightLeaderFallBackTag);
            // With leaders off the angle is -1 whatever LeaderAngle holds. With leaders on and
            // LeaderAngle 45, the angle is 45.
            options.SetAngle(config.TagLeadersViewModel.UseTagLeader ? config.TagLeadersViewModel.LeaderAngle : -1d);
            options.SetTagOffset(ProjectUnitsToMillimeters(config.TagHostsViewModel.TagOffset));
            options.SetMaxGroupingDistance(ProjectUnitsToMillimeters(config.TagTypesViewModel.MaxGroupingDistance));
            TagExtensions5.LoadTagTypeSelections(options, config);

            // A Category filter must exist, and its selected text must equal the name of a
            // ModelRegistry entry. Otherwise First throws InvalidOperationException.
            TagParameter categoryFilter = config.TagHostsViewModel.HostFilters
                .First(filter => filter.SelectedProperty.MyParameter == FactoryParameter.Category);
            long hostCategoryId = CurveProvider.GetIdValue(ModelRegistry.Instance.Entries
                .First(entry => entry.Name == categoryFilter.SelectedValue.TextValue).ElementKey);
            TagParameter levelFilter = config.TagHostsViewModel.HostFilters
                .FirstOrDefault(filter => filter.SelectedProperty.MyEnum == EnumParameter.ExcludeElementsNotOnViewLevel);
            // The level filter is optional. Exclusion is on only when that filter exists and its
            // selected text equals ExcludeElementsNotOnViewLevel.Yes.ToString(). A null selection
            // gives false.
            bool excludeNotOnLevel = levelFilter != null
                && levelFilter.SelectedValue?.TextValue == ExcludeElementsNotOnViewLevel.Yes.ToString();

            var ruleOptions = new TagRuleOptions();
            ruleOptions.SetHostCategoryId(hostCategoryId);
            ruleOptions.SetEnabled(config.Enabled);
            ruleOptions.SetExcludeNotOnViewLevel(excludeNotOnLevel);
            ruleOptions.SetSkipEmptyTags(config.ParentManager.SkipEmptyTags);
            ruleOptions.SetReplaceExistingTags(config.ParentManager.ReplaceExistingTags);

            // A tag category id is set only when a host category is selected and CategoryMap maps
            // it to a tag category.
            if (config.TagHostsViewModel.SelectedCategory != null)
            {
                BuiltInCategory hostCategory = config.TagHostsViewModel.SelectedCategory.BuiltInCategoryValue;
                if (CategoryMap.TagCategories.TryGetValue(hostCategory, out BuiltInCategory tagCategory))
                    ruleOptions.SetTagCategoryId((long)tagCategory);
            }

            FilterElement rule = TagExtensions3.CreateTagAccessor(config, ruleOptions, options);
            rule.SetName(config.DisplayName);

            // Typical-host names apply only to row layouts, and only when a selector targets
            // typical hosts and has a count parameter that is not None.
            if (rule is RowLayout rowLayout)
            {
                TagTypeSelector typical = config.TagTypesViewModel.TagTypeSelectors
                    .FirstOrDefault(selector => selector.SelectedLocation == TagTargetType.TagTypicalHosts);
                if (typical != null && !typical.TypicalCountParameter.IsNone)
                {
                    rowLayout.SetTypicalPropertyName(typical.TypicalPropertyParameter.Name);
                    rowLayout.SetTypicalCountName(typical.TypicalCountParameter.Name);
                }
            }

            // Tolerance filters take effect only on DimensionFormat rules, and only when their
            // text parses as a double in the current culture. Text that does not parse is skipped.
            // The duplicate distance is converted from project units, so "0.5" becomes
            // ProjectUnitsToMillimeters(0.5). The angle is passed on unconverted.
            foreach (TagParameter filter in config.TagHostsViewModel.HostFilters)
            {
                PlacementKind property = filter.SelectedProperty;
                if (property.TextParameter == TextParameter.AvoidDuplicatedTagsWithin)
                {
                    if (rule is DimensionFormat duplicateFormat
                        && double.TryParse(filter.SelectedValue.TextValue, out double distance))
                    {
                        duplicateFormat.SetDuplicateTolerance(ProjectUnitsToMillimeters(distance));
                    }
                }
                else if (property.TextParameter == TextParameter.AngleInViewTolerance)
                {
                    if (rule is DimensionFormat angleFormat
                        && double.TryParse(filter.SelectedValue.TextValue, out double angle))
                    {
                        angleFormat.SetAngleTolerance(angle);
                    }
                }
            }

            return rule;
        }

        /// <summary>
        /// Unchecked entries are skipped. Every kept entry is marked included and visible, and its
        /// CategoryId is narrowed to int.
        /// </summary>
        public static List<CategorySelection> ToCheckedCategories(this List<CategoryEntry> entries)
        {
            var result = new List<CategorySelection>();
            foreach (CategoryEntry entry in entries)
            {
                if (!entry.IsChecked)
                    continue;

                var selection = new CategorySelection();
                selection.SetName(entry.Name);
                selection.SetIncluded(true);
                selection.SetVisible(true);
                selection.SetCategoryId((int)entry.CategoryId);
                result.Add(selection);
            }
            return result;
        }

        /// <summary>
        /// When no value is selected, TagId and TagText keep their defaults, and ToFilterModel
        /// later finds no value for them.
        /// </summary>
        public static TagEntry ToFilterSettings(this TagParameter parameter)
        {
            var entry = new TagEntry
            {
                Position = parameter.Position,
                Placement = parameter.SelectedProperty
            };
            TagTextOption value = parameter.SelectedValue;
            if (value != null)
            {
                entry.TagId = value.Spacing;
                entry.TagText = value.TextValue;
            }
            return entry;
        }

        /// <summary>
        /// The constructor is chosen by the first non-default field among MyParameter, Role, MyEnum
        /// and TextParameter, in that order. If the constructor leaves SelectedProperty unset, it
        /// is found by the saved placement name.
        /// </summary>
        public static TagParameter ToFilterModel(this TagEntry entry)
        {
            TagParameter parameter = null;
            PlacementKind placement = entry.Placement;
            if (placement.MyParameter != default(FactoryParameter))
            {
                parameter = new TagParameter(placement.MyParameter);
            }
            else if (placement.Role != default(ParameterRole))
            {
                parameter = new TagParameter(placement.Role);
            }
            else if (placement.MyEnum != default(EnumParameter))
            {
                parameter = new TagParameter(placement.MyEnum);
            }
            else if (placement.TextParameter != default(TextParameter))
            {
                parameter = new TagParameter(placement.TextParameter, entry.TagText);
            }

            if (parameter.SelectedProperty == null)
                parameter.SelectedProperty = parameter.Properties.FirstOrDefault(p => p.Name == entry.Placement.Name);
            parameter.Position = entry.Position;

            ParameterRole role = parameter.SelectedProperty.Role;
            // Filter and selection-set values are matched first by the saved Spacing id and then
            // by text. All other roles match by text only. When nothing matches, SelectedValue
            // stays null, and DeserializeTagGroup checks for that.
            if (role == ParameterRole.RevitFilter || role == ParameterRole.SelectionSet)
            {
                parameter.SelectedValue = parameter.Values.FirstOrDefault(v => v.Spacing == entry.TagId);
                if (parameter.SelectedValue == null)
                    parameter.SelectedValue = parameter.Values.FirstOrDefault(v => v.TextValue == entry.TagText);
            }
            else
            {
                parameter.SelectedValue = parameter.Values.FirstOrDefault(v => v.TextValue == entry.TagText);
            }
            return parameter;
        }
    }
}
