/*
 * Shows query results as ModelItem rows bound to an ElementListViewModel2, which the constructor
 * builds from the results and name filters and sets as DataContext. The auto-generation handler
 * cancels each default column and adds its own. It skips some headers, expands one property into a
 * column per public property of the first row's owner, and swaps checkbox columns for template
 * ones. Toggling such a checkbox passes its state and a property path to the view model, guarded
 * by isSwitchingChecks. Size handlers recompute star widths from header text and move the filter
 * panel between a second row and a second column.
 */
using App.Controls;
using App.FormHelpers;
using App.Queries;
using App.Strings;
using AssemblyHooks;
using RevitToolsCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ViewTextHelpers;

namespace App.Ribbon.Browser
{
    /// <summary>
    /// Interaction logic for DataGridPage.xaml
    /// </summary>
    public partial class ElementSelectionWindow2 : Window
    {
        /// <summary>
        /// Built once in the constructor from three string-table keys and given as ElementStyle to
        /// each expanded non-bool column; when null, those columns keep their default element
        /// style.
        /// </summary>
        private Style? csCellEditStyle;

        /// <summary>
        /// Created in the constructor before DataContext is set; selection, check toggles and the
        /// selected Revit ids all go through it.
        /// </summary>
        private ElementListViewModel2 myViewModel;

        public ElementDataGrid DataGridControl
        {
            get
            {
                return dataGrid;
            }
        }

        /// <summary>
        /// Walks ItemsSource again on each enumeration, so the result reflects check states at the
        /// moment it is read; an item that is not a ModelItem makes the cast throw partway through.
        /// </summary>
        public IEnumerable<ElementInfo> CheckedElements
        {
            get {
                foreach (object c in dataGrid.ItemsSource)
                {
                    ModelItem item = (ModelItem)c;
                    if (item.cxEnabled)
                    { 
                        yield return item.Owner;
                    }
               
                }
            }
        }

        public List<Autodesk.Revit.DB.ElementId> SelectedElementIds
        {
            get
            {
                return myViewModel.getRevitElementsIdsTokenFromSelection();
            }
            set
            {
                myViewModel.setRevitElementsIdsTokenForSelection(value);
            }
        }

        /// <summary>
        /// Yields only the Button children of buttonPanel, in panel order, skipping any other
        /// element type.
        /// </summary>
        public IEnumerable<System.Windows.Controls.Button> PanelButtons
        {
            get
            {
                WrapPanel panel = buttonPanel;

                foreach (object c in panel.Children)
                {
                    System.Windows.Controls.Button button = c as System.Windows.Controls.Button;
                    if (button != null)
                    {
                        yield return button;
                    }
                }

            }

        }

        /// <summary>
        /// True only while CheckBox_Changed runs switchSelectedCheck; checkbox events raised during
        /// that call return early instead of starting another bulk update.
        /// </summary>
        private bool isSwitchingChecks = false;

        /// <summary>
        /// Copied from farginSettingsReadonly; while false, the column whose header matches
        /// CachedString707 is dropped during auto-generation.
        /// </summary>
        private bool showFinalSettings = false;

