/*
 * Acts as the view model for a browser of ribbon command methods. At construction it reflects over
 * the command methods once and builds one ParameterSettings per method that has allowed sources
 * and a non-blank note. It then exposes the subset that matches the current disciplines through a
 * grouped, sorted and search-filtered collection view. Items are added or removed singly, per
 * group or for everything, and sibling items that share the method attribute text follow along
 * unless they are already in the ribbon. Apply turns the selection into tab and panel names and
 * queues one ribbon-creation call per panel, then clears the selection. Handlers for layer
 * changes, ribbon-change messages and command-start messages keep the visible items, the in-ribbon
 * flags and the tab host's enabled state in step.
 */
namespace ElementSelection;

using ObjectDiffing;
using Model.Options;
using RevitHelpers;
using App.Features;
using Configuration;
using Annotations5;
using Resources;
using App.ViewModels;
using Geometry5;
using App.Models;
using App.Queries;
using Autodesk.Windows;
using System.Windows.Controls;
using System.Reflection;
using Reflection.Documentation;
using Diagnostics;
using System.Diagnostics;
using System.Windows.Data;
using System.ComponentModel;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Linq;
using System.Collections.Generic;
using System;
using WpfDialog;

public class CommandBrowser : ViewModelBase {
	private ObservableCollection<ParameterSettings> _visibleItems;
	private ICollectionView _itemsView;
	private ObservableCollection<ParameterSettings> _selectedItems;
	private Visibility _selectionSummaryVisibility;
	private Visibility _loadingVisibility;
	private ObservableCollection<string> _tabNames;
	private ObservableCollection<string> _panelNames;
	private string _searchText;
	/// <summary>
	/// Tab name that Apply uses for every selected item; when it equals the mixed-value text, the
	/// default tab name is used instead. UpdateNameLists resets it on every selection change.
	/// </summary>
	private string _groupingMode;
	/// <summary>
	/// Panel name for Apply; when it equals the mixed-value text, each item's own GetPanelName
	/// result is used instead.
	/// </summary>
	private string _subGroupingMode;
	private int _selectedTabIndex;
	private const string VariesText = "<Varies>";
	/// <summary>
	/// Full list built once by LoadAllItems. VisibleItems is a discipline-filtered subset of it,
	/// while OnRibbonChanged updates every entry, hidden ones included.
	/// </summary>
	private List<ParameterSettings> _allItems;
	
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private RibbonBrowserViewModel _host;
	
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private TabControl _tabHost;
	
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private TreeView _tree;
	
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ICommand _runCommand;
	
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ICommand _addCommand;
	
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ICommand _removeCommand;
	
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ICommand _selectGroupCommand;
	
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ICommand _deselectGroupCommand;
	
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ICommand _selectAllCommand;
	
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ICommand _deselectAllCommand;
	
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ICommand _beginLoadCommand;
	
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ICommand _clearSelectionCommand;
	
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ICommand _applyCommand;
	
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ICommand _endLoadCommand;
	
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ICommand _openHelpCommand;

	/// <summary>
	/// The setter raises no change notification; bindings see new contents through ItemsView, which
	/// RefreshVisibleItems sets right after replacing this collection.
	/// </summary>
	public ObservableCollection<ParameterSettings> VisibleItems {
		get { return _visibleItems; }
		set { _visibleItems = value; }
	}

	public ICollectionView ItemsView {
		get { return _itemsView; }
		
		set {
			_itemsView = value;
			OnPropertyChanged(nameof(ItemsView));
		}
	}

	public ObservableCollection<ParameterSettings> SelectedItems {
		get { return _selectedItems; }
		
		set {
			_selectedItems = value;
			OnPropertyChanged(nameof(SelectedItems));
		}
	}

	public Visibility SelectionSummaryVisibility {
		get { return _selectionSummaryVisibility; }
		
		set {
			_selectionSummaryVisibility = value;
			OnPropertyChanged(nameof(SelectionSummaryVisibility));
		}
	}

