/*
 * Builds a KindSelectionViewModel as the dialog's data context, then registers the window through
 * DialogRegistry.SetRevitOwner once its controls exist.
 */
using Geometry5;
using System.Windows;
using Resources;
using System.Windows.Controls;
namespace ElementSelection
{
    public partial class SelectionDialog : Window
    {
        KindSelectionViewModel viewModel;
        public SelectionDialog()
        {
            InitializeComponent();

            viewModel = new KindSelectionViewModel();
            this.DataContext = viewModel;
            DialogRegistry.SetRevitOwner(this);
        }
    }
}
