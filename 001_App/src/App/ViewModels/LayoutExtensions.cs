/*
 * Gives controls a default height, and moves or removes the items whose IsLoading flag is set in
 * observable collections.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;
using App.Models;
using Models2;

namespace App.ViewModels;

public static class LayoutExtensions
{
	/// <summary>
	/// An explicitly set height is kept, and only the unset NaN default becomes IconSize.
	/// </summary>
	public static void ApplyHeight(this Control control, ScreenMetrics metrics)
	{
		control.Height = double.IsNaN(control.Height) ? metrics.IconSize : control.Height;
	}

	public static void MoveItemsDown<T>(this ObservableCollection<T> items) where T : ObservableBase
	{
		// Walking from the end shifts a block of flagged items down one place and keeps their
		// order. A flagged last item makes the method return before anything moves.
		for (int i = items.Count - 1; i >= 0; i--)
		{
			var item = items[i];
			if (item.IsLoading)
			{
				if (i == items.Count - 1)
				{
					return;
				}
				items.Move(i, i + 1);
			}
		}
	}

	public static void MoveItemsUp<T>(this ObservableCollection<T> items) where T : ObservableBase
	{
		// A flagged first item makes the method return before any move.
		for (int i = 0; i < items.Count; i++)
		{
			var item = items[i];
			if (item.IsLoading)
			{
				if (i == 0)
				{
					return;
				}
				items.Move(i, i - 1);
			}
		}
	}

	public static void RemoveSelectedItems<T>(this ObservableCollection<T> items) where T : ObservableBase
	{
		// Removing from the end keeps the indexes of items not yet visited valid.
		for (int i = items.Count - 1; i >= 0; i--)
		{
			var item = items[i];
			if (item.IsLoading)
			{
				items.RemoveAt(i);
			}
		}
	}
}
