// The licence window: the status and type of the licence, a box for a licence key and the apply,
// return and move buttons of LicenseUi.LicenseViewModel, built in code (it has no markup). After a
// key is applied, returned or moved it shows the new state.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LicenseUi;

namespace x75fdad59d86ce68a
{
    public class StatusNotification : Window
    {
        readonly LicenseContext context;

        public StatusNotification(LicenseContext context)
        {
            this.context = context;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            var status = Bound(new TextBlock(), TextBlock.TextProperty, nameof(LicenseViewModel.LicenseStatusText));
            status.SetBinding(TextBlock.ForegroundProperty, nameof(LicenseViewModel.StatusColor));
            var key = new TextBox { MinWidth = 260, Margin = new Thickness(0, 8, 0, 8) };
            key.SetBinding(TextBox.TextProperty, new Binding(nameof(LicenseViewModel.LicenseKey)) { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(Bound(new Button { Content = "Apply key", Padding = new Thickness(12, 4, 12, 4) }, Button.CommandProperty, nameof(LicenseViewModel.ApplyKeyCommand)));
            buttons.Children.Add(Bound(new Button { Content = "Return licence", Padding = new Thickness(12, 4, 12, 4), Margin = new Thickness(8, 0, 0, 0) }, Button.CommandProperty, nameof(LicenseViewModel.ReturnLicenseCommand)));
            buttons.Children.Add(Bound(new Button { Content = "Move licence here", Padding = new Thickness(12, 4, 12, 4), Margin = new Thickness(8, 0, 0, 0) }, Button.CommandProperty, nameof(LicenseViewModel.TransferLicenseCommand)));
            var panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(status);
            panel.Children.Add(Bound(new TextBlock(), TextBlock.TextProperty, nameof(LicenseViewModel.LicenseTypeText)));
            panel.Children.Add(key);
            panel.Children.Add(buttons);
            Content = panel;
            ShowState();
        }

        void ShowState() => DataContext = new LicenseViewModel(context) { RefreshRequested = ShowState };

        static T Bound<T>(T element, DependencyProperty property, string path) where T : FrameworkElement
        {
            element.SetBinding(property, path);
            return element;
        }
    }
}
