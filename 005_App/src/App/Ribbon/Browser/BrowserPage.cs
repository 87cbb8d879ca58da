/*
 * Code-behind for a page with two filterable, grouped trees. The folder tree is driven by
 * RibbonBrowserViewModel2. The type tree is driven by RibbonBrowserViewModel, which receives the
 * folder view model, ModeTabs and TypeTree when it is built. The constructor wires up the view
 * models, the group styles found by resource key, and a visibility binding. The handlers then
 * refresh each view model's ItemsView on filter edits, select or clear all folders, open or close
 * every Expander found in either tree, and pass one of nine StringTable values to
 * ElementFilters.xf2eb14f2cdb6746f.
 */
using System.Linq;

namespace App.Ribbon.Browser
{
    public partial class BrowserPage : System.Windows.Controls.Page
    {
        /// <summary>
        /// Built after folderViewModel because its constructor takes that view model; it is the
        /// DataContext of ModeTabs and the source of the VisibilityToggle binding.
        /// </summary>
        RibbonBrowserViewModel typeViewModel;
        RibbonBrowserViewModel2 folderViewModel;
        public BrowserPage()
        {
            this.InitializeComponent();

            // The folder view model must come first because the type view model below takes it;
            // both rely on InitializeComponent having created FolderTree, ModeTabs and TypeTree.
            this.folderViewModel = new RibbonBrowserViewModel2(
                this.FolderTree
            );
            this.FolderGrid.DataContext = this.folderViewModel;

            this.typeViewModel = new RibbonBrowserViewModel(
                this.folderViewModel,
                this.ModeTabs,
                this.TypeTree
            );
            this.ModeTabs.DataContext = this.typeViewModel;

            // Resource keys come from StringTable. FindResource throws if a key is not found,
            // while the as casts yield null when the resource is found but is not a GroupStyle or
            // StyleSelector.
            System.Windows.Controls.GroupStyle? groupStyle
                = base.FindResource(
                    App.Strings.StringTable.ye()
                ) as System.Windows.Controls.GroupStyle;

            System.Windows.Controls.GroupStyle containerStyle
                = new System.Windows.Controls.GroupStyle()
                {
                    ContainerStyleSelector =
                        base.FindResource(App.Strings.StringTable.yF())
                            as System.Windows.Controls.StyleSelector
                };

            // Order matters: WPF applies GroupStyle entries by grouping level, so groupStyle
            // serves the outer level and containerStyle every level below it.
            this.TypeTree.GroupStyle.Add(groupStyle);
            this.TypeTree.GroupStyle.Add(containerStyle);


            System.Windows.Controls.GroupStyle? TreeView_Found
                = base.FindResource(
                        App.Strings.StringTable.yf()
                 ) as System.Windows.Controls.GroupStyle;

            System.Windows.Controls.GroupStyle TreeView_NotFound
                = base.FindResource(
                    App.Strings.StringTable.yG()
                ) as System.Windows.Controls.GroupStyle;

            // The same level rule holds for the folder tree: the first style covers the top
            // grouping level and the second covers the deeper ones.
            this.FolderTree.GroupStyle.Add(TreeView_Found);
            this.FolderTree.GroupStyle.Add(TreeView_NotFound);

            // TwoWay with PropertyChanged sends Visibility changes on VisibilityToggle straight
            // back to the typeViewModel property named by StringTable.yg(), and changes raised by
            // the view model move the control's Visibility.
            System.Windows.Data.Binding visBinding = new()
            {
                Source = this.typeViewModel,
                Path = new System.Windows.PropertyPath(
                    App.Strings.StringTable.yg()
                ),
                Mode = System.Windows.Data.BindingMode.TwoWay,
                UpdateSourceTrigger =
                    System.Windows.Data
                        .UpdateSourceTrigger.PropertyChanged
            };
            _ = System.Windows.Data.BindingOperations.SetBinding(
                this.VisibilityToggle,
                System.Windows.UIElement.VisibilityProperty,
                visBinding
            );

        }

        /// <summary>
        /// Runs once a tree has loaded and its group containers exist; each GroupItem found under
        /// the sender goes to GroupExpansion.RefreshNestedItemStates with true. The as cast means
        /// the handler expects to be attached to a TreeView.
        /// </summary>
        private void OnTreeViewLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Controls.TreeView tree = sender as System.Windows.Controls.TreeView;

            foreach (System.Windows.Controls.GroupItem item in ViewTextHelpers.VisualTreeHelper2
                    .EnumerateVisualChildren<System.Windows.Controls.GroupItem>(
                    tree,
                    true
                ))
            {
                GroupExpansion.RefreshNestedItemStates(item, true);
            }
        }

