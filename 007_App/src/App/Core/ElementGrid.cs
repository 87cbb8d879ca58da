using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;

/// <summary>The picker's grid (the picker's XAML names it in the global namespace): the elements of the
/// view model, chosen by selecting rows.</summary>
public class ElementGrid : DataGrid
{
    public ElementGrid()
    {
        IsReadOnly = true;
        SetBinding(ItemsSourceProperty, new Binding("ElementSource.Elements"));
        SelectionChanged += (sender, e) =>
        {
            if (DataContext is App.Core.PickerViewModel viewModel)
            {
                viewModel.ElementSource.SelectedElements.Clear();
                viewModel.ElementSource.SelectedElements.AddRange(SelectedItems.OfType<Autodesk.Revit.DB.Element>());
            }
        };
    }
}
