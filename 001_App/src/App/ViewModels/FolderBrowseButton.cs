/*
 * Lets the user pick a folder with the Windows Forms folder dialog and shows the chosen path
 * through the truncating base button.
 */
using System;
using System.Windows;
using System.Windows.Forms;

namespace App.ViewModels
{
    public class FolderBrowseButton : TruncatedPathButton
    {
        public FolderBrowseButton()
        {
            Click += this.OnClick;
            // Replaces the base text only after the base constructor has already displayed it, so
            // this text shows once UpdateText runs.
            emptyText = global::Resources.StringTable.aum();
        }

        private void OnClick(object? sender, EventArgs? e)
        {
            if (sender is not FolderBrowseButton button)
                return;

            using var fbd = new FolderBrowserDialog();
            var result = fbd.ShowDialog();
            if (result == DialogResult.OK)
                button.SelectedPath = fbd.SelectedPath;
        }
    }
}
