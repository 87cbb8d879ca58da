/*
 * Shows a path inside a button and shortens it from the front when it would overflow the width the
 * button had at load. Changes to SelectedPath flow through the dependency-property callback into
 * UpdateText, which falls back to emptyText for a blank path. The text block's SizeChanged then
 * runs the trimming check. OnLoaded records the width and runs both steps once, since nothing is
 * trimmed before load.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using static Resources.StringTable;

namespace App.ViewModels
{
    public class TruncatedPathButton : Button
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private TextBlock textBlock;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double loadedWidth;

        protected string emptyText = GetCachedText628();

        public TruncatedPathButton()
        {
            textBlock = new TextBlock();
            textBlock.Text = emptyText;
            textBlock.SizeChanged += this.OnTextSizeChanged;

            Content = textBlock;

            Loaded += this.OnLoaded;
        }

        public string? SelectedPath
        {
            get => (string?)GetValue(SelectedPathProperty);
            set => SetValue(SelectedPathProperty, value);
        }

        public static readonly DependencyProperty SelectedPathProperty = DependencyProperty.Register(GetCachedText631(), typeof(string), typeof(TruncatedPathButton), new UIPropertyMetadata((sender, e) => ((TruncatedPathButton)sender).UpdateText((string?)e.NewValue)));

        private void UpdateText(string? path)
        {
            if (!String.IsNullOrWhiteSpace(path))
                textBlock.Text = path;
            else
                textBlock.Text = emptyText;
        }

        private void OnTextSizeChanged(object? sender, EventArgs? e)
        {
            // The space allowed is the width recorded at load, less the borders and a 2 pixel
            // margin. Before load no width is known, so nothing is trimmed yet.
            if (!IsLoaded) return;
            if (textBlock.ActualWidth > loadedWidth - BorderThickness.Left - BorderThickness.Right - 2)
            {
                // Trimming drops leading segments. For a\b\c\d the result is the prefix plus b, c
                // and d joined by the separator, or just c and d when the first part matches the
                // string-table value. The new text's size change can run this check again.
                var paths = textBlock.Text.Split(new[] { '\\' });
                if (paths.Length < 2) return;
                if (paths.Length == 2)
                    textBlock.Text = GetCachedText629() + paths[1];
                else
                {
                    if (paths[0] == GetCachedText630())
                        textBlock.Text = GetCachedText629() + string.Join(Text006(),
                                                paths.Skip(2));
                    else
                        textBlock.Text = GetCachedText629() + string.Join(Text006(),
                                                paths.Skip(1));
                }
            }
        }

        private void OnLoaded(object? sender, RoutedEventArgs? e)
        {
            // The width is captured only here, so later resizes of the button don't change the
            // trimming limit.
            loadedWidth = ActualWidth;
            UpdateText(SelectedPath);
            // Called directly because re-applying an unchanged text raises no SizeChanged.
            OnTextSizeChanged(null, null);
        }
    }
}
