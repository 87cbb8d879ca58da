using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using App.Models2;
using Contouring.Text;
using FileRecords;
using Geometry.Model;

namespace App.Dependencies
{
	public class WpfPopup : SearchPopupBase
	{
		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);

		private static Dictionary<System.Drawing.Bitmap, ImageSource> imageCache = new Dictionary<System.Drawing.Bitmap, ImageSource>();

		/// <summary>
		/// Results are cached by bitmap instance, so each icon is converted only once; the GDI
		/// handle is freed on both success and failure.
		/// </summary>
		public static ImageSource ToImageSource(System.Drawing.Bitmap bitmap)
		{
			if (imageCache.ContainsKey(bitmap))
				return imageCache[bitmap];
			IntPtr hBitmap = bitmap.GetHbitmap();
			try
			{
				ImageSource source = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
				imageCache[bitmap] = source;
				DeleteObject(hBitmap);
				return source;
			}
			catch { DeleteObject(hBitmap); return null; }
		}

		// UI layout
		private static int popupWidth = 200;

		// Floating pop-up placed at the mouse cursor.
		private Popup popup = null;
		// The text entry box.
		private TextBox searchBox = null;
		// The panel with the search results of what the search term is.
		private Grid resultsGrid = null;

		// Track the currently selected index
		private int selectedIndex = 0;
		// The number of results being shown: keeps selectedIndex within 0 and resultCount-1
		private int resultCount = 0;
		/// <summary>
		/// Returns false unless the owner is a WPF Panel; the pop-up is added to that panel's
		/// children the first time.
		/// </summary>
		public override bool TryShow(object owner)
		{
			Panel panel = owner as Panel;
			if (panel == null) return false;

			// Create the pop-up if this instance hasn't already created it
			if (popup == null)
			{
				popup = new Popup()
				{
					HorizontalAlignment = HorizontalAlignment.Left,
					VerticalAlignment = VerticalAlignment.Top,
					Placement = PlacementMode.MousePoint
				};
				Grid containerGrid = new Grid();
				containerGrid.ColumnDefinitions.Add(new ColumnDefinition());
				containerGrid.RowDefinitions.Add(new RowDefinition());
				containerGrid.RowDefinitions.Add(new RowDefinition());
				popup.Child = containerGrid;
				// The text box used to enter the search term.
				searchBox = new TextBox()
				{
					MinWidth = popupWidth,
					MinHeight = 24,
					MaxLines = 1
				};
				searchBox.TextChanged += new TextChangedEventHandler(OnSearchTextChanged);
				searchBox.LostFocus += delegate (object sender, RoutedEventArgs e)
				{
					popup.IsOpen = false;
					RaiseSelected(null);
				};
				// Focus is requested from both Loaded and Initialized so the box takes focus
				// however the pop-up is first realised.
				searchBox.Loaded += delegate (object sender, RoutedEventArgs e) { searchBox.Focus(); };
				searchBox.Initialized += delegate (object sender, EventArgs e) { searchBox.Focus(); };
				Grid.SetRow(searchBox, 0);
				containerGrid.Children.Add(searchBox);
				// The results being shown using a grid with labels
				resultsGrid = new Grid()
				{
					Background = Brushes.White
				};
				resultsGrid.ColumnDefinitions.Add(new ColumnDefinition());
				Grid.SetRow(resultsGrid, 1); // The results are shown in the 2nd row.
				containerGrid.Children.Add(resultsGrid);

				panel.Children.Add(popup);
				searchBox.PreviewKeyDown += new KeyEventHandler(delegate (object sender, KeyEventArgs e)
				{
					// Only arrow keys, Return and Escape are handled here; every other key still
					// reaches the text box.
					e.Handled = true;
					List<IconStyle> l;
					switch (e.Key)
					{
						case Key.Up:
							// With no results resultCount is 0, so Up leaves the index at -1 and
							// Return then selects nothing.
							if (--selectedIndex < 0)
								selectedIndex = resultCount - 1;
							break;
						case Key.Down:
							if (resultCount > 0)
								selectedIndex = (selectedIndex + 1) % resultCount;
							break;
						case Key.Return:
							l = ApiScanner.SearchRanked(Entries, searchBox.Text, MaxItems, ExactMatch);
							// Return closes the pop-up even when no row is selected, but Selected
							// is raised only for a valid index.
							if (selectedIndex >= 0 && selectedIndex < l.Count)
								RaiseSelected(l[selectedIndex], new Point2() { X = popup.PlacementRectangle.X, Y = popup.PlacementRectangle.Y });
							popup.IsOpen = false;
							return;
						case Key.Escape:
							popup.IsOpen = false;
							return;
						default:
							e.Handled = false;
							return;
					}
					// A label's row doubles as its result index; the "no results" label sits in
					// row 0 but is never highlighted, because it is hidden only when results
					// exist.
					foreach (Label j in resultsGrid.Children.OfType<Label>())
					{
						int k = Grid.GetRow(j);

						// Updates the colouring of the label to match how the selection is.
						j.Background = k == selectedIndex ? SystemColors.HighlightBrush : Brushes.White;
					}
				});
			}
			// This is subscribed on every TryShow, so after several shows one Unloaded raises
			// Closed more than once.
			popup.Unloaded += new RoutedEventHandler(delegate (object sender, RoutedEventArgs e)
			{
				popup = null;
				RaiseClosed();
			});
			searchBox.Text = StringTable.GetString0();

			// Rebuild the results for the current text
			ShowResults(ApiScanner.SearchRanked(Entries, searchBox.Text, MaxItems, ExactMatch));

			// Show the pop-up
			popup.IsOpen = true;
			searchBox.Focus();
			return true;
		}

