/*
 * Presents ribbon commands as a grouped, sorted, searchable WPF list. From it the user can mark
 * rows, remove the marked commands from the ribbon, save or load ribbon data through a file, and
 * run a single command. The constructor builds one LookupNames row per ribbon item via _Selected,
 * wraps Items in a default collection view with two grouping levels and FilterItem as its filter,
 * and assigns a handler to each command property. Selection handlers keep SelectedItems, each
 * row's _isSelect flag and the two visibility properties in step, then refresh group check states
 * found in the tree. Remove and load go through KnownValues.ConstantGroup.OperationWithArgs with
 * the browser event id; a load subscribes OnRibbonChanged, which unsubscribes itself and
 * reconciles Items and SelectedMethods with the ribbon. EnumChoice pairs a ScheduleSort with its
 * display name and a check flag.
 */
using App.FormHelpers;
using App.Options;
using App.Scheduling;
using App.Strings;
using AssemblyHooks;
using Descriptions;
using Documents;
using ElementFiltering;
using FileRecords;
using Mvvm;
using RevitToolsCore;
using ScriptDescriptors;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Visuals;

namespace App.Ribbon.Browser
{
	public partial class RibbonBrowserViewModel2 : ViewModelBase
	{
		/// <summary>
		/// Default view over Items; it carries the grouping, sorting and filter set up in the
		/// constructor.
		/// </summary>
		private ICollectionView _dllView;

		/// <summary>
		/// Rows built from the ribbon; RemoveSelected and OnRibbonChanged drop rows from it by
		/// method.
		/// </summary>
		private ObservableCollection<LookupNames> _selecteds;

		/// <summary>
		/// Set by NoResultVisibilityCheck together with _noResultSelectedVisibility, to the
		/// opposite value.
		/// </summary>
		private Visibility _noResultVisibility;

		private Visibility _noResultSelectedVisibility;

		private string _searchAll;

		/// <summary>
		/// Rows the user has marked; SelectItem checks Contains before adding, so marking a row
		/// twice does not duplicate it.
		/// </summary>
		private ObservableCollection<LookupNames> _allSelecteds;

		/// <summary>
		/// Tree whose GroupItem descendants are rescanned to refresh group check states after
		/// changes that span many groups.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private TreeView _treeSelecteds;

		/// <summary>
		/// Event id passed to OperationWithArgs for remove and load; running a command uses the
		/// separate run event id.
		/// </summary>
		private Guid _eventID;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ICommand _selectCommand;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ICommand _deselectCommand;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ICommand _selectGroupCommand;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ICommand _deselectGroupCommand;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ICommand _selectAllCommand;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ICommand _deselectAllCommand;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ICommand _applyCommand;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ICommand _clearCommand;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ICommand _saveCommand;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ICommand _loadReplaceCommand;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ICommand _loadAppendCommand;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ICommand _runCommand;

		private TreeView _TreeSelecteds
		{
			get => _treeSelecteds;
			set => _treeSelecteds = value;
		}

		public ICollectionView ItemsView
		{
			get
			{
				return _dllView;
			}
			set
			{
				_dllView = value;
				OnPropertyChanged(StringTable.ItemsViewProperty());
			}
		}

		public ObservableCollection<LookupNames> Items
		{
			get
			{
				return _selecteds;
			}
			set
			{
				_selecteds = value;
				OnPropertyChanged(StringTable.ItemsProperty());
			}
		}

		public Visibility EmptyHintVisibility
		{
			get
			{
				return _noResultVisibility;
			}
			set
			{
				_noResultVisibility = value;
				OnPropertyChanged(StringTable.EmptyHintVisibilityProperty());
			}
		}

		public Visibility ContentVisibility
		{
			get
			{
				return _noResultSelectedVisibility;
			}
			set
			{
				_noResultSelectedVisibility = value;
				OnPropertyChanged(StringTable.ContentVisibilityProperty());
			}
		}

		/// <summary>
		/// The setter raises the change notification and nothing more; FilterItem reads the value
		/// on each evaluation, and SetAllSelected uses it to decide whether to honor each row's
		/// _Filt.
		/// </summary>
		public string FilterText
		{
			get
			{
				return _searchAll;
			}
			set
			{
				_searchAll = value;
				OnPropertyChanged(StringTable.FilterTextProperty());
			}
		}

