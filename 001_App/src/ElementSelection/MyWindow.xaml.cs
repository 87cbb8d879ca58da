/*
 * Closes the SelectionDialog: OK first applies the view model's kinds and returns true, while
 * Cancel returns false without applying anything.
 */
using System.Windows;
using System.Windows.Controls;
using Resources;
namespace ElementSelection
{
    public partial class SelectionDialog : Window
    {
        void OKclick(object s, RoutedEventArgs e)
        {
            viewModel.ApplyKinds();
            this.DialogResult = true;
            this.Close();
        }

        void Cancel(object s, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}