        public ElementSelectionWindow2(
            IQueryResults<ElementInfo> results,
            List<string> includedNames = null,
            List<string> excludedNames = null,
            bool hideSettingsButtons = false,
            VirtualizationMode virtualizationMode = VirtualizationMode.Recycling,
            Style cellStyle = null,
            bool farginSettingsReadonly = false
       )
        {
            // A missing or blank description is only logged; construction carries on.
            if (string.IsNullOrWhiteSpace(results?.Description))
            {
                Logger.Error(StringTable.MissingDescriptionMessage());
            }

            showFinalSettings = farginSettingsReadonly;
            DialogHelpers.LoadXamlInto(this, $"{StringTable.WindowTitlePrefix()}{CommandCatalog.GetCount(KnownValues.ConstantGroup.Elements)}{StringTable.WindowTitleSuffix()}");

            //Settings for Datagrid binding
            dataGrid.SetValue(VirtualizingStackPanel.VirtualizationModeProperty, virtualizationMode);
            dataGrid.Visibility = Visibility.Visible;

            if (cellStyle != null) { dataGrid.CellStyle = cellStyle; }

            csCellEditStyle = VisualTreeHelper2.CreateCellEditingStyle(StringTable.CachedString702(), StringTable.EditingStyleSecondKey(), StringTable.EditingStyleThirdKey());

            myViewModel = new ElementListViewModel2(results, includedNames, excludedNames);

            DataContext = myViewModel;

            // FindResource throws when a key is not found, so the null check only skips a resource
            // that exists but is not a GroupStyle; found styles are added in key order.
            foreach (string grpStrings in new[] { StringTable.GroupStyleKey(), StringTable.SecondaryGroupStyleKey() })
            {
                System.Windows.Controls.GroupStyle myDataGridGroupStyle = FindResource(grpStrings) as System.Windows.Controls.GroupStyle;
                if (myDataGridGroupStyle != null)
                {
                    dataGrid.GroupStyle.Add(myDataGridGroupStyle);
                }    
            }


            // Both buttons become visible only when the caller did not ask to hide them and the
            // view model's flag is set; otherwise they keep their XAML visibility.
            if (!hideSettingsButtons && myViewModel.showActiveApplicableSettingsOnly)
            {
                secondaryButton.Visibility = Visibility.Visible;
                primaryButton.Visibility = Visibility.Visible;
            }

            WindowHelper.Prepare(this);

        }

        /// <summary>
        /// Header widths are padded by 60 each and compared with the grid width less 5. If they
        /// overflow, weights come from header text length alone; otherwise each column gets a share
        /// of the width but never less than its padded header. The results are star weights, so
        /// only their ratios matter.
        /// </summary>
        private void myDataGrid_OnSizeChanged(object? sender, RoutedEventArgs e)
        {
            ObservableCollection<DataGridColumn> c = dataGrid.Columns;
            if (!(c.Any())) return;

            double availableWidth = dataGrid.ActualWidth - 5;
            int shortestHeader = c.Select(x => x.Header.ToString().Length).Min();
            // Shortest header length over grid width, e.g. 4 characters in an 800-wide grid gives
            // 0.005; GetColRatios raises each ratio to at least this value and at least 1.
            double maxRatio = shortestHeader / dataGrid.ActualWidth;
            List<int> headerLengths = VisualTreeHelper2.GetColumnHeaderTextLengths(dataGrid);
            List<double> headerWidths = VisualTreeHelper2.GetColumnHeaderWidths(dataGrid).Select(width => width + 60).ToList();


            List<double> widths;
            if (headerWidths.Sum() > availableWidth)
            {
                widths = GetColRatios(headerLengths, 10, maxRatio);
            }
            else
            {
                widths = GetProportionalColumnWidths(headerWidths, headerLengths, availableWidth);
            }

            for (int i = 0; i < c.Count; i++)
            {
                c[i].Width = new DataGridLength(widths[i], DataGridLengthUnitType.Star);
            }
        }