		public ObservableCollection<LookupNames> SelectedItems
		{
			get
			{
				return _allSelecteds;
			}
			set
			{
				_allSelecteds = value;
				OnPropertyChanged(StringTable.SelectedItemsProperty());
			}
		}

		public List<MethodInfo> SelectedMethods
		{
			get => _isSelected;
			set => _isSelected = value;
		}

		public ICommand SelectCommand
		{
			get => _selectCommand;
			set => _selectCommand = value;
		}

		public ICommand DeselectCommand
		{
			get => _deselectCommand;
			set => _deselectCommand = value;
		}

		public ICommand SelectGroupCommand
		{
			get => _selectGroupCommand;
			set => _selectGroupCommand = value;
		}

		public ICommand DeselectGroupCommand
		{
			get => _deselectGroupCommand;
			set => _deselectGroupCommand = value;
		}

		public ICommand SelectAllCommand
		{
			get => _selectAllCommand;
			set => _selectAllCommand = value;
		}

		public ICommand DeselectAllCommand
		{
			get => _deselectAllCommand;
			set => _deselectAllCommand = value;
		}

		public ICommand ApplyCommand
		{
			get => _applyCommand;
			set => _applyCommand = value;
		}

		public ICommand ClearCommand
		{
			get => _clearCommand;
			set => _clearCommand = value;
		}

		public ICommand SaveCommand
		{
			get => _saveCommand;
			set => _saveCommand = value;
		}

		public ICommand LoadReplaceCommand
		{
			get => _loadReplaceCommand;
			set => _loadReplaceCommand = value;
		}

		public ICommand LoadAppendCommand
		{
			get => _loadAppendCommand;
			set => _loadAppendCommand = value;
		}

		public ICommand RunCommand
		{
			get => _runCommand;
			set => _runCommand = value;
		}

		/// <summary>
		/// Takes the tree used for group refreshes. Commands map to handlers as follows:
		/// ApplyCommand and ClearCommand mark and unmark one row, SaveCommand and
		/// LoadReplaceCommand a leaf group, LoadAppendCommand and RunCommand a group of subgroups,
		/// SelectCommand removes marked commands, DeselectCommand clears marks, SelectGroupCommand
		/// saves, DeselectGroupCommand and SelectAllCommand load with replace and append, and
		/// DeselectAllCommand runs a row.
		/// </summary>
		public RibbonBrowserViewModel2(TreeView a)
		{
			_TreeSelecteds = a;
			_eventID = KnownValues.ConstantGroup.Ids.BrowserEventId;
			SelectedItems = new ObservableCollection<LookupNames>();
			EmptyHintVisibility = Visibility.Collapsed;
			ContentVisibility = Visibility.Visible;
			ApplyCommand = new DelegateCommand(new Action<object>(SelectItem), x => true);
			ClearCommand = new DelegateCommand(new Action<object>(DeselectItem), x => true);
			SaveCommand = new DelegateCommand(new Action<object>(SelectGroup), x => true);
			LoadReplaceCommand = new DelegateCommand(new Action<object>(DeselectGroup), x => true);
			LoadAppendCommand = new DelegateCommand(new Action<object>(SelectNestedGroup), x => true);
			RunCommand = new DelegateCommand(new Action<object>(DeselectNestedGroup), x => true);
			SelectCommand = new DelegateCommand(new Action(RemoveSelected));
			DeselectCommand = new DelegateCommand(new Action(ClearSelection));
			SelectGroupCommand = new DelegateCommand(new Action(SaveToFile));
			DeselectGroupCommand = new DelegateCommand(new Action(LoadReplace));
			SelectAllCommand = new DelegateCommand(new Action(LoadAppend));
			DeselectAllCommand = new DelegateCommand(new Action<object>(RunItem), x => true);
			// The same list seeds both Items and SelectedMethods, so the two start in step with
			// the ribbon.
			List<LookupNames> all = _Selected();
			Items = new ObservableCollection<LookupNames>(all);
			// Holds one entry per distinct method. OnRibbonChanged trims it by method alongside
			// Items.
			SelectedMethods = all.Select(x => x._Method).Distinct().ToList();
			ItemsView = CollectionViewSource.GetDefaultView(Items);
			// Two grouping levels: top groups hold subgroups, which hold rows; SelectGroup and
			// SelectNestedGroup rely on this shape when they cast group contents.
			ItemsView.GroupDescriptions.Add(new PropertyGroupDescription(StringTable.GroupProperty()));
			ItemsView.GroupDescriptions.Add(new PropertyGroupDescription(StringTable.SubGroupProperty()));
			ItemsView.SortDescriptions.Add(new SortDescription(StringTable.GroupProperty(), ListSortDirection.Ascending));
			ItemsView.SortDescriptions.Add(new SortDescription(StringTable.SubGroupProperty(), ListSortDirection.Ascending));
			// Third sort key orders rows within a subgroup.
			ItemsView.SortDescriptions.Add(new SortDescription(StringTable.Text119(), ListSortDirection.Ascending));
			// Set after grouping and sorting, so FilterItem decides which rows the view shows.
			ItemsView.Filter = new Predicate<object>(FilterItem);
		}

