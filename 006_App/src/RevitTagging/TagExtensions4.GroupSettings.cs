/*
 * Converts between the main tagging view model and the saved AlignConfig in both directions.
 * ToGroupSettings copies the scalar options and the layout's selection, processing and category
 * choices, then sorts each category config by TagKind: Small goes to Rows, Wide to Leaders, and
 * Medium or Large to Dimensions. Each record's filter element is then added to the layout's filter
 * list. ToTagGroupModel reverses this, attaching leader handles from config.Offsets to every
 * record before building one TagConfigViewModel per record. A config whose kind is none of the
 * four listed lands in no list.
 */
using System.Collections.Generic;
using System.Linq;

using App.ElementExport;
using App.Modes;
using CategoryEditor;
using KeyHelpers;
using RequestModel;
using ScheduleModel;
using SettingsModels;

namespace RevitTagging
{
    public static partial class TagExtensions4
    {
        /// <summary>
        /// Each option is copied to the AlignConfig property it is paired with here, and
        /// ToTagGroupModel uses the same pairs in reverse, so a save and load returns each value to
        /// the view-model property it came from.
        /// </summary>
        public static AlignConfig ToGroupSettings(this MainViewModel view)
        {
            var config = new AlignConfig
            {
                SnapToTags = view.CleanBadTags,
                MaxPerRow = view.OptionsCount,
                ShowGuides = view.SkipEmptyTags,
                MinGroupSize = view.MaxTagOverlaps,
                GroupStyle = view.LeaderGroupStyle,
                KeepOrder = view.ReplaceExistingTags,
                KeepSpacing = view.KeepExistingTagsOfUnmatchedTypes
            };

            config.Layout.GetSelection().Apply(view.SelectionScope);
            config.Layout.SetProcessLinked(view.ProcessingOptions.ProcessLinkedContext);
            config.Layout.SetProcessImports(view.ProcessingOptions.ProcessImportInstances);
            // Only categories the user has checked reach the layout, because ToCheckedCategories
            // drops unchecked entries.
            config.Layout.SetCategories(
                view.ProcessingOptions.CheckedCategoriesView.Cast<CategoryEntry>().ToList()
                    .ToCheckedCategories()
            );

            // The three filters do not overlap, so each config becomes at most one record.
            var configs = view.CategorySettings.Configs;
            config.Rows = configs
                .Where(z => z.TagKind == ViewMode.Small)
                .Select(z => z.ToGroupRecord())
                .ToList();
            config.Leaders = configs
                .Where(z => z.TagKind == ViewMode.Wide)
                .Select(z => z.ToLeaderRecord())
                .ToList();
            config.Dimensions = configs
                .Where(z => z.TagKind == ViewMode.Medium || z.TagKind == ViewMode.Large)
                .Select(z => z.ToDimensionRecord())
                .ToList();

            // Rules are added to the list returned by GetFilters in the fixed order rows, then
            // dimensions, then leaders.
            var rules = config.Layout.GetFilters();
            config.Rows.ForEach(r => rules.Add(r.RowOptions));
            config.Dimensions.ForEach(d => rules.Add(d.Dimension));
            config.Leaders.ForEach(l => rules.Add(l.LeaderStyle));

            return config;
        }

        public static MainViewModel ToTagGroupModel(this AlignConfig config, bool isLoaded)
        {
            var model = new MainViewModel(config)
            {
                CleanBadTags = config.SnapToTags,
                OptionsCount = config.MaxPerRow,
                SkipEmptyTags = config.ShowGuides,
                MaxTagOverlaps = config.MinGroupSize,
                LeaderGroupStyle = config.GroupStyle,
                ReplaceExistingTags = config.KeepOrder,
                KeepExistingTagsOfUnmatchedTypes = config.KeepSpacing
            };

            // Records are read in the order rows, dimensions, leaders, so after a load
            // CategorySettings lists configs in that order rather than the user's original order.
            var definitions = config.Rows
               .Concat<TagSetBase>(config.Dimensions)
               .Concat<TagSetBase>(config.Leaders)
               .ToList();
            var configs = new List<TagConfigViewModel>();
            foreach (var one in definitions)
            {
                // Handles are attached before the view model is built, so the rebuilt configs see
                // the restored leader items.
                one.AttachLeaderHandles(config);

                configs.Add(one.ToTagDefinition(model, isLoaded));
            }

            model.CategorySettings = new CategorySettingsViewModel(model, configs);
            return model;
        }

        /// <summary>
        /// Builds a request from whichever filter element the record holds (row options, dimension
        /// or leader style). For each group item whose name is a key in config.Offsets, it attaches
        /// the stored handle. Items with no saved offset are left unchanged.
        /// </summary>
        private static void AttachLeaderHandles(
            this TagSetBase definition,
            AlignConfig config
        )
        {
            TagRequest request = null;
            if (definition is RowSettings rows)
            {
                request = ActiveViewAccessor.CreateRequest(rows.RowOptions);
            }
            else if (definition is DimensionSettings dimensions)
            {
                request = ActiveViewAccessor.CreateRequest(dimensions.Dimension);
            }
            else if (definition is AlignmentSettings alignment)
            {
                request = ActiveViewAccessor.CreateRequest(alignment.LeaderStyle);
            }
            foreach (TagGroupItem item in request.GetGroupSet().GetItems())
            {
                if (config.Offsets.TryGetValue(item.GetName(), out long handle))
                {
                    TagExtensions5.AttachLeaderHandle(item, handle);
                }
            }
        }

        /// <summary>
        /// Rebuilds the editor view model for one record. The host filters are cleared first so
        /// that only filters rebuilt from the record's entries remain. First needs at least one
        /// entry and throws InvalidOperationException on an empty list. The four flags are the
        /// reverse of the assignments made by the To*Record methods.
        /// </summary>
        public static TagConfigViewModel ToTagDefinition(
            this TagSetBase definition,
            MainViewModel model,
            bool isLoaded
        )
        {
            var viewModel = new TagConfigViewModel(model, definition, isLoaded);
            var filters = definition.Entries
                .Select(entry => entry.ToFilterModel())
                .ToList();
            viewModel.TagHostsViewModel.HostFilters.Clear();
            filters.ForEach(filter => { viewModel.TagHostsViewModel.HostFilters.Add(filter); });

            // Only the first host filter drives both the hosts and the types view models when its
            // selection changes.
            viewModel.TagHostsViewModel.HostFilters.First()
             .SelectionChanged += viewModel.TagHostsViewModel.OnFilterChanged;
            viewModel.TagHostsViewModel.HostFilters.First()
             .SelectionChanged += viewModel.TagTypesViewModel.OnFilterChanged;

            viewModel.TagTypesViewModel.GroupHosts = definition.IsLocked;
            viewModel.TagLeadersViewModel.UseTagLeader = definition.IsVisible;
            viewModel.TagLeadersViewModel.UseInternalTag = definition.IsSelected;
            viewModel.TagLeadersViewModel.UseStandardTags = definition.IsHidden;

            return viewModel;
        }
    }
}
