/*
 * Keeps a list whose items can arrive as a batch: AddRange appends through InsertRange, which puts
 * the whole batch into the backing list in one step and then raises the count and indexer property
 * notifications and one Reset collection notification, instead of one Add event per item.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using App.Strings;

namespace App.Collections
{
    /// <summary>
    /// 複数一括の要素追加に対応した ObservableCollection
    /// </summary>
    public class RangeObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>コレクションの末尾に要素を追加する。</summary>
        public void AddRange(IEnumerable<T> items)
            => InsertRange(this.Count, items);

        /// <summary>指定位置に要素を挿入する。</summary>
        public void InsertRange(int index, IEnumerable<T> items)
        {
            // Bad input is dropped silently: null or empty items, a negative index, or an index
            // past Count; an index equal to Count appends.
            if (!(items != null && items.Any() && index >= 0) || index > this.Count) return;

            CheckReentrancy();

            // Writing to Items directly skips InsertItem, so no per-item events fire.
            var list = (List<T>)Items;
            list.InsertRange(index, items);

            OnModified();
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private void OnModified()
        {
            OnPropertyChanged(CollectionEventArgs.CountChangedArgs);
            OnPropertyChanged(CollectionEventArgs.IndexerChangedArgs);
        }
    }

    internal static class CollectionEventArgs
    {
        internal static readonly PropertyChangedEventArgs CountChangedArgs =
            new PropertyChangedEventArgs(StringTable.CachedString711());

        internal static readonly PropertyChangedEventArgs IndexerChangedArgs =
            new PropertyChangedEventArgs(StringTable.CachedString712());

        internal static readonly NotifyCollectionChangedEventArgs ResetArgs =
            new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
    }
}