		/// <summary>
		/// Builds a fresh LookupNames for each ribbon item returned by GetMethodItems, in that
		/// order. Each call makes new objects, so OnRibbonChanged matches rows by _Method, not by
		/// reference.
		/// </summary>
		private List<LookupNames> _Selected()
		{
			List<LookupNames> _reslst = new List<LookupNames>();
			foreach (Autodesk.Windows.RibbonItem ribbonItem in KnownValues.ConstantGroup.Operations.GetMethodItems())
			{
				MethodEntry memberWithAllAttributes = CommandCatalog.GetMemberWithAllAttributes(ribbonItem, true);
				LookupNames _viewModel = new LookupNames();
				_viewModel._Method = memberWithAllAttributes.TargetMethod;
				_viewModel._Description = memberWithAllAttributes.Description;
				_viewModel.Value = memberWithAllAttributes.MethodName;
				_viewModel.Label = memberWithAllAttributes.DisplayName;
				_viewModel._Parameters = CommandCatalog.GetParameters(memberWithAllAttributes.TargetMethod);
				// Only trailing CR and LF characters are trimmed from the generated description;
				// inner line breaks stay.
				_viewModel._DescriptionFull = DescriptionHelper.ConvertToCS(memberWithAllAttributes.TargetMethod, true).TrimEnd(new char[]
				{
				'\r',
				'\n'
				});
				_viewModel._Method_Any = CommandCatalog.GetParametersAny(memberWithAllAttributes.TargetMethod);
				// Enables just the last parameter entry; an empty list is skipped because Last()
				// throws on an empty sequence.
				if (_viewModel._Parameters.Count > 0)
				{
					_viewModel._Parameters.Last().IsEnabled = true;
				}
				// Token is null when the method has no TokenAttribute, and that null is passed on
				// to GetDescriptionArguments.
				string _nmstxt = _viewModel._Method.GetCustomAttribute<TokenAttribute>()?.Token;
				string _descArgs = UnitHelper.GetImageName(_viewModel._Method);
				_viewModel._Description_Arguments = CommandCatalog.GetDescriptionArguments(_nmstxt);
				_viewModel._img = CommandCatalog.GetImage(memberWithAllAttributes.TargetMethod, _descArgs);
				_viewModel._img2Byte = CommandCatalog.GetImageBytes((BitmapImage)_viewModel._img);
				// The _exec text follows _Method_Any as reported by GetParametersAny.
				if (_viewModel._Method_Any)
				{
					_viewModel._exec = StringTable.ArgumentsText();
				}
				else
				{
					_viewModel._exec = StringTable.NoArgumentsText();
				}
				_reslst.Add(_viewModel);
			}
			return _reslst;
		}

		/// <summary>
		/// View filter. Null or empty FilterText shows every item. Otherwise description, label and
		/// value are joined with a separator into one MenuEntry and searched, and a row matches
		/// when the search returns any hit. The result is also stored in _Filt for SetAllSelected.
		/// </summary>
		private bool FilterItem(object a)
		{
			if (string.IsNullOrEmpty(FilterText))
			{
				return true;
			}
			LookupNames _dll = a as LookupNames;
			if (_dll == null)
			{
				// Items that are not rows are hidden while a filter is active.
				return false;
			}
			List<MenuEntry> _srsLst = new List<MenuEntry>();
			MenuEntry _srs = new MenuEntry();
			string formatted = string.Format("{0}{1}{2}{1}{3}", _dll._Description, StringTable.Text0(), _dll.Label, _dll.Value);
			_srs.Text = formatted;
			_srsLst.Add(_srs);
			// Only whether the search result is non-empty matters here.
			_dll._Filt = MenuSearch.Search(_srsLst, FilterText, 100, false).Count > 0;
			return _dll._Filt;
		}