        private void OnTypeFilterChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            string i_text = this.TypeFilterBox.Text;
            // Filtering waits for three characters: 'ab' does not refresh, 'abc' does, and empty
            // or whitespace text refreshes too. Deleting back from 'abc' to 'ab' therefore leaves
            // the view as last refreshed until the box is cleared.
            if (i_text.Length < 3 && !System.String.IsNullOrWhiteSpace(i_text)) return;
            this.typeViewModel.ItemsView.Refresh();
        }
        private void OnTypeFilterKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Escape resets the box with StringTable.GetEmptyText() and then refreshes explicitly,
            // so the view is rebuilt whatever OnTypeFilterChanged decides for the new text.
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                this.TypeFilterBox.Text = App.Strings.StringTable.GetEmptyText();
                this.typeViewModel.ItemsView.Refresh();
            }
        }
        private void OnFolderFilterChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            string i_text = this.FolderFilterBox.Text;

            // The same three-character rule as the type filter, applied to the folder view.
            if (i_text.Length < 3 && !System.String.IsNullOrWhiteSpace(i_text)) return;

            this.folderViewModel.ItemsView.Refresh();
        }

        private void OnFolderFilterKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Mirrors OnTypeFilterKeyUp for the folder box and the folder view.
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                this.FolderFilterBox.Text = App.Strings.StringTable.GetEmptyText();
                this.folderViewModel.ItemsView.Refresh();
            }
        }
        /// <summary>
        /// Select all and deselect all reach only the folder view model; the type tree is
        /// untouched.
        /// </summary>
        private void OnDeselectAllClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.folderViewModel.SetAllSelected(false);
        }

        private void OnSelectAllClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.folderViewModel.SetAllSelected(true);
        }
        private void OnExpandAllTypesClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Only expanders already in TypeTree's visual tree are reached. ToList takes a
            // snapshot first, so setting IsExpanded, which can change the tree, does not happen
            // during the enumeration.
            ViewTextHelpers.VisualTreeHelper2.EnumerateVisualChildren<
                System.Windows.Controls.Expander>(
                    this.TypeTree,
                true)
                    .ToList()
                    .ForEach(expander => expander.IsExpanded = true);
        }
        private void OnCollapseAllTypesClick(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewTextHelpers.VisualTreeHelper2.EnumerateVisualChildren<
                    System.Windows.Controls.Expander>(
                        this.TypeTree,
                    true)
                        .ToList()
                        .ForEach(expander => expander.IsExpanded = false);
        }
        /// <summary>
        /// The same snapshot approach as the type tree buttons, applied to FolderTree.
        /// </summary>
        private void OnExpandAllFoldersClick(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewTextHelpers.VisualTreeHelper2.EnumerateVisualChildren<
                System.Windows.Controls.Expander>(
                    this.FolderTree,
                true)
                    .ToList()
                    .ForEach(expander => expander.IsExpanded = true);
        }
        private void OnCollapseAllFoldersClick(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewTextHelpers.VisualTreeHelper2.EnumerateVisualChildren<
                System.Windows.Controls.Expander>(
                    this.FolderTree,
                true)
                    .ToList()
                    .ForEach(expander => expander.IsExpanded = false);
        }
        /// <summary>
        /// The nine filter handlers differ only in the StringTable value they pass to
        /// ElementFilters.xf2eb14f2cdb6746f.
        /// </summary>
        private void OnFilter1Click(
            object sender, System.Windows.RoutedEventArgs e)
        {
            ElementFiltering.ElementFilters.xf2eb14f2cdb6746f(
                    App.Strings.StringTable.yH()
                );
        }
        private void OnFilter2Click(
            object sender, System.Windows.RoutedEventArgs e)
        {
            ElementFiltering.ElementFilters.xf2eb14f2cdb6746f(
                    App.Strings.StringTable.yh()
                );
        }
        private void OnFilter3Click(
            object sender, System.Windows.RoutedEventArgs e)
        {
            ElementFiltering.ElementFilters.xf2eb14f2cdb6746f(
                    App.Strings.StringTable.yI()
                );
        }
        private void OnFilter4Click(
            object sender, System.Windows.RoutedEventArgs e)
        {
            ElementFiltering.ElementFilters.xf2eb14f2cdb6746f(
                    App.Strings.StringTable.yi()
                );
        }
        private void OnFilter5Click(
            object sender, System.Windows.RoutedEventArgs e)
        {
            ElementFiltering.ElementFilters.xf2eb14f2cdb6746f(
                    App.Strings.StringTable.yJ()
                );
        }
        private void OnFilter6Click(
            object sender, System.Windows.RoutedEventArgs e)
        {
            ElementFiltering.ElementFilters.xf2eb14f2cdb6746f(
                    App.Strings.StringTable.yj()
                );
        }
        private void OnFilter7Click(
            object sender, System.Windows.RoutedEventArgs e)
        {
            ElementFiltering.ElementFilters.xf2eb14f2cdb6746f(
                    App.Strings.StringTable.yK()
                );
        }
        private void OnFilter8Click(
            object sender, System.Windows.RoutedEventArgs e)
        {
            ElementFiltering.ElementFilters.xf2eb14f2cdb6746f(
                    App.Strings.StringTable.yk()
                );
        }
        private void OnFilter9Click(
            object sender, System.Windows.RoutedEventArgs e)
        {
            ElementFiltering.ElementFilters.xf2eb14f2cdb6746f(
                    App.Strings.StringTable.yL()
                );
        }
    }
}