	public Visibility LoadingVisibility {
		get { return _loadingVisibility; }
		
		set {
			_loadingVisibility = value;
			OnPropertyChanged(nameof(LoadingVisibility));
		}
	}

	public ObservableCollection<string> TabNames {
		get { return _tabNames; }
		
		set {
			_tabNames = value;
			OnPropertyChanged(nameof(TabNames));
		}
	}

	public ObservableCollection<string> PanelNames {
		get { return _panelNames; }
		
		set {
			_panelNames = value;
			OnPropertyChanged(nameof(PanelNames));
		}
	}

	public string SearchText {
		get { return _searchText; }
		
		set {
			_searchText = value;
			OnPropertyChanged(nameof(SearchText));
		}
	}

	public string GroupingMode {
		get { return _groupingMode; }
		set {
			_groupingMode = value;
			OnPropertyChanged(nameof(GroupingMode));
		}
	}

	public string SubGroupingMode {
		get { return _subGroupingMode; }
		
		set {
			_subGroupingMode = value;
			OnPropertyChanged(nameof(SubGroupingMode));
		}
	}

	public int SelectedTabIndex {
		get { return _selectedTabIndex; }
		set {
			_selectedTabIndex = value;
			OnPropertyChanged(nameof(SelectedTabIndex));
		}
	}

	public RibbonBrowserViewModel Host {
		get => _host;
		set => _host = value;
	}

	public TabControl TabHost {
		get => _tabHost;
		set => _tabHost = value;
	}

	private TreeView Tree {
		get => _tree;
		set => _tree = value;
	}

	public ICommand RunCommand {
		get => _runCommand;
		set => _runCommand = value;
	}

	public ICommand AddCommand {
		get => _addCommand;
		set => _addCommand = value;
	}

	public ICommand RemoveCommand {
		get => _removeCommand;
		set => _removeCommand = value;
	}

	public ICommand SelectGroupCommand {
		get => _selectGroupCommand;
		set => _selectGroupCommand = value;
	}

	public ICommand DeselectGroupCommand {
		get => _deselectGroupCommand;
		set => _deselectGroupCommand = value;
	}

	public ICommand SelectAllCommand {
		get => _selectAllCommand;
		set => _selectAllCommand = value;
	}

	public ICommand DeselectAllCommand {
		get => _deselectAllCommand;
		set => _deselectAllCommand = value;
	}

	public ICommand BeginLoadCommand {
		get => _beginLoadCommand;
		set => _beginLoadCommand = value;
	}

	public ICommand ClearSelectionCommand {
		get => _clearSelectionCommand;
		set => _clearSelectionCommand = value;
	}

	public ICommand ApplyCommand {
		get => _applyCommand;
		set => _applyCommand = value;
	}

	public ICommand EndLoadCommand {
		get => _endLoadCommand;
		set => _endLoadCommand = value;
	}

	public ICommand OpenHelpCommand {
		get => _openHelpCommand;
		set => _openHelpCommand = value;
	}

