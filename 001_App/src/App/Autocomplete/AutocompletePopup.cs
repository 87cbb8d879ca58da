/*
 * Shows a searchable popup on a WPF panel: a one-line text box above a grid of result rows, each
 * with a thumbnail and a clickable name. TryShow builds the controls on first use, fills the rows
 * from DiffExtensions.SearchRanked for the current text, and opens the popup; every later text
 * change reruns the search and rebuilds the rows through ShowCandidates. Up and Down move the
 * highlighted row, Return or a click raises the chosen item with the popup's placement position,
 * and Escape or losing focus closes the popup. ToImageSource converts GDI+ bitmaps to WPF images.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using App.Queries;
using Geometry;
using ObjectDiffing;
using Resources;

namespace App.Autocomplete
{
    /// <summary>
    /// Search popup whose controls (popup, text box, result grid) belong to the instance; only the
    /// thumbnail cache is shared.
    /// </summary>
    public class AutocompletePopup : CompletionSourceBase
    {
        /// <summary>
        /// Frees a GDI handle; ToImageSource uses it to release the HBITMAP that each GetHbitmap
        /// call allocates.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject([In] IntPtr value);

        /// <summary>
        /// Static, so every popup uses 200 both as the text box's minimum width and as the width of
        /// the no-matches label.
        /// </summary>
        static private int Width = 200;
        private Popup Popup = null;
        private TextBox TextBox = null;
        private Grid Children = null;
        static private Dictionary<System.Drawing.Bitmap, ImageSource> CachedImage =
            new Dictionary<System.Drawing.Bitmap, ImageSource>();

        /// <summary>
        /// Row index of the highlighted result. ShowCandidates resets it to 0, and Up can leave it
        /// at -1 when there are no rows.
        /// </summary>
        private int SelectingIndex = 0;
        /// <summary>
        /// Number of result rows shown; Up wraps to it and Down uses it as the modulus.
        /// </summary>
        private int ChildrenCount = 0;

        public override bool TryShow(object obj)
        {
            // Only a Panel can host the popup; any other object gets false and nothing is built.
            if (!(obj is Panel canvas)) return false;
            // The controls are built once per instance; later calls only reset text and results.
            if (Popup == null)
            {
                Popup = new Popup
                {
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Top,
                    Placement = PlacementMode.MousePoint
                };
                var grid = new Grid();
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                grid.RowDefinitions.Add(new RowDefinition());
                grid.RowDefinitions.Add(new RowDefinition());
                Popup.Child = grid;

                TextBox = new TextBox
                {
                    MinWidth = Width,
                    MinHeight = 24,
                    MaxLines = 1
                };
                // Each keystroke searches all candidates again and replaces every row, which also
                // moves the highlight back to the first row.
                TextBox.TextChanged += new TextChangedEventHandler((object sender, TextChangedEventArgs e) =>
                    ShowCandidates(DiffExtensions.SearchRanked(Candidates, TextBox.Text, MaxResults, AllowFuzzyMatch)));
                TextBox.LostFocus += LoseFocus;
                TextBox.Loaded += GetFocus;
                TextBox.Initialized += GetFocusOnInitialized;
                TextBox.SetValue(Grid.RowProperty, 0);
                grid.Children.Add(TextBox);

                Children = new Grid
                {
                    Background = Brushes.White
                };
                Children.ColumnDefinitions.Add(new ColumnDefinition());
                Children.SetValue(Grid.RowProperty, 1);
                grid.Children.Add(Children);

                // Hosting the popup inside the panel ties its lifetime to that panel; when it
                // unloads, Unload clears the popup.
                canvas.Children.Add(Popup);
                // In the preview phase, the navigation keys are handled before the text box sees
                // them, so Up, Down, Return and Escape never edit the text.
                TextBox.PreviewKeyDown += HandleKeyDown;
            }

            Popup.Unloaded += Unload;
            TextBox.Text = StringTable.Text010();
            // Rebuilds the rows for the current text before the popup reopens.
            ShowCandidates(DiffExtensions.SearchRanked(Candidates, TextBox.Text, MaxResults, AllowFuzzyMatch));

            Popup.IsOpen = true;
            // Focus goes to the text box right after opening so typing filters at once; on the
            // first show, the Loaded and Initialized handlers request focus as well.
            TextBox.Focus();

            return true;
        }

        private void Unload(object sender, RoutedEventArgs e)
        {
            // Clearing Popup makes the next TryShow build a new set of controls before
            // RaiseDismissed notifies listeners.
            Popup = null;
            RaiseDismissed();
        }

        private void HandleKeyDown(object sender, KeyEventArgs e)
        {
            // The key is marked handled up front, and only the default branch clears that, so
            // ordinary typing still reaches the text box.
            e.Handled = true;
            switch (e.Key)
            {
                case Key.Up:
                    // With 3 rows and the index at 0, Up gives -1, which wraps to 2; with no rows,
                    // it stays at -1.
                    --SelectingIndex;
                    if (SelectingIndex < 0) SelectingIndex = ChildrenCount - 1;
                    break;
                case Key.Down:
                    // With 3 rows, Down from 2 gives (2 + 1) % 3 = 0. The guard avoids taking a
                    // modulus by zero when there are no rows.
                    if (ChildrenCount > 0)
                        SelectingIndex = (SelectingIndex + 1) % ChildrenCount;
                    break;
                case Key.Return:
                    // The search runs again for the text as it stands when Return is pressed,
                    // rather than reusing the rows built earlier.
                    var results = DiffExtensions.SearchRanked(Candidates, TextBox.Text, MaxResults, AllowFuzzyMatch);
                    // The index is checked against both ends, since Up on an empty list leaves
                    // SelectingIndex at -1.
                    if (SelectingIndex >= 0 && SelectingIndex < results.Count)
                        RaiseItemSelected(results[SelectingIndex], new Vector3D
                        {
                            X = Popup.PlacementRectangle.X,
                            Y = Popup.PlacementRectangle.Y
                        });
                    Popup.IsOpen = false;
                    return;
                case Key.Escape:
                    Popup.IsOpen = false;
                    return;
                default:
                    e.Handled = false;
                    return;
            }

            // Only Up and Down reach this loop. It recolours the Label children by comparing each
            // label's grid row with the new index; the images are not labels, so they keep their
            // look.
            foreach (var child in Children.Children.OfType<Label>())
            {
                var i = Grid.GetRow(child);
                child.Background = i == SelectingIndex ? SystemColors.HighlightBrush : Brushes.White;
            }
        }

        private void GetFocus(object sender, RoutedEventArgs e) => TextBox.Focus();

        private void GetFocusOnInitialized(object sender, EventArgs e) => TextBox.Focus();

        private void LoseFocus(object sender, RoutedEventArgs e)
        {
            // Clicking away closes the popup and raises a selection with no item.
            Popup.IsOpen = false;
            RaiseItemSelected(null);
        }

        protected override void ShowCandidates(List<ImageItem> matches)
        {
            // Each rebuild starts with the first row selected, and the loop below paints that row
            // highlighted.
            SelectingIndex = 0;
            ChildrenCount = matches.Count;

            Children.Children.Clear();
            Children.RowDefinitions.Clear();
            Children.ColumnDefinitions.Clear();
            // An empty result shows one centred message in row 0 with no row or column
            // definitions; ChildrenCount is then 0, so the arrow keys select nothing.
            if (matches.Count == 0)
            {
                var label = new Label
                {
                    Content = StringTable.NoMatchesText(),
                    Background = Brushes.White,
                    Width = Width,
                    HorizontalContentAlignment = HorizontalAlignment.Center
                };
                label.SetValue(Grid.RowProperty, 0);
                Children.Children.Add(label);
            }
            else
            {
                // Adds an image column and a name column; they are cleared with the rows above.
                Children.ColumnDefinitions.Add(new ColumnDefinition());
                Children.ColumnDefinitions.Add(new ColumnDefinition());
            }
            for (int i = 0; i < matches.Count; ++i)
            {
                var result = matches[i];
                Children.RowDefinitions.Add(new RowDefinition());

                // The thumbnail goes through the shared cache, so a bitmap that converts
                // successfully is converted only once across all popups.
                var image = new System.Windows.Controls.Image
                {
                    Source = ToImageSource(result.Thumbnail)
                };
                image.SetValue(Grid.RowProperty, i);
                Children.Children.Add(image);

                var nameLabel = new Label
                {
                    Content = result.Label,
                    Background = Brushes.White
                };
                if (i == SelectingIndex)
                    nameLabel.Background = SystemColors.HighlightBrush;
                // Because result is declared inside the loop body, each closure captures its own
                // row's item. The position is read from the placement rectangle at click time.
                nameLabel.MouseUp += (s, e) =>
                {
                    RaiseItemSelected(result, new Vector3D
                    {
                        X = Popup.PlacementRectangle.X,
                        Y = Popup.PlacementRectangle.Y
                    });
                    Popup.IsOpen = false;
                };
                nameLabel.SetValue(Grid.RowProperty, i);
                nameLabel.SetValue(Grid.ColumnProperty, 1);
                Children.Children.Add(nameLabel);
            }
        }

        protected override void ApplyText(string s) => TextBox.Text = s;

        public static ImageSource ToImageSource(System.Drawing.Bitmap bitmap)
        {
            // The key is the Bitmap instance itself, and the code shown only ever adds entries, so
            // a converted image stays cached for as long as that bitmap is used as a key.
            if (CachedImage.ContainsKey(bitmap)) return CachedImage[bitmap];
            var handle = bitmap.GetHbitmap();
            try
            {
                // Int32Rect.Empty converts the whole bitmap, and IntPtr.Zero passes no palette.
                var src = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                    handle,
                    IntPtr.Zero,
                    Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions()
                );
                CachedImage[bitmap] = src;
                // The handle is deleted on both the success and the failure path, because
                // GetHbitmap allocates a new one on every call.
                DeleteObject(handle);
                return src;
            }
            catch
            {
                DeleteObject(handle);
                // A failed conversion is not cached, so the next call with the same bitmap tries
                // again.
                return null;
            }
        }
    }
}
