/*
 * Supplies WPF form helpers: click handlers that close the hosting window with a false or a
 * validated true DialogResult, a loader that reads XAML from a relative resource path into a
 * content control, and a modal loop that returns a dialog's values. PathButtonBase keeps a
 * PathText dependency property whose change callback updates its text block. The two picker
 * buttons set PathText from their dialogs.
 */
using System;
using System.Linq;

namespace App.FormHelpers {
	using System = global::System;

	public static class DialogHelpers {
		public static void Initialize() {
		}
		/// <summary>
		/// Finds the window hosting the sender and closes it with DialogResult false. The sender
		/// must be a Control, or the cast throws.
		/// </summary>
		public static void CancelAndClose(global::System.Object a, global::System.EventArgs b) {
			var c = global::System.Windows.Window.GetWindow((global::System.Windows.DependencyObject)(global::System.Windows.Controls.Control)a);
			c.DialogResult = new global::System.Nullable<global::System.Boolean>((global::System.Boolean)false);
			c.Close();
		}
		public static void ConfirmAndClose(global::System.Object a, global::System.EventArgs b) {
			var c = global::System.Windows.Window.GetWindow((global::System.Windows.DependencyObject)(global::System.Windows.Controls.Control)a);
			// If validation fails, the method returns before DialogResult is set, so the dialog
			// stays open.
			if (!(global::App.FormHelpers.FormValueHelpers.ValidateControl(c, (global::System.Boolean)false))) {
				return;
			}
			c.DialogResult = new global::System.Nullable<global::System.Boolean>((global::System.Boolean)true);
			c.Close();
		}
		/// <summary>
		/// Any exception while loading is caught and logged, so the caller gets no error and cannot
		/// tell a failed load from a successful one.
		/// </summary>
		public static void LoadXamlInto(this global::System.Windows.Controls.ContentControl a, global::System.String b) {
			try {
				var c = new global::System.Uri((global::System.String)b, (global::System.UriKind)global::System.UriKind.Relative);
				// Calls a non-public static Application method, named by a string-table entry,
				// with the relative URI. Its result is used as the package part that holds the
				// XAML.
				var d = (global::System.IO.Packaging.PackagePart)typeof(global::System.Windows.Application).GetMethod(global::App.Strings.StringTable.CachedString637(), (global::System.Reflection.BindingFlags)global::System.Reflection.BindingFlags.NonPublic | (global::System.Reflection.BindingFlags)global::System.Reflection.BindingFlags.Static).Invoke((global::System.Object)null, (global::System.Object[])new global::System.Object[] {
	c
});
				var e = d.GetStream();
				// The base URI joins a non-public static BaseUriHelper property with the path, so
				// relative references inside the XAML resolve against it.
				var f = new global::System.Uri((global::System.Uri)typeof(global::System.Windows.Navigation.BaseUriHelper).GetProperty(global::App.Strings.StringTable.CachedString638(), (global::System.Reflection.BindingFlags)global::System.Reflection.BindingFlags.NonPublic | (global::System.Reflection.BindingFlags)global::System.Reflection.BindingFlags.Static).GetValue((global::System.Object)null, (global::System.Object[])null), (global::System.Uri)c);
				var g = new global::System.Windows.Markup.ParserContext() {
	BaseUri = (global::System.Uri)f};
				// A non-public static XamlReader method receives the stream, the parser context,
				// the target control a and true.
				typeof(global::System.Windows.Markup.XamlReader).GetMethod(global::App.Strings.StringTable.CachedString639(), (global::System.Reflection.BindingFlags)global::System.Reflection.BindingFlags.NonPublic | (global::System.Reflection.BindingFlags)global::System.Reflection.BindingFlags.Static).Invoke((global::System.Object)null, (global::System.Object[])new global::System.Object[] {
	e,
	(global::System.Object)g,
	(global::System.Object)a,
(global::System.Boolean)true});
			} catch (global::System.Exception) {
				// The log line wraps path b in two string-table entries; the exception itself is
				// dropped.
				global::AssemblyHooks.Logger.Log((global::System.String)(global::App.Strings.StringTable.CachedString640() + b + global::App.Strings.StringTable.CachedString641()));
			}
		}
		public static global::System.Collections.Generic.Dictionary<global::System.String, global::System.Object> ShowDialogValues(this global::DialogWindow a) {
			if ((a == null)) {
				return null;
			}
			var b = default(global::System.Nullable<global::System.Boolean>);
			// ShowDialog is repeated while it returns null; only a true or false result ends the
			// loop.
			for (; !b.HasValue; b = a.ShowDialog()) {
			}
			// True yields the values from FormValueHelpers.ReadFormValues; false yields null, as
			// does a null dialog.
			return (b.GetValueOrDefault() ? global::App.FormHelpers.FormValueHelpers.ReadFormValues(a) : null);
		}
	} // DialogHelpers

