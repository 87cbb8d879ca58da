/*
 * Backs a WPF browser of ribbon items: each ribbon entry becomes a KeyValueText shown through a
 * grouped, sorted and filtered collection view, and commands select, deselect, run, remove, import
 * or export those entries. AllItems and ItemMethods are parallel lists that share positions, so
 * every removal or addition must touch both at the same index. Selection lives in SelectedItems
 * and in each item's IsSelected flag, and every change ends in UpdateVisibility and a
 * GroupItemBehavior refresh of the affected tree groups. Removal and import are queued on the
 * application under handlerId, and an import finishes only when OnItemsRefreshed reloads the items
 * after the next CommandExecuted event.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using WpfDialog;

namespace ElementSelection
{
    /// <summary>
    /// The properties bound to the view raise change notification with names taken from the string
    /// table, so a renamed property must have its string-table entry changed to match.
    /// </summary>
    public class RibbonBrowserViewModel : App.Models.ViewModelBase
    {
        public System.ComponentModel.ICollectionView ItemsView
        {
            get
            {
                return this.itemsView;
            }
            set
            {
                this.itemsView = value;
                base.OnPropertyChanged(Resources.StringTable.CachedString4978());
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<KeyValueText> AllItems
        {
            get
            {
                return this.allItems;
            }
            set
            {
                this.allItems = value;
                base.OnPropertyChanged(Resources.StringTable.CachedString4979());
            }
        }

        public System.Windows.Visibility SelectionVisibility
        {
            get
            {
                return this.selectionVisibility;
            }
            set
            {
                this.selectionVisibility = value;
                base.OnPropertyChanged(Resources.StringTable.CachedString4980());
            }
        }

        public System.Windows.Visibility EmptyVisibility
        {
            get
            {
                return this.emptyVisibility;
            }
            set
            {
                this.emptyVisibility = value;
                base.OnPropertyChanged(Resources.StringTable.CachedString4981());
            }
        }

        public string FilterText
        {
            get
            {
                return this.filterText;
            }
            set
            {
                this.filterText = value;
                base.OnPropertyChanged(Resources.StringTable.CachedString4982());
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<KeyValueText> SelectedItems
        {
            get
            {
                return this.selectedItems;
            }
            set
            {
                this.selectedItems = value;
                base.OnPropertyChanged(Resources.StringTable.CachedString4983());
            }
        }

        /// <summary>
        /// Holds the TreeView given to the constructor; it is read only to find GroupItem
        /// containers whose selection visuals need refreshing.
        /// </summary>
        private System.Windows.Controls.TreeView Tree
        {
            get
            {
                return this.tree;
            }
            set
            {
                this.tree = value;
            }
        }

        /// <summary>
        /// Kept index-aligned with AllItems, so entry i is always the Method of AllItems[i]; it may
        /// hold the same method more than once.
        /// </summary>
        public System.Collections.Generic.List<System.Reflection.MethodInfo> ItemMethods
        {
            get
            {
                return this.itemMethods;
            }
            set
            {
                this.itemMethods = value;
            }
        }

        public System.Windows.Input.ICommand RemoveSelectedCommand
        {
            get
            {
                return this.removeSelectedCommand;
            }
            set
            {
                this.removeSelectedCommand = value;
            }
        }

        public System.Windows.Input.ICommand ClearSelectionCommand
        {
            get
            {
                return this.clearSelectionCommand;
            }
            set
            {
                this.clearSelectionCommand = value;
            }
        }

        public System.Windows.Input.ICommand ExportCommand
        {
            get
            {
                return this.exportCommand;
            }
            set
            {
                this.exportCommand = value;
            }
        }

        public System.Windows.Input.ICommand ImportFileCommand
        {
            get
            {
                return this.importFileCommand;
            }
            set
            {
                this.importFileCommand = value;
            }
        }

        public System.Windows.Input.ICommand ImportFileMergeCommand
        {
            get
            {
                return this.importFileMergeCommand;
            }
            set
            {
                this.importFileMergeCommand = value;
            }
        }

        public System.Windows.Input.ICommand RunItemCommand
        {
            get
            {
                return this.runItemCommand;
            }
            set
            {
                this.runItemCommand = value;
            }
        }

        public System.Windows.Input.ICommand SelectItemCommand
        {
            get
            {
                return this.selectItemCommand;
            }
            set
            {
                this.selectItemCommand = value;
            }
        }

        public System.Windows.Input.ICommand DeselectItemCommand
        {
            get
            {
                return this.deselectItemCommand;
            }
            set
            {
                this.deselectItemCommand = value;
            }
        }

        public System.Windows.Input.ICommand SelectGroupCommand
        {
            get
            {
                return this.selectGroupCommand;
            }
            set
            {
                this.selectGroupCommand = value;
            }
        }

        public System.Windows.Input.ICommand DeselectGroupCommand
        {
            get
            {
                return this.deselectGroupCommand;
            }
            set
            {
                this.deselectGroupCommand = value;
            }
        }

        public System.Windows.Input.ICommand SelectAllCommand
        {
            get
            {
                return this.selectAllCommand;
            }
            set
            {
                this.selectAllCommand = value;
            }
        }

        public System.Windows.Input.ICommand DeselectAllCommand
        {
            get
            {
                return this.deselectAllCommand;
            }
            set
            {
                this.deselectAllCommand = value;
            }
        }

        /// <summary>
        /// The constructor needs a live TreeView and a current RevitApplication, since it reads the
        /// pane GUID and loads all ribbon items before the view is built.
        /// </summary>
        public RibbonBrowserViewModel(System.Windows.Controls.TreeView treeView)
        {
            this.Tree = treeView;
            // handlerId is used for the queued remove and import calls, while RunItem queues on
            // the service's InstanceId instead.
            this.handlerId = Geometry5.RevitApplication.Current.TertiaryService.PaneGuid;
            this.SelectedItems = new System.Collections.ObjectModel.ObservableCollection<KeyValueText>();
            // The two visibilities start in the state for an empty selection, matching what
            // UpdateVisibility yields when SelectedItems has zero entries.
            this.SelectionVisibility = System.Windows.Visibility.Collapsed;
            this.EmptyVisibility = System.Windows.Visibility.Visible;
            // Parameterized commands can always execute; each handler works out itself whether it
            // received an item, an item-and-group array or a GroupItem.
            this.SelectItemCommand = new App.ViewModels.RelayCommand(new System.Action<object>(this.SelectItem), (object parameter) => true);
            this.DeselectItemCommand = new App.ViewModels.RelayCommand(new System.Action<object>(this.DeselectItem), (object parameter) => true);
            this.SelectGroupCommand = new App.ViewModels.RelayCommand(new System.Action<object>(this.SelectGroup), (object parameter) => true);
            this.DeselectGroupCommand = new App.ViewModels.RelayCommand(new System.Action<object>(this.DeselectGroup), (object parameter) => true);
            this.SelectAllCommand = new App.ViewModels.RelayCommand(new System.Action<object>(this.SelectAll), (object parameter) => true);
            this.DeselectAllCommand = new App.ViewModels.RelayCommand(new System.Action<object>(this.DeselectAll), (object parameter) => true);
            this.RemoveSelectedCommand = new App.ViewModels.RelayCommand(new System.Action(this.RemoveSelected));
            this.ClearSelectionCommand = new App.ViewModels.RelayCommand(new System.Action(this.ClearSelection));
            this.ExportCommand = new App.ViewModels.RelayCommand(new System.Action(this.Export));
            this.ImportFileCommand = new App.ViewModels.RelayCommand(new System.Action(this.ImportFile));
            this.ImportFileMergeCommand = new App.ViewModels.RelayCommand(new System.Action(this.ImportFileMerge));
            this.RunItemCommand = new App.ViewModels.RelayCommand(new System.Action<object>(this.RunItem), (object parameter) => true);
            System.Collections.Generic.List<KeyValueText> list = this.LoadItems();
            this.AllItems = new System.Collections.ObjectModel.ObservableCollection<KeyValueText>(list);
            // One method per item, duplicates included, so ItemMethods keeps the same positions
            // as AllItems when two ribbon entries point at the same method.
            this.ItemMethods = list.Select((KeyValueText item) => item.Method).ToList<System.Reflection.MethodInfo>();
            // The view is the default view of AllItems, so items added to or removed from AllItems
            // later show up in it without rebuilding.
            this.ItemsView = System.Windows.Data.CollectionViewSource.GetDefaultView(this.AllItems);
            // Two group descriptions give two nested levels, outer then inner; SelectAll and
            // DeselectAll rely on this by treating a top group's Items as subgroups that in turn
            // hold items.
            this.ItemsView.GroupDescriptions.Add(new System.Windows.Data.PropertyGroupDescription(Resources.StringTable.CachedString4984()));
            this.ItemsView.GroupDescriptions.Add(new System.Windows.Data.PropertyGroupDescription(Resources.StringTable.CachedString4985()));
            // Sorting is on the two grouping keys first, so groups appear in ascending order, and
            // then on a third key within each inner group.
            this.ItemsView.SortDescriptions.Add(new System.ComponentModel.SortDescription(Resources.StringTable.CachedString4984(), System.ComponentModel.ListSortDirection.Ascending));
            this.ItemsView.SortDescriptions.Add(new System.ComponentModel.SortDescription(Resources.StringTable.CachedString4985(), System.ComponentModel.ListSortDirection.Ascending));
            this.ItemsView.SortDescriptions.Add(new System.ComponentModel.SortDescription(Resources.StringTable.Text117(), System.ComponentModel.ListSortDirection.Ascending));
            // The filter is set last, after grouping and sorting, so the first filtering pass runs
            // on the fully configured view.
            this.ItemsView.Filter = new System.Predicate<object>(this.FilterItem);
        }

        /// <summary>
        /// Builds a fresh KeyValueText for every ribbon item the cache service enumerates, in
        /// enumeration order; it changes no state of its own, so both the constructor and
        /// OnItemsRefreshed can call it.
        /// </summary>
        private System.Collections.Generic.List<KeyValueText> LoadItems()
        {
            System.Collections.Generic.List<KeyValueText> list = new System.Collections.Generic.List<KeyValueText>();
            foreach (Autodesk.Windows.RibbonItem current in Geometry5.RevitApplication.Current.ElementCacheService.EnumerateRibbonItems())
            {
                // The binding supplies the target method plus the description, key and label texts
                // copied into the item; every later lookup keys on binding.Target.
                Configuration.HandlerBinding binding = Geometry5.RibbonHelpers.ToItemInfo(current, true);
                KeyValueText item = new KeyValueText();
                item.Method = binding.Target;
                item.Caption = binding.Description;
                item.SecondaryText = binding.Key;
                item.PrimaryText = binding.Label;
                item.Parameters = Geometry5.RibbonHelpers.GetParameterInfos(binding.Target);
                // Trailing carriage returns and line feeds are trimmed so the documentation text
                // does not end in blank lines.
                item.Documentation = Reflection.Documentation.ReflectionHelpers.GetMemberDocumentation(binding.Target, true).TrimEnd(new char[]
                {
                    '\r',
                    '\n'
                });
                item.IsAvailable = Geometry5.RibbonHelpers.IsNotExcluded(binding.Target);
                // Only the last parameter is switched on; with zero parameters nothing changes,
                // which the count check guards against.
                if (item.Parameters.Count > 0)
                {
                    item.Parameters.Last<Configuration.AppSettings>().Enabled = true;
                }
                // The null-conditional read makes txt null when the method has no
                // HelpUrlAttribute, and that null goes straight to LoadImageFromPath.
                string txt = binding.Target.GetCustomAttribute<Annotations5.HelpUrlAttribute>()?.Url;
                string methodGroup = RevitHelpers.RevitExtensions2.GetMethodGroup(binding.Target);
                item.PreviewImage = Geometry5.RibbonHelpers.LoadImageFromPath(txt);
                item.Image = Geometry5.RibbonHelpers.LoadMethodImage(binding.Target, methodGroup);
                // The accent brush is derived from the loaded method image, so it has to run after
                // Image is set.
                item.AccentBrush = Geometry5.RibbonHelpers.ToSolidBrush((System.Windows.Media.Imaging.BitmapImage)item.Image);
                // Status is one of two string-table texts chosen by IsAvailable, which in turn
                // comes from IsNotExcluded on the target method.
                if (item.IsAvailable)
                {
                    item.Status = Resources.StringTable.CachedString4950();
                }
                else
                {
                    item.Status = Resources.StringTable.CachedString4986();
                }
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Filter predicate for ItemsView: with an empty or null FilterText every object passes and
        /// IsMatch is left as it was; otherwise an item passes only if the ranked search finds it.
        /// </summary>
        private bool FilterItem(object obj)
        {
            bool result;
            if (string.IsNullOrEmpty(this.FilterText))
            {
                result = true;
            }
            else
            {
                // Objects that are not KeyValueText fail the filter whenever a filter text is set.
                KeyValueText item = obj as KeyValueText;
                if (item == null)
                {
                    result = false;
                }
                else
                {
                    System.Collections.Generic.List<App.Queries.ImageItem> list = new System.Collections.Generic.List<App.Queries.ImageItem>();
                    App.Queries.ImageItem searchItem = new App.Queries.ImageItem();
                    // Caption, primary and secondary text are joined with a string-table separator
                    // into one label, so the search can match any of the three.
                    searchItem.Label = item.Caption + Resources.StringTable.Text001() + item.PrimaryText + Resources.StringTable.Text001() + item.SecondaryText;
                    list.Add(searchItem);
                    // The search runs over a one-element list, so any non-empty result means this
                    // item matches; storing it in IsMatch lets SetAllSelected skip items hidden by
                    // the filter.
                    item.IsMatch = (ObjectDiffing.DiffExtensions.SearchRanked(list, this.FilterText, 100, false).Count > 0);
                    result = item.IsMatch;
                }
            }
            return result;
        }

        /// <summary>
        /// Accepts either a KeyValueText or an object array holding the item at index 0 and the
        /// GroupItem to refresh at index 1; the parameter must not be null because GetType is
        /// called on it.
        /// </summary>
        private void SelectItem(object parameter)
        {
            KeyValueText item = null;
            System.Windows.Controls.GroupItem groupItem = null;
            if (parameter.GetType().IsArray)
            {
                object[] array = (object[])parameter;
                item = (array[0] as KeyValueText);
                groupItem = (array[1] as System.Windows.Controls.GroupItem);
            }
            else
            {
                item = (parameter as KeyValueText);
            }
            // IsSelected is set before the duplicate check, so an item already in SelectedItems
            // stays flagged even though the method returns early.
            item.IsSelected = true;
            // The early return keeps SelectedItems free of duplicates and skips the visibility and
            // group refresh, which the earlier add already did.
            if (this.SelectedItems.Contains(item))
            {
                return;
            }
            this.SelectedItems.Add(item);
            this.UpdateVisibility();
            this.UpdateGroupItem(groupItem);
        }

        /// <summary>
        /// Mirrors SelectItem; Remove returns false for an item that is not selected, so
        /// deselecting twice is harmless and still refreshes visibility and the group.
        /// </summary>
        private void DeselectItem(object parameter)
        {
            KeyValueText item = null;
            System.Windows.Controls.GroupItem groupItem = null;
            if (parameter.GetType().IsArray)
            {
                object[] array = (object[])parameter;
                item = (array[0] as KeyValueText);
                groupItem = (array[1] as System.Windows.Controls.GroupItem);
            }
            else
            {
                item = (parameter as KeyValueText);
            }
            item.IsSelected = false;
            this.SelectedItems.Remove(item);
            this.UpdateVisibility();
            this.UpdateGroupItem(groupItem);
        }

        /// <summary>
        /// The GroupItem's DataContext must be an inner CollectionViewGroup whose Items are
        /// KeyValueText, or the Cast throws.
        /// </summary>
        private void SelectGroup(object parameter)
        {
            System.Windows.Controls.GroupItem groupItem = parameter as System.Windows.Controls.GroupItem;
            System.Windows.Data.CollectionViewGroup collectionViewGroup = groupItem.DataContext as System.Windows.Data.CollectionViewGroup;
            // The group's items are copied into a list before ForEach, and each entry goes through
            // SelectItem without a GroupItem, so the group visuals are refreshed once after the
            // loop.
            collectionViewGroup.Items.Cast<KeyValueText>().ToList<KeyValueText>().ForEach(new System.Action<KeyValueText>(this.SelectGroupEntry));
            GroupItemBehavior.UpdateGroupItemSelection(groupItem, true);
        }

        private void DeselectGroup(object parameter)
        {
            System.Windows.Controls.GroupItem groupItem = parameter as System.Windows.Controls.GroupItem;
            System.Windows.Data.CollectionViewGroup collectionViewGroup = groupItem.DataContext as System.Windows.Data.CollectionViewGroup;
            collectionViewGroup.Items.Cast<KeyValueText>().ToList<KeyValueText>().ForEach(new System.Action<KeyValueText>(this.DeselectGroupEntry));
            GroupItemBehavior.UpdateGroupItemSelection(groupItem, true);
        }

        /// <summary>
        /// Works two levels deep: the given GroupItem's Items are inner groups, and each inner
        /// group's Items are KeyValueText entries selected one by one.
        /// </summary>
        private void SelectAll(object parameter)
        {
            System.Windows.Controls.GroupItem groupItem = parameter as System.Windows.Controls.GroupItem;
            System.Windows.Data.CollectionViewGroup collectionViewGroup = groupItem.DataContext as System.Windows.Data.CollectionViewGroup;
            foreach (System.Windows.Data.CollectionViewGroup group in collectionViewGroup.Items.Cast<System.Windows.Data.CollectionViewGroup>())
            {
                group.Items.Cast<KeyValueText>().ToList<KeyValueText>().ForEach(new System.Action<KeyValueText>(this.SelectSubgroupEntry));
            }
            // All subgroup visuals under the outer GroupItem are refreshed in one call after every
            // entry has changed.
            GroupItemBehavior.UpdateSubgroupItemSelections(groupItem, true);
        }

        private void DeselectAll(object parameter)
        {
            System.Windows.Controls.GroupItem groupItem = parameter as System.Windows.Controls.GroupItem;
            System.Windows.Data.CollectionViewGroup collectionViewGroup = groupItem.DataContext as System.Windows.Data.CollectionViewGroup;
            foreach (System.Windows.Data.CollectionViewGroup group in collectionViewGroup.Items.Cast<System.Windows.Data.CollectionViewGroup>())
            {
                group.Items.Cast<KeyValueText>().ToList<KeyValueText>().ForEach(new System.Action<KeyValueText>(this.DeselectSubgroupEntry));
            }
            GroupItemBehavior.UpdateSubgroupItemSelections(groupItem, true);
        }

        /// <summary>
        /// Removes the selected items in two steps: the removal of their methods is queued on the
        /// application, then the local lists are updated right away without waiting for it.
        /// </summary>
        private void RemoveSelected()
        {
            // The method list is built before the loop below, because SelectedItems is cleared at
            // the end and AllItems loses the same entries.
            System.Collections.Generic.List<System.Reflection.MethodInfo> list = (from item in this.SelectedItems
                                                                                   select item.Method).ToList<System.Reflection.MethodInfo>();
            System.Func<System.Collections.Generic.IEnumerable<System.Reflection.MethodInfo>, bool> selector = new System.Func<System.Collections.Generic.IEnumerable<System.Reflection.MethodInfo>, bool>(Geometry5.RevitApplication.Current.ElementCacheService.RemoveRibbonItems);
            Geometry5.RevitApplication.Current.QueueMethod(this.handlerId, selector, new object[]
            {
                list
            });
            foreach (KeyValueText current in this.SelectedItems)
            {
                // The method is removed at the item's own position so both lists stay aligned.
                int index = this.AllItems.IndexOf(current);
                // An index of -1 means the selected item is no longer in AllItems, so it is
                // skipped rather than removed at a wrong position.
                if (index >= 0)
                {
                    this.AllItems.RemoveAt(index);
                    this.ItemMethods.RemoveAt(index);
                }
            }
            this.SelectedItems.Clear();
            this.UpdateVisibility();
            // The remaining methods are saved under a string-table key with duplicates dropped, so
            // the saved list can be shorter than AllItems.
            Persistence.Save(Resources.StringTable.CachedString4945(), this.ItemMethods.Distinct<System.Reflection.MethodInfo>().ToList<System.Reflection.MethodInfo>());
        }

        /// <summary>
        /// Unlike SetAllSelected(false), this ignores the filter and clears every selected item,
        /// including ones hidden by the current FilterText.
        /// </summary>
        private void ClearSelection()
        {
            // A copy of SelectedItems is iterated so the flags are cleared before the collection
            // itself is emptied.
            this.SelectedItems.ToList<KeyValueText>().ForEach(delegate (KeyValueText item)
            {
                item.IsSelected = false;
            });
            this.SelectedItems.Clear();
            this.UpdateVisibility();
            // Every GroupItem under the tree is refreshed, since cleared items may sit in any
            // group.
            System.Collections.Generic.IEnumerable<System.Windows.Controls.GroupItem> groupItems = App.Features.WpfHelpers.EnumerateVisualChildren<System.Windows.Controls.GroupItem>(this.Tree, true);
            foreach (System.Windows.Controls.GroupItem current in groupItems)
            {
                GroupItemBehavior.UpdateSubgroupItemSelections(current, true);
            }
        }

        /// <summary>
        /// Export writes the configuration straight to the chosen file on the calling thread, while
        /// Import goes through the application queue; cancelling the dialog does nothing.
        /// </summary>
        private void Export()
        {
            System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
            string extension = Resources.StringTable.CachedString4987();
            dialog.DefaultExt = extension;
            dialog.AddExtension = true;
            // The dialog filter is assembled from string-table pieces with the same extension in
            // both halves, so the dialog shows and picks only files with that extension.
            dialog.Filter = string.Concat(new string[]
            {
                Resources.StringTable.Text166(),
                extension,
                Resources.StringTable.GetCachedText602(),
                extension
            });
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Geometry5.RevitApplication.Current.ElementCacheService.SaveConfig(dialog.FileName);
            }
        }

        private void ImportFile()
        {
            this.Import(true);
        }

        private void ImportFileMerge()
        {
            this.Import(false);
        }

        /// <summary>
        /// ImportFile passes true and ImportFileMerge passes false; the flag goes unchanged to
        /// UpdateFromFile as its second argument.
        /// </summary>
        private void Import(bool replace)
        {
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            string extension = Resources.StringTable.CachedString4987();
            dialog.DefaultExt = extension;
            dialog.AddExtension = true;
            dialog.Filter = string.Concat(new string[]
            {
                Resources.StringTable.Text166(),
                extension,
                Resources.StringTable.GetCachedText602(),
                extension
            });
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                System.Action<string, bool> selector = new System.Action<string, bool>(Geometry5.RevitApplication.Current.ElementCacheService.UpdateFromFile);
                Geometry5.RevitApplication.Current.QueueMethod(this.handlerId, selector, new object[]
                {
                    dialog.FileName,
                    replace
                });
                // The handler is attached only after a file is chosen, so a cancelled dialog
                // leaves no subscription; OnItemsRefreshed detaches itself on its first call.
                Geometry5.RevitApplication.Current.CommandExecuted += new System.EventHandler<Geometry5.ExecutionEventArgs>(this.OnItemsRefreshed);
            }
        }

        /// <summary>
        /// Saves null under a string-table key, then queues the item's method on the service's
        /// InstanceId with no target and no arguments; the parameter must be a KeyValueText.
        /// </summary>
        private void RunItem(object parameter)
        {
            Persistence.Save(Resources.StringTable.CachedString4946(), null);
            KeyValueText item = parameter as KeyValueText;
            Geometry5.RevitApplication.Current.QueueMethod(Geometry5.RevitApplication.Current.TertiaryService.InstanceId, item.Method, (object)null, (object[])null);
        }

        /// <summary>
        /// Resyncs AllItems and ItemMethods with the ribbon after an import: items whose method no
        /// longer appears are removed, and newly loaded items with an unseen method are appended.
        /// </summary>
        public void OnItemsRefreshed(object sender, System.EventArgs e)
        {
            // Unsubscribing first makes the handler run once per import, because a new delegate
            // for the same instance method compares equal to the one that was added.
            Geometry5.RevitApplication.Current.CommandExecuted -= new System.EventHandler<Geometry5.ExecutionEventArgs>(this.OnItemsRefreshed);
            List<KeyValueText> list = this.LoadItems();
            // Walking backwards keeps indexes valid while removing; RemoveAt on ItemMethods
            // relies on both lists sharing positions.
            for (int i = this.AllItems.Count - 1; i >= 0; i--)
            {
                // The loop counter is copied into a local so the lambda below reads this
                // iteration's index.
                int index = i;
                // An item stays only if some freshly loaded item has the same Method; for example,
                // if AllItems holds methods A, B, C and the reload yields A and C, only B's entry
                // is removed.
                if ((from item in list
                     select item).All((KeyValueText item) => item.Method != this.AllItems[index].Method))
                {
                    this.AllItems.RemoveAt(index);
                    this.ItemMethods.RemoveAt(index);
                }
            }
            // A second LoadItems call supplies the candidates, and the Contains check on
            // ItemMethods means an item whose method is already present is never added again, even
            // if its texts changed.
            foreach (KeyValueText current in this.LoadItems())
            {
                if (!this.ItemMethods.Contains(current.Method))
                {
                    this.AllItems.Add(current);
                    this.ItemMethods.Add(current.Method);
                }
            }
            // Deduplicating the saved copy keeps the saved list to one entry per method.
            Persistence.Save(Resources.StringTable.CachedString4945(), this.ItemMethods.Distinct<System.Reflection.MethodInfo>().ToList<System.Reflection.MethodInfo>());
        }

        /// <summary>
        /// Selects or deselects every item, but while FilterText is set only items whose IsMatch
        /// was set true by the last filter pass take part.
        /// </summary>
        public void SetAllSelected(bool selected)
        {
            foreach (KeyValueText current in this.AllItems)
            {
                if (!string.IsNullOrEmpty(this.FilterText) && !current.IsMatch)
                {
                    continue;
                }
                if (selected)
                {
                    // SelectItem is given the bare item, so no GroupItem is refreshed per item;
                    // the refresh of all groups after the loop covers them.
                    this.SelectItem(current);
                }
                else
                {
                    this.DeselectItem(current);
                }
            }
            this.UpdateVisibility();
            this.UpdateAllGroupItems();
        }

        /// <summary>
        /// The two visibilities are always opposite: with one or more selected items the selection
        /// panel is visible and the empty panel collapsed, and with zero the other way round.
        /// </summary>
        private void UpdateVisibility()
        {
            this.SelectionVisibility = ((this.SelectedItems.Count > 0) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
            this.EmptyVisibility = ((this.SelectedItems.Count > 0) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible);
        }

        /// <summary>
        /// A null GroupItem, which occurs when an item was passed without its group, means there is
        /// nothing to refresh.
        /// </summary>
        private void UpdateGroupItem(System.Windows.Controls.GroupItem groupItem)
        {
            if (groupItem != null)
            {
                GroupItemBehavior.UpdateGroupItemSelection(groupItem, true);
            }
        }

        /// <summary>
        /// Refreshes the subgroup selection visuals of every GroupItem found under the tree.
        /// </summary>
        private void UpdateAllGroupItems()
        {
            foreach (System.Windows.Controls.GroupItem current in App.Features.WpfHelpers.EnumerateVisualChildren<System.Windows.Controls.GroupItem>(this.Tree, true))
            {
                GroupItemBehavior.UpdateSubgroupItemSelections(current, true);
            }
        }

        /// <summary>
        /// These four wrappers give the group commands a KeyValueText-typed delegate for
        /// List.ForEach and otherwise behave exactly like SelectItem and DeselectItem.
        /// </summary>
        private void SelectGroupEntry(KeyValueText item)
        {
            this.SelectItem(item);
        }

        private void DeselectGroupEntry(KeyValueText item)
        {
            this.DeselectItem(item);
        }

        private void SelectSubgroupEntry(KeyValueText item)
        {
            this.SelectItem(item);
        }

        private void DeselectSubgroupEntry(KeyValueText item)
        {
            this.DeselectItem(item);
        }

        private System.ComponentModel.ICollectionView itemsView;

        private System.Collections.ObjectModel.ObservableCollection<KeyValueText> allItems;

        private System.Windows.Visibility selectionVisibility;

        private System.Windows.Visibility emptyVisibility;

        private string filterText;

        private System.Collections.ObjectModel.ObservableCollection<KeyValueText> selectedItems;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Windows.Controls.TreeView tree;

        /// <summary>
        /// Assigned once in the constructor from the pane GUID and used as the queue target for
        /// removals and imports.
        /// </summary>
        private System.Guid handlerId;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<System.Reflection.MethodInfo> itemMethods;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Windows.Input.ICommand removeSelectedCommand;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Windows.Input.ICommand clearSelectionCommand;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Windows.Input.ICommand exportCommand;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Windows.Input.ICommand importFileCommand;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Windows.Input.ICommand importFileMergeCommand;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Windows.Input.ICommand runItemCommand;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Windows.Input.ICommand selectItemCommand;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Windows.Input.ICommand deselectItemCommand;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Windows.Input.ICommand selectGroupCommand;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Windows.Input.ICommand deselectGroupCommand;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Windows.Input.ICommand selectAllCommand;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Windows.Input.ICommand deselectAllCommand;
    }
}
