using System.Windows;
using System.Windows.Controls;

namespace Fentetor.Hints
{
    /// <summary>
    /// A modal hint: the text, a box to hide this hint from now on, and OK, built in code
    /// without XAML.
    /// </summary>
    public class HintWindow : Window
    {
        public HintWindow(Fentetor.App app, string title, string key, string text, bool hideChecked)
        {
            Title = title;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var hide = new CheckBox { Content = "Do not show again", IsChecked = hideChecked, Margin = new Thickness(0, 10, 0, 0) };
            var ok = new Button { Content = "OK", IsDefault = true, Width = 80, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 10, 0, 0) };
            ok.Click += (sender, e) =>
            {
                if (hide.IsChecked == true) Fentetor.Hints.WindowRegistry.Hide(app, key);
                DialogResult = true;
            };
            var panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap, MaxWidth = 400 });
            panel.Children.Add(hide);
            panel.Children.Add(ok);
            Content = panel;
        }
    }
}