		/// <summary>
		/// Accepts either a row or an object array holding a row followed by its GroupItem.
		/// _isSelect is set before the duplicate check, so an already-marked row keeps its flag and
		/// nothing else changes. Only the array form refreshes the group; group-wide callers pass
		/// bare rows and refresh once at the end.
		/// </summary>
		private void SelectItem(object a)
		{
			if (a.GetType().IsArray)
			{
				object[] arr = (object[])a;
				LookupNames viewMTD = arr[0] as LookupNames;
				GroupItem viewGROUP = arr[1] as GroupItem;
				viewMTD._isSelect = true;
				if (SelectedItems.Contains(viewMTD))
				{
					return;
				}
				SelectedItems.Add(viewMTD);
				NoResultVisibilityCheck();
				RefreshGroup(viewGROUP);
				return;
			}
			else
			{
				LookupNames _dmvm = a as LookupNames;
				_dmvm._isSelect = true;
				if (SelectedItems.Contains(_dmvm))
				{
					return;
				}
				SelectedItems.Add(_dmvm);
				NoResultVisibilityCheck();
				return;
			}
		}

		/// <summary>
		/// Mirrors SelectItem. Removing a row that is not marked leaves SelectedItems unchanged but
		/// still clears its flag and rechecks visibility.
		/// </summary>
		private void DeselectItem(object a)
		{
			if (a.GetType().IsArray)
			{
				object[] arr = (object[])a;
				LookupNames viewMTD = arr[0] as LookupNames;
				GroupItem viewGROUP = arr[1] as GroupItem;
				viewMTD._isSelect = false;
				SelectedItems.Remove(viewMTD);
				NoResultVisibilityCheck();
				RefreshGroup(viewGROUP);
				return;
			}
			LookupNames _dmvm = a as LookupNames;
			_dmvm._isSelect = false;
			SelectedItems.Remove(_dmvm);
			NoResultVisibilityCheck();
		}

		/// <summary>
		/// With any marked row, EmptyHintVisibility becomes Visible and ContentVisibility
		/// Collapsed; with none it is the reverse, matching the constructor's starting values.
		/// Example: after the first SelectItem the count is 1, giving Visible and Collapsed.
		/// </summary>
		private void NoResultVisibilityCheck()
		{
			EmptyHintVisibility = ((SelectedItems.Count > 0) ? Visibility.Visible : Visibility.Collapsed);
			ContentVisibility = ((SelectedItems.Count > 0) ? Visibility.Collapsed : Visibility.Visible);
		}

		/// <summary>
		/// The GroupItem comes from an as-cast on the command array and may be null; in that case
		/// no refresh happens.
		/// </summary>
		private void RefreshGroup(GroupItem a)
		{
			if (a != null)
			{
				GroupExpansion.RefreshSelectionStates(a, true);
			}
		}

		/// <summary>
		/// Handles a leaf group whose items are rows. ToList copies the members before marking,
		/// then one RefreshSelectionStates call updates the group after all rows are added.
		/// </summary>
		private void SelectGroup(object a)
		{
			GroupItem _item = a as GroupItem;
			CollectionViewGroup _grp = _item.DataContext as CollectionViewGroup;
			_grp.Items.Cast<LookupNames>().ToList().ForEach(x => SelectItem(x));
			GroupExpansion.RefreshSelectionStates(_item, true);
		}

		private void DeselectGroup(object a)
		{
			GroupItem _item = a as GroupItem;
			CollectionViewGroup _grp = _item.DataContext as CollectionViewGroup;
			_grp.Items.Cast<LookupNames>().ToList().ForEach(x => DeselectItem(x));
			GroupExpansion.RefreshSelectionStates(_item, true);
		}