	/// <summary>
	/// Order matters: Host must be set before LoadAllItems reads Host.ItemMethods, SelectedItems
	/// must exist before UpdateNameLists reads it, and Tree must be set before UpdateGroupStates
	/// walks it.
	/// </summary>
	public CommandBrowser(RibbonBrowserViewModel c, TabControl d, TreeView e) {
		Host = c;
		TabHost = d;
		Tree = e;
		LoadAllItems();
		SelectedItems = [];
		SelectionSummaryVisibility = Visibility.Collapsed;
		LoadingVisibility = Visibility.Collapsed;
		// Commands built with "_ => true" can always execute; the last four assignments use the
		// parameterless RelayCommand overload.
		AddCommand = new RelayCommand(AddItem, _ => true);
		RemoveCommand = new RelayCommand(RemoveItem, _ => true);
		SelectGroupCommand = new RelayCommand(SelectGroup, _ => true);
		DeselectGroupCommand = new RelayCommand(DeselectGroup, _ => true);
		SelectAllCommand = new RelayCommand(SelectAll, _ => true);
		DeselectAllCommand = new RelayCommand(DeselectAll, _ => true);
		BeginLoadCommand = new RelayCommand(BeginLoad);
		ClearSelectionCommand = new RelayCommand(ClearSelection);
		ApplyCommand = new RelayCommand(Apply);
		EndLoadCommand = new RelayCommand(EndLoad);
		RunCommand = new RelayCommand(RunItem, _ => true);
		OpenHelpCommand = new RelayCommand(OpenHelp, _ => true);
		UpdateNameLists();
		UpdateGroupStates();
		RefreshVisibleItems();
		RevitApplication.Current.TertiaryService.AddChangedHandler(new EventHandler(OnLayersChanged));
		Persistence.Subscribe(StringTable.RibbonChangedMessage(), OnRibbonChanged);
		Persistence.Subscribe(StringTable.CommandStartedMessage(), OnCommandStarted);
	}

	/// <summary>
	/// Rebuilds VisibleItems and a fresh grouped view whenever the disciplines change; the
	/// selection is left as it is.
	/// </summary>
	private void RefreshVisibleItems() {
		var selectedFlags = (from c in RevitApplication.Current.TertiaryService.Disciplines
		            select c).ToList();
		
		if (selectedFlags.Count == 0) {
			VisibleItems = new ();
		}
		else {
			// An item stays when its Entries share at least one value with the current
			// disciplines. For example, with disciplines {A}, an item with Entries {A, B} is kept
			// and one with {B} is dropped. No disciplines at all gives an empty list.
			VisibleItems = new (_allItems.Where(c=>selectedFlags.Any(x=>c.Entries.Any(y=>y == x))));
		}

		ICollectionView d = CollectionViewSource.GetDefaultView(VisibleItems);
		d.GroupDescriptions.Add(new PropertyGroupDescription(StringTable.FirstGroupProperty()));
		d.GroupDescriptions.Add(new PropertyGroupDescription(StringTable.SecondGroupProperty()));
		d.SortDescriptions.Add(new SortDescription(StringTable.FirstGroupProperty(),ListSortDirection.Ascending));
		d.SortDescriptions.Add(new SortDescription(StringTable.SecondGroupProperty(),ListSortDirection.Ascending));
		// Third sort key, ordering items within each subgroup.
		d.SortDescriptions.Add(new SortDescription(StringTable.Text117(),ListSortDirection.Ascending));
		// FilterItem runs for each item whenever the view evaluates its filter.
		d.Filter += FilterItem;
		// Setting ItemsView raises the change notification, so bound controls switch to the new
		// view.
		ItemsView = d;
	}

