/*
 * A WPF window hosts a picker view model, binds the window to it, and hands it callbacks so it can
 * close the window or set its dialog result. GetElements reads the elements the view model has
 * selected.
 */
namespace App.Core
{
    public partial class ElementPickerWindow : System.Windows.Window
    {
        private PickerViewModel viewModel;

        public ElementPickerWindow(App.Commands.CommandContext commandContext, bool multiSelect)
        {
            InitializeComponent();
            viewModel = new PickerViewModel(commandContext, multiSelect);

            InitializeViewModel();
        }

        public System.Collections.Generic.List<Autodesk.Revit.DB.Element> GetElements()
        {
            // Returns null when there is no view model. Otherwise it returns the view model's
            // selected-element list itself.
            return viewModel?.ElementSource.SelectedElements;
        }

        private void InitializeViewModel()
        {
            this.DataContext = viewModel;

            // Callbacks the view model already holds are kept. The window's own callbacks are used
            // only when none is set.
            if (viewModel.CloseAction == null)
                viewModel.CloseAction = CloseWindow;

            if (viewModel.SetDialogResultAction == null)
                viewModel.SetDialogResultAction = SetDialogResult;

            global::Geometry5.DialogRegistry.SetRevitOwner(this);
        }

        void CloseWindow()
        {
            Close();
        }

        void SetDialogResult(bool result)
        {
            // In WPF, setting DialogResult on a window shown with ShowDialog also closes that
            // window.
            DialogResult = result;
        }
    }
}
