using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using App.Features;
using Contouring.Text;

namespace App.Ui
{
    /// <summary>
    /// Base class for user control that displays multiple inputs (textboxs or comboboxs...) from a collection property.
    /// Define buttons to add and remove inputs.
    /// </summary>
    public abstract partial class DynamicRowsControl : UserControl
    {
        /// <summary>
        /// Dependency properties of each row control and the path they are bound to
        /// </summary>
        protected abstract Dictionary<DependencyProperty, string> ColumnBindings { get; }

        /// <summary>
        /// Generate the control displayed for a row
        /// </summary>
        protected abstract Control CreateRowControl(object item);

        /// <summary>
        /// Generate the data of a new row
        /// </summary>
        protected abstract object CreateRowData();

        //Variables

        /// <summary>
        /// Height of each row
        /// </summary>
        public int MinRowHeight { get; set; } = 23;

        /// <summary>
        /// Margin between each row
        /// </summary>
        public int RowSpacing { get; set; } = 5;

        Regex regex = new Regex(StringTable.Text598());

        //Constructor
        public DynamicRowsControl() { DialogHelpers.LoadXamlPage(this, StringTable.Text599()); }

        /// <summary>
        /// The controls generated for the rows
        /// </summary>
        public IEnumerable<Control> RowControls
        {
            // Only children whose name matches the pattern count as rows, so the add button and
            // the per-row remove buttons are left out. A child that is not a Control gives a null
            // name here.
            get => from UIElement uI in RowGrid.Children
                   //Select children in grid only if they match regex to avoid buttons
                   where regex.IsMatch((uI as Control)?.Name)
                   select (Control)uI;
        }

        /// <summary>
        /// The add button always sits in the last grid row, so a new row is inserted just before it
        /// and takes the index the add button had.
        /// </summary>
        private void AddRow(object item)
        {
            //Retrieve last row (is actually last -1)
            int lastRowIndex = RowGrid.RowDefinitions.Count - 1;

            //Generate a control for new item and add it
            Control newElement = CreateRowControl(item);
            // Names count from 1 while grid rows count from 0, so row index 2 gets the name number
            // 3. RemoveRow looks rows up by these names and relies on this offset.
            newElement.Name = string.Format(StringTable.Text600(), lastRowIndex + 1);
            newElement.VerticalAlignment = VerticalAlignment.Top;
            newElement.HorizontalAlignment = HorizontalAlignment.Stretch;
            // A control with no explicit height (NaN) or one below MinRowHeight is raised to
            // MinRowHeight. With the defaults 23 and 5, each row takes 28 units.
            newElement.Height = double.IsNaN(newElement.Height) || newElement.Height < MinRowHeight ? MinRowHeight : newElement.Height;
            double rowHeight = newElement.Height + RowSpacing;
            // Inserting before the last definition keeps the add button's row at the end.
            RowGrid.RowDefinitions.Insert(RowGrid.RowDefinitions.Count - 1, new RowDefinition { Height = new GridLength(rowHeight) });
            RowGrid.Children.Add(newElement);
            Grid.SetRow(newElement, lastRowIndex);
            Grid.SetColumn(newElement, 0);
            // The binding path uses the row index, so the control shows the item at that position
            // in the collection, not the item passed in.
            BindRowControl(newElement, lastRowIndex);

            //Init button
            Button newButton = new Button();
            newButton.Name = string.Format(StringTable.Text601(), lastRowIndex + 1);
            newButton.Content = new Image() { Source = new BitmapImage(new Uri(StringTable.Text602())) };

            //Add button
            RowGrid.Children.Add(newButton);
            newButton.Height = AddButton.Height;
            newButton.Width = AddButton.Width;
            newButton.ToolTip = StringTable.Text603();
            newButton.VerticalAlignment = VerticalAlignment.Top;
            newButton.HorizontalAlignment = HorizontalAlignment.Right;
            Grid.SetRow(newButton, lastRowIndex);
            Grid.SetColumn(newButton, 1);
            // The tag holds the row index that RemoveButton_Click removes, so it has to be updated
            // whenever rows shift.
            newButton.Tag = lastRowIndex;
            newButton.Click += RemoveButton_Click;

            // Move add button to the last row
            // Set new grid height
            Grid.SetRow(AddButton, RowGrid.RowDefinitions.Count - 1);
            // The grid has a fixed height, so it must grow by exactly the row height here and
            // shrink by the same amount in RemoveRow.
            RowGrid.Height += rowHeight;
            this.UpdateLayout();

            //"Stretch" window AND enforce MinHeight
            Window window = WpfExtensions.FindAncestor<Window>(RowGrid);
            // MinHeight grows here; RemoveRow and RebuildRows lower it by the rows they remove.
            if (window != null) window.MinHeight += rowHeight;
        }

