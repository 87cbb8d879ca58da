using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autodesk.Revit.DB;
using App.ElementExport;

namespace CategoryEditor
{
    /// <summary>
    /// The view model of the empty-text tag list (ItemListWindow): the rows,
    /// the row asked for, and whether the list itself drives the host's selection (set by the window
    /// when its rows are selected, read by the selection handler so that it does not echo the change
    /// back, cleared by the window's handler once the host selection is made).
    /// </summary>
    public class ItemListViewModel
    {
        public ItemListViewModel(List<FamilyViewInfo> items)
        {
            Items = new ObservableCollection<FamilyViewInfo>(items);
        }

        public ObservableCollection<FamilyViewInfo> Items { get; }

        public FamilyViewInfo SelectedItem { get; set; }

        public bool HasSelection { get; set; }

        /// <summary>Selects the rows of the elements selected in the host, and only those.</summary>
        public void RefreshSelectionList(List<ElementId> selectedIds)
        {
            foreach (FamilyViewInfo item in Items) item.IsSelected = selectedIds.Contains(item.ElementKey);
        }
    }
}