	/// <summary>
	/// Methods with no allowed sources, or with a blank note, are skipped; every other method
	/// becomes one ParameterSettings with its image, status and help data filled in.
	/// </summary>
	private void LoadAllItems() {
		List<ParameterSettings> c = [];
		
		foreach (MethodInfo e in Geometry5.RibbonHelpers.GetCommandMethods()) {
			Layer[] f = Geometry5.RibbonHelpers.GetAllowedSources(e);
			if (f is {Length: > 0}) {
				string g = RevitExtensions2.GetMethodNote(e);
				if (string.IsNullOrWhiteSpace(g)) continue;
				string h = ReflectionHelpers.GetMemberDocumentation(e,true).TrimEnd('\r', '\n');
				bool i = Host.ItemMethods.Contains(e);
				List<AppSettings> j = Geometry5.RibbonHelpers.GetParameterInfos(e);
				// Only the last parameter info is marked enabled; an empty list is left untouched.
				if (j.Count != 0) j.Last().Enabled = true;
				string k = e.GetCustomAttribute<HelpUrlAttribute>()?.Url;
				string l = e.GetCustomAttribute<LabelAttribute2>()?.Label;
				string m = e.GetCustomAttribute<GroupAttribute>()?.Group;
				// The image is looked up with the label attribute value, which may be null, and
				// the accent brush is derived from that image.
				BitmapImage n = Geometry5.RibbonHelpers.LoadMethodImage(e, l);
				SolidColorBrush o = Geometry5.RibbonHelpers.ToSolidBrush(n);
				bool p = Geometry5.RibbonHelpers.IsNotExcluded(e);
				string q = p ? StringTable.AvailableStatus() : StringTable.UnavailableStatus();
				ParameterSettings r = new() {
				                 Parameters = j
				               , IsInRibbon = i
				               , Method = e
				               , Label = g
				               , Image = n
				               , IsAvailable = p
				               , Documentation = h
				               , Entries = f
				               , HelpUrl = k
				               , Caption = RevitExtensions2.GetMethodCaption(e, 0)
				               , AccentBrush = o
				               , Status = q
				               , Formula = RevitExtensions2.GetMethodDescription(e)
				               , HasHelpUrl = !string.IsNullOrEmpty(k)
				               , PreviewImage = Geometry5.RibbonHelpers.LoadImageFromPath(k)
				};
				c.Add(r);
			} else 
				continue;

		}
		// Assigned only after the loop, so the field never holds a partly built list.
		_allItems = c;
	}

	/// <summary>
	/// An empty or null search text lets everything through and leaves IsMatch unchanged. Otherwise
	/// the item is matched by a single candidate label made of Caption, Text001 and Label, and it
	/// passes when the ranked search returns at least one result.
	/// </summary>
	private bool FilterItem(object c) {
		if (string.IsNullOrEmpty(SearchText)) return true;
		ParameterSettings d = c as ParameterSettings;
		List<ImageItem> e = [
		              new() {Label = d.Caption + StringTable.Text001() + d.Label}
		            ];
		// Stores the outcome on the item itself, so IsMatch mirrors the latest filter pass.
		d.IsMatch = DiffExtensions.SearchRanked(e,SearchText,100,false).Count>0;
		return d.IsMatch;
	}

	/// <summary>
	/// Disables the tab host until the Revit application raises CommandExecuted, at which point
	/// OnCommandExecuted enables it again. The method is queued against the current InstanceId with
	/// null for both extra arguments.
	/// </summary>
	private void RunItem(object c) {
		ParameterSettings d = c as ParameterSettings;
		Guid e = RevitApplication.Current.TertiaryService.InstanceId;
		TabHost.IsEnabled = false;
		RevitApplication.Current.CommandExecuted += new EventHandler<ExecutionEventArgs>(OnCommandExecuted);
		RevitApplication.Current.QueueMethod(e, d.Method, null, null);
	}
	
	/// <summary>
	/// HasHelpUrl, set in LoadAllItems, tells whether HelpUrl holds a value.
	/// </summary>
	private void OpenHelp(object c) {
		ParameterSettings d = c as ParameterSettings;
		RevitDocumentExtensions.OpenWithShell(d.HelpUrl);
	}

	/// <summary>
	/// Accepts either a bare ParameterSettings or an object[] of {item, GroupItem}; only the array
	/// form lets the group header state be refreshed at the end.
	/// </summary>
	private void AddItem(object c) {
		ParameterSettings d = null;
		GroupItem e=null;
		
		if (c.GetType().IsArray) {
			var f = (object[])c;
			d=f[0] as ParameterSettings;
			e=f[1] as GroupItem;
		} else {
			d=c as ParameterSettings;
		}
		// An item already in the ribbon, or already selected, is ignored along with its siblings.
		if(d.IsInRibbon) return;
		if(SelectedItems.Contains(d)) return;
		d.IsSelected = true;
		SelectedItems.Add(d);
		// Siblings that are not yet selected join the selection. For example, selecting X whose
		// visible sibling Y shares its attribute text and is not in Host.ItemMethods selects both
		// X and Y.
		var g = GetAddableSiblings(d);
		foreach (ParameterSettings h in VisibleItems) {
			if (SelectedItems.Contains(h)) 
				continue;
			if (g.Contains(h)) {
				h.IsSelected = true;
				SelectedItems.Add(h);
			}
		}
		
		// Replaces the collection with a copy sorted by Label, Formula and Caption; the setter
		// notifies bindings of the new instance.
		SelectedItems = new(SelectedItems.OrderBy(c => c.Label).ThenBy(c => c.Formula).ThenBy(c => c.Caption).ToList());
		UpdateSelectionSummary();
		// Also resets GroupingMode and SubGroupingMode from the new selection.
		UpdateNameLists();
		UpdateGroupState(e);
	}