        /// <summary>
        /// Spreads header lengths around their average, scaled so the largest minus the smallest
        /// equals minRatio, then floors each at maxRatio and at 1. Example: lengths 4, 10, 16 with
        /// minRatio 10 give range 12, average 10, factor 10/12, so ratios 5, 10, 15. Empty input
        /// gives an empty list, one header gives 1.0, equal lengths give 1/n each.
        /// </summary>
        private static List<double> GetColRatios(List<int> columnHeaderLengths, double minRatio, double maxRatio)
        {
            if (columnHeaderLengths == null || columnHeaderLengths.Count == 0)
            {
                return new List<double>();
            }
            if (columnHeaderLengths.Count == 1)
            {
                return new List<double> { 1.0 };
            }
            double range = columnHeaderLengths.Max() - columnHeaderLengths.Min();
            if (range == 0)
            {
                return columnHeaderLengths.Select(_ => 1.0 / columnHeaderLengths.Count).ToList();
            }
            double avg = columnHeaderLengths.Average();
            double scalingFactor = minRatio / range;
            List<double> ratios = columnHeaderLengths.Select(length => Math.Max(1, Math.Max(maxRatio, avg + (length - avg) * scalingFactor))).ToList();
            return ratios;
        }
        /// <summary>
        /// Visits columns from the narrowest original width up and gives each a share of newWidth
        /// by title length. A column whose share falls below its original width keeps the original,
        /// and its width and title length leave the pool, which enlarges only later shares. Results
        /// are stored at each column's original index. Example: widths 250 and 100, lengths 1 and
        /// 9, newWidth 600: column 1 gets 540, then column 0 would get 60, so it keeps 250.
        /// </summary>
        private static List<double> GetProportionalColumnWidths(List<double> originalWidths, List<int> titleLengths, double newWidth)
        {
            var totalTitleLength = titleLengths.Sum();
            var tupleList = new List<(int index, double widthItself)>();
            for (int i = 0; i < originalWidths.Count; i++)
            {
                tupleList.Add((i, originalWidths[i]));
            }
            tupleList = tupleList.OrderBy(x => x.widthItself).ToList();
            var newWidths = new double[originalWidths.Count];

            for (int j = 0; j < originalWidths.Count; j++)
            {
                int i = tupleList[j].index;
                double originalWidth = originalWidths[i];
                double originalColumnHeaderLength =titleLengths[i] / (double)totalTitleLength;
                double newColumnWidth = newWidth * originalColumnHeaderLength; 

                if (newColumnWidth < originalWidth)
                {
                    newColumnWidth = originalWidth;
                    totalTitleLength -= titleLengths[i];
                    newWidth -= originalWidth;
                }

                newWidths[i] = newColumnWidth;
            }
            return newWidths.ToList();
        }


        /// <summary>
        /// MinWidth becomes half the width the header panels would need side by side, measured
        /// again on every resize.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double requiredWidth;
            ArrangeHeaderPanels(out requiredWidth);
            MinWidth = requiredWidth / 2;
        }

        /// <summary>
        /// Measures each DockPanel in layoutGrid with unlimited space and reports the widest
        /// desired width times the panel count as the side-by-side width.
        /// </summary>
        private void ArrangeHeaderPanels(out double requiredWidth)
        {
            double maxPanelWidth = 0;
            int panelCount = 0;
            foreach (DockPanel panel in layoutGrid.Children)
            {
                if (panel == null) continue;

                panelCount++;
                panel.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                maxPanelWidth = Math.Max(panel.DesiredSize.Width, maxPanelWidth);
            }

            requiredWidth = maxPanelWidth * panelCount;
            double availableWidth = mainGrid.ColumnDefinitions.Last().ActualWidth;

            // When that width exceeds the last mainGrid column, filterPanel moves to a second row,
            // otherwise to a second column; the count checks keep repeated resizes from adding
            // extra definitions.
            if (requiredWidth > availableWidth)
            {
                if (layoutGrid.RowDefinitions.Count == 1) layoutGrid.RowDefinitions.Add(new RowDefinition());
                if (layoutGrid.ColumnDefinitions.Count > 1) layoutGrid.ColumnDefinitions.RemoveAt(1);
                Grid.SetRow(filterPanel, 1);
                Grid.SetColumn(filterPanel, 0);
            }
            else
            {
                if (layoutGrid.ColumnDefinitions.Count == 1) layoutGrid.ColumnDefinitions.Add(new ColumnDefinition());
                if (layoutGrid.RowDefinitions.Count > 1) layoutGrid.RowDefinitions.RemoveAt(1);
                Grid.SetRow(filterPanel, 0);
                Grid.SetColumn(filterPanel, 1);
            }
        }

