/*
 * Adds bulk insertion to ObservableCollection. Items go straight into the backing list in one
 * call. Listeners then get two cached property-change events and a single Reset, instead of one
 * Add event per item.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Resources;

namespace App.Collections
{
    internal static class NotificationArgs
    {
        internal static readonly PropertyChangedEventArgs CountPropertyArgs =
            new PropertyChangedEventArgs(StringTable.GetCachedText696());
        internal static readonly PropertyChangedEventArgs IndexPropertyArgs =
            new PropertyChangedEventArgs(StringTable.GetCachedText697());
        internal static readonly NotifyCollectionChangedEventArgs ResetCollectionArgs =
            new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
    }
    public class RangeObservableCollection<T> : ObservableCollection<T>
    {
        public void AddRange(IEnumerable<T> collection)
        {
            InsertRange(Count, collection);
        }

        public void InsertRange(int index, IEnumerable<T> collection)
        {
            // Null, empty or out-of-range input returns silently rather than throwing. An index
            // equal to Count appends, so with Count 3, InsertRange(3, two items) gives Count 5.
            if (collection is null || !collection.Any() || index < 0 || index > Count)
                return;

            CheckReentrancy();
            // The parameterless ObservableCollection constructor backs Items with a List<T>, and
            // that is what makes List.InsertRange reachable here.
            var itemsCollection = (List<T>)Items;

            itemsCollection.InsertRange(index, collection);
            NotifyPropertyChanged();
            // Reset tells bound views to re-read the whole list, because WPF collection views do
            // not accept Add notifications that carry more than one item.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
        private void NotifyPropertyChanged()
        {
            OnPropertyChanged(NotificationArgs.CountPropertyArgs);
            OnPropertyChanged(NotificationArgs.IndexPropertyArgs);
        }
    }
}
