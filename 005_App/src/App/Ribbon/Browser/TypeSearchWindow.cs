/*
 * Window for editing what RevitToolsCore.KnownValues.ConstantGroup.TypeRegistry holds: folder
 * paths, listed from its cTW strings, and types. The results panel is rebuilt from GetLoadedTypes
 * on each search key-up and after every folder add or remove; those folder changes also reset the
 * search box and reload the folder list. Folder entries toggle a gray highlight on click, and
 * Remove reads that highlight back to pick its target. A quick second click on a result queues
 * that type unless the registry already reports it, and the combo box lists EnumerateTypes for
 * removal through RemoveApplication.
 */
using System.Linq;

namespace App.Ribbon.Browser
{
    public partial class TypeSearchWindow
        : System.Windows.Window
    {
        /// <summary>
        /// Both panels are filled from the registry before SearchBox takes focus.
        /// </summary>
        public TypeSearchWindow()
        {
            this.InitializeComponent();

            this.ShowAllTypes();

            this.ShowFolders();

            this.SearchBox.Focus();
        }
        private void OnAddFolderClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // A WinForms folder dialog. Only an OK result with a path not yet in cTW changes
            // anything, so picking an already listed folder does nothing and shows no message.
            System.Windows.Forms.FolderBrowserDialog dialog =
                new System.Windows.Forms.FolderBrowserDialog();
            if (
                dialog.ShowDialog()
                    == System.Windows.Forms.DialogResult.OK
            )
            {
                if (
                    !RevitToolsCore
                        .KnownValues
                        .ConstantGroup
                        .TypeRegistry
                        .cTW
                        .Contains(dialog.SelectedPath)
                )
                {
                    RevitToolsCore
                        .KnownValues
                        .ConstantGroup
                        .TypeRegistry
                        .AddPath(dialog.SelectedPath);
                    // After AddPath, the type list, the search box and the folder list are all
                    // rebuilt from the registry.
                    this.ShowAllTypes();
                    this.SearchBox.Text = App.Strings.StringTable.GetEmptyText();
                    this.ShowFolders();

                    _ =
                        System
                            .Windows
                            .MessageBox
                            .Show(dialog.SelectedPath + App.Strings.StringTable.YZ());
                }
            }
        }

