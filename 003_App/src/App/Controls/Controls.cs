/*
 * Supplies WPF controls for a list-and-tree selection UI. The DataGrid column subclasses and the
 * button only add bindable dependency properties, and the stack panel makes BringIndexIntoView
 * public. SyncSelectionListView mirrors its selection into each item's IsBusy and copies IsReady
 * across selected items. SelectableTreeView runs its own Ctrl/Shift click selection over the
 * MainViewModel's flat AllTreeItems list. SearchBox forwards typing and shortcuts to that view
 * model.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Shapes;
using App.Features;
using App.Models;
using App.Ui;
using Contouring.Text;

namespace App.Controls;

public sealed class BindableCheckBoxColumn : DataGridCheckBoxColumn
{
	/// <summary>
	/// All three column classes register properties under the same two StringTable names.
	/// Registration is keyed by owner type as well, so each class gets its own separate properties.
	/// The defaults are StringTable.GetString1() and false.
	/// </summary>
	public static readonly DependencyProperty BoundTextProperty = DependencyProperty.Register(StringTable.Text637(), typeof(string), typeof(BindableCheckBoxColumn), new PropertyMetadata(StringTable.GetString1()));

	public static readonly DependencyProperty BoundFlagProperty = DependencyProperty.Register(StringTable.Text638(), typeof(bool), typeof(BindableCheckBoxColumn), new PropertyMetadata(false));

	public string BoundText
	{
		get
		{
			return (string)GetValue(BoundTextProperty);
		}
		set
		{
			SetValue(BoundTextProperty, value);
		}
	}

	public bool BoundFlag
	{
		get
		{
			return (bool)GetValue(BoundFlagProperty);
		}
		set
		{
			SetValue(BoundFlagProperty, value);
		}
	}
}
public sealed class BindableTemplateColumn : DataGridTemplateColumn
{
	public static readonly DependencyProperty CellLabelProperty = DependencyProperty.Register(StringTable.Text637(), typeof(string), typeof(BindableTemplateColumn), new PropertyMetadata(StringTable.GetString1()));

	public static readonly DependencyProperty CellEnabledProperty = DependencyProperty.Register(StringTable.Text638(), typeof(bool), typeof(BindableTemplateColumn), new PropertyMetadata(false));

	public string CellLabel
	{
		get
		{
			return (string)GetValue(CellLabelProperty);
		}
		set
		{
			SetValue(CellLabelProperty, value);
		}
	}

	public bool CellEnabled
	{
		get
		{
			return (bool)GetValue(CellEnabledProperty);
		}
		set
		{
			SetValue(CellEnabledProperty, value);
		}
	}
}
public sealed class BindableTextColumn : DataGridTextColumn
{
	public static readonly DependencyProperty ColumnLabelProperty = DependencyProperty.Register(StringTable.Text637(), typeof(string), typeof(BindableTextColumn), new PropertyMetadata(StringTable.GetString1()));

	public static readonly DependencyProperty ColumnActiveProperty = DependencyProperty.Register(StringTable.Text638(), typeof(bool), typeof(BindableTextColumn), new PropertyMetadata(false));

	public string ColumnLabel
	{
		get
		{
			return (string)GetValue(ColumnLabelProperty);
		}
		set
		{
			SetValue(ColumnLabelProperty, value);
		}
	}

	public bool ColumnActive
	{
		get
		{
			return (bool)GetValue(ColumnActiveProperty);
		}
		set
		{
			SetValue(ColumnActiveProperty, value);
		}
	}
}
public class SelectableButton : System.Windows.Controls.Button
{
	public static readonly DependencyProperty SelectedFlagProperty = DependencyProperty.RegisterAttached(StringTable.Text639(), typeof(bool), typeof(SelectableButton), new UIPropertyMetadata(false));

	public bool SelectedFlag
	{
		get
		{
			return (bool)GetValue(SelectedFlagProperty);
		}
		set
		{
			SetValue(SelectedFlagProperty, value);
		}
	}
}
public class IndexScrollingStackPanel : System.Windows.Controls.VirtualizingStackPanel
{
	public void ScrollIndexIntoView(int index)
	{
		BringIndexIntoView(index);
	}
}
public class SyncSelectionListView : ListView
{
	private bool _isUpdatingSelection = false;

	/// <summary>
	/// Set while IsReady is being copied across selected items, so that the PropertyChanged
	/// callbacks this raises don't start another round of copying.
	/// </summary>
	private bool _isUpdatingChildren = false;

	public SyncSelectionListView()
	{
		base.SelectionMode = SelectionMode.Extended;
		SetBindingToSelectedItems();
		base.SelectionChanged += SyncSelectionListView_SelectionChanged;
	}

	/// <summary>
	/// Selecting an item sets its IsBusy and subscribes to its changes. Deselecting clears IsBusy
	/// and unsubscribes. Items that aren't ViewModelBase are skipped.
	/// </summary>
	private void SyncSelectionListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		if (!_isUpdatingSelection)
		{
			_isUpdatingSelection = true;
			try
			{
				foreach (object added in e.AddedItems)
				{
					ViewModelBase addedItem = added as ViewModelBase;
					if (addedItem != null)
					{
						addedItem.IsBusy = true;
						addedItem.PropertyChanged += OnItemPropertyChanged;
					}
				}
				foreach (object removed in e.RemovedItems)
				{
					ViewModelBase removedItem = removed as ViewModelBase;
					if (removedItem != null)
					{
						removedItem.IsBusy = false;
						removedItem.PropertyChanged -= OnItemPropertyChanged;
					}
				}
			}
			finally
			{
				_isUpdatingSelection = false;
			}
		}
	}

	/// <summary>
	/// Reacts only to the property named by StringTable.Text640(), and only on an item that is
	/// currently selected. That item's IsReady is then copied to every other selected item.
	/// </summary>
	private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs args)
	{
		if (!_isUpdatingChildren && args.PropertyName == StringTable.Text640())
		{
			ViewModelBase changedItem = sender as ViewModelBase;
			if (changedItem != null && this.SelectedItems.Contains(changedItem))
			{
				_isUpdatingChildren = true;
				try
				{
					foreach (ViewModelBase item in this.SelectedItems.Cast<ViewModelBase>())
					{
						if (item != changedItem)
						{
							item.IsReady = changedItem.IsReady;
						}
					}
				}
				finally
				{
					_isUpdatingChildren = false;
				}
			}
		}
	}

	/// <summary>
	/// Each item container stretches horizontally and two-way binds IsSelected to the item property
	/// named by StringTable.Text641(). This makes the selection and that property follow each
	/// other.
	/// </summary>
	private void SetBindingToSelectedItems()
	{
		Style itemContainerStyle = new Style(typeof(ListViewItem));
		itemContainerStyle.Setters.Add(new Setter(System.Windows.Controls.Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Stretch));
		itemContainerStyle.Setters.Add(new Setter(ListBoxItem.IsSelectedProperty, new Binding(StringTable.Text641())
		{
			Mode = BindingMode.TwoWay
		}));
		base.ItemContainerStyle = itemContainerStyle;
	}

	/// <summary>
	/// Subscribes every item already in the new source, but only when the source is exactly
	/// ObservableCollection&lt;ViewModelBase&gt;. Generic classes are invariant, so a collection of
	/// a derived item type doesn't match.
	/// </summary>
	protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
	{
		base.OnItemsSourceChanged(oldValue, newValue);
		if (newValue is ObservableCollection<ViewModelBase> collection)
		{
			foreach (ViewModelBase item in collection)
			{
				item.PropertyChanged += OnItemPropertyChanged;
			}
		}
	}
}
public class SelectableTreeView : TreeView
{
	public static readonly DependencyProperty ClickSelectableProperty = DependencyProperty.RegisterAttached(StringTable.Text642(), typeof(bool), typeof(SelectableTreeView));

	/// <summary>
	/// Anchor for Shift range selection: either the last node toggled or the end of the last
	/// selected range.
	/// </summary>
	private TreeNode _lastSelectedItem;

	/// <summary>
	/// Taken once from the data context on the first click and reused afterwards. Range selection
	/// follows the order of this list.
	/// </summary>
	private List<TreeNode> _loadedItems;

	public SelectableTreeView()
	{
		base.Style = ViewHelpers.LoadSecondaryStyle();
		base.ItemContainerStyle = ViewHelpers.LoadPrimaryStyle();
		SetValue(System.Windows.Controls.VirtualizingStackPanel.IsVirtualizingProperty, true);
		SetValue(System.Windows.Controls.VirtualizingStackPanel.VirtualizationModeProperty, VirtualizationMode.Standard);
	}

	/// <summary>
	/// Clicks that land directly on a Shape, Grid or Border are ignored. Otherwise, if the clicked
	/// element's DataContext is a TreeNode, that node is selected.
	/// </summary>
	protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
	{
		base.OnPreviewMouseDown(e);
		if (e.OriginalSource is Shape || e.OriginalSource is Grid || e.OriginalSource is Border)
		{
			return;
		}
		TreeNode node = ((FrameworkElement)e.OriginalSource).DataContext as TreeNode;
		if (node != null)
		{
			PerformSelection(node);
		}
	}

	public static bool GetClickSelectable(UIElement element)
	{
		return (bool)element.GetValue(ClickSelectableProperty);
	}

	/// <summary>
	/// Without Ctrl, all nodes are cleared first, so a plain click leaves only the clicked node
	/// set. With Ctrl, the click toggles that node and keeps the rest. Shift with an anchor sets
	/// the whole range instead, and an empty range stops right after the clearing.
	/// </summary>
	private void PerformSelection(TreeNode node)
	{
		if (_loadedItems == null)
		{
			_loadedItems = (base.DataContext as MainViewModel).AllTreeItems;
		}
		if (!WpfExtensions.IsControlKeyDown())
		{
			_loadedItems.ForEach(delegate(TreeNode item)
			{
				item.IsBusy = false;
			});
		}
		if (WpfExtensions.IsShiftKeyDown() && _lastSelectedItem != null)
		{
			List<TreeNode> list = GetItemsBetween(_lastSelectedItem, node);
			if (!list.Any())
			{
				return;
			}
			list.ForEach(delegate(TreeNode item)
			{
				item.IsBusy = true;
			});
			// The new anchor is the range item with the higher list index, which may not be the
			// clicked node.
			_lastSelectedItem = list.LastOrDefault();
		}
		else
		{
			node.IsBusy = !node.IsBusy;
			_lastSelectedItem = node;
		}
	}

	private List<TreeNode> GetItemsBetween(TreeNode start, TreeNode end)
	{
		int startIndex = _loadedItems.IndexOf(start);
		int endIndex = _loadedItems.IndexOf(end);
		// Example: start index 5 and end index 2 give first 2 and count 4, so items 2..5. If only
		// one node is found (the other is -1), the result is just that node. If neither is found,
		// the result is empty.
		int firstIndex = (((startIndex <= endIndex && startIndex != -1) || endIndex == -1) ? startIndex : endIndex);
		int count = ((startIndex > endIndex) ? (startIndex - endIndex + 1) : (endIndex - startIndex + 1));
		if (startIndex == -1 && endIndex == -1)
		{
			count = 0;
		}
		else if (startIndex == -1 || endIndex == -1)
		{
			count = 1;
		}
		if (count <= 0)
		{
			return new List<TreeNode>();
		}
		return _loadedItems.GetRange(firstIndex, count);
	}
}
public partial class SearchBox : System.Windows.Controls.UserControl
{
	public SearchBox()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Search is deferred for empty or whitespace text and for text of three or more characters.
	/// One or two non-blank characters, such as "ab", trigger nothing.
	/// </summary>
	private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
	{
		string text = (sender as System.Windows.Controls.TextBox)?.Text;
		if (!string.IsNullOrWhiteSpace(text) && text.Length < 3)
		{
			return;
		}
		(base.DataContext as MainViewModel).DeferSearch();
	}

	private void SearchBox_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
	{
		if (e.Key == Key.Escape)
		{
			(sender as System.Windows.Controls.TextBox).Text = StringTable.GetString1();
			(base.DataContext as MainViewModel).DeferSearch();
		}
	}

	/// <summary>
	/// Ctrl+A selects all and Space tags the selection. The two checks are independent of each
	/// other.
	/// </summary>
	private void SelectionShortcuts_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
	{
		if (e.Key == Key.A && Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
		{
			(base.DataContext as MainViewModel).SelectAll();
		}
		if (e.Key == Key.Space)
		{
			(base.DataContext as MainViewModel).TagAllSelected();
		}
	}
}