	/// <summary>
	/// Same argument forms as AddItem, but with no early return. The removal of the item and its
	/// addable siblings leaves the existing order intact, so no re-sort is needed.
	/// </summary>
	private void RemoveItem(object c) {
		ParameterSettings d = null;
		GroupItem e=null;
		if (c.GetType().IsArray) {
			var f = (object[])c;
			d=f[0] as ParameterSettings;
			e=f[1] as GroupItem;
		} else {
			d=c as ParameterSettings;
		}
		d.IsSelected = false;
		SelectedItems.Remove(d);
		var g = GetAddableSiblings(d);
		foreach (ParameterSettings h in VisibleItems) {
			if (g.Contains(h)) {
				h.IsSelected = false;
				SelectedItems.Remove(h);
			}
		}
		UpdateSelectionSummary();
		UpdateNameLists();
		UpdateGroupState(e);
	}

	/// <summary>
	/// Siblings whose method is already among Host.ItemMethods are excluded, so they are neither
	/// pulled into nor pulled out of the selection.
	/// </summary>
	private List<ParameterSettings> GetAddableSiblings(ParameterSettings c) {
		List<ParameterSettings> d = [];
		foreach (ParameterSettings e in GetSiblings(c)) {
			if(Host.ItemMethods.Contains(e.Method)) continue;
			d.Add(e);
		}
		return d;
	}

	/// <summary>
	/// The GroupItem's DataContext is a lowest-level group holding ParameterSettings. Each item is
	/// passed to AddItem without the GroupItem, so the header state is refreshed once here instead
	/// of once per item.
	/// </summary>
	private void SelectGroup(object c) {
		GroupItem d = c as GroupItem;
		var e = d.DataContext as CollectionViewGroup;
		List<ParameterSettings> f = (from ParameterSettings g in e.Items
		           select g).ToList();
		f.ForEach(c => AddItem(c));
		GroupItemBehavior.UpdateGroupItemState(d, true);
	}

	private void DeselectGroup(object c) {
		GroupItem d = c as GroupItem;
		var e = d.DataContext as CollectionViewGroup;
		List<ParameterSettings> f = (from ParameterSettings g in e.Items
		           select g).ToList();
		f.ForEach(c => RemoveItem(c));
		GroupItemBehavior.UpdateGroupItemState(d, true);
	}

	/// <summary>
	/// Works on a top-level group. The Cast to CollectionViewGroup relies on the view having two
	/// grouping levels, so the top level's items are subgroups.
	/// </summary>
	private void SelectAll(object c) {
		GroupItem d = c as GroupItem;
		var e = d.DataContext as CollectionViewGroup;
		foreach (CollectionViewGroup f in e.Items.Cast<CollectionViewGroup>()) {
			List<ParameterSettings> g = (from ParameterSettings h in f.Items
			           select h).ToList();
			g.ForEach(c => AddItem(c));
		}
		GroupItemBehavior.UpdateSubgroupItemStates(d, true);
	}

