/*
 * Shows a WPF window bound to a selection view model, which closes the window and sets its dialog
 * result through callbacks; afterward the caller reads the result panel's filtered elements.
 */
using Autodesk.Revit.DB;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Color = Autodesk.Revit.DB.Color;

namespace ElementSelection
{
    public partial class ElementSelectionDialog : Window
    {
        private SelectionViewModel viewModel;

        public ElementSelectionDialog(RevitLinkSelection.SelectionSettings settings, bool option)
        {
            InitializeComponent();
            viewModel = new SelectionViewModel(settings, option);
            DataContext = viewModel;
            // Keeps callbacks the view model already has; wires only missing ones.
            if (viewModel.Completed == null) viewModel.Completed = () => Close();
            if (viewModel.Confirmed == null) viewModel.Confirmed = (result) => DialogResult = result;
            Geometry5.DialogRegistry.SetRevitOwner(this);
        }
        public System.Collections.Generic.List<Element> GetSelectedElements()
        {

            // Null when no view model exists.
            return viewModel?.ResultPanel.FilteredElements;
        }
    }
}
