/*
 * ListView with extended multi-selection that mirrors selection onto ObservableBase items. Each
 * container's IsSelected is bound two-way to an item property. Selecting an item sets its
 * IsLoading and subscribes to its PropertyChanged. When a selected item reports a change of the
 * watched property, its IsSelected value is copied to every other selected item. Two flags keep
 * the handlers from re-entering while they write to items.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using App.Models;
using Resources;

namespace App.Controls
{
    public class MultiSelectListView : ListView
    {
        //------------------------------------------------------   
        //
        //  Private Data
        //    
        //------------------------------------------------------

        //---------------------------------------------------------
        private bool _suppressSelectionChanged = false;

        // анти-рекурсивный флаг (предотвращает бесконечные циклы)
        private bool _suppressPropertyChanged = false;
        //---------------------------------------------------------

        //------------------------------------------------------   
        //
        //  Constructors
        //    
        //------------------------------------------------------
        public MultiSelectListView()
        {
            // Extended mode lets Shift and Ctrl clicks build a multi-item selection, which the
            // synchronisation below works on.
            SelectionMode = SelectionMode.Extended;
            SetSelectionStyle();
            //-------------------------------
            SelectionChanged += OnSelectionChanged;
        }

        //------------------------------------------------------   
        //
        //  Private Methods
        //    
        //------------------------------------------------------ 
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // если выделение инициировано МОЙ кодом – ничего не делаем
            if (_suppressSelectionChanged) return;

            // ставим флаг, чтобы отловить рекурсию
            _suppressSelectionChanged = true;
            // The finally block clears the flag even if an item setter throws, so later selection
            // changes are not ignored for good.
            try {
                // добавленные
                foreach (var added in e.AddedItems) {
                    if (added is ObservableBase item) {
                        item.IsLoading = true;

                        item.PropertyChanged += OnItemPropertyChanged; // подписываемся на PropertyChanged только для выделенных						
                    }
                }
                // удалённые
                foreach (var removed in e.RemovedItems) {
                    if (removed is ObservableBase item) {
                        item.IsLoading = false;

                        item.PropertyChanged -= OnItemPropertyChanged; // отписываемся от PropertyChanged, когда элемент покидает коллекцию SelectedItems
                    }
                }
            }
            finally {
                _suppressSelectionChanged = false;
            }
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes of the one property named by the string table are handled. The flag
            // drops the events raised by the copies made below, which would otherwise re-enter
            // this handler for each other selected item.
            if (_suppressPropertyChanged || e.PropertyName != StringTable.GetCachedText692()) return;
            if (sender is ObservableBase item && SelectedItems.Contains(item)) {
                _suppressPropertyChanged = true;
                try {
                    // синхронизируем значения всех элементов выделения
                    foreach (ObservableBase otherItem in SelectedItems.Cast<ObservableBase>()) {
                        if (!ReferenceEquals(otherItem, item)) // проверка по ссылке
                        {
                            otherItem.IsSelected = item.IsSelected;
                        }
                    }
                }
                finally {
                    _suppressPropertyChanged = false;
                }
            }
        }

        private void SetSelectionStyle()
        {
            Style _itemContainerStyle = new Style(typeof(ListViewItem));
            _itemContainerStyle.Setters.Add(new Setter {
                Property = HorizontalContentAlignmentProperty,
                Value = HorizontalAlignment.Stretch
            });
            // The two-way binding keeps a container's IsSelected and the item property at the
            // string-table path in step, in both directions.
            _itemContainerStyle.Setters.Add(new Setter {
                Property = IsSelectedProperty,
                Value = new System.Windows.Data.Binding(StringTable.GetCachedText693()) {
                    Mode = BindingMode.TwoWay
                }
            });
            ItemContainerStyle = _itemContainerStyle;
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            // This matches only a collection typed as ObservableCollection<ObservableBase> or a
            // subclass of it. A collection of a derived item type does not match because generic
            // types are invariant, and then no items are subscribed here.
            if (newValue is ObservableCollection<ObservableBase> collection) {
                // подписываемся на PropertyChanged всех элементов новой коллекции
                foreach (ObservableBase item in collection) {
                    item.PropertyChanged += OnItemPropertyChanged;
                }
            }
        }
    }
}
