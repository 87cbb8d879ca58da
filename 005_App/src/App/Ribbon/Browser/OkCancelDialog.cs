/*
 * Modal OK/Cancel window over a DialogViewModel: OK runs the view model's x55d7db1c67cdd20c and
 * returns true, while Cancel returns false without calling it.
 */
namespace App.Ribbon.Browser
{
    public partial class OkCancelDialog
        : System.Windows.Window
    {
        private DialogViewModel viewModel;
        public OkCancelDialog()
        {
            this.InitializeComponent();
            this.viewModel = new();
            base.DataContext = this.viewModel;
            RevitToolsCore.WindowHelper.SetRevitOwner(this);
        }
        private void OnOkClick(
            object sender, System.Windows.RoutedEventArgs e)
        {
            // The view model call comes before DialogResult is set, so if it throws, the window
            // stays open with no result set.
            this.viewModel
                .x55d7db1c67cdd20c();
            base.DialogResult = true;
            base.Close();
        }
        private void OnCancelClick(
            object sender, System.Windows.RoutedEventArgs e)
        {
            base.DialogResult = false;
            base.Close();
        }
    }
}
