using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using App.Controls;
using App.Features;
using App.ViewModels;
using Catalog;
using Diagnostics;
using Geometry5;
using Resources;
using WpfDialog;
using DataObject = Catalog.DataObject;

namespace ElementSelection {
    /// <summary>
    /// Interaction logic for SelectionWindow.xaml
    /// </summary>
    public partial class SelectionWindow : Window {
        /// <summary>
        /// Loaded in the constructor and applied to generated Owner text columns; when the lookup
        /// yields null, those columns keep their default element style.
        /// </summary>
        private Style textStyle;
        private ElementGroupViewModel viewModel;
        /// <summary>
        /// Set true only while SetCheckedProperty runs, so any toggle event raised synchronously
        /// during that call returns early instead of re-entering the view model.
        /// </summary>
        private bool isInternalCheck = false;
        /// <summary>
        /// Copied from the showExtraColumn constructor argument; when false, OnAutoGeneratingColumn
        /// drops the column whose header matches GetCachedText692.
        /// </summary>
        private bool includeExtraColumn = false;

        public ExtendedDataGrid DataGridControl {
            get { return dataGrid; }
        }

        /// <summary>
        /// Enumeration is deferred, so it reflects the items' IsLoading state when the caller
        /// iterates. The typed foreach casts every item, so ItemsSource must contain only
        /// OwnedItem.
        /// </summary>
        public IEnumerable<DataObject> SelectedElements {
            get {
                foreach (OwnedItem item in dataGrid.ItemsSource) {
                    if (item.IsLoading) yield return item.Owner;
                }
            }
        }

        /// <summary>
        /// The getter and setter are not symmetric: get returns the ids the view model reports as
        /// checked, while set only marks overlapping rows and stores nothing.
        /// </summary>
        public List<Autodesk.Revit.DB.ElementId> ElementIds {
            get { return viewModel.GetCheckedElementIds(); }
            set { viewModel.MarkOverlappingRows(value); }
        }

        /// <summary>
        /// Yields only Button children of buttonPanel, including those appended by AddButton.
        /// </summary>
        public IEnumerable<Button> Buttons {
            get {
                foreach (var child in buttonPanel.Children) {
                    if (child is Button button) yield return button;
                }
            }
        }