	private void DeselectAll(object c) {
		GroupItem d = c as GroupItem;
		var e = d.DataContext as CollectionViewGroup;
		foreach (CollectionViewGroup f in e.Items.Cast<CollectionViewGroup>()) {
			List<ParameterSettings> g = (from ParameterSettings h in f.Items
			           select h).ToList();
			g.ForEach(c => RemoveItem(c));
		}
		GroupItemBehavior.UpdateSubgroupItemStates(d, true);
	}

	/// <summary>
	/// Shows the loading indicator in place of the selection summary; EndLoad restores the summary.
	/// </summary>
	private void BeginLoad() {
		LoadingVisibility = Visibility.Visible;
		SelectionSummaryVisibility=Visibility.Collapsed;
	}

	/// <summary>
	/// Resets every selected item's flag and then refreshes the group headers in the tree; the name
	/// lists are not recomputed.
	/// </summary>
	private void ClearSelection() {
		foreach (ParameterSettings c in SelectedItems) {
			c.IsSelected = false;
		}
		SelectedItems.Clear();
		UpdateSelectionSummary();
		UpdateGroupStates();
	}

	/// <summary>
	/// The delegate points at CreateRibbonItems and takes the methods, the tab name and the panel
	/// name. Every call is queued against the pane GUID.
	/// </summary>
	private void Apply() {
		Func<IEnumerable<MethodInfo>, string, string, List<RibbonItem>> c = RevitApplication.Current.ElementCacheService.CreateRibbonItems;
		Guid d = RevitApplication.Current.TertiaryService.PaneGuid;
		
		// The key ignores the item, so a non-empty selection forms exactly one tab group.
		foreach (var f in SelectedItems.GroupBy(e => GroupingMode == StringTable.MixedValueText() ? GetDefaultTabName() : GroupingMode)) {
			string g = f.Key;
			// Panels ordered by name. For example, with mixed panels and selected items whose
			// panel names are P1, P1 and P2, two calls are queued: P1 with two methods and P2 with
			// one.
			foreach (var i in f.GroupBy(h => SubGroupingMode == StringTable.MixedValueText() ? GetPanelName(h) : SubGroupingMode)
			                  .OrderBy(h => h.Key)) {
				string j = i.Key;
				// The first element is a deferred LINQ query of the panel's methods, sorted by
				// name.
				object[] k = [i.Select(h => h.Method).OrderBy(h => h.Name), g, j];
				RevitApplication.Current.QueueMethod(d, c, k);
			}
		}
		LoadingVisibility = Visibility.Collapsed;
		// Host.OnItemsRefreshed is attached so that it runs on CommandExecuted; then the view
		// switches to tab index 1.
		RevitApplication.Current.CommandExecuted += new EventHandler<ExecutionEventArgs>(Host.OnItemsRefreshed);
		SelectedTabIndex = 1;
		// Clearing the selection also collapses the summary, because the selection is now empty.
		ClearSelection();
	}

	private void EndLoad() {
		LoadingVisibility=Visibility.Collapsed;
		SelectionSummaryVisibility=Visibility.Visible;
	}

	/// <summary>
	/// The GroupItem is null when AddItem or RemoveItem received a bare item.
	/// </summary>
	private void UpdateGroupState(GroupItem c) {
		if(c != null)
			GroupItemBehavior.UpdateGroupItemState(c, true);
	}
	
	/// <summary>
	/// Tab names are the names of existing ribbon items plus one prefixed name per discipline.
	/// Panel names are the existing item segments plus the panel names of the selected items, and
	/// both lists are sorted.
	/// </summary>
	private void UpdateNameLists() {
		var c = RevitApplication.Current.ElementCacheService.EnumerateRibbonItems().ToList();
		
		var d = (from h in c
		        select Geometry5.RibbonHelpers.GetItemName(h)).ToHashSet();
		
		var e = (from h in c
		        select Geometry5.RibbonHelpers.GetItemSegment(h)).ToHashSet();
		
		var f = GetLayerTabNames().ToHashSet();
		
		var g = (from h in SelectedItems
		        select GetPanelName(h)).ToHashSet();
		
		d.UnionWith(f);
		e.UnionWith(g);
		TabNames = new((from h in d
		          orderby h
		          select h).ToList());
		PanelNames = new((from h in e
		           orderby h
		           select h).ToList());
		GroupingMode = GetDefaultTabName();
		// More than one distinct panel among the selected items gives the mixed-value text,
		// exactly one gives that name, and an empty selection gives null.
		SubGroupingMode = g.Count > 1 ? StringTable.MixedValueText() : g.FirstOrDefault();
	}

