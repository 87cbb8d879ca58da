/*
 * Presents a browsable, grouped list of ribbon commands from the command catalog, lets the user
 * pick a subset, and asks the host to build ribbon panels from that pick. The constructor loads
 * every catalog command into allItems, then BuildItemsView keeps only those matching the current
 * sorts in SourceItems and wraps them in a grouped, sorted and filtered view. Select and deselect
 * commands keep SelectedItems, each item's IsSelected flag and the tree's check states in step,
 * and also pull in items that share a dependency key. Apply groups the selection into tab and
 * panel names from CurrentTabName and CurrentGroupBy, raises one create request per panel, and
 * then clears the selection. Changes to the sorts, to the unavailable-method list and to external
 * runs arrive as events or messages and rebuild or refresh the view.
 */
using Autodesk.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using App.Strings;

namespace App.Ribbon.Browser
{ 
    public partial class RibbonBrowserViewModel : ViewModels.ViewModelBase
    {
        /// <summary>
        /// Items currently offered in the tree: the subset of allItems whose Entries share at least
        /// one sort with the current state, rebuilt by BuildItemsView.
        /// </summary>
        private ObservableCollection<ItemGroup> sourceItems;
        private ICollectionView itemsView;
        private ObservableCollection<ItemGroup> selectedItems;
        private Visibility emptyStateVisibility;
        private Visibility busyVisibility;
        private ObservableCollection<string> allGroupNames;
        private ObservableCollection<string> selectedGroupNames;
        private string filterText;
        private string currentTabName;
        private string currentGroupBy;
        /// <summary>
        /// Set to 1 by Apply once ribbon creation has been requested; no other value is assigned
        /// here.
        /// </summary>
        private int displayMode;

        /// <summary>
        /// The setter raises no change notification; bindings see a new SourceItems only through
        /// the new ItemsView that BuildItemsView assigns afterwards.
        /// </summary>
        public ObservableCollection<ItemGroup> SourceItems { get { return sourceItems; } set { sourceItems = value; } }
        public ICollectionView ItemsView { get { return itemsView; } set { itemsView = value; OnPropertyChanged(StringTable.ItemsViewPropertyName()); } }
        public ObservableCollection<ItemGroup> SelectedItems { get { return selectedItems; } set { selectedItems = value; OnPropertyChanged(StringTable.SelectedItemsPropertyName()); } }
        public Visibility EmptyStateVisibility { get { return emptyStateVisibility; } set { emptyStateVisibility = value; OnPropertyChanged(StringTable.EmptyStateVisibilityPropertyName()); } }
        public Visibility BusyVisibility { get { return busyVisibility; } set { busyVisibility = value; OnPropertyChanged(StringTable.BusyVisibilityPropertyName()); } }
        public ObservableCollection<string> AllGroupNames { get { return allGroupNames; } set { allGroupNames = value; OnPropertyChanged(StringTable.AllGroupNamesPropertyName()); } }
        public ObservableCollection<string> SelectedGroupNames { get { return selectedGroupNames; } set { selectedGroupNames = value; OnPropertyChanged(StringTable.SelectedGroupNamesPropertyName()); } }
        public string FilterText { get { return filterText; } set { filterText = value; OnPropertyChanged(StringTable.FilterTextPropertyName()); } }
        public string CurrentTabName { get { return currentTabName; } set { currentTabName = value; OnPropertyChanged(StringTable.CurrentTabNamePropertyName()); } }
        public string CurrentGroupBy { get { return currentGroupBy; } set { currentGroupBy = value; OnPropertyChanged(StringTable.CurrentGroupByPropertyName()); } }
        public int DisplayMode { get { return displayMode; } set { displayMode = value; OnPropertyChanged(StringTable.DisplayModePropertyName()); } }


