/*
 * Base for controls that show one editable row per item of a bound collection inside RowGrid. Data
 * row i sits in grid row i, with its editor in column 0 and a remove button in column 1, and the
 * last row definition holds AddButton. Subclasses supply the editor, the properties to bind and
 * new items. Add and remove clicks change the collection reached through BoundItems and then patch
 * the grid by hand, while ResetRows rebuilds every row from the collection. Editor and button
 * names carry the 1-based row number, which RemoveRow uses to find them.
 */
using App.Features;

using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using System.Text.RegularExpressions;
using System.Windows.Data;
using static Resources.StringTable;

namespace App.ViewModels
{
    public abstract partial class RowListControlBase : UserControl
    {
        /// <summary>
        /// RowControls matches this pattern against each child's Name to pick out the row editors.
        /// </summary>
        private Regex rowNameRegex = new Regex(GetCachedText651());

        public RowListControlBase() {
            DialogHelpers.LoadPageInto(this, GetCachedText652());
        }

        protected abstract Dictionary<DependencyProperty, string> ColumnBindings { get; }
        protected abstract Control CreateRowControl(object row);
        protected abstract object GetRowSource();

        /// <summary>
        /// This is the floor for an editor's height in AddRow, and RowSpacing is added on top of it
        /// to get the row definition's height.
        /// </summary>
        public int MinRowHeight { get; set; } = 23;
        public int RowSpacing { get; set; } = 5;
        public IEnumerable<Control> RowControls {
            get {
                return this.RowGrid.Children.Cast<UIElement>()
                    .Where(IsRowControl)
                    .Cast<Control>();
            }
        }

        private bool IsRowControl(UIElement d) => rowNameRegex.IsMatch((d as Control)?.Name);

        /// <summary>
        /// rows is the 0-based index of the new row, because the last definition belongs to
        /// AddButton; with 3 definitions the new row gets index 2 and is named with 3.
        /// </summary>
        void AddRow(object row) { var rows = this.RowGrid.RowDefinitions.Count - 1;
            var cast = CreateRowControl(row);
            cast.Name = string.Format(GetCachedText653(), rows + 1);
            cast.VerticalAlignment = VerticalAlignment.Top;
            cast.HorizontalAlignment = HorizontalAlignment.Stretch;
            // An unset (NaN) or too small height becomes MinRowHeight, so with the defaults a NaN
            // editor gets 23 and its row definition gets 23 + 5 = 28.
            cast.Height = double.IsNaN(cast.Height) || cast.Height < MinRowHeight ? MinRowHeight : cast.Height;
            var height = cast.Height + RowSpacing;
            var shredder = new RowDefinition { Height = new GridLength(height) };
            // Inserting before the last definition keeps the add-button row at the bottom.
            this.RowGrid.RowDefinitions.Insert(this.RowGrid.RowDefinitions.Count - 1, shredder);
            this.RowGrid.Children.Add(cast); Grid.SetRow(cast, rows); Grid.SetColumn(cast, 0); BindRow(cast, rows);
            Button btnRemove = new Button { Name = string.Format(GetCachedText654(), rows + 1) };
            btnRemove.Content = new Image { Source = new BitmapImage(new Uri(GetCachedText655())) };
            this.RowGrid.Children.Add(btnRemove);
            btnRemove.Height = this.AddButton.Height;
            btnRemove.Width = this.AddButton.Width;
            btnRemove.ToolTip = GetCachedText656();
            btnRemove.VerticalAlignment = VerticalAlignment.Top;
            btnRemove.HorizontalAlignment = HorizontalAlignment.Right;
            Grid.SetRow(btnRemove, rows);
            Grid.SetColumn(btnRemove, 1);
            // Tag holds the row index that OnRemoveClick removes, and RemoveRow rewrites it when
            // an earlier row is deleted.
            btnRemove.Tag = rows;
            btnRemove.Click += OnRemoveClick;
            Grid.SetRow(AddButton, RowGrid.RowDefinitions.Count - 1);
            // The grid and the window's minimum height grow by the same amount that RemoveRow
            // later subtracts.
            this.RowGrid.Height += height;
            this.UpdateLayout();
            var window = WpfHelpers.FindLogicalAncestor<Window>(this.RowGrid);
            if (window != null) window.MinHeight += height;
        }

