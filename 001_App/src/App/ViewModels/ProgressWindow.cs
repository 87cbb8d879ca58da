using System;
using System.Drawing;
using System.Windows.Forms;

namespace App.ViewModels
{
    /// <summary>
    /// Progress of a loop over <c>total</c> items, in a small form owned by the host's main window:
    /// each Update advances one step and shows the caption with {currentValue} and {totalCount}
    /// filled in; the Cancel button (or closing the form) makes the next Update return Kind4.
    /// </summary>
    public class ProgressWindow : Form
    {
        private readonly ProgressBar bar;
        private readonly Label captionText;
        private readonly Label messageText;
        private readonly string caption;
        private readonly int total;
        private int current;
        private bool cancelled;

        private ProgressWindow(string title, int total, string caption)
        {
            this.total = total;
            this.caption = caption ?? string.Empty;
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(400, 110);
            captionText = new Label { Location = new Point(8, 8), Size = new Size(384, 18) };
            bar = new ProgressBar { Location = new Point(8, 30), Size = new Size(384, 16), Minimum = 0, Maximum = Math.Max(total, 1) };
            messageText = new Label { Location = new Point(8, 50), Size = new Size(384, 28) };
            var cancel = new Button { Text = "Cancel", Location = new Point(317, 80), Size = new Size(75, 24) };
            cancel.Click += (s, e) => cancelled = true;
            Controls.AddRange(new Control[] { captionText, bar, messageText, cancel });
            FormClosing += (s, e) => cancelled = true;
            ShowStep();
        }

        public static ProgressWindow Create(string title, int total, string caption, IntPtr owner)
        {
            var window = new ProgressWindow(title, total, caption);
            if (owner != IntPtr.Zero) window.Show(new OwnerWindow(owner));
            else window.Show();
            return window;
        }

        private void ShowStep()
        {
            bar.Value = Math.Min(current, total);
            captionText.Text = caption.Replace("{currentValue}", current.ToString()).Replace("{totalCount}", total.ToString());
        }

        /// <summary>Advances one step; Kind4 once the user cancelled, else Kind0.</summary>
        public global::Models2.NameKind Update(string message = null)
        {
            current++;
            ShowStep();
            if (message != null) messageText.Text = message;
            // Lets the form draw and take the Cancel click while the loop runs.
            Application.DoEvents();
            return cancelled ? global::Models2.NameKind.Kind4 : global::Models2.NameKind.Kind0;
        }

        private sealed class OwnerWindow : IWin32Window
        {
            public OwnerWindow(IntPtr handle) { Handle = handle; }
            public IntPtr Handle { get; }
        }
    }
}
