/*
 * Window that builds an ElementViewModel from a FilterContext and a flag and makes it the
 * DataContext. The view model closes the window and sets DialogResult through two delegates, and
 * callers read the chosen elements afterwards through GetSelectedElements.
 */
namespace App.Ribbon.Browser
{
    public partial class ElementSelectionWindow : System.Windows.Window
    {
        public System.Collections.Generic.List<Autodesk.Revit.DB.Element> GetSelectedElements()
        {
            // Returns null when viewModel is null; otherwise it returns whatever czF.czY holds at
            // the time of the call.
            return this.viewModel?.czF.czY;
        }

        ElementViewModel viewModel;

        public ElementSelectionWindow(
            LinkSelection.FilterContext filterContext,
            bool option
        )
        {
            this.InitializeComponent();

            this.viewModel = new ElementViewModel(
                    filterContext, option
                );

            this.AttachViewModel();
        }
        private void AttachViewModel()
        {
            base.DataContext = this.viewModel;

            // ??= keeps any handler the view model already has and fills only empty slots with
            // this window's methods.
            this.viewModel
                .CloseRequested ??= this.CloseWindow;

            this.viewModel
                .DialogResultHandler ??= this.SetDialogResult;

            RevitToolsCore.WindowHelper
                .SetRevitOwner(this);
        }
        private void CloseWindow()
        {
            base.Close();
        }

        private void SetDialogResult(bool value)
        {
            base.DialogResult = value;
        }
    }
}
