using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;

namespace App.ViewModels
{
    /// <summary>
    /// The dialog ControlFactory.BuildDialog lays out: its content is the grid of fields the
    /// factory builds.
    /// </summary>
    public class ViewModelWindow : Window
    {
    }

    /// <summary>
    /// A small notice shown while the user picks in the model: the text, no buttons; it closes
    /// itself after <c>autoClose</c> unless that is zero.
    /// </summary>
    public class WpfWindow : Window
    {
        public WpfWindow(string text, double height, TimeSpan autoClose, Window owner)
        {
            Height = height;
            Width = 400d;
            WindowStyle = WindowStyle.ToolWindow;
            ShowInTaskbar = false;
            ResizeMode = ResizeMode.NoResize;
            Content = new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(8d), VerticalAlignment = VerticalAlignment.Center };
            if (owner != null) Owner = owner;
            if (autoClose > TimeSpan.Zero)
            {
                var timer = new DispatcherTimer { Interval = autoClose };
                timer.Tick += (s, e) => { timer.Stop(); Close(); };
                Loaded += (s, e) => timer.Start();
            }
        }
    }

    /// <summary>
    /// Progress of a loop over <c>total</c> items: each Update advances one step and shows the
    /// caption with {currentValue} and {totalCount} filled in; the Cancel button makes the next
    /// Update return Kind4.
    /// </summary>
    public class ProgressWindow : Window
    {
        private readonly ProgressBar bar;
        private readonly TextBlock captionText;
        private readonly TextBlock messageText;
        private readonly string caption;
        private readonly int total;
        private int current;
        private bool cancelled;

        private ProgressWindow(string title, int total, string caption)
        {
            this.total = total;
            this.caption = caption ?? string.Empty;
            Title = title;
            Width = 400d;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            var panel = new StackPanel { Margin = new Thickness(8d) };
            captionText = new TextBlock();
            messageText = new TextBlock { TextWrapping = TextWrapping.Wrap };
            bar = new ProgressBar { Minimum = 0, Maximum = Math.Max(total, 1), Height = 16d, Margin = new Thickness(0, 4, 0, 4) };
            var cancel = new Button { Content = "Cancel", HorizontalAlignment = HorizontalAlignment.Right, Width = 75d };
            cancel.Click += (s, e) => cancelled = true;
            panel.Children.Add(captionText);
            panel.Children.Add(bar);
            panel.Children.Add(messageText);
            panel.Children.Add(cancel);
            Content = panel;
            Closing += (s, e) => cancelled = true;
            ShowStep();
        }

        public static ProgressWindow Create(string title, int total, string caption, IntPtr owner)
        {
            var window = new ProgressWindow(title, total, caption);
            if (owner != IntPtr.Zero) new WindowInteropHelper(window).Owner = owner;
            window.Show();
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
            // Lets the window draw and take the Cancel click while the loop runs.
            Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
            return cancelled ? global::Models2.NameKind.Kind4 : global::Models2.NameKind.Kind0;
        }
    }
}