		protected override void ShowResults(List<IconStyle> results)
		{
			//Prepare for updating the controls list
			selectedIndex = 0;
			resultCount = results.Count;

			// Reset the form
			resultsGrid.Children.Clear();
			resultsGrid.RowDefinitions.Clear();
			resultsGrid.ColumnDefinitions.Clear();

			// If there are no results, show that.
			if (results.Count == 0)
			{
				Label label = new Label()
				{
					Content = StringTable.NoResultsText(),
					Background = System.Windows.Media.Brushes.White,
					Width = popupWidth,
					HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center
				};
				Grid.SetRow(label, 0);
				resultsGrid.Children.Add(label);
			}
			else // only create columns if there are results to show
			{
				// Each non-empty search adds two columns; they are cleared with the form above.
				resultsGrid.ColumnDefinitions.Add(new ColumnDefinition()); // Thumbnail
				resultsGrid.ColumnDefinitions.Add(new ColumnDefinition()); // Name
			}
			// Add the new controls
			for (int i = 0; i < results.Count; i++)
			{
				IconStyle item = results[i];

				// Icon
				resultsGrid.RowDefinitions.Add(new RowDefinition());
				Image image = new Image()
				{
					Source = ToImageSource(item.Icon)
				};
				Grid.SetRow(image, i);
				resultsGrid.Children.Add(image);

				// The label showing the caption of the item
				Label label = new Label()
				{
					Content = item.Caption,
					Background = System.Windows.Media.Brushes.White
				};
				if (i == selectedIndex)
					label.Background = SystemColors.HighlightBrush;

				label.MouseUp += new MouseButtonEventHandler(delegate (object sender, MouseButtonEventArgs args)
				{
					RaiseSelected(item, new Point2() { X = popup.PlacementRectangle.X, Y = popup.PlacementRectangle.Y });
					popup.IsOpen = false;
				});
				Grid.SetRow(label, i);
				Grid.SetColumn(label, 1);
				resultsGrid.Children.Add(label);
			}
		}
		protected override void SetQueryText(string text) => searchBox.Text = text;

		private void OnSearchTextChanged(object sender, TextChangedEventArgs e) => ShowResults(ApiScanner.SearchRanked(Entries, searchBox.Text, MaxItems, ExactMatch));
	}
}
