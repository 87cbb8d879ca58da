/*
 * Adds bulk insertion to ObservableCollection by inserting a whole sequence into the backing list
 * in one step. It then raises one indexer change, one Count change and a single Reset collection
 * notification, instead of one Add event per item. Shared static event-argument instances supply
 * the two property notifications.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Contouring.Text;

namespace App.Collections
{
	internal static class NotificationArgs
	{
		internal static readonly PropertyChangedEventArgs ItemIndexerChangedArgs = new PropertyChangedEventArgs(StringTable.Text644());

		internal static readonly PropertyChangedEventArgs CountChangedArgs = new PropertyChangedEventArgs(StringTable.Text645());

		internal static readonly NotifyCollectionChangedEventArgs CollectionResetArgs = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
	}
	public class RangeObservableCollection<T> : System.Collections.ObjectModel.ObservableCollection<T>
	{
		public void AddRange(IEnumerable<T> items)
		{
			InsertRange2(base.Count, items);
		}

		/// <summary>
		/// Returns without notifying for null or empty input or an index outside 0..Count. For
		/// example, with Count 3, index 3 appends and index 4 does nothing.
		/// </summary>
		public void InsertRange2(int startIndex, IEnumerable<T> items)
		{
			if (items == null || !items.Any() || startIndex < 0 || startIndex > base.Count)
			{
				return;
			}
			CheckReentrancy();
			((List<T>)Items).InsertRange(startIndex, items);
			RaiseCountAndIndexerChanged();
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		private void RaiseCountAndIndexerChanged()
		{
			OnPropertyChanged(NotificationArgs.ItemIndexerChangedArgs);
			OnPropertyChanged(NotificationArgs.CountChangedArgs);
		}
	}
}