        /// <summary>
        /// Remove a row
        /// </summary>
        /// <param name="rIndex">Index of the row to remove</param>
        private void RemoveRow(int rIndex)
        {
            //Get datas
            double rowHeight = RowGrid.RowDefinitions[rIndex].Height.Value;
            // Row index rIndex has the name number rIndex + 1, matching the naming in AddRow.
            Control removedControl = RowGrid.Children.OfType<Control>().First(uI => uI.Name == string.Format(StringTable.Text600(), rIndex + 1));
            Control removedButton = RowGrid.Children.OfType<Control>().First(uI => uI.Name == string.Format(StringTable.Text601(), rIndex + 1));

            //Remove control
            RowGrid.Children.Remove(removedControl);
            // The index removed from the definitions must match the collection item already
            // removed by the caller, or the bindings point at the wrong items.
            RowGrid.Children.Remove(removedButton);

            //Remove row
            RowGrid.RowDefinitions.RemoveAt(rIndex);

            //Update rows / rename, as UI don't know the shift
            for (int i = rIndex; i < RowGrid.RowDefinitions.Count - 1; i++)
            {
                // After the removal, each later row still carries its old name number (i + 2). It
                // is renamed, moved up a row and rebound to index i so the names, tags and binding
                // paths stay in step with the collection.
                Control uI = RowGrid.Children.OfType<Control>().First(x => x.Name == string.Format(StringTable.Text600(), i + 2));
                uI.Name = string.Format(StringTable.Text600(), i + 1);
                Grid.SetRow(uI, i);
                BindRowControl(uI, i);

                Button button = RowGrid.Children.OfType<Button>().First(x => x.Name == string.Format(StringTable.Text601(), i + 2));
                button.Name = string.Format(StringTable.Text601(), i + 1);
                button.Tag = i;
                Grid.SetRow(button, i);
            }

            //Update the position of add button
            Grid.SetRow(AddButton, RowGrid.RowDefinitions.Count - 1);

            //Reset height of grid
            RowGrid.Height -= rowHeight;
            Window window = WpfExtensions.FindAncestor<Window>(RowGrid);
            if (window != null) window.MinHeight -= rowHeight;

            this.UpdateLayout();
        }

        /// <summary>
        /// Clear every controls and create them again from the values
        /// </summary>
        protected void RebuildRows()
        {
            //Clear Children, index 0 is the buttonAdd
            while (RowGrid.Children.Count > 1) { RowGrid.Children.RemoveAt(1); }

            //Clear rows, the last one is the row for button add
            Window window = WpfExtensions.FindAncestor<Window>(RowGrid);
            while (RowGrid.RowDefinitions.Count > 1)
            {
                if (window != null) window.MinHeight -= RowGrid.RowDefinitions[0].Height.Value;
                RowGrid.RowDefinitions.RemoveAt(0);
            }

            //Position button back to 0
            Grid.SetRow(AddButton, 0);
            // Only the add button's row is left, so the grid goes back to a single button height.
            RowGrid.Height = AddButton.Height;

            //Update
            this.UpdateLayout();

            // AddRow is called once per item, so the grid ends with as many rows as the collection
            // has items.
            foreach (object item in RowValuesObject) { AddRow(item); }
        }

        /// <summary>
        /// Bind the properties displayed by a control element to the row values
        /// </summary>
        /// <param name="control">The control to update</param>
        /// <param name="index">Index of the row to display</param>
        private void BindRowControl(Control control, int index)
        {
            //Loop every bindings
            foreach (var text in ColumnBindings)
            {
                string textBinding = string.Format(StringTable.Text605(), index);

                //Desired string with specified path
                if (!string.IsNullOrWhiteSpace(text.Value)) { textBinding += StringTable.GetString96() + text.Value; }

                //Init and generate textBinding
                Binding binding = new Binding(textBinding);
                // The path is resolved on this control, so the collection property must be
                // reachable from it by that name.
                binding.Source = this;
                binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                BindingOperations.SetBinding(control, text.Key, binding);
            }
        }

        private void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            // The collection item is removed before the row, so RemoveRow's renumbering matches
            // the shifted collection.
            RowValuesObject.RemoveAt((int)button.Tag);
            RemoveRow((int)button.Tag);
        }

        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            dynamic rowData = CreateRowData();
            // The item is added to the collection first, so the binding built in AddRow for the
            // new last index finds it.
            RowValuesObject.Add(rowData);
            AddRow(rowData);
        }

        private dynamic RowValuesObject
        {
            // The collection is found by reflection on the runtime type, using the same name the
            // dependency property is registered under. If a derived type has no such property,
            // this throws.
            get => this.GetType().GetProperty(StringTable.Text604()).GetValue(this);
        }
    }
}