        private void OnRemoveFolderClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // The target is the first TextBlock in panel order whose Background is the shared
            // Brushes.Gray instance set by the click toggle in ShowFolders. Several entries can be
            // highlighted, but only the first is removed. Casting every child to TextBlock holds
            // because ShowFolders adds only TextBlocks.
            System.Windows.Controls.TextBlock? selected = null;
            foreach (System.Windows.Controls.TextBlock folderBlock in this.FolderListPanel.Children)
            {
                if (folderBlock.Background == System.Windows.Media.Brushes.Gray)
                {
                    selected = folderBlock;
                    break;
                }
            }
            // With nothing highlighted there is nothing to remove, and no message is shown.
            if (selected == null)
            {
                return;
            }
            // The text is checked against cTW again, so a path still shown but no longer in cTW
            // gets the yA message instead of RemovePath.
            if (
                RevitToolsCore
                    .KnownValues
                    .ConstantGroup
                    .TypeRegistry
                    .cTW
                    .Contains(selected.Text)
            )
            {
                RevitToolsCore
                    .KnownValues
                    .ConstantGroup
                    .TypeRegistry
                    .RemovePath(selected.Text);
                this.ShowAllTypes();
                this.SearchBox.Text = App.Strings.StringTable.GetEmptyText();
                this.ShowFolders();

                _ =
                    System
                        .Windows
                        .MessageBox
                        .Show(selected.Text + App.Strings.StringTable.Yz());
            }
            else
            {
                _ =
                    System
                        .Windows
                        .MessageBox
                        .Show(selected.Text + App.Strings.StringTable.yA());
            }
        }
        private void OnSearchKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The panel is cleared on every key release, including arrows and modifiers, and then
            // refilled by one of the two branches below.
            this.SearchResultsPanel.Children.Clear();
            // Escape or blank text resets the box and lists every entry again; the as casts assume
            // the handler is attached to a TextBox.
            if (
                e.Key == System.Windows.Input.Key.Escape
                || System.String.IsNullOrWhiteSpace((sender as System.Windows.Controls.TextBox)?.Text)
            )
            {
                (sender as System.Windows.Controls.TextBox).Text =
                    App.Strings.StringTable.GetEmptyText();
                this.GetTypeEntries()
                    .ForEach(entry => this.AddTypeEntry(entry.DisplayName));
            }
            else
            {
                string searchText = (sender as System.Windows.Controls.TextBox).Text;
                // Matches come from MenuSearch.SearchRanked over the same entries the full list
                // uses; only DisplayName is shown, so Target plays no part here.
                System.Collections.Generic.List<Documents.MenuEntry> matches = FileRecords
                    .MenuSearch
                    .SearchRanked(this.GetTypeEntries(), searchText, 100, false);
                if (matches.Count != 0)
                {
                    matches.ForEach(entry =>
                        this
                            .AddTypeEntry(entry.DisplayName)
                    );
                }
                else
                {
                    // An empty result shows a single TextBlock with the ya text and no click or
                    // hover handlers, so it cannot be queued.
                    this.SearchResultsPanel.Children.Add(
                        new System.Windows.Controls.TextBlock
                        {
                            Text = App.Strings.StringTable.ya()
                        }
                    );
                }
            }
        }
        private void OnRemoveTypeClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // The type is looked up by the combo box text; when FindType returns null, the yB
                // message is shown and the combo box is left unchanged.
                string typeName = this.TypeComboBox.Text;
                System.Type? registeredType =
                    RevitToolsCore
                        .KnownValues
                        .ConstantGroup
                        .TypeRegistry
                        .FindType(typeName);
                if (registeredType == null)
                {
                    _ =
                        System
                            .Windows
                            .MessageBox
                            .Show(
                                System.String.Format(
                                    App.Strings.StringTable.yB(),
                                    typeName
                                )
                            );
                    return;
                }
                RevitToolsCore
                    .KnownValues
                    .ConstantGroup
                    .TypeRegistry
                    .RemoveApplication(typeName);
                // Removes the string from Items by value; any exception in the lookup or removal
                // lands in the catch, which shows the yC text followed by the exception.
                this.TypeComboBox.Items.Remove(this.TypeComboBox.Text);
                _ =
                    System
                        .Windows
                        .MessageBox
                        .Show(
                            System.String.Format(
                                App.Strings.StringTable.yb(),
                                typeName
                            )
                        );
            }
            catch (System.Exception ex)
            {
                _ =
                    System
                        .Windows
                        .MessageBox
                        .Show(
                            $"{App.Strings.StringTable.yC()}{ex}"
                        );
            }
        }
        private void OnTypeComboBoxMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Reloading clears Items and with it the current choice, so the text is saved first
            // and restored as SelectedValue. If the type is gone after the reload, nothing matches
            // and no item is selected.
            string selectedText = this.TypeComboBox.Text;
            this.LoadTypeComboBox();
            this.TypeComboBox.SelectedValue = selectedText;
        }
        private void LoadTypeComboBox()
        {
            this.TypeComboBox.Items.Clear();

            foreach (
                System.Type type in RevitToolsCore
                    .KnownValues
                    .ConstantGroup
                    .TypeRegistry
                    .EnumerateTypes()
            )
            {
                // Types whose ToString is null or whitespace are left out; the rest are added as
                // strings, matching the ToString comparisons used elsewhere.
                string typeName = type.ToString();
                if (!System.String.IsNullOrWhiteSpace(typeName))
                {
                    this.TypeComboBox.Items.Add(typeName);
                }
            }
        }
        private void ShowAllTypes()
        {
            this.SearchResultsPanel.Children.Clear();
            this.GetTypeEntries()
                .ForEach(entry => this.AddTypeEntry(entry.DisplayName)
                );
        }
        /// <summary>
        /// Static, so one click time is shared by every window instance and every entry; MinValue
        /// makes the first click always take the single-click path.
        /// </summary>
        private static System.DateTime lastClickTime = System.DateTime.MinValue;
        private void AddTypeEntry(string text)
        {
            // Gray here only marks the entry under the mouse, unlike folder entries, where gray
            // marks a selection that Remove reads.
            System.Windows.Controls.TextBlock entryBlock = new System.Windows.Controls.TextBlock
            {
                Text = text,
                Margin = new(2, 3, 2, 3),
                Cursor = System.Windows.Input.Cursors.Hand
            };
            entryBlock.MouseLeftButtonUp +=
                this.OnTypeEntryClick;

            entryBlock.MouseEnter +=
                (hovered, _) => (hovered as System.Windows.Controls.TextBlock).Background =
                    System.Windows.Media.Brushes.Gray;
            entryBlock.MouseLeave +=
                (hovered, _) => (hovered as System.Windows.Controls.TextBlock).Background =
                    System.Windows.Media.Brushes.Transparent;

            this.SearchResultsPanel.Children.Add(entryBlock);
        }
        private void OnTypeEntryClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.DateTime now = System.DateTime.Now;
            // Clicks 500 ms or more apart copy the entry text into SearchBox and restart the
            // timer; a sooner click counts as a double-click. Example: clicks at 0 ms and 300 ms
            // queue the type on the second. A further click at 900 ms is still measured from 0 ms,
            // because the quick branch never updates lastClickTime, and it takes the single-click
            // path. Two quick clicks on different entries also count as a double-click on the
            // second.
            if ((now - lastClickTime).TotalMilliseconds >= 500)
            {
                this.SearchBox.Text = (sender as System.Windows.Controls.TextBlock).Text;
                lastClickTime = System.DateTime.Now;
            }
            else
            {
                string typeName = (sender as System.Windows.Controls.TextBlock).Text;
                // A type reported by EnumerateTypes gets the yD message and one reported by
                // GetRibbonTypes gets the yd message, both matched by ToString against the entry
                // text. Only a type in neither goes to QueueType and is confirmed with yE.
                if (
                    RevitToolsCore
                        .KnownValues
                        .ConstantGroup
                        .TypeRegistry
                        .EnumerateTypes()
                        .Any(type => type.ToString() == typeName)
                )
                {
                    _ =
                        System
                            .Windows
                            .MessageBox
                            .Show(
                                string.Format(
                                    App.Strings.StringTable.yD(),
                                    typeName
                                )
                            );
                    return;
                }
                else if (
                    RevitToolsCore
                        .KnownValues
                        .ConstantGroup
                        .TypeRegistry
                        .GetRibbonTypes()
                        .Any(type =>
                            type.ToString() == typeName
                        )
                )
                {
                    _ =
                        System
                            .Windows
                            .MessageBox
                            .Show(
                                string.Format(
                                    App.Strings.StringTable.yd(),
                                    typeName
                                )
                            );
                    return;
                }
                RevitToolsCore
                    .KnownValues
                    .ConstantGroup
                    .TypeRegistry
                    .QueueType(typeName);
                _ =
                    System
                        .Windows
                        .MessageBox
                        .Show(
                            string.Format(
                                App.Strings.StringTable.yE(),
                                typeName
                            )
                        );
            }
        }
        /// <summary>
        /// Rebuilt from cTW each time, so any highlight set by earlier clicks is lost.
        /// </summary>
        private void ShowFolders()
        {
            this.FolderListPanel.Children.Clear();
            foreach (
                string pTxtFile in RevitToolsCore
                    .KnownValues
                    .ConstantGroup
                    .TypeRegistry
                    .cTW
            )
            {
                System.Windows.Controls.TextBlock tb_file_name = new System.Windows.Controls.TextBlock
                {
                    Text = pTxtFile,
                    Margin = new(2, 3, 2, 3),
                    Cursor = System.Windows.Input.Cursors.Hand
                };

                // The handler uses the captured tb_file_name rather than the sender; foreach gives
                // each iteration its own variable, so each block toggles only itself.
                tb_file_name.MouseLeftButtonUp +=
                    (object clicked, System.Windows.Input.MouseButtonEventArgs args) =>
                    {
                        bool isHighlighted = tb_file_name.Background == System.Windows.Media.Brushes.Gray;
                        if (isHighlighted)
                            tb_file_name.Background = System.Windows.Media.Brushes.Transparent;
                        else
                            tb_file_name.Background = System.Windows.Media.Brushes.Gray;
                    };

                _ = this.FolderListPanel.Children.Add(tb_file_name);
            }
        }
        /// <summary>
        /// Builds one entry per type, with DisplayName as the display string and Target as the type itself.
        /// Both the full list and the search results use these entries.
        /// </summary>
        private System.Collections.Generic.List<Documents.MenuEntry>
            GetTypeEntries()
        {
            // The registry is queried on each call, so each rebuild sees what GetLoadedTypes
            // returns at that moment.
            return
                RevitToolsCore
                    .KnownValues
                    .ConstantGroup
                    .TypeRegistry.GetLoadedTypes()
                    .Select(type =>
                        new Documents.MenuEntry()
                        {
                            DisplayName = type
                                .ToString(),
                            Target = type
                        }
                    )
                    .ToList();
        }
    }
}
