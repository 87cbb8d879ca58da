// Missing member written from its caller (the abstract AutoCompleteBase.ShowFor) and from the WPF
// popup's own handlers in gp.Revit.2.cs, which nothing hooked up: the popup is built once in a
// panel, its text box and result grid kept in the shared statics, and shown at the mouse.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using App.Strings;

namespace App.ActivityReport
{
    public partial class WpfAutoComplete
    {
        /// <summary>Shows the popup in a panel (any other owner shows nothing and gives false).</summary>
        public override bool ShowFor(object owner)
        {
            if (!(owner is Panel panel)) return false;
            if (popup == null)
            {
                popup = new Popup { HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top, Placement = PlacementMode.MousePoint };
                var grid = new Grid();
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                grid.RowDefinitions.Add(new RowDefinition());
                grid.RowDefinitions.Add(new RowDefinition());
                popup.Child = grid;
                searchBox = new TextBox { MinWidth = popupWidth, MinHeight = 24, MaxLines = 1 };
                searchBox.TextChanged += OnTextChanged;
                searchBox.LostFocus += OnLostFocus;
                searchBox.Loaded += OnLoaded;
                searchBox.PreviewKeyDown += OnKeyDown;
                Grid.SetRow(searchBox, 0);
                grid.Children.Add(searchBox);
                itemsGrid = new Grid { Background = Brushes.White };
                Grid.SetRow(itemsGrid, 1);
                grid.Children.Add(itemsGrid);
                popup.Opened += OnOpened;
                popup.Unloaded += OnPopupClosed;
                panel.Children.Add(popup);
            }
            searchBox.Text = StringTable.Text9();
            itemsGrid.Children.Clear();
            popup.IsOpen = true;
            searchBox.Focus();
            return true;
        }
    }
}