	public class PathSegmentButton: global::App.FormHelpers.PathButtonBase {
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.String[] segments = (global::System.String[])null;
		public PathSegmentButton() {
			base.Click += new global::System.Windows.RoutedEventHandler(OnClick);
		}
		public global::System.String[] Segments { get { return segments; } set { segments = value; } }
		private static void OnClick(global::System.Object a, global::System.EventArgs b) {
			var c = (a as global::App.FormHelpers.PathSegmentButton);
			if ((c == null)) {
				return;
			}
			var d = global::Dialogs.FileDialogService.PickFile((global::System.String[])c.Segments);
			// A null or whitespace pick leaves PathText unchanged, keeping any earlier path.
			if (! string.IsNullOrWhiteSpace((global::System.String)d)) {
				c.PathText = d;
			}
		}
	} // PathSegmentButton

	public class FolderPickerButton: global::App.FormHelpers.PathButtonBase {
		public FolderPickerButton() {
			base.Click += new global::System.Windows.RoutedEventHandler(this.OnClick);
			this.DefaultText = global::App.Strings.StringTable.SelectFolderText();
		}
		private void OnClick(global::System.Object a, global::System.EventArgs b) {
			var c = (a as global::App.FormHelpers.FolderPickerButton);
			if ((c == null)) {
				return;
			}
			// The dialog is disposed on exit, and only an OK result overwrites PathText.
			using (var f = new global::System.Windows.Forms.FolderBrowserDialog()) {
				var g = f.ShowDialog();
				if ((g == global::System.Windows.Forms.DialogResult.OK)) {
					c.PathText = f.SelectedPath;
				}
			}
		}
	} // FolderPickerButton

