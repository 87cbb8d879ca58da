/*
 * Lets the user pick a file through ShowOpenFileDialog, seeded with this button's RecentPaths, and
 * shows the result through the truncating base button.
 */
using System;
using System.Windows;

namespace App.ViewModels
{
    public class RecentPathButton : TruncatedPathButton
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string[] recentPaths = null;

        public RecentPathButton()
        {
            Click += OnClick;
        }

        public string[] RecentPaths
        {
            get => recentPaths;
            set => recentPaths = value;
        }

        private static void OnClick(object? sender, EventArgs? e)
        {
            if (sender is not RecentPathButton button)
                return;

            var path = App.Features.ListViewAndDialogExtensions.ShowOpenFileDialog(button.RecentPaths);
            // A null, empty or whitespace-only result leaves the current SelectedPath as it is.
            if (!string.IsNullOrWhiteSpace(path))
                button.SelectedPath = path;
        }
    }
}
