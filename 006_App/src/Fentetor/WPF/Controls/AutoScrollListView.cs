using System.Collections.Specialized;
using System.Windows.Controls;

namespace Fentetor.WPF.Controls
{
    /// <summary>
    /// A list view that keeps its newest item in sight (used by the settings editor
    /// TagCommands.MainWindow): when items are added it scrolls to the last one.
    /// </summary>
    public class AutoScrollListView : ListView
    {
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            if (e.Action == NotifyCollectionChangedAction.Add && Items.Count > 0)
                ScrollIntoView(Items[Items.Count - 1]);
        }
    }
}