        /// <summary>
        /// The first view hides the filter panel; Hidden, unlike Collapsed, keeps its space in the
        /// layout.
        /// </summary>
        private void StelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (viewSelector.SelectedIndex == 0)
            {
                filterPanel.Visibility = Visibility.Hidden;
            }
            else
            {
                filterPanel.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Every default column is cancelled here, and only columns passed to cxAddDataGridColumn
        /// appear, so headers matching CachedString708 or UniqueIdHeader never show, nor
        /// CachedString707 unless showFinalSettings is set.
        /// </summary>
        private void myDataGrid_OnAutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            DataGridColumn column = e.Column;
            if (column == null)
                return;

            e.Cancel = true;

            DataGrid dataGrid = sender as DataGrid;

            string headerString = e.Column.Header.ToString();

            if (headerString == StringTable.CachedString708() || headerString == StringTable.UniqueIdHeader())
                return;

            if (!showFinalSettings && headerString == StringTable.CachedString707())
                return;

            // The property named by Text28 is replaced by one column per public property of the
            // first ModelItem's Owner runtime type, bound through SettingsBindingPrefix plus the
            // name; with no rows or a null owner, it adds no column at all.
            if (e.PropertyName == StringTable.Text28())
            {
                ModelItem myDataGridItem = dataGrid
                    .Items.OfType<ModelItem>()
                    .FirstOrDefault();
                if (myDataGridItem?.Owner != null)
                {
                    Type instanceType = myDataGridItem.Owner.GetType();

                    foreach (PropertyInfo prop in instanceType.GetProperties())
                    {
                        string PropertyNameX = prop.Name;
                        Type PropertyTypeX = prop.PropertyType;

                        if (myViewModel.PublicFormattingSettingNameExclusion.Contains(PropertyNameX)) continue;
                        if (prop.PropertyType == typeof(System.Windows.Media.Color)) continue;

                        string bindingX = string.Concat(StringTable.SettingsBindingPrefix(), PropertyNameX);

                        // Bool properties become checkbox columns with isReadOnly true, which
                        // disables the checkbox.
                        if (prop.PropertyType == typeof(bool))
                            column = checkboxColumns(PropertyNameX, PropertyTypeX, true, bindingX);
                        else
                        {
                            var t = new ConfigurableTextColumn { Header = PropertyNameX, Caption = bindingX, IsSelectable = false, Binding = new System.Windows.Data.Binding(bindingX) };

                            if (csCellEditStyle != null) t.ElementStyle = csCellEditStyle;
                            column = t;

                            Type underlyingType = Nullable.GetUnderlyingType(PropertyTypeX) ?? PropertyTypeX;
                            // PropertyTypeX is never null here, so this branch runs for every
                            // expanded text column: each gets the CachedString703 header template
                            // and becomes selectable.
                            if (underlyingType != null)
                            {
                                column.HeaderTemplate = (DataTemplate)TryFindResource(StringTable.CachedString703());
                                (column as ConfigurableTextColumn).IsSelectable = true;
                            }
                        }

                        cxAddDataGridColumn(dataGrid, column, PropertyTypeX);
                    }
                }
            }
            else
            {
                // Other generated checkbox columns become enabled template checkboxes bound to the
                // property name; all remaining columns are re-added as generated.
                DataGridCheckBoxColumn checkBoxColumn = column as DataGridCheckBoxColumn;
                if (checkBoxColumn != null)
                    column = checkboxColumns(e.PropertyName, e.PropertyType, false);

                cxAddDataGridColumn(dataGrid, column, e.PropertyType);
            }
        }

        /// <summary>
        /// The converter check uses the raw property name, so it must run before the header is
        /// reformatted with spaces. Template checkbox columns skip both binding steps and only get
        /// the spaced header and sorting.
        /// </summary>
        private void cxAddDataGridColumn(DataGrid dataGrid, DataGridColumn newColumn, Type propertyType)
        {
            string headerString = newColumn.Header.ToString();

            if (newColumn is DataGridBoundColumn boundColumn)
            {
                if (myViewModel.myCellBorderStringNameCollections.Contains(headerString))
                {
                    (boundColumn.Binding as System.Windows.Data.Binding).Converter = new ElementNameConverter();
                }

                if (propertyType == typeof(string))
                {
                    // Only columns whose property type is exactly string get this style;
                    // FindResource throws when the key is absent.
                    Style stringStyle = FindResource(StringTable.CachedString702()) as Style;
                    boundColumn.ElementStyle = stringStyle;
                }
            }


            newColumn.Header = VisualTreeHelper2.GetPascalCaseAsStringWithSpace(headerString);
            newColumn.CanUserSort = true;
            dataGrid.Columns.Add(newColumn);
        }

