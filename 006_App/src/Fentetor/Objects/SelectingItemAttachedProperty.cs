/*
 * Defines an attached property for a DataGrid. Setting it to an entry scrolls the grid so that
 * entry is visible. Targets that are not DataGrids, and null values, are ignored.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using App.ElementExport;
using App.Strings;

namespace Fentetor.Objects;

[Obfuscation(Exclude = true)]
public class SelectingItemAttachedProperty {
    public static TagViewEntry GetSelectingItem(DependencyObject target) {
        return (TagViewEntry)target.GetValue(SelectingItemProperty);
    }

    public static void SetSelectingItem(DependencyObject target, TagViewEntry value) {
        target.SetValue(SelectingItemProperty, value);
    }

    /// <summary>
    /// WPF calls this only when the value actually changes, so setting the same entry twice does
    /// not scroll a second time.
    /// </summary>
    private static void OnSelectingItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
        var grid = sender as DataGrid;

        if (grid == null || e.NewValue == null) {
            return;
        }

        var itemToSelect = e.NewValue;

        // The scroll is queued on the dispatcher and follows UpdateLayout so the grid has measured
        // and generated its rows first. Scrolling straight away could find the item not yet laid
        // out.
        grid.Dispatcher.InvokeAsync(() => {
            grid.UpdateLayout();
            grid.ScrollIntoView(itemToSelect, null);
        });
    }

    public SelectingItemAttachedProperty() {}

    public static readonly DependencyProperty SelectingItemProperty = DependencyProperty.RegisterAttached(
        StringTable.LazyString254(),
        typeof(TagViewEntry),
        typeof(SelectingItemAttachedProperty),
        new PropertyMetadata(null, OnSelectingItemChanged));
}
