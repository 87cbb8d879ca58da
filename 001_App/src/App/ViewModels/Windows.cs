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
}