		/// <summary>
		/// Handles a top-level group whose items are subgroups: it marks the rows of each subgroup,
		/// then refreshes the nested states once.
		/// </summary>
		private void SelectNestedGroup(object a)
		{
			GroupItem _item = a as GroupItem;
			CollectionViewGroup _grp = _item.DataContext as CollectionViewGroup;
			foreach (CollectionViewGroup itemGroup in _grp.Items.Cast<CollectionViewGroup>())
			{
				itemGroup.Items.Cast<LookupNames>().ToList().ForEach(x => SelectItem(x));
			}
			GroupExpansion.RefreshNestedSelectionStates(_item, true);
		}

		/// <summary>
		/// Same walk as SelectNestedGroup, unmarking each row instead.
		/// </summary>
		private void DeselectNestedGroup(object a)
		{
			GroupItem _item = a as GroupItem;
			CollectionViewGroup _grp = _item.DataContext as CollectionViewGroup;
			foreach (CollectionViewGroup itemGroup in _grp.Items.Cast<CollectionViewGroup>())
			{
				itemGroup.Items.Cast<LookupNames>().ToList().ForEach(x => DeselectItem(x));
			}
			GroupExpansion.RefreshNestedSelectionStates(_item, true);
		}

		/// <summary>
		/// Sends the marked methods to RemoveMethods through OperationWithArgs, then drops the same
		/// rows from Items and their methods from SelectedMethods, clears the marks and saves
		/// SelectedMethods through Messenger under its key. Example: marked rows for methods A and
		/// B leave Items and SelectedMethods without A and B.
		/// </summary>
		private void RemoveSelected()
		{
			// Methods are copied into a list before SelectedItems is cleared below.
			List<MethodInfo> _Methods = SelectedItems.Select(x => x._Method).ToList();
			Func<IEnumerable<MethodInfo>, bool> callBack = new Func<IEnumerable<MethodInfo>, bool>(KnownValues.ConstantGroup.Operations.RemoveMethods);
			KnownValues.ConstantGroup.OperationWithArgs(_eventID, callBack, new object[]
			{
			_Methods
			});
			foreach (LookupNames _item in SelectedItems)
			{
				Items.Remove(_item);
				SelectedMethods.Remove(_item._Method);
			}
			SelectedItems.Clear();
			NoResultVisibilityCheck();
			Messenger.Save(StringTable.SelectedMethodsKey(), SelectedMethods);
		}

		/// <summary>
		/// Flags are reset before Clear, because after it the rows can no longer be reached through
		/// SelectedItems. The GroupItems found under the tree are then refreshed, since marks may
		/// span many groups.
		/// </summary>
		private void ClearSelection()
		{
			SelectedItems.ToList().ForEach(x => x._isSelect = false);
			SelectedItems.Clear();
			NoResultVisibilityCheck();
			IEnumerable<GroupItem> _Group = VisualTreeHelper2.Descendants<GroupItem>(_TreeSelecteds, true);
			foreach (GroupItem itemGroup in _Group)
			{
				GroupExpansion.RefreshNestedSelectionStates(itemGroup, true);
			}
		}

		/// <summary>
		/// Shows a save dialog filtered to the app's file extension. A cancelled dialog writes
		/// nothing; OK hands the chosen path to DataOutPut.
		/// </summary>
		private void SaveToFile()
		{
			System.Windows.Forms.SaveFileDialog _dialog = new System.Windows.Forms.SaveFileDialog();
			string _ft = StringTable.FileExtension();
			_dialog.DefaultExt = _ft;
			_dialog.AddExtension = true;
			_dialog.Filter = string.Concat(StringTable.Text168(), _ft, StringTable.CachedString616(), _ft);
			if (_dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				KnownValues.ConstantGroup.Operations.DataOutPut(_dialog.FileName);
			}
		}

		private void LoadReplace()
		{
			this.LoadFromFile(true);
		}

		private void LoadAppend()
		{
			this.LoadFromFile(false);
		}

		/// <summary>
		/// a is true from LoadReplace and false from LoadAppend and is passed unchanged to
		/// DataInPut. OnRibbonChanged is subscribed only after a confirmed dialog and the DataInPut
		/// call, so the next data change reconciles the list; cancelling subscribes nothing.
		/// </summary>
		private void LoadFromFile(bool a)
		{
			System.Windows.Forms.OpenFileDialog _dialog = new System.Windows.Forms.OpenFileDialog();
			string _ft = StringTable.FileExtension();
			_dialog.DefaultExt = _ft;
			_dialog.AddExtension = true;
			_dialog.Filter = string.Concat(StringTable.Text168(), _ft, StringTable.CachedString616(), _ft);
			if (_dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				Action<string, bool> callBack = new Action<string, bool>(KnownValues.ConstantGroup.Operations.DataInPut);
				KnownValues.ConstantGroup.OperationWithArgs(_eventID, callBack, new object[]
				{
				_dialog.FileName,
				a
				});
				KnownValues.ConstantGroup.AddDataChanged(new EventHandler<RibbonEventArgs>(OnRibbonChanged));
			}
		}

