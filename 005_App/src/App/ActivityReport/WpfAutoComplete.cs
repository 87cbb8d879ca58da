/*
 * Implements the same search popup with a WPF Popup that holds a search box and a two-column Grid
 * of icon and name rows. The handlers keep selectedIndex and itemCount in step with the rows that
 * RenderItems builds. Enter or a click reports the entry at that index with the popup's placement
 * point, and closing clears the popup reference and raises Dismissed. Icons arrive as GDI+ bitmaps
 * and pass through ToImageSource, which converts each bitmap once and keeps the result in a cache
 * shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using App.Strings;
using Documents;
using FileRecords;
using Geometry;

namespace App.ActivityReport
{
    public partial class WpfAutoComplete : AutoCompleteBase
    {
        /// <summary>
        /// The popup, grid and box belong to the instance, as in the WinForms variant.
        /// </summary>
        static int popupWidth;
        Popup popup;
        Grid itemsGrid;
        TextBox searchBox;
        int selectedIndex;
        /// <summary>
        /// Number of rows from the last render; key navigation wraps within it, and it is 0 when
        /// nothing matched.
        /// </summary>
        int itemCount;

        /// <summary>
        /// GetHbitmap creates a GDI handle that the caller must free, and this import frees it.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject([In] IntPtr hObject);

        /// <summary>
        /// Clearing the reference marks the popup as gone.
        /// </summary>
        void OnPopupClosed(object sender, RoutedEventArgs e)
        {
            popup = null;
            RaiseDismissed();
        }

        void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Marked handled up front; the default branch clears the flag so other keys reach the
            // box.
            e.Handled = true;
            switch (e.Key)
            {
                // Up from 0 wraps to the last row, or stays at 0 when there are no rows; Down is
                // skipped when there are no rows, which avoids a modulo by zero.
                case Key.Up: { selectedIndex--; if (selectedIndex < 0) selectedIndex = itemCount > 0 ? itemCount - 1 : 0; break; }
                case Key.Down: { if (itemCount > 0) selectedIndex = (selectedIndex + 1) % itemCount; break; }
                // Reruns the search to map selectedIndex back to an entry; the popup closes even
                // when the index is out of range, and then nothing is reported.
                case Key.Enter: { List<MenuEntry> matches = MenuSearch.SearchRanked(Items, searchBox.Text, MaxItems, PrefixMatch); if ( selectedIndex < matches.Count) RaiseItemSelected( matches[selectedIndex], new Point2() { DLr = popup.PlacementRectangle.X, DLS = popup.PlacementRectangle.Y}); popup.IsOpen = false; return; }
                case Key.Escape: { popup.IsOpen = false; return; }
                default: { e.Handled = false; return; }
            }
            // Only labels are repainted, found by their grid row, so the icons keep their look.
            foreach (Label label in itemsGrid.Children.OfType<Label>())
            {
                int row = Grid.GetRow(label);
                label.Background = row == selectedIndex ? SystemColors.HighlightBrush : Brushes.White;
            }
        }

        void OnLoaded(object sender, RoutedEventArgs e)
        {
            searchBox.Focus();
        }

        void OnOpened(object sender, EventArgs e)
        {
            searchBox.Focus();
        }

        /// <summary>
        /// Losing focus always closes the popup and reports a null pick.
        /// </summary>
        void OnLostFocus(object sender, RoutedEventArgs e)
        {
            popup.IsOpen = false;
            RaiseItemSelected(null);
        }

        protected override void RenderItems(List<MenuEntry> items)
        {
            // Resets the selection to the first row and records the count for key navigation.
            selectedIndex = 0; itemCount = items.Count;
            itemsGrid.Children.Clear();
            itemsGrid.RowDefinitions.Clear();
            if (items.Count == 0)
            {
                Label emptyLabel = new Label() { Content = StringTable.aVU(), Background = Brushes.White, Width = popupWidth, HorizontalContentAlignment = HorizontalAlignment.Center };
                Grid.SetRow(emptyLabel, 0);
                itemsGrid.Children.Add(emptyLabel);
            }
            else
            {
                // Column 0 holds the icon and column 1 the name label.
                itemsGrid.ColumnDefinitions.Add(new ColumnDefinition());
                itemsGrid.ColumnDefinitions.Add(new ColumnDefinition());
                for (int index = 0; index < items.Count; index++)
                {
                    MenuEntry entry = items[index];
                    itemsGrid.RowDefinitions.Add(new RowDefinition());
                    Image icon = new Image() { Source=ToImageSource( entry.Icon)};
                    Grid.SetRow(icon, index);
                    itemsGrid.Children.Add(icon);
                    Label label = new Label() { Content=entry.DisplayName, Background=Brushes.White};
                    if (index == selectedIndex) label.Background = SystemColors.HighlightBrush;
                    // Each handler captures its own loop-scoped entry and reports the popup's
                    // placement point, not the click point.
                    label.MouseUp += delegate { RaiseItemSelected( entry, new Point2() { DLr = popup.PlacementRectangle.X, DLS = popup.PlacementRectangle.Y}); popup.IsOpen = false; };
                    Grid.SetRow(label, index); Grid.SetColumn(label, 1);
                    itemsGrid.Children.Add(label);
                }
            }
        }
        protected override void SetText(string text)
        {
            searchBox.Text = text;
        }
        /// <summary>
        /// Bitmaps are cached by object reference, so a second call with the same Bitmap returns
        /// the stored source without touching GDI.
        /// </summary>
        public static ImageSource ToImageSource(System.Drawing.Bitmap bitmap)
        {
            if (aKr.ContainsKey(bitmap)) return aKr[bitmap];
            IntPtr handle =  bitmap.GetHbitmap();
            try
            {
                var source = Imaging.CreateBitmapSourceFromHBitmap( handle,
                    IntPtr.Zero,
                    Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions()
                    );
                aKr[bitmap] = source;
                // The handle is freed on both paths once the source is built; a failed conversion
                // returns null and isn't cached, so a later call tries again.
                DeleteObject(handle);
                return source;
            }
            catch
            {
                DeleteObject(handle);
                return null;
            }
        }
        static WpfAutoComplete()
        {
            popupWidth = 200;
            aKr = new Dictionary<System.Drawing.Bitmap, ImageSource>();
        }

        void OnTextChanged(object sender, TextChangedEventArgs e) => RenderItems(MenuSearch.SearchRanked(Items, searchBox.Text, MaxItems, PrefixMatch));
    }
}