	private void UpdateSelectionSummary() {SelectionSummaryVisibility = SelectedItems.Count>0?Visibility.Visible:Visibility.Collapsed;}
	/// <summary>
	/// The message payload is expected to be a list of the methods currently in the ribbon.
	/// </summary>
	private void OnRibbonChanged(object c) {
		List<MethodInfo> d = c as List<MethodInfo>;
		foreach (ParameterSettings e in _allItems) {
			// All items, visible or hidden, are brought in line with the ribbon contents.
			e.IsInRibbon = d.Contains(e.Method);
		}
		UpdateGroupStates();
	}

	/// <summary>
	/// Only GroupItems present in Tree's visual tree at the time of the call are refreshed.
	/// </summary>
	private void UpdateGroupStates() {
		foreach (GroupItem d in WpfHelpers.EnumerateVisualChildren<GroupItem>(Tree, true)) {
			GroupItemBehavior.UpdateSubgroupItemStates(d, true);
		}
	}

	/// <summary>
	/// Applies the same disabling as RunItem to commands started elsewhere, announced through the
	/// command-started message.
	/// </summary>
	private void OnCommandStarted(object c) {
		TabHost.IsEnabled = false;
		RevitApplication.Current.CommandExecuted += new EventHandler<ExecutionEventArgs>(OnCommandExecuted);
	}
	
	private void OnCommandExecuted(object c,EventArgs d) {
		TabHost.IsEnabled=true;
	}

	/// <summary>
	/// Text340 alone when there are no disciplines, because FirstOrDefault then yields 0. Otherwise
	/// Text001 and the first discipline's display name are appended.
	/// </summary>
	private string GetDefaultTabName() {
		string c=StringTable.Text340();
		Layer d = RevitApplication.Current.TertiaryService.Disciplines.FirstOrDefault();
		if(d != 0) c+=StringTable.Text001()+MemberExtensions.ToEnumDisplayName(d, false);
		return c;
	}

	private List<string> GetLayerTabNames() {
		var c = (from d in RevitApplication.Current.TertiaryService.Disciplines
		        select StringTable.LayerPrefix()+MemberExtensions.ToEnumDisplayName(d, false)).ToList();
		return c;
	}

	/// <summary>
	/// Label alone, or Label, Separator and Formula when Formula is not blank.
	/// </summary>
	private string GetPanelName(ParameterSettings c) {
		string d=c.Label;
		if(!string.IsNullOrWhiteSpace(c.Formula)) d+=StringTable.Separator()+c.Formula;
		return d;
	}

	/// <summary>
	/// Siblings share the method attribute text. A null method or blank text yields none, and the
	/// item itself is excluded. Only visible items are searched, so hidden items are never pulled
	/// in.
	/// </summary>
	private List<ParameterSettings> GetSiblings(ParameterSettings c) {
		string groupName = c.Method == null ? null : RevitExtensions2.GetMethodAttributeText(c.Method);
		if(string.IsNullOrWhiteSpace(groupName)) return [];
		var d = (from ParameterSettings e in _visibleItems
		        where e!=c && RevitExtensions2.GetMethodAttributeText(e.Method)==groupName
		        select e).ToList();
		return d;
	}

	/// <summary>
	/// Each layer change rebuilds the visible list and the view from _allItems.
	/// </summary>
	private void OnLayersChanged(object c, EventArgs d) => RefreshVisibleItems();
}
