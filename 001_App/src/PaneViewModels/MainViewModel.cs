/*
 * Keeps an editable list of IPrefixed models taken from an IRowSet, each wrapped in a
 * SettingsEntry for a WPF list, and writes that list back to the row set only in Confirm. The
 * constructor builds every command and routes it to the add, apply, duplicate, import and export
 * helpers, which all work on Items while _rowSet keeps its old list. The "checked" state that the
 * commands test is each entry's IsLoading flag. CloseAction, and for adding and applying
 * ItemFactory and ItemAction, must be assigned before the matching commands run.
 */
namespace PaneViewModels {
	using System;
	using System.Collections.Generic;
	using System.Windows.Input;
	using App.Collections;
	using App.Features;
	using App.FileExtensions;
	using App.Models;
	using App.ViewModels;
	using Diagnostics;
	using Model.Rows;
	using Resources;

	public class MainViewModel: ViewModelBase {
		private ElementSelection.SelectableCollection<WpfDialog.SettingsEntry> _selectableItems;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Windows.Input.ICommand _cancelCommand;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Windows.Input.ICommand _confirmCommand;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Windows.Input.ICommand _exportCommand;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Windows.Input.ICommand _importCommand;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Func<IPrefixed> _itemFactory;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Action<IPrefixed> _itemAction;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Action<bool> _closeAction;

		/// <summary>
		/// The row set that supplies the models and receives them back. Only Confirm assigns its
		/// Items; Import reads a replacement but never stores it here.
		/// </summary>
		private IRowSet _rowSet;

		public RangeObservableCollection<WpfDialog.SettingsEntry> Items {
			get {
				return _items;
			}
			set {
				this.SetProperty<RangeObservableCollection<WpfDialog.SettingsEntry>>(ref _items, value, StringTable.ItemsPropertyName());
			}
		}

		public ElementSelection.SelectableCollection<WpfDialog.SettingsEntry> SelectableItems {
			get {
				return _selectableItems;
			}
			set {
				this.SetProperty<ElementSelection.SelectableCollection<WpfDialog.SettingsEntry>>(ref _selectableItems, value, StringTable.SelectableItemsPropertyName());
			}
		}

		public ICommand CancelCommand {
			get => _cancelCommand;
			set => _cancelCommand = value;
		}

		public ICommand ConfirmCommand {
			get => _confirmCommand;
			set => _confirmCommand = value;
		}

		public ICommand ExportCommand {
			get => _exportCommand;
			set => _exportCommand = value;
		}

		public ICommand ImportCommand {
			get => _importCommand;
			set => _importCommand = value;
		}

		/// <summary>
		/// Called by AddItem to produce a new model; a null result adds nothing.
		/// </summary>
		public System.Func<IPrefixed> ItemFactory {
			get => _itemFactory;
			set => _itemFactory = value;
		}

		/// <summary>
		/// Gets the model of the single checked entry in ApplySelected. The entry then reloads from
		/// that model, so whatever the action changed shows in the list.
		/// </summary>
		public System.Action<IPrefixed> ItemAction {
			get => _itemAction;
			set => _itemAction = value;
		}

		/// <summary>
		/// Gets true after Confirm has written the list back and false on Cancel. ItemsWindow fills
		/// it with its own Close when it is still null.
		/// </summary>
		public System.Action<bool> CloseAction {
			get => _closeAction;
			set => _closeAction = value;
		}

		/// <summary>
		/// Created at its declaration, so it already exists when the constructor body adds to it
		/// through Items.
		/// </summary>
		private RangeObservableCollection<WpfDialog.SettingsEntry> _items = new RangeObservableCollection<WpfDialog.SettingsEntry>();

		/// <summary>
		/// A null rowSet.Items counts as an empty list. Models go to SettingsEntry as they are
		/// here, whereas LoadFrom passes deep clones.
		/// </summary>
		public MainViewModel(IRowSet rowSet) {
			_rowSet = rowSet;
			List<IPrefixed> models = rowSet.Items;
			if (models == null) models = new List<IPrefixed>();
			foreach (IPrefixed model in models) {
				WpfDialog.SettingsEntry entry = new WpfDialog.SettingsEntry(model);
				Items.Add(entry);
			}
			SelectableItems = new ElementSelection.SelectableCollection<WpfDialog.SettingsEntry>(Items) {
				IsEnabled = true,
				IsVisible = true,
				IsLoaded = true,
				IsReadOnly = true,
				IsBusy = true,
				IsExpanded = true,
				IsDirty = true,
				IsValid = true
			};
			// SelectableItems.ExportCommand adds an item, ImportCommand applies the checked entry
			// and MoveUpCommand duplicates checked entries. The predicates enable the last two
			// only when their checked-count rule holds.
			SelectableItems.ExportCommand = new RelayCommand(new System.Action(AddItem));
			SelectableItems.ImportCommand = new RelayCommand(new Action<object>(ApplySelected), new System.Predicate<object>(CanApplySelected));
			SelectableItems.MoveUpCommand = new RelayCommand(new Action<object>(DuplicateSelected), new System.Predicate<object>(CanDuplicateSelected));
			ConfirmCommand = new RelayCommand(new System.Action(Confirm));
			CancelCommand = new RelayCommand(new System.Action(Cancel));
			ExportCommand = new RelayCommand(new System.Action(Export));
			ImportCommand = new RelayCommand(new System.Action(Import));
		}

