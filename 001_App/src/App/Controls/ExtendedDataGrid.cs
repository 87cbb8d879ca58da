using System.Windows.Controls;

namespace App.Controls
{
    /// <summary>
    /// The result grid of SelectionWindow: a DataGrid whose columns, styles and groups the window
    /// sets up.
    /// </summary>
    public class ExtendedDataGrid : DataGrid
    {
    }
}