        /// <summary>
        /// A missing or blank heading is only logged; construction continues. The element-id
        /// buttons become visible only when hideElementIdButtons is false and the view model
        /// reports element-id properties.
        /// </summary>
        public SelectionWindow(ISection<DataObject> section, List<string> groupableProperties = null, List<string> elementIdProperties = null, bool hideElementIdButtons = false, VirtualizationMode virtualizationMode = VirtualizationMode.Recycling, Style cellStyle = null, bool showExtraColumn = false) {
            if (string.IsNullOrWhiteSpace(section?.Heading)) {
                Logger.Warn(StringTable.MissingHeadingMessage());
            }
            includeExtraColumn = showExtraColumn;
            // The window title is formatted with the running Revit major version.
            DialogHelpers.LoadPageInto(this, string.Format(StringTable.WindowTitleFormat(), RibbonHelpers.GetRevitMajorVersion(RevitApplication.Current.ControlledApplication)));
            dataGrid.SetValue(VirtualizingStackPanel.VirtualizationModeProperty, virtualizationMode);
            dataGrid.Visibility = Visibility.Visible;
            if (cellStyle != null) dataGrid.CellStyle = cellStyle;
            textStyle = WpfHelpers.LoadStyleFromResource(StringTable.GetCachedText687(), StringTable.StyleResourceAssembly(), StringTable.StyleResourceName());
            viewModel = new ElementGroupViewModel(section, groupableProperties, elementIdProperties);
            DataContext = viewModel;
            var groupStyleKeys = new string[] { StringTable.GroupStyleKey(), StringTable.SubGroupStyleKey() };
            foreach (var key in groupStyleKeys) {
                // FindResource throws when a key is absent; a resource that exists but is not a
                // GroupStyle is skipped.
                if (FindResource(key) is GroupStyle groupStyle) dataGrid.GroupStyle.Add(groupStyle);
            }
            if (!hideElementIdButtons && viewModel.HasElementIdProperties) {
                secondaryButton.Visibility = Visibility.Visible;
                primaryButton.Visibility = Visibility.Visible;
            }
            DialogRegistry.SetRevitOwner(this);
        }
        /// <summary>
        /// Appends a button after any existing ones and returns it so the caller can adjust it
        /// further. Its Name is built from a prefix and the text, with one substring replaced.
        /// </summary>
        public Button AddButton(Action action, string text, string toolTip = "") {
            Button button = new Button() {
                Content = text,
                ToolTip = toolTip,
                Name = StringTable.ButtonNamePrefix() + text.Replace(StringTable.Text001(), StringTable.Text010())
            };
            // The click handler ignores sender and args and simply invokes the supplied action.
            button.Click += (sender, args) => { action(); };
            button.Margin = new Thickness(3);
            button.Padding = new Thickness(10, 3, 10, 3);
            buttonPanel.Children.Add(button);
            return button;
        }
        private void OnLoaded(object sender, RoutedEventArgs e) {
            var columns = dataGrid.Columns;
            if (!columns.Any()) return;
            // Five pixels are held back from the grid's actual width before the fit check.
            double availableWidth = dataGrid.ActualWidth - 5;
            var shortestHeader = columns.Select(c => c.Header.ToString().Length).Min();
            // This is a character count divided by a pixel width. For example, a 4-character
            // shortest header in an 800-pixel grid gives 0.005.
            double minimumWeight = shortestHeader / dataGrid.ActualWidth;
            var textWidths = WpfHelpers.GetColumnTextWidths(dataGrid);
            // Each measured header width is padded by 60 pixels.
            List<double> headerWidths = WpfHelpers.MeasureColumnHeaderWidths(dataGrid).Select(d => d + 60).ToList();
            List<double> widths;
            // Both branches produce values that are used as star weights, so only their ratios
            // matter, not their absolute sizes.
            if (headerWidths.Sum() > availableWidth) widths = GetCompactWidths(textWidths, 10, minimumWeight); else widths = DistributeWidths(headerWidths, textWidths, availableWidth);
            for (int i = 0; i < columns.Count; i++) {
                columns[i].Width = new DataGridLength(widths[i], DataGridLengthUnitType.Star);
            }
        }
        /// <summary>
        /// Compresses the weights around their mean so that max minus min becomes spread, then
        /// floors each at the larger of 1 and minimum. For example, weights 20, 50 and 110 with
        /// spread 10 give a mean of 60 and a scale of 10/90, which yields about 55.6, 58.9 and
        /// 65.6: nearly equal columns.
        /// </summary>
        private static List<double> GetCompactWidths(List<int> weights, double spread, double minimum) {
            if (weights == null || weights.Count == 0) return new List<double>();
            // A single column gets the whole star width.
            if (weights.Count == 1) return new List<double>() { 1.0 };
            double range = weights.Max() - weights.Min();
            // Equal weights would make scale a division by zero, so they get equal shares summing
            // to 1 instead.
            if (range == 0) return weights.Select(c => 1.0 / weights.Count).ToList();
            double mean = weights.Average();
            double scale = spread / range;
            var result = weights.Select(c => Math.Max(1d, Math.Max(minimum, mean + (c - mean) * scale))).ToList();
            return result;
        }
        /// <summary>
        /// Visits columns in ascending minimum width. Each column gets its weight's share of the
        /// remaining width; one that falls below its minimum takes the minimum, and its weight and
        /// width leave the pool. For example, with 500 available, minimums 100, 150 and 200, and
        /// weights 1, 10 and 10: the first gets 23.8, which is below 100, so it takes 100 and
        /// leaves 400 for a total weight of 20. The next two each get 200. The two lists are
        /// indexed in parallel.
        /// </summary>
        private static List<double> DistributeWidths(List<double> minimumWidths, List<int> weights, double availableWidth) {
            int totalWeight = weights.Sum();
            var ordered = new List<(int, double)>();
            for (int i = 0; i < minimumWidths.Count; i++) {
                ordered.Add((i, minimumWidths[i]));
            }
            // OrderBy is stable, so columns with equal minimums keep their grid order.
            ordered = ordered.OrderBy(c => c.Item2).ToList();
            double[] widths = new double[minimumWidths.Count];
            for (int i = 0; i < minimumWidths.Count; i++) {
                var index = ordered[i].Item1;
                double minimumWidth = minimumWidths[index];
                double share = (double)weights[index] / totalWeight;
                double width = availableWidth * share;
                if (width < minimumWidth) {
                    width = minimumWidth;
                    totalWeight -= weights[index];
                    availableWidth -= minimumWidth;
                }
                widths[index] = width;
            }
            return widths.ToList();
        }
        private void OnSizeChanged(object sender, SizeChangedEventArgs e) {
            UpdateOptionsLayout(out double requiredWidth);
            // The window may shrink to half the width the option panels need side by side.
            MinWidth = requiredWidth / 2;
        }
        /// <summary>
        /// Each panel is measured at unlimited size to get its natural width. The required width
        /// assumes that many cells of the widest panel's width. The Count guards make both branches
        /// no-ops when the layout is already in that shape, which matters because this runs on
        /// every SizeChanged.
        /// </summary>
        private void UpdateOptionsLayout(out double requiredWidth) {
            double widest = 0;
            int panelCount = 0;
            // The typed foreach casts every child, so every child of optionsGrid must be a
            // DockPanel.
            foreach (DockPanel panel in optionsGrid.Children) {
                if (panel == null) continue;
                panelCount++;
                Size unlimited = new Size(double.PositiveInfinity, double.PositiveInfinity);
                panel.Measure(unlimited);
                widest = Math.Max(panel.DesiredSize.Width, widest);
            }
            requiredWidth = widest*panelCount;
            var availableWidth = rootGrid.ColumnDefinitions.Last().ActualWidth;
            if (requiredWidth > availableWidth) {
                if (optionsGrid.RowDefinitions.Count == 1) optionsGrid.RowDefinitions.Add(new RowDefinition());
                if (optionsGrid.ColumnDefinitions.Count > 1) optionsGrid.ColumnDefinitions.RemoveAt(1);
                Grid.SetRow(toolPanel, 1);
                Grid.SetColumn(toolPanel, 0);
            }
            else {
                if (optionsGrid.ColumnDefinitions.Count == 1) optionsGrid.ColumnDefinitions.Add(new ColumnDefinition());
                if (optionsGrid.RowDefinitions.Count > 1) optionsGrid.RowDefinitions.RemoveAt(1);
                Grid.SetRow(toolPanel, 0);
                Grid.SetColumn(toolPanel, 1);
            }
        }
        private void OnAutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e) {
            var column = e.Column;
            if (column == null) return;
            // Cancel is set before the early returns, so skipped headers never appear.
            e.Cancel = true;
            var grid = sender as DataGrid;
            string header = column.Header.ToString();
            if (header == StringTable.GetCachedText693() || header == StringTable.HiddenColumnHeader()) return;
            if (!includeExtraColumn && header == StringTable.GetCachedText692()) return;
            if (e.PropertyName == StringTable.Text029()) {
                var firstItem = grid.Items.OfType<OwnedItem>().FirstOrDefault();
                if (firstItem?.Owner != null) {
                    foreach (var property in firstItem.Owner.GetType().GetProperties()) {
                        string propertyName = property.Name;
                        var propertyType = property.PropertyType;
                        if (viewModel.GroupableProperties.Contains(propertyName)) {
                            continue;
                        }
                        if (property.PropertyType == typeof(System.Windows.Media.Color)) {
                            continue;
                        }
                        string bindingPath = StringTable.OwnerPathPrefix() + propertyName;
                        // Owner bools become read-only checkbox columns bound through the owner
                        // path prefix.
                        if (property.PropertyType == typeof(bool)) column = CreateCheckBoxColumn(propertyName, propertyType, true, bindingPath);
                        else {
                            column = new ConfigurableTextColumn() { Header = propertyName, Placeholder = bindingPath, ShowPlaceholder = false, Binding = new Binding(bindingPath) };
                            if (textStyle != null) ((ConfigurableTextColumn)column).ElementStyle = textStyle;
                            if ((Nullable.GetUnderlyingType(propertyType) ?? propertyType) != null) {
                                column.HeaderTemplate = (DataTemplate)TryFindResource(StringTable.GetCachedText688());
                                ((ConfigurableTextColumn)column).ShowPlaceholder = true;
                            }
                        }
                        AddColumn(grid, column, propertyType);
                    }
                }
            }
            else {
                // Built-in checkbox columns are replaced with editable template columns bound to
                // the property name.
                if (column is DataGridCheckBoxColumn) column = CreateCheckBoxColumn(e.PropertyName, e.PropertyType, false);
                AddColumn(grid, column, e.PropertyType);
            }
        }
        /// <summary>
        /// The element-id and string-style checks use the raw header, so the title-word conversion
        /// has to come after them.
        /// </summary>
        private void AddColumn(DataGrid grid, DataGridColumn column, Type propertyType) {
            string header = column.Header.ToString();
            var boundColumn = column as DataGridBoundColumn;
            if (boundColumn != null) {
                if (viewModel.ElementIdProperties.Contains(header)) (boundColumn.Binding as Binding).Converter = new ToDisplayStringConverter();
                if (propertyType == typeof(string)) {
                    // FindResource throws when this style key is missing.
                    var stringStyle = FindResource(StringTable.GetCachedText687()) as Style;
                    boundColumn.ElementStyle = stringStyle;
                }
            }
            column.Header = WpfHelpers.ToTitleWords(header);
            column.CanUserSort = true;
            grid.Columns.Add(column);
        }