        /// <summary>
        /// One factory serves as both cell and editing template. The two-way binding updates on
        /// each change, but Delay holds the source write for 100 ms after a toggle; Checked and
        /// Unchecked both route to CheckBox_Changed.
        /// </summary>
        private DataGridTemplateColumn checkboxColumns(string propName, System.Type propType, bool isReadOnly, string bindingPath = null)
        {
            if (bindingPath == null) bindingPath = propName;

            var factory = new FrameworkElementFactory(typeof(CheckBox));
            factory.SetValue(HorizontalAlignmentProperty, System.Windows.HorizontalAlignment.Center);
            factory.SetValue(VerticalAlignmentProperty, System.Windows.VerticalAlignment.Center);
            factory.SetValue(IsEnabledProperty, !isReadOnly);

            System.Windows.Data.Binding checkBinding = new Binding(bindingPath)
            { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, Mode = System.Windows.Data.BindingMode.TwoWay, Delay = 100 };


            factory.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, checkBinding);
            factory.AddHandler(System.Windows.Controls.Primitives.ToggleButton.CheckedEvent, new RoutedEventHandler(CheckBox_Changed));
            factory.AddHandler(System.Windows.Controls.Primitives.ToggleButton.UncheckedEvent, new RoutedEventHandler(CheckBox_Changed));

            // SortMemberPath is the bare property name even when bindingPath has a prefix, and
            // CheckBox_Changed reads it as the path it hands on.
            ConfigurableTemplateColumn column = new ConfigurableTemplateColumn { Header = propName, Caption = bindingPath, IsReadOnly = isReadOnly, IsSelectable = false, SortMemberPath = propName, CellTemplate = new DataTemplate { VisualTree = factory }, CellEditingTemplate = new DataTemplate { VisualTree = factory } };

            System.Type underlyingType = Nullable.GetUnderlyingType(propType) ?? propType;
            // Always true for a non-null propType, so every checkbox column gets the header
            // template and is selectable.
            if (underlyingType != null)
            {
                column.HeaderTemplate = (DataTemplate)TryFindResource(StringTable.CachedString703());
                column.IsSelectable = true;
            }
            return column;
        }


        /// <summary>
        /// Ignores toggles during a bulk update, from unloaded checkboxes, and from cells that are
        /// missing or editing. The path comes from the binding for bound columns or SortMemberPath
        /// for template columns, then goes with the possibly null IsChecked to switchSelectedCheck.
        /// </summary>
        private void CheckBox_Changed(object? sender, RoutedEventArgs e)
        {
            if (isSwitchingChecks) return;

            CheckBox checkBox = sender as CheckBox;
            if (checkBox == null || !checkBox.IsLoaded) return;

            DataGridCell cell = VisualTreeHelper2.FindParent<DataGridCell>(checkBox);
            if (cell == null || cell.IsEditing) return;
            DataGridColumn column = cell.Column;
            if (column == null) return;

            string propertyPath = null;

            if (column is DataGridBoundColumn boundColumn)
            {
                if (boundColumn.Binding is System.Windows.Data.Binding binding)
                {
                    propertyPath = binding.Path.Path;
                }
            }
            else if (column is DataGridTemplateColumn templateColumn)
            {
                propertyPath = templateColumn.SortMemberPath;
            }

            // Update in bulk using a flag to avoid recursion    
            isSwitchingChecks = true;
            myViewModel.switchSelectedCheck(checkBox.IsChecked, propertyPath);
            isSwitchingChecks = false;
        }


        /// <summary>
        /// Template columns never enter edit mode, so their checkboxes stay in the cell template
        /// and toggle directly.
        /// </summary>
        private void DataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            if (e.Column is DataGridTemplateColumn)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// SelectionChanged bubbles up from nested selectors, so only events whose source is this
        /// grid, matched by name, are handled. The deltas go to UpdateSelection with the view
        /// model's whole source collection rather than the filtered view, and Handled stops further
        /// bubbling.
        /// </summary>
        private void DataGrid_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            if (e == null || !(e.OriginalSource is System.Windows.Controls.DataGrid sourceGrid && sourceGrid.Name == dataGrid.Name))
                return;

            List<ModelItem> addedItems =
                e.AddedItems?.Cast<ModelItem>().ToList();
            List<ModelItem> removedItems =
                e.RemovedItems?.Cast<ModelItem>().ToList();

            WindowHelper.UpdateSelection<ModelItem>(myViewModel.ItemsView.SourceCollection.Cast<ModelItem>(), addedItems, removedItems);
            e.Handled = true;
        }
    }
}