		private void AddItem() {
			IPrefixed model = ItemFactory.Invoke();
			if (model != null) Items.Add(new WpfDialog.SettingsEntry(model));
		}

		/// <summary>
		/// Applies to the first entry whose IsLoading is true. Run through the command,
		/// CanApplySelected has already made sure exactly one such entry exists.
		/// </summary>
		private void ApplySelected(object parameter) {
			WpfDialog.SettingsEntry entry = System.Linq.Enumerable.FirstOrDefault<WpfDialog.SettingsEntry>((System.Collections.Generic.IEnumerable<WpfDialog.SettingsEntry>) Items, DelegateCache.FirstCheckedFilter ?? (DelegateCache.FirstCheckedFilter = new System.Func<WpfDialog.SettingsEntry, bool>(DelegateCache.Instance.IsCheckedForFirst)));
			ItemAction.Invoke(entry.Source);
			entry.ReloadFromSource();
		}

		/// <summary>
		/// Enabled only when exactly one entry is checked: with 0 or 2 checked the command is
		/// disabled.
		/// </summary>
		private bool CanApplySelected(object parameter) {
			System.Collections.Generic.IEnumerable<WpfDialog.SettingsEntry> checkedEntries = System.Linq.Enumerable.Where<WpfDialog.SettingsEntry>((System.Collections.Generic.IEnumerable<WpfDialog.SettingsEntry>) Items, DelegateCache.CheckedCountFilter ?? (DelegateCache.CheckedCountFilter = new System.Func<WpfDialog.SettingsEntry, bool>(DelegateCache.Instance.IsCheckedForCount)));
			return System.Linq.Enumerable.Count<WpfDialog.SettingsEntry>(checkedEntries) == 1;
		}

		/// <summary>
		/// The checked entries are copied to a list first because the loop inserts into Items.
		/// Enumerating the lazy Where while Items changes would break the enumeration.
		/// </summary>
		private void DuplicateSelected(object parameter) {
			System.Collections.Generic.IEnumerable<WpfDialog.SettingsEntry> checkedEntries = System.Linq.Enumerable.Where<WpfDialog.SettingsEntry>((System.Collections.Generic.IEnumerable<WpfDialog.SettingsEntry>) Items, DelegateCache.CheckedListFilter ?? (DelegateCache.CheckedListFilter = new System.Func<WpfDialog.SettingsEntry, bool>(DelegateCache.Instance.IsCheckedForList)));
			System.Collections.Generic.List<WpfDialog.SettingsEntry> selected = System.Linq.Enumerable.ToList<WpfDialog.SettingsEntry>(checkedEntries);
			if (selected.Count <= 0) {
				return ;
			}
			foreach (WpfDialog.SettingsEntry original in selected) {
				WpfDialog.SettingsEntry copy = new WpfDialog.SettingsEntry(Cloner.DeepClone<IPrefixed>(original.Source));
				// The copy's name is the original name plus a suffix, and it is also written into
				// the cloned model's Prefix. The checked flag moves from the original to the copy,
				// so a second duplicate acts on the copies.
				copy.Name = original.Name + StringTable.CopySuffix();
				copy.IsLoading = original.IsLoading;
				copy.Source.Prefix = copy.Name;
				original.IsLoading = false;
				// The index is looked up on every pass because earlier inserts shift positions.
				// With A and B checked at 0 and 1, A' goes to 1, B moves to 2 and B' goes to 3,
				// giving A, A', B, B'.
				System.Int32 index = Items.IndexOf(original);
				Items.Insert(index + 1, copy);
			}
		}

		/// <summary>
		/// Enabled when at least one entry is checked.
		/// </summary>
		private bool CanDuplicateSelected(object parameter) {
			return System.Linq.Enumerable.Any<WpfDialog.SettingsEntry>(Items, DelegateCache.AnyCheckedFilter ?? (DelegateCache.AnyCheckedFilter = new System.Func<WpfDialog.SettingsEntry, bool>(DelegateCache.Instance.IsCheckedForAny)));
		}