        /// <summary>
        /// One factory backs both the display and editing templates. The binding is two-way,
        /// updates on PropertyChanged after a 100 ms delay, and routes Checked and Unchecked to
        /// OnCheckBoxToggled.
        /// </summary>
        private DataGridTemplateColumn CreateCheckBoxColumn(string header, Type propertyType, bool isReadOnly, string bindingPath = null) {
            if (bindingPath == null) bindingPath = header;
            var checkBoxFactory = new FrameworkElementFactory(typeof(CheckBox));
            checkBoxFactory.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            checkBoxFactory.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            // Read-only columns disable the checkbox, so those values cannot be toggled from the
            // grid.
            checkBoxFactory.SetValue(UIElement.IsEnabledProperty, !isReadOnly);
            var binding = new Binding(bindingPath) {
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Mode = BindingMode.TwoWay,
                Delay = 100
            };
            checkBoxFactory.SetBinding(ToggleButton.IsCheckedProperty, binding);
            checkBoxFactory.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(OnCheckBoxToggled));
            checkBoxFactory.AddHandler(ToggleButton.UncheckedEvent, new RoutedEventHandler(OnCheckBoxToggled));
            // SortMemberPath is the bare header, and OnCheckBoxToggled reads it back as the
            // property path. For Owner columns, the full binding path lives only in Description.
            var column = new ConfigurableTemplateColumn() {
                Header = header,
                Description = bindingPath,
                IsReadOnly = isReadOnly,
                ShowDescription = false,
                SortMemberPath = header,
                CellTemplate = new DataTemplate() { VisualTree = checkBoxFactory },
                CellEditingTemplate = new DataTemplate() { VisualTree = checkBoxFactory }
            };
            if ((Nullable.GetUnderlyingType(propertyType) ?? propertyType) != null) {
                column.HeaderTemplate = (DataTemplate)TryFindResource(StringTable.GetCachedText688());
                column.ShowDescription = true;
            }
            return column;
        }
        /// <summary>
        /// Returns early when the checkbox is not yet loaded, or when its cell is missing or in
        /// edit mode. It takes the property path from the binding for bound columns and from
        /// SortMemberPath for template columns, then passes the nullable checked state to the view
        /// model.
        /// </summary>
        private void OnCheckBoxToggled(object sender, RoutedEventArgs e) {
            if (isInternalCheck) return;
            var checkBox = sender as CheckBox;
            if (checkBox == null || !checkBox.IsLoaded) return;
            var cell = WpfHelpers.FindLogicalAncestor<DataGridCell>(checkBox);
            if (cell == null || cell.IsEditing) return;
            var column = cell.Column;
            if (column == null) return;
            string propertyPath = null;
            var boundColumn = column as DataGridBoundColumn;
            if (boundColumn != null) {
                var binding = boundColumn.Binding as Binding;
                if (binding != null) {
                    propertyPath = binding.Path.Path;
                }
            }
            else {
                var templateColumn = column as DataGridTemplateColumn;
                if (templateColumn != null) {
                    propertyPath = templateColumn.SortMemberPath;
                }
            }
            isInternalCheck = true;
            viewModel.SetCheckedProperty(checkBox.IsChecked, propertyPath);
            isInternalCheck = false;
        }
        private void OnBeginningEdit(object sender, DataGridBeginningEditEventArgs e) {
            if (e.Column is DataGridTemplateColumn) {
                // Template cells are kept out of edit mode, and the toggle handler skips editing
                // cells, so this keeps their checkbox toggles reaching the view model.
                e.Cancel = true;
            }
        }
        //Updates content to show what's relevant
        private void OnViewSelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Hidden, unlike Collapsed, keeps the panel's layout space, so switching views does
            // not shift the layout.
            if (viewSelector.SelectedIndex == 0) {
                toolPanel.Visibility = Visibility.Hidden;
            }
            else {
                toolPanel.Visibility = Visibility.Visible;
            }
        }
        private void OnGridSelectionChanged(object sender, SelectionChangedEventArgs e) {
            var grid = e?.OriginalSource as DataGrid;
            // SelectionChanged bubbles up from nested selectors, so only events raised by dataGrid
            // itself, matched by name, go on to sync.
            if (grid == null || grid.Name != dataGrid.Name) return;
            var addedItems = e.AddedItems?.Cast<OwnedItem>().ToList();
            var removedItems = e.RemovedItems?.Cast<OwnedItem>().ToList();
            DialogRegistry.SyncSelection(
                viewModel.CollectionView.SourceCollection.Cast<OwnedItem>(), addedItems, removedItems
            );
            // Marking the event handled stops it from bubbling further up.
            e.Handled = true;
        }
    }
}
