/*
 * Wraps an observable collection of ObservableBase items for a view, exposing it through
 * RelayCommand properties and a SelectionChanged event. Three commands pass the whole collection
 * to LayoutExtensions helpers and are enabled only while at least one item has IsLoading set. Two
 * others bulk-set IsLoading and IsSelected on every item and then raise SelectionChanged with the
 * new value. The collection is held by reference, so items added or removed later are seen by
 * every later command run and enablement check.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using App.Models;
using App.ViewModels;

namespace ElementSelection
{
	/// <summary>
	/// T must derive from ObservableBase because the commands read and write each item's IsLoading
	/// and IsSelected members.
	/// </summary>
	public class SelectableCollection<T> : App.Models.ViewModelBase where T : ObservableBase
	{
		private ObservableCollection<T> items;

		public SelectableCollection(ObservableCollection<T> collection)
		{
			items = collection;
			// Command and handler names differ: ApplyCommand runs UncheckAll (MoveItemsUp),
			// ResetCommand runs InvertAll (MoveItemsDown), and ToggleCommand runs CheckAll
			// (RemoveSelectedItems). All three share HasSelected, so they are enabled or disabled
			// together.
			ApplyCommand = new RelayCommand(UncheckAll, HasSelected);
			ResetCommand = new RelayCommand(InvertAll, HasSelected);
			ToggleCommand = new RelayCommand(CheckAll, HasSelected);
			// These two have no CanExecute predicate, so they stay enabled even on an empty
			// collection, where they only raise the event.
			SelectAllCommand = new RelayCommand(CheckAllElements);
			ClearSelectionCommand = new RelayCommand(UncheckAllElements);
		}

		/// <summary>
		/// Reads IsLoading on each item; Any stops at the first match and returns false for an
		/// empty collection.
		/// </summary>
		public bool HasSelected(object parameter) => items.Any(m => m.IsLoading);
		/// <summary>
		/// Ignores the command parameter and hands the live collection, not a snapshot, to the
		/// helper.
		/// </summary>
		private void UncheckAll(object parameter)
		{
			LayoutExtensions.MoveItemsUp(items);
		}

		private void InvertAll(object parameter)
		{
			LayoutExtensions.MoveItemsDown(items);
		}

		private void CheckAll(object parameter)
		{
			LayoutExtensions.RemoveSelectedItems(items);
		}

		/// <summary>
		/// Sets IsLoading before IsSelected on each item, then raises SelectionChanged once with
		/// true after the loop, not per item. On any non-empty collection HasSelected then returns
		/// true.
		/// </summary>
		private void CheckAllElements()
		{
			foreach (T item in items)
			{
				item.IsLoading = true;
				item.IsSelected = true;
			}
			RaiseSelectionChanged(true);
		}

		/// <summary>
		/// Clears both flags on every item and raises SelectionChanged once with false. Afterwards
		/// HasSelected returns false, whatever the items held before.
		/// </summary>
		private void UncheckAllElements()
		{
			foreach (T item in items)
			{
				item.IsLoading = false;
				item.IsSelected = false;
			}
			RaiseSelectionChanged(false);
		}

		public event EventHandler<bool> SelectionChanged;
		/// <summary>
		/// A subclass may override this to intercept the notification. The null-conditional invoke
		/// makes the call do nothing when no handler is subscribed.
		/// </summary>
		protected virtual void RaiseSelectionChanged(bool selected)
		{
			SelectionChanged?.Invoke(this, selected);
		}

		/// <summary>
		/// Each flag property below reads and writes its backing field directly, with no change
		/// notification raised by this class.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool isEnabled;

		public bool IsEnabled
		{
			get => isEnabled;
			set => isEnabled = value;
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool isVisible;

		public bool IsVisible
		{
			get => isVisible;
			set => isVisible = value;
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool isLoaded;

		public bool IsLoaded
		{
			get => isLoaded;
			set => isLoaded = value;
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool isReadOnly;

		public bool IsReadOnly
		{
			get => isReadOnly;
			set => isReadOnly = value;
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool isBusy;

		public bool IsBusy
		{
			get => isBusy;
			set => isBusy = value;
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool isExpanded;

		public bool IsExpanded
		{
			get => isExpanded;
			set => isExpanded = value;
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool isDirty;

		public bool IsDirty
		{
			get => isDirty;
			set => isDirty = value;
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool isValid;

		public bool IsValid
		{
			get => isValid;
			set => isValid = value;
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool isActive;

		public bool IsActive
		{
			get => isActive;
			set => isActive = value;
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool isRequired;

		public bool IsRequired
		{
			get => isRequired;
			set => isRequired = value;
		}

		/// <summary>
		/// Assigning one of these command properties replaces the command a bound control uses. The
		/// constructor assigns only Toggle, Apply, Reset, SelectAll and ClearSelection.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Windows.Input.ICommand exportCommand;

		public System.Windows.Input.ICommand ExportCommand
		{
			get => exportCommand;
			set => exportCommand = value;
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Windows.Input.ICommand importCommand;

		public System.Windows.Input.ICommand ImportCommand
		{
			get => importCommand;
			set => importCommand = value;
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Windows.Input.ICommand moveUpCommand;

		public System.Windows.Input.ICommand MoveUpCommand
		{
			get => moveUpCommand;
			set => moveUpCommand = value;
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Windows.Input.ICommand toggleCommand;

		public System.Windows.Input.ICommand ToggleCommand
		{
			get => toggleCommand;
			set => toggleCommand = value;
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Windows.Input.ICommand applyCommand;

		public System.Windows.Input.ICommand ApplyCommand
		{
			get => applyCommand;
			set => applyCommand = value;
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Windows.Input.ICommand resetCommand;

		public System.Windows.Input.ICommand ResetCommand
		{
			get => resetCommand;
			set => resetCommand = value;
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Windows.Input.ICommand selectAllCommand;

		public System.Windows.Input.ICommand SelectAllCommand
		{
			get => selectAllCommand;
			set => selectAllCommand = value;
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Windows.Input.ICommand clearSelectionCommand;

		public System.Windows.Input.ICommand ClearSelectionCommand
		{
			get => clearSelectionCommand;
			set => clearSelectionCommand = value;
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Windows.Input.ICommand moveDownCommand;

		public System.Windows.Input.ICommand MoveDownCommand
		{
			get => moveDownCommand;
			set => moveDownCommand = value;
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Windows.Input.ICommand deleteCommand;

		public System.Windows.Input.ICommand DeleteCommand
		{
			get => deleteCommand;
			set => deleteCommand = value;
		}
	}
}
