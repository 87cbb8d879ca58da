/*
 * Provides buttons that show a chosen file or folder path and shorten it to fit their width.
 * PathDisplayButton owns a TextBlock as its content and a SelectedPath dependency property whose
 * change callback rewrites the text, falling back to a default caption when the path is blank. The
 * two subclasses differ only in how a path is picked on click: one passes its Paths array to
 * WindowHelpers, the other uses a Windows Forms folder browser. Width is read once in OnLoaded,
 * and later text size changes are measured against that stored width.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using App.Features;
using Contouring.Text;

namespace App.Ui
{
    public class PathSelectButton : PathDisplayButton
    {
        public PathSelectButton()
        {
            Click += OnClick;
        }

        public string[] Paths { get; set; }

        /// <summary>
        /// The handler is static, so it recovers the button from sender; a blank or whitespace
        /// result from the dialog leaves the current path untouched.
        /// </summary>
        private static void OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as PathSelectButton;
            if (button == null)
                return;
            string path = WindowHelpers.ShowOpenFileDialog(button.Paths);
            if (!string.IsNullOrWhiteSpace(path))
                button.SelectedPath = path;
        }
    }

    public class FolderSelectButton : PathDisplayButton
    {
        public FolderSelectButton()
        {
            Click += OnClick;
            // This is assigned after the base constructor has already shown the base default text,
            // so this caption first appears when OnLoaded calls UpdateText while no path is set.
            DefaultText = StringTable.FolderButtonText();
        }

        private void OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as FolderSelectButton;
            if (button == null)
                return;
            // The using block disposes the WinForms dialog; only an OK result changes
            // SelectedPath, which refreshes the text through the property callback.
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    button.SelectedPath = dialog.SelectedPath;
            }
        }
    }

    public class PathDisplayButton : Button
    {
        /// <summary>
        /// Each change calls UpdateText with the new value, so setting SelectedPath from code or a
        /// binding refreshes the display the same way a click does.
        /// </summary>
        public static readonly DependencyProperty SelectedPathProperty = DependencyProperty.Register(
            StringTable.Text578(),
            typeof(string),
            typeof(PathDisplayButton),
            new UIPropertyMetadata((d, e) => ((PathDisplayButton)d).UpdateText((string)e.NewValue)));

        private TextBlock textBlock;
        /// <summary>
        /// This is the button's outer width, taken from ActualWidth in OnLoaded; OnTextSizeChanged
        /// subtracts the borders and a 2-pixel margin from it.
        /// </summary>
        private double availableWidth;

        protected string DefaultText = StringTable.Text575();

        public string SelectedPath
        {
            get => (string)GetValue(SelectedPathProperty);
            set => SetValue(SelectedPathProperty, value);
        }

        public PathDisplayButton()
        {
            textBlock = new TextBlock();
            textBlock.Text = DefaultText;
            textBlock.SizeChanged += OnTextSizeChanged;
            Content = textBlock;
            Loaded += OnLoaded;
        }

        private void UpdateText(string path)
        {
            if (!string.IsNullOrWhiteSpace(path))
            {
                textBlock.Text = path;
                return;
            }
            textBlock.Text = DefaultText;
        }

        private void OnTextSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Shortening runs only when the text is wider than the inner width less borders and a
            // 2-pixel margin. Each replacement can itself trigger a size change, so the path is
            // shortened step by step until it fits or has no separator left. Before load no width
            // is known, so nothing is shortened yet.
            if (!IsLoaded)
                return;
            if (textBlock.ActualWidth > availableWidth - BorderThickness.Left - BorderThickness.Right - 2d)
            {
                // Example: a text with four backslash-separated parts whose first part does not
                // equal Text577 falls through to the last branch, which keeps the last three parts
                // after the Text576 prefix.
                string[] parts = textBlock.Text.Split('\\');
                if (parts.Length < 2)
                    return;
                // With exactly two parts, only the part after the separator is kept behind the
                // prefix.
                if (parts.Length == 2)
                {
                    textBlock.Text = StringTable.Text576() + parts[1];
                    return;
                }
                // When the first part equals Text577, the first two parts are dropped instead of
                // one.
                if (parts[0] == StringTable.Text577())
                {
                    textBlock.Text = StringTable.Text576() + string.Join(StringTable.Text541(), parts.Skip(2));
                    return;
                }
                textBlock.Text = StringTable.Text576() + string.Join(StringTable.Text541(), parts.Skip(1));
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            availableWidth = ActualWidth;
            UpdateText(SelectedPath);
            // The handler ignores its arguments, so nulls are passed; this call is needed because
            // text set before load was never checked against a known width.
            OnTextSizeChanged(null, null);
        }
    }
}