        void RemoveRow(int rows) { 
            // The row definition's height includes RowSpacing, which matches what AddRow added.
            var heights = this.RowGrid.RowDefinitions[rows].Height.Value;
            var rowControl = this.RowGrid.Children.OfType<Control>().First(x => x.Name == string.Format(GetCachedText653(), rows + 1));
            var rowButton = this.RowGrid.Children.OfType<Control>().First(x => x.Name == string.Format(GetCachedText654(), rows + 1));
            
            this.RowGrid.Children.Remove(rowControl);
            this.RowGrid.Children.Remove(rowButton);
            this.RowGrid.RowDefinitions.RemoveAt(rows);
            
            // Each later row shifts up by one: it is renamed, moved, rebound and retagged.
            // Removing index 1 of four rows renames editor 3 to 2 and editor 4 to 3. The rebinding
            // is needed because the binding path contains the index.
            for (var index = rows; index < this.RowGrid.RowDefinitions.Count - 1; index++) {
                var nextEditor = this.RowGrid.Children.OfType<Control>().First(n => n.Name == string.Format(GetCachedText653(), index + 2));
                nextEditor.Name = string.Format(GetCachedText653(), index + 1);
                Grid.SetRow(nextEditor, index); BindRow(nextEditor, index); 
                var nextRemoveButton = this.RowGrid.Children.OfType<Button>().First(n => n.Name == string.Format(GetCachedText654(), index + 2));
                nextRemoveButton.Name = string.Format(GetCachedText654(), index + 1);
                nextRemoveButton.Tag = index;
                Grid.SetRow(nextRemoveButton, index);
            };
            Grid.SetRow(AddButton, this.RowGrid.RowDefinitions.Count - 1);
            this.RowGrid.Height -= heights;
            var window = WpfHelpers.FindLogicalAncestor<Window>(this.RowGrid);
            if (window != null) window.MinHeight -= heights;
            this.UpdateLayout();
        }


        /// <summary>
        /// Looks up by reflection the property named by the same string table entry that
        /// ItemsProperty is registered under, and Add and RemoveAt resolve dynamically on the
        /// returned collection.
        /// </summary>
        dynamic BoundItems {
            get => this.GetType().GetProperty(GetCachedText657()).GetValue(this);
        }
        protected void ResetRows(){
            // Keeps only the first child of RowGrid. It then drops every row definition but the
            // last and takes each removed height off the window's minimum height.
            while (this.RowGrid.Children.Count > 1) {
                this.RowGrid.Children.RemoveAt(1);
            }
            var window = WpfHelpers.FindLogicalAncestor<Window>(this.RowGrid);
            while (this.RowGrid.RowDefinitions.Count > 1) {
                if (window != null) window.MinHeight -= this.RowGrid.RowDefinitions[0].Height.Value;
                this.RowGrid.RowDefinitions.RemoveAt(0);
            }
            Grid.SetRow(AddButton, 0);
            this.RowGrid.Height = AddButton.Height;
            this.UpdateLayout();

            // The rows are rebuilt with one AddRow per item, in collection order.
            dynamic items = this.GetType().GetProperty(GetCachedText657()).GetValue(this);
            foreach (object item in items) {
               AddRow(item);
            }
        }

        /// <summary>
        /// For every entry, binds that property of editor a to a path on this control built from
        /// row index b. When the entry's value is not blank, it is appended after Text166().
        /// PropertyChanged writes each edit back at once.
        /// </summary>
        void BindRow(Control a, int b){
            foreach (var _ in ColumnBindings) {
                var basePath = string.Format(GetCachedText658(), b); 
                var path = string.IsNullOrWhiteSpace(_.Value) ? basePath : basePath + Text166() + _.Value;

                System.Windows.Data.Binding binding = new System.Windows.Data.Binding(path) { Source = this, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
                BindingOperations.SetBinding(a, _.Key, binding);
            }
        }

        void OnRemoveClick(object _, RoutedEventArgs __) {
            var button = (Button)_;
            // The collection item is removed first and then the grid row, both at the index stored
            // in the button's Tag.
            this.BoundItems.RemoveAt((int)button.Tag);
            RemoveRow((int)button.Tag);
        }

        void OnAddClick(object _, RoutedEventArgs __) {
            dynamic toAdd = GetRowSource();
            // Adding to the existing collection does not replace the property value, so no change
            // callback runs and the row has to be added here.
            this.BoundItems.Add(toAdd);
            this.AddRow(toAdd);
        }
    }
}