		/// <summary>
		/// Clears the stored run state with null before asking the run event to execute the row's
		/// method; the two trailing nulls fill the remaining arguments.
		/// </summary>
		private void RunItem(object a)
		{
			Messenger.Save(StringTable.RunStateKey(), null);
			LookupNames _item = a as LookupNames;
			Guid _runID = KnownValues.ConstantGroup.Ids.RunMethodEventId;
			KnownValues.ConstantGroup.OperationWithArgs(_runID, _item._Method, null, null);
		}

		/// <summary>
		/// Handles one data-change notification per load. It unsubscribes itself first, so later
		/// changes do not run it until another load subscribes it again. Example: with rows for A,
		/// B and C and a ribbon now holding B, C and D, the row for A is removed and a fresh row
		/// for D is added.
		/// </summary>
		public void OnRibbonChanged(object a, EventArgs b)
		{
			KnownValues.ConstantGroup.RemoveDataChanged(new EventHandler<RibbonEventArgs>(OnRibbonChanged));
			List<LookupNames> _selected = _Selected();
			// Walks backwards so RemoveAt does not shift the indexes still to be visited.
			// SelectedMethods is trimmed by the removed row's method, since it holds each method
			// once.
			for (int i = Items.Count - 1; i >= 0; i--)
			{
				if (_selected.All(x => x._Method != Items[i]._Method))
				{
					SelectedMethods.Remove(Items[i]._Method);
					Items.RemoveAt(i);
				}
			}
			// A second _Selected call supplies the rows to add. A method already in
			// SelectedMethods is skipped, and because each method is added right after its row,
			// two ribbon items sharing a method add only one row.
			foreach (LookupNames _vMethod in _Selected())
			{
				if (!SelectedMethods.Contains(_vMethod._Method))
				{
					Items.Add(_vMethod);
					SelectedMethods.Add(_vMethod._Method);
				}
			}
			// Distinct replaces SelectedMethods with a new list before it is saved through
			// Messenger.
			SelectedMethods = SelectedMethods.Distinct().ToList();
			Messenger.Save(StringTable.SelectedMethodsKey(), SelectedMethods);
		}

		/// <summary>
		/// Marks or unmarks the rows in Items. With a non-empty FilterText, rows whose _Filt is
		/// false, as last set by FilterItem, are skipped. Rows go through the single-row path, so
		/// visibility and group states are refreshed once after the loop.
		/// </summary>
		public void SetAllSelected(bool a)
		{
			foreach (LookupNames _item in Items)
			{
				if (!string.IsNullOrEmpty(FilterText) && !_item._Filt)
				{
					continue;
				}
				if (a)
				{
					SelectItem(_item);
				}
				else
				{
					DeselectItem(_item);
				}
			}
			NoResultVisibilityCheck();
			RefreshAllGroups();
		}

		/// <summary>
		/// Same tree-wide group refresh that ClearSelection performs.
		/// </summary>
		private void RefreshAllGroups()
		{
			foreach (GroupItem itemGroup in VisualTreeHelper2.Descendants<GroupItem>(_TreeSelecteds, true))
			{
				GroupExpansion.RefreshNestedSelectionStates(itemGroup, true);
			}
		}
	}

	/// <summary>
	/// Pairs a ScheduleSort value with its display name, which is resolved once in the constructor,
	/// and a check flag that starts false. Definition and Name do not change after construction.
	/// </summary>
	public class EnumChoice
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly ScheduleSort _definition;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string _name;

		public ScheduleSort Definition
		{
			get => _definition;
		}

		public string Name
		{
			get => _name;
		}

		public bool IsChecked
		{
			get => _isChecked;
			set => _isChecked = value;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isChecked = false;

		public EnumChoice(ScheduleSort a)
		{
			_definition = a;
			_name = EnumHelper.GetDisplayName(a, false);
		}
	}
}
