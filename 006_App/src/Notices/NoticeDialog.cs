using System.Windows;
using System.Windows.Controls;
using Licensing;

namespace Notices
{
    /// <summary>
    /// A notice with an OK button (the settings editor's host warning; built in code
    /// without XAML): the message, and where asked a "do not show again" box that suppresses the
    /// notice's key in the window registry for the rest of the session.
    /// </summary>
    public class NoticeDialog : Window
    {
        public NoticeDialog(LicensedCommandBase context, string title, string key, string message, bool canSuppress)
        {
            Title = title;
            SizeToContent = SizeToContent.WidthAndHeight;
            var panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, MaxWidth = 480 });
            var suppress = new CheckBox { Content = nameof(Sessions.WindowRegistry.Suppress), Margin = new Thickness(0, 8, 0, 0) };
            if (canSuppress)
                panel.Children.Add(suppress);
            var ok = new Button { Content = nameof(MessageBoxResult.OK), IsDefault = true, Margin = new Thickness(0, 8, 0, 0) };
            ok.Click += (s, e) =>
            {
                if (suppress.IsChecked == true)
                    Sessions.WindowRegistry.Suppress(context, key);
                Close();
            };
            panel.Children.Add(ok);
            Content = panel;
        }
    }
}