        const string VariesText = "<Varies>";

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private RibbonBrowserViewModel2 parentViewModel;
        public RibbonBrowserViewModel2 ParentViewModel { get => parentViewModel; set => parentViewModel = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private TabControl hostTabs;
        public TabControl HostTabs { get => hostTabs; set => hostTabs = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private TreeView itemsTree;
        /// <summary>
        /// Private because only RefreshAllGroups uses it, to walk the tree's GroupItem containers.
        /// </summary>
        private TreeView ItemsTree { get => itemsTree; set => itemsTree = value; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ICommand runItemCommand;
        public ICommand RunItemCommand { get => runItemCommand; set => runItemCommand = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ICommand selectItemCommand;
        public ICommand SelectItemCommand { get => selectItemCommand; set => selectItemCommand = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ICommand deselectItemCommand;
        public ICommand DeselectItemCommand { get => deselectItemCommand; set => deselectItemCommand = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ICommand selectGroupCommand;
        public ICommand SelectGroupCommand { get => selectGroupCommand; set => selectGroupCommand = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ICommand deselectGroupCommand;
        public ICommand DeselectGroupCommand { get => deselectGroupCommand; set => deselectGroupCommand = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ICommand selectNestedGroupCommand;
        public ICommand SelectNestedGroupCommand { get => selectNestedGroupCommand; set => selectNestedGroupCommand = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ICommand deselectNestedGroupCommand;
        public ICommand DeselectNestedGroupCommand { get => deselectNestedGroupCommand; set => deselectNestedGroupCommand = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ICommand showResultsCommand;
        public ICommand ShowResultsCommand { get => showResultsCommand; set => showResultsCommand = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ICommand clearSelectionCommand;
        public ICommand ClearSelectionCommand { get => clearSelectionCommand; set => clearSelectionCommand = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ICommand applyCommand;
        public ICommand ApplyCommand { get => applyCommand; set => applyCommand = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ICommand hideResultsCommand;
        public ICommand HideResultsCommand { get => hideResultsCommand; set => hideResultsCommand = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ICommand showHelpCommand;
        public ICommand ShowHelpCommand { get => showHelpCommand; set => showHelpCommand = value; }


        /// <summary>
        /// The order matters: ParentViewModel must be set before LoadItems, which reads its
        /// SelectedMethods, and SelectedItems must exist before UpdateGroupNames, which projects
        /// it.
        /// </summary>
        public RibbonBrowserViewModel(RibbonBrowserViewModel2 parent, TabControl tabs, TreeView tree)
        {
            this.ParentViewModel = parent;
            this.HostTabs = tabs;
            this.ItemsTree = tree;

            LoadItems();

            SelectedItems = new ObservableCollection<ItemGroup>();
            EmptyStateVisibility = Visibility.Collapsed;
            BusyVisibility = Visibility.Collapsed;

            // Commands taking a parameter receive either an ItemGroup or a GroupItem from the
            // view, and their canExecute always returns true.
            SelectItemCommand = new App.FormHelpers.DelegateCommand(
                execute => SelectItem(execute),
                canExecute => true);
            DeselectItemCommand = new App.FormHelpers.DelegateCommand(
                execute => DeselectItem(execute),
                canExecute => true);
            SelectGroupCommand = new App.FormHelpers.DelegateCommand(
                execute => SelectGroup(execute),
                canExecute => true);
            DeselectGroupCommand = new App.FormHelpers.DelegateCommand(
                execute => DeselectGroup(execute),
                canExecute => true);
            SelectNestedGroupCommand = new App.FormHelpers.DelegateCommand(
                execute => SelectNestedGroup(execute),
                canExecute => true);
            DeselectNestedGroupCommand = new App.FormHelpers.DelegateCommand(
                execute => DeselectNestedGroup(execute),
                canExecute => true);
            // These four commands take no parameter and only change visibility, clear the
            // selection or apply it.
            ShowResultsCommand = new App.FormHelpers.DelegateCommand(
                () => ShowResults());
            ClearSelectionCommand = new App.FormHelpers.DelegateCommand(
                () => ClearSelection());
            ApplyCommand = new App.FormHelpers.DelegateCommand(
                () => Apply());
            HideResultsCommand = new App.FormHelpers.DelegateCommand(
                () => HideResults());
            RunItemCommand = new App.FormHelpers.DelegateCommand(
                execute => RunItem(execute),
                canExecute => true);
            ShowHelpCommand = new App.FormHelpers.DelegateCommand(
                execute => ShowHelp(execute),
                canExecute => true);


            // At this point nothing is selected, so UpdateGroupNames leaves CurrentGroupBy null
            // and CurrentTabName at the default tab name.
            UpdateGroupNames();
            RefreshAllGroups();
            BuildItemsView();

            // Any later change to the sorts rebuilds the whole view through OnSortsChanged.
            RevitToolsCore.KnownValues.ConstantGroup.State.AddChangedHandler(new EventHandler(OnSortsChanged));

            // The message payloads are handled by OnUnavailableMethodsChanged, which expects a
            // List<MethodInfo>, and OnExternalRunStarted, which ignores its payload.
            Messenger.Subscribe(StringTable.UnavailableMethodsMessage(), new Action<object>(OnUnavailableMethodsChanged));
            Messenger.Subscribe(StringTable.ExternalRunMessage(), new Action<object>(OnExternalRunStarted));

        }


        private void BuildItemsView()
        {
            // Sorts is copied to a list so the per-item Any test below enumerates a stable
            // snapshot.
            List<App.Scheduling.ScheduleSort> sorts = RevitToolsCore.KnownValues.ConstantGroup.State.Sorts.ToList();
            // With no sorts nothing is shown; otherwise an item stays when any of its Entries
            // equals any current sort, e.g. Entries {A, C} with sorts {C} is kept.
            if (sorts.Count == 0) SourceItems = new ObservableCollection<ItemGroup>();
            else SourceItems = new ObservableCollection<ItemGroup>(allItems.Where(c => sorts.Any(x => c.Entries.Any(y => y == x))));
            // A new SourceItems collection gets its own default view, so the group and sort
            // descriptions below are added to a fresh view each rebuild.
            ICollectionView view = CollectionViewSource.GetDefaultView(SourceItems);
            // Two group levels, group then subgroup, are what SelectNestedGroup relies on when it
            // treats a top-level group's items as subgroups.
            view.GroupDescriptions.Add(new PropertyGroupDescription(StringTable.GroupPropertyName()));
            view.GroupDescriptions.Add(new PropertyGroupDescription(StringTable.SubgroupPropertyName()));
            view.SortDescriptions.Add(new SortDescription(StringTable.GroupPropertyName(), ListSortDirection.Ascending));
            view.SortDescriptions.Add(new SortDescription(StringTable.SubgroupPropertyName(), ListSortDirection.Ascending));
            view.SortDescriptions.Add(new SortDescription(StringTable.Text119(), ListSortDirection.Ascending));
            // Delegate addition combines any existing filter with FilterItem.
            view.Filter = view.Filter + new Predicate<object>(FilterItem);
            // Assigning ItemsView raises its change notification, which is how the tree picks up
            // the rebuilt collection.
            ItemsView = view;
        }

        // Build the collections.
        private void LoadItems()
        {
            // Builds one ItemGroup per catalog method and stores the full list in allItems;
            // BuildItemsView later narrows it by sort.
            List<ItemGroup> items = new List<ItemGroup>();
            foreach (MethodInfo b in RevitToolsCore.CommandCatalog.GetCommandMethods())
            {
                App.Scheduling.ScheduleSort[] sorts = RevitToolsCore.CommandCatalog.GetSorts(b);
                // Methods without sorts can never pass the sort match in BuildItemsView, so they
                // are not loaded.
                if (sorts is null || sorts.Length == 0) continue;
                string title = ElementFiltering.UnitHelper.GetTitle(b);
                // Methods whose title is blank are skipped too, so every loaded item has a usable
                // Title for sorting and grouping.
                if (string.IsNullOrWhiteSpace(title)) continue;
                string tooltip = Helpers.DescriptionHelper.GetDescription(b, true).TrimEnd('\r', '\n');
                // An item starts unavailable when the parent view model's SelectedMethods already
                // contains its method; OnUnavailableMethodsChanged later overwrites this flag.
                bool revitVersionIncompatible = ParentViewModel.SelectedMethods.Contains(b);
                var pathKeyGroups = RevitToolsCore.CommandCatalog.GetScriptEntries(b);
                // Only the last script entry is switched on; earlier ones keep whatever IsEnabled
                // value the catalog returned.
                if (pathKeyGroups.Count > 0) pathKeyGroups.Last().IsEnabled = true;
                string token = b.GetCustomAttribute<App.Options.TokenAttribute>()?.Token;
                string description = b.GetCustomAttribute<App.Options.DescriptionAttribute2>()?.Description;
                // The TagAttribute value becomes HelpTag, and HasHelp is true only when that tag
                // is non-empty, which is what ShowHelp passes on.
                string disabledImage = b.GetCustomAttribute<App.Options.TagAttribute>()?.Tag;
                BitmapImage image = RevitToolsCore.CommandCatalog.GetImage(b, description);
                // The brush is derived from the resolved image, so both come from the same
                // description lookup.
                SolidColorBrush brush = RevitToolsCore.CommandCatalog.GetBrush(image);
                bool hasColorMode = RevitToolsCore.CommandCatalog.HasColorMode(b);
                string colorModeToolTip = hasColorMode ? StringTable.ColorModeOnToolTip() : StringTable.ColorModeOffToolTip();
                ItemGroup item = new ItemGroup
                {
                    ScriptEntries = pathKeyGroups,
                    ToolTip = tooltip,
                    IsUnavailable = revitVersionIncompatible,
                    Brush = brush,
                    ColorModeToolTip = colorModeToolTip,
                    Method = b,
                    HelpTag = disabledImage,
                    TokenValue = RevitToolsCore.CommandCatalog.ResolveToken(token),
                    HasHelp = !string.IsNullOrEmpty(disabledImage),
                    Path = ElementFiltering.UnitHelper.GetPath(b, 0),
                    Image = image,
                    HasColorMode = hasColorMode,
                    Description = ElementFiltering.UnitHelper.GetSubtitle(b),
                    Title = title,
                    Entries = sorts
                };
                items.Add(item);
            }
            allItems = items;
        }


        /// <summary>
        /// Matches when the filter text is empty, or when the menu search finds the filter text in
        /// a single entry built from path, separator and title.
        /// </summary>
        private bool FilterItem(object c)
        {
            if (string.IsNullOrEmpty(FilterText)) return true;
            ItemGroup item = c as ItemGroup;
            List<Documents.MenuEntry> entries = new List<Documents.MenuEntry> { 
                    new Documents.MenuEntry
                    {
                        SearchText = item.Path + StringTable.Text0() + item.Title
                    }
                };
            // The result is also stored on the item as IsFilterMatch, so the item carries the last
            // outcome of this check alongside the view's decision.
            item.IsFilterMatch = FileRecords.MenuSearch.Search(entries, FilterText, 100, false).Count > 0;
            return item.IsFilterMatch;
        }

        // Command execution methods.
        private void RunItem(object c)
        {
            // Tabs stay disabled until OnRunCompleted fires, which keeps the user from starting
            // another action while the command runs.
            ItemGroup item = c as ItemGroup;
            Guid runHandlerId = RevitToolsCore.KnownValues.ConstantGroup.State.RunCommandHandlerId;
            HostTabs.IsEnabled = false;
            // The completion handler is attached before Raise so it is in place when the run's
            // completion is signalled.
            RevitToolsCore.KnownValues.ConstantGroup.AddCompletedHandler(new EventHandler<RevitToolsCore.RibbonEventArgs>(OnRunCompleted));
            RevitToolsCore.KnownValues.ConstantGroup.Raise(runHandlerId, item.Method, null, null);
        }


        private void ShowHelp(object c)
        {
            ItemGroup item = c as ItemGroup;
            // Passes the item's HelpTag, taken from the method's TagAttribute in LoadItems.
            ElementFiltering.ElementFilters.ShowHelp(item.HelpTag);
        }


        /// <summary>
        /// Accepts either a bare ItemGroup or an object array of {ItemGroup, GroupItem}; only the
        /// array form gives a GroupItem whose check states are refreshed at the end.
        /// </summary>
        private void SelectItem(object parameter)
        {
            // Last section of this method handles dependency.
            ItemGroup item;
            GroupItem groupItem = null;
            if (parameter.GetType().IsArray)
            {
                object[] values = (object[])parameter;
                item = values[0] as ItemGroup;
                groupItem = values[1] as GroupItem;
            }
            else
            {
                item = parameter as ItemGroup;
            }

            // Unavailable or already selected items are ignored, so repeating the call for the
            // same item changes nothing.
            if (item.IsUnavailable) return;
            if (SelectedItems.Contains(item)) return;
            item.IsSelected = true;
            SelectedItems.Add(item);
            // Dependents are other source items sharing the dependency key, minus those whose
            // method is in the parent's SelectedMethods; e.g. selecting one of three items keyed K
            // also selects the other two.
            List<ItemGroup> dependents = GetAvailableDependents(item);
            // Iterating SourceItems rather than the dependents list keeps only dependents that are
            // currently shown.
            foreach (ItemGroup other in SourceItems)
            {
                if (SelectedItems.Contains(other)) continue;
                else if (dependents.Contains(other))
                {
                    other.IsSelected = true;
                    SelectedItems.Add(other);
                }
            }
            // The list is rebuilt sorted by Title, then Description, then Path, and assigned as a
            // new collection so its change notification fires; e.g. Walls and Doors become Doors,
            // Walls.
            SelectedItems = new ObservableCollection<ItemGroup>(SelectedItems
                .OrderBy(x => x.Title)
                .ThenBy(x => x.Description)
                .ThenBy(x => x.Path).ToList());
            UpdateEmptyState();
            UpdateGroupNames();
            RefreshGroup(groupItem);
        }
        /// <summary>
        /// Mirrors SelectItem but has no unavailable or membership check, so deselecting an item
        /// that is not selected still runs; ObservableCollection.Remove on an absent item just
        /// returns false.
        /// </summary>
        private void DeselectItem(object parameter)
        {
            // Last section of this method handles dependency.
            ItemGroup item;
            GroupItem groupItem = null;
            if (parameter.GetType().IsArray)
            {
                object[] values = (object[])parameter;
                item = values[0] as ItemGroup;
                groupItem = values[1] as GroupItem;
            }
            else
            {
                item = parameter as ItemGroup;
            }

            item.IsSelected = false;
            SelectedItems.Remove(item);
            // The same dependents that SelectItem adds are removed here, so a dependency group is
            // selected and cleared together.
            List<ItemGroup> dependents = GetAvailableDependents(item);
            foreach (ItemGroup other in SourceItems)
            {
                if (dependents.Contains(other))
                {
                    other.IsSelected = false;
                    SelectedItems.Remove(other);
                }
            }
            UpdateEmptyState();
            UpdateGroupNames();
            RefreshGroup(groupItem);
        }


        /// <summary>
        /// Drops dependents whose method is in the parent's SelectedMethods, the same set LoadItems
        /// uses to mark items unavailable.
        /// </summary>
        private List<ItemGroup> GetAvailableDependents(ItemGroup c)
        {
            List<ItemGroup> items = new List<ItemGroup>();
            foreach (ItemGroup item in GetDependents(c))
            {
                if (ParentViewModel.SelectedMethods.Contains(item.Method)) continue;
                items.Add(item);
            }
            return items;
        }


        private void SelectGroup(object c)
        {
            GroupItem groupItem = c as GroupItem;
            CollectionViewGroup group = groupItem.DataContext as CollectionViewGroup;
            // Each item is passed without its GroupItem, so the per-item RefreshGroup does nothing
            // and the group is refreshed once after the loop; ToList takes a fixed snapshot of the
            // group's items first.
            group.Items.Cast<ItemGroup>().ToList().ForEach(execute => SelectItem(execute));
            GroupExpansion.RefreshItemStates(groupItem, true);
        }


        private void DeselectGroup(object c)
        {
            GroupItem groupItem = c as GroupItem;
            CollectionViewGroup group = groupItem.DataContext as CollectionViewGroup;
            // Same single-refresh pattern as SelectGroup, with DeselectItem applied to every item
            // in the group.
            group.Items.Cast<ItemGroup>().ToList().ForEach(execute => DeselectItem(execute));
            GroupExpansion.RefreshItemStates(groupItem, true);
        }


        private void SelectNestedGroup(object c)
        {
            GroupItem groupItem = c as GroupItem;
            CollectionViewGroup group = groupItem.DataContext as CollectionViewGroup;
            // A top-level group holds subgroups because the view has two group descriptions, so
            // each subgroup's items are selected in turn.
            foreach (CollectionViewGroup subgroup in group.Items)
            {
                subgroup.Items.Cast<ItemGroup>().ToList().ForEach(execute => SelectItem(execute));
            }
            // The nested refresh updates check states on both group levels beneath this container.
            GroupExpansion.RefreshNestedItemStates(groupItem, true);
        }


        private void DeselectNestedGroup(object c)
        {
            GroupItem groupItem = c as GroupItem;
            CollectionViewGroup group = groupItem.DataContext as CollectionViewGroup;
            foreach (CollectionViewGroup subgroup in group.Items)
            {
                subgroup.Items.Cast<ItemGroup>().ToList().ForEach(execute => DeselectItem(execute));
            }
            GroupExpansion.RefreshNestedItemStates(groupItem, true);
        }


        private void ShowResults()
        {
            // Shows the busy panel and hides the selection panel; HideResults reverses this.
            BusyVisibility = Visibility.Visible;
            EmptyStateVisibility = Visibility.Collapsed;
        }


        private void ClearSelection()
        {
            // Flags are cleared before Clear because afterwards the items can no longer be reached
            // through SelectedItems.
            foreach (ItemGroup item in SelectedItems)
            {
                item.IsSelected = false;
            }
            // The collection instance is kept and emptied, unlike SelectItem, which replaces it.
            SelectedItems.Clear();
            UpdateEmptyState();
            RefreshAllGroups();
        }


        private void Apply()
        {
            // Passed as the delegate the create handler invokes with each argument array built
            // below.
            Func<IEnumerable<MethodInfo>, string, string, List<RibbonItem>> createItems = RevitToolsCore.KnownValues.ConstantGroup.Ribbon.CreateRibbonItems;
            Guid createHandlerId = RevitToolsCore.KnownValues.ConstantGroup.State.CreateRibbonHandlerId;
            // The tab key is the same for every item, so there is one tab group: the default tab
            // name when CurrentTabName is the mixed value, otherwise CurrentTabName.
            foreach (IGrouping<string, ItemGroup> tabGroup in SelectedItems.GroupBy(x => CurrentTabName == StringTable.MixedValueText() ? GetDefaultTabName() : CurrentTabName))
            {
                string tabName = tabGroup.Key;
                // With a mixed group-by each item forms its panel from GetGroupName, e.g. Title
                // "Doors" with Description "Tags" gives "Doors" plus separator plus "Tags";
                // otherwise all items share CurrentGroupBy, and panels are raised in key order.
                foreach (IGrouping<string, ItemGroup> panelGroup in tabGroup.GroupBy(x => CurrentGroupBy == StringTable.MixedValueText() ? GetGroupName(x) : CurrentGroupBy).OrderBy(x => x.Key))
                {
                    string panelName = panelGroup.Key;
                    // Methods are ordered by name, so each panel's items follow method names, not
                    // the Title order used in SelectedItems.
                    object[] arguments = { panelGroup.Select(x => x.Method).OrderBy(x => x.Name), tabName, panelName };
                    RevitToolsCore.KnownValues.ConstantGroup.Raise(createHandlerId, createItems, arguments);
                }
            }
            BusyVisibility = Visibility.Collapsed;
            // The parent's OnRibbonChanged is attached so the parent can react when ribbon
            // creation completes.
            RevitToolsCore.KnownValues.ConstantGroup.AddCompletedHandler(new EventHandler<RevitToolsCore.RibbonEventArgs>(ParentViewModel.OnRibbonChanged));
            DisplayMode = 1;
            // Clearing the selection last also collapses the selection panel and resets every tree
            // check state.
            ClearSelection();
        }


        private void HideResults()
        {
            BusyVisibility = Visibility.Collapsed;
            EmptyStateVisibility = Visibility.Visible;
        }


        // Helper methods.
        private void RefreshGroup(GroupItem c)
        {
            // SelectItem and DeselectItem pass null when called with a bare item, which skips the
            // refresh here.
            if (!(c is null)) GroupExpansion.RefreshItemStates(c, true);
        }


        private void UpdateGroupNames()
        {
            List<RibbonItem> workRibbonItems = RevitToolsCore.KnownValues.ConstantGroup.Ribbon.GetRibbonItems().ToList();
            // AllGroupNames combines titles of existing ribbon items with the prefixed sort
            // labels, de-duplicated by the HashSet and sorted.
            HashSet<string> masterList = new HashSet<string>(workRibbonItems.Select(RevitToolsCore.CommandCatalog.GetRibbonTitle));
            // SelectedGroupNames combines ids of existing ribbon items with the group names of
            // selected items, also de-duplicated and sorted.
            HashSet<string> specialListSpecial = new HashSet<string>(workRibbonItems.Select(RevitToolsCore.CommandCatalog.GetRibbonId));
            HashSet<string> sortLabels = new HashSet<string>(GetSortLabels());
            HashSet<string> selectedGroups = new HashSet<string>(SelectedItems.Select(x => GetGroupName(x)));
            masterList.UnionWith(sortLabels);
            specialListSpecial.UnionWith(selectedGroups);
            AllGroupNames = new ObservableCollection<string>(masterList.OrderBy(x => x));
            SelectedGroupNames = new ObservableCollection<string>(specialListSpecial.OrderBy(x => x));
            // The tab choice is reset to the default on every selection change, discarding any
            // earlier tab name.
            CurrentTabName = GetDefaultTabName();

            // Two or more distinct group names give the mixed value, one name gives that name, and
            // an empty selection gives null; e.g. two items both titled "Walls" give "Walls".
            CurrentGroupBy = selectedGroups.Count > 1 ? StringTable.MixedValueText() : selectedGroups.FirstOrDefault();
        }


        private void UpdateEmptyState()
        {
            // Visible when at least one item is selected and collapsed at zero.
            EmptyStateVisibility = SelectedItems.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
        }


        // Event handlers.
        private void OnSortsChanged(object s, EventArgs c) => BuildItemsView();


        // This is the subscription.
        private void OnUnavailableMethodsChanged(object c)
        {
            // The message payload is expected to be a List<MethodInfo>; each shown item's flag is
            // set from membership in that list.
            List<MethodInfo> methods = c as List<MethodInfo>;
            // Only items in SourceItems are updated; items filtered out by sort keep their old
            // flag until a later message.
            foreach (ItemGroup item in SourceItems)
            {
                item.IsUnavailable = methods.Contains(item.Method);
            }
            RefreshAllGroups();
        }


        private void RefreshAllGroups()
        {
            // Finds every GroupItem under the tree and refreshes its check states, used after
            // changes that can touch any group.
            foreach (GroupItem groupItem in Visuals.VisualTreeHelper2.FindDescendants<GroupItem>(ItemsTree, true))
            {
                GroupExpansion.RefreshNestedItemStates(groupItem, true);
            }
        }


        private void OnExternalRunStarted(object c)
        {
            // Same disable and re-enable pairing as RunItem, for runs started outside this view.
            HostTabs.IsEnabled = false;
            RevitToolsCore.KnownValues.ConstantGroup.AddCompletedHandler(new EventHandler<RevitToolsCore.RibbonEventArgs>(OnRunCompleted));
        }

        /// <summary>
        /// Re-enables the tabs when the completion event fires, ending the lock set by RunItem or
        /// OnExternalRunStarted.
        /// </summary>
        private void OnRunCompleted(object c, EventArgs d) => HostTabs.IsEnabled = true;


        private string GetDefaultTabName()
        {
            // The base tab name gets a separator and the first sort's label appended when there is
            // a first sort.
            string text = StringTable.Text344();
            App.Scheduling.ScheduleSort firstSort = RevitToolsCore.KnownValues.ConstantGroup.State.Sorts.FirstOrDefault();
            // With no sorts FirstOrDefault returns the default value, so only the base text is
            // returned; a first sort equal to that default value is also treated as absent.
            if (firstSort != default(App.Scheduling.ScheduleSort)) text += StringTable.Text0() + AssemblyHooks.EnumHelper.GetLabel(firstSort, false);
            return text;
        }

        private List<string> GetSortLabels()
        {
            // Every current sort yields one prefixed label, used by UpdateGroupNames as candidate
            // group names.
            return RevitToolsCore.KnownValues.ConstantGroup.State.Sorts.Select(execute => StringTable.SortLabelPrefix() + AssemblyHooks.EnumHelper.GetLabel(execute, false)).ToList();
        }


        /// <summary>
        /// Returns the title alone, or title plus separator plus description when the description
        /// is not blank; Apply and UpdateGroupNames both build panel names this way.
        /// </summary>
        private string GetGroupName(ItemGroup c)
        {
            string text = c.Title;
            if (!(string.IsNullOrWhiteSpace(c.Description))) text += StringTable.Text71() + c.Description;
            return text;
        }


        private List<ItemGroup> GetDependents(ItemGroup c)
        {
            // A null method or a blank dependency key means the item has no dependents, giving an
            // empty list.
            string dependencyKey = c.Method == null ? null : ElementFiltering.UnitHelper.GetDependencyKey(c.Method);
            if (string.IsNullOrWhiteSpace(dependencyKey)) return new List<ItemGroup>();
            // Matches by equal dependency key against every shown item except the item itself.
            return sourceItems.Where(other => other != c && ElementFiltering.UnitHelper.GetDependencyKey(other.Method) == dependencyKey).ToList();
        }
    }
}