	public class PathButtonBase: global::System.Windows.Controls.Button {
		private global::System.Windows.Controls.TextBlock pathTextBlock;
		/// <summary>
		/// Set by StoreWidth from ActualWidth; ShortenDisplayedPath measures overflow against it.
		/// </summary>
		private global::System.Double availableWidth;
		public global::System.String PathText {
			get {
				return (global::System.String)this.GetValue(PathTextProperty);
			}
			set {
				this.SetValue(PathTextProperty, (global::System.Object)value);
			}
		}
		protected global::System.String DefaultText;
		private void UpdateDisplayedText(global::System.String a) {
			if (! string.IsNullOrWhiteSpace((global::System.String)a)) {
				this.pathTextBlock.Text = a;
			} else {
				this.pathTextBlock.Text = this.DefaultText;
			}
		}
		/// <summary>
		/// Runs one shortening pass. The limit is availableWidth minus both border sides minus 2,
		/// e.g. 200 - 1 - 1 - 2 = 196. A 230-wide block showing C:\a\b splits into C:, a and b.
		/// Unless C: matches the compared entry, the text becomes the prefix plus a and b joined by
		/// the Text5 separator.
		/// </summary>
		private void ShortenDisplayedPath(global::System.Object a, global::System.EventArgs b) {
			if ((this.pathTextBlock.ActualWidth > (((this.availableWidth - this.BorderThickness.Left) - this.BorderThickness.Right) - (global::System.Double)2))) {
				var c = this.pathTextBlock.Text.Split(new global::System.Char[] {
	'\\'});
				// Text without a backslash is left as is, even while it overflows.
				if ((c.Length < 2)) {
					return;
				}
				if ((c.Length == 2)) {
					this.pathTextBlock.Text = (global::App.Strings.StringTable.CachedString643() + c[1]);
				} else {
					// A first segment equal to this entry drops two leading segments instead of
					// one.
					if ((c[0] == global::App.Strings.StringTable.CachedString644())) {
						this.pathTextBlock.Text = (global::App.Strings.StringTable.CachedString643() + string.Join(global::App.Strings.StringTable.Text5(), c.Skip(2)));
					} else {
						this.pathTextBlock.Text = (global::App.Strings.StringTable.CachedString643() + string.Join(global::App.Strings.StringTable.Text5(), c.Skip(1)));
					}
				}
			}
		}
		/// <summary>
		/// The change callback makes every PathText set, whether from code or a binding, refresh
		/// the text block via UpdateDisplayedText.
		/// </summary>
		static PathButtonBase() {
			PathButtonBase.PathTextProperty = System.Windows.DependencyProperty.Register(global::App.Strings.StringTable.CachedString645(), typeof(global::System.String), typeof(global::App.FormHelpers.PathButtonBase), new global::System.Windows.UIPropertyMetadata(new global::System.Windows.PropertyChangedCallback(global::App.FormHelpers.PathButtonBase.PathCallbacks.Instance.OnPathTextChanged)));
		}
		public static readonly global::System.Windows.DependencyProperty PathTextProperty;
		private void StoreWidth(global::System.Object a, global::System.Windows.RoutedEventArgs b) => this.availableWidth = base.ActualWidth;
		[global::System.Serializable]
		private sealed class PathCallbacks {
			public static readonly global::App.FormHelpers.PathButtonBase.PathCallbacks Instance = new global::App.FormHelpers.PathButtonBase.PathCallbacks();
			public PathCallbacks() {
			}
			internal void OnPathTextChanged(global::System.Windows.DependencyObject a, global::System.Windows.DependencyPropertyChangedEventArgs b) => ((global::App.FormHelpers.PathButtonBase)a).UpdateDisplayedText((global::System.String)b.NewValue);
		}
	} // PathButtonBase

	public class SelectAllTextBox: global::System.Windows.Controls.TextBox {
		public SelectAllTextBox() {
			// The handler is built on first construction and cached statically, so every instance
			// shares one delegate that calls SelectAll on focus.
			base.GotKeyboardFocus += global::App.FormHelpers.SelectAllTextBox.FocusCache.FocusHandler ?? (global::App.FormHelpers.SelectAllTextBox.FocusCache.FocusHandler = new global::System.Windows.Input.KeyboardFocusChangedEventHandler((global::App.FormHelpers.SelectAllTextBox.FocusCache.Instance.SelectAllOnFocus)));
		}
		[global::System.Serializable]
		private sealed class FocusCache {
			public static global::System.Windows.Input.KeyboardFocusChangedEventHandler FocusHandler;
			public static readonly global::App.FormHelpers.SelectAllTextBox.FocusCache Instance = new global::App.FormHelpers.SelectAllTextBox.FocusCache();
			public FocusCache() {
			}
			internal void SelectAllOnFocus(global::System.Object a, global::System.Windows.Input.KeyboardFocusChangedEventArgs b) => ((global::System.Windows.Controls.Primitives.TextBoxBase)(global::System.Windows.Controls.TextBox)a).SelectAll();
		}
	} // SelectAllTextBox
} // App.FormHelpers