		/// <summary>
		/// Replaces the row set's list with the entries' Source models in their current list order,
		/// then closes with true.
		/// </summary>
		private void Confirm() {
			_rowSet.Items = System.Linq.Enumerable.ToList<IPrefixed>(System.Linq.Enumerable.Select<WpfDialog.SettingsEntry, IPrefixed>(Items, DelegateCache.ToModel ?? (DelegateCache.ToModel = new System.Func<WpfDialog.SettingsEntry, IPrefixed>(DelegateCache.Instance.GetModel))));
			CloseAction.Invoke(true);
		}

		/// <summary>
		/// Closes with false and leaves _rowSet.Items as it was.
		/// </summary>
		private void Cancel() {
			CloseAction.Invoke(false);
		}

		/// <summary>
		/// Exports a deep clone of _rowSet, which holds the last confirmed list, not unconfirmed
		/// edits in Items. It is written as a one-object list, and an empty path writes nothing.
		/// </summary>
		private void Export() {
			IRowSet copy = Cloner.DeepClone<IRowSet>(_rowSet);
			string path = ListViewAndDialogExtensions.ShowSaveFileDialog(StringTable.ConfigFileFilter());
			if (!string.IsNullOrEmpty(path)) FileUtils.WriteObjects(new System.Collections.Generic.List<object>() {
				copy
			}
			, path, true, true);
		}

		/// <summary>
		/// The first object in the file must be an IRowSet of exactly the same runtime type as
		/// _rowSet, so a subclass also counts as a mismatch. On failure a dialog is shown and Items
		/// stays unchanged. On success only Items is replaced, and Confirm still has to commit it.
		/// </summary>
		private void Import() {
			string path = ListViewAndDialogExtensions.ShowOpenFileDialog(StringTable.ConfigFileFilter());
			if (string.IsNullOrEmpty(path)) return ;
			System.Collections.Generic.List<object> objects = FileUtils.ReadObjects(path, true);
			object first = objects == null ? null : System.Linq.Enumerable.FirstOrDefault<object>(objects);
			IRowSet imported = first as IRowSet;
			if (imported == null) {
				Autodesk.Revit.UI.TaskDialog.Show(StringTable.ImportErrorTitle(), StringTable.InvalidFileMessage());
				return ;
			}
			if (imported.GetType() != _rowSet.GetType()) {
				Autodesk.Revit.UI.TaskDialog.Show(StringTable.ImportErrorTitle(), StringTable.TypeMismatchPrefix() + imported.GetType().Name + StringTable.TypeMismatchMiddle() + _rowSet.GetType().Name + StringTable.TypeMismatchSuffix());
				return ;
			}
			LoadFrom(imported);
		}

		/// <summary>
		/// Clears the list and then adds entries around deep clones of the imported models. A null
		/// rowSet.Items leaves the list empty.
		/// </summary>
		private void LoadFrom(IRowSet rowSet) {
			Items.Clear();
			if (rowSet.Items != null) Items.AddRange(System.Linq.Enumerable.Select<IPrefixed, WpfDialog.SettingsEntry>(rowSet.Items, DelegateCache.ToItem ?? (DelegateCache.ToItem = new System.Func<IPrefixed, WpfDialog.SettingsEntry>(DelegateCache.Instance.CreateItem))));
		}

		/// <summary>
		/// Creates each LINQ delegate once, on first use, and keeps it in a static field so later
		/// calls reuse it. The four filter methods all test IsLoading.
		/// </summary>
		[System.Serializable]
		private sealed class DelegateCache {
			public static System.Func<WpfDialog.SettingsEntry, bool> FirstCheckedFilter;

			public static System.Func<WpfDialog.SettingsEntry, bool> CheckedCountFilter;

			public static System.Func<WpfDialog.SettingsEntry, bool> CheckedListFilter;

			public static System.Func<WpfDialog.SettingsEntry, bool> AnyCheckedFilter;

			public static System.Func<WpfDialog.SettingsEntry, IPrefixed> ToModel;

			public static System.Func<IPrefixed, WpfDialog.SettingsEntry> ToItem;

			public static readonly DelegateCache Instance = new DelegateCache();

			public DelegateCache() {
			}

			internal bool IsCheckedForFirst(WpfDialog.SettingsEntry entry) => entry.IsLoading;

			internal bool IsCheckedForCount(WpfDialog.SettingsEntry entry) => entry.IsLoading;

			internal bool IsCheckedForList(WpfDialog.SettingsEntry entry) => entry.IsLoading;

			internal bool IsCheckedForAny(WpfDialog.SettingsEntry entry) => entry.IsLoading;

			internal IPrefixed GetModel(WpfDialog.SettingsEntry entry) => entry.Source;

			internal WpfDialog.SettingsEntry CreateItem(IPrefixed model) => new WpfDialog.SettingsEntry(Cloner.DeepClone<IPrefixed>(model));
		}
	}
}
