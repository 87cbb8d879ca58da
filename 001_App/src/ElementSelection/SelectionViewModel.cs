/*
 * Drives a Revit element-selection dialog: an element source feeds a filter presenter, whose
 * results fill a result panel. Commands let the user refresh, save or load settings, confirm, or
 * cancel. In Automatic state, changes to the elements, the panel, the presenter or its filter
 * model all call FilterFamilyType, which restarts a Windows Forms timer. When the timer ticks, the
 * presenter recomputes and the panel rebuilds, so a burst of changes produces one refresh. Manual
 * state detaches those listeners and empties the panel.
 */
using System;
using App.Models;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Resources;
using App.Features;
using App.ViewModels;
using FilterModel;

namespace ElementSelection
{
	public partial class SelectionViewModel : ViewModelBase
	{
		/// <summary>
		/// Construction order matters: the presenter is built from ElementSource.Elements and the
		/// panel from FilterPresenter.Results. Assigning State runs OnDisplayModeChanged, which
		/// attaches listeners and starts the timer. The Tick handler added afterwards is still in
		/// place before the first tick, because Windows Forms timers fire from the message loop.
		/// </summary>
		public SelectionViewModel(RevitLinkSelection.SelectionSettings settings, bool option)
		{
			ElementSource = new ElementSetViewModel(ActiveDocument, settings);
			FilterPresenter = new ElementFilterPresenter(ActiveDocument, ElementSource.Elements, option, null);
			ResultPanel = new PanelViewModel(FilterPresenter.Results);
			FilterPresenter.IsLiveUpdate = false;
			// Lists every Quadrant value in the order Enum.GetValues returns them, sorted by
			// underlying value.
			stateOptions = new List<Model.Options.Quadrant>(Enum.GetValues(typeof(Model.Options.Quadrant)).Cast<Model.Options.Quadrant>());
			State = Model.Options.Quadrant.Automatic;
			RefreshCommand = new RelayCommand(FilterFamilyType);
			SaveCommand = new RelayCommand(Save);
			LoadCommand = new RelayCommand(Load);
			SelectCommand = new RelayCommand(Create);
			CancelCommand = new RelayCommand(Cancel);
			filterTimer.Tick += new EventHandler(OnFilterChanged);
		}

		private Model.Options.Quadrant state;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly List<Model.Options.Quadrant> stateOptions;

		public List<Model.Options.Quadrant> StateOptions => stateOptions;
		public Model.Options.Quadrant State
		{
			get
			{
				return state;
			}
			// OnDisplayModeChanged runs on every assignment, even when the new value equals the
			// current one.
			set
			{
				SetProperty(ref state, value, StringTable.StatePropertyName());
				OnDisplayModeChanged();
			}
		}

		/// <summary>
		/// Only Automatic and Manual are handled; any other Quadrant value leaves the listeners and
		/// the panel as they are. In Manual, RefreshCommand still schedules a refresh because it
		/// calls FilterFamilyType directly.
		/// </summary>
		private void OnDisplayModeChanged()
		{
			if (State == Model.Options.Quadrant.Automatic)
			{
				AddParameterElementChangedEvents();
				FilterFamilyType();
			}
			else if (State == Model.Options.Quadrant.Manual)
			{
				RemoveParameterElementChangedEvents();
				ResultPanel.Items.Clear();
				ResultPanel.Rebuild();
			}
		}

		private void AddParameterElementChangedEvents()
		{
			ElementSource.Elements.CollectionChanged += OnParameterCollecionChanged;
			ResultPanel.PropertyChanged += OnParameterEquivalencyChanged;
			FilterPresenter.PropertyChanged += OnFilterRuleChanged;
			// The filter model takes a callback rather than an event;
			// RemoveParameterElementChangedEvents releases it with Detach.
			FilterPresenter.FilterModel.SetChangedCallback(FilterFamilyType);
		}

		private void RemoveParameterElementChangedEvents()
		{
			ElementSource.Elements.CollectionChanged -= OnParameterCollecionChanged;
			ResultPanel.PropertyChanged -= OnParameterEquivalencyChanged;
			FilterPresenter.PropertyChanged -= OnFilterRuleChanged;
			FilterPresenter.FilterModel.Detach();
		}

		private void OnParameterCollecionChanged(object sender, NotifyCollectionChangedEventArgs e) => FilterFamilyType();

		private void OnParameterEquivalencyChanged(object sender, PropertyChangedEventArgs e)
		{
			PanelViewModel panel = (PanelViewModel)sender;
			// Only the property name from StringTable.PanelPropertyName triggers a refresh; every
			// other panel property change is ignored.
			if (e.PropertyName == StringTable.PanelPropertyName()) FilterFamilyType();
		}

		private void OnFilterRuleChanged(object sender, PropertyChangedEventArgs e)
		{
			ElementFilterPresenter presenter = (ElementFilterPresenter)sender;
			if (e.PropertyName == StringTable.FilterPropertyName()) FilterFamilyType();
		}

		public ICommand RefreshCommand { get; set; }
		public ICommand SaveCommand { get; set; }
		public ICommand LoadCommand { get; set; }
		public ICommand SelectCommand { get; set; }
		public ICommand CancelCommand { get; set; }

		private System.Windows.Forms.Timer filterTimer = new System.Windows.Forms.Timer();

		/// <summary>
		/// Stopping and restarting resets the countdown, so the refresh happens one interval after
		/// the last call. No Interval is set here, so the Windows Forms default of 100 ms applies:
		/// three calls 40 ms apart give one refresh about 180 ms after the first.
		/// </summary>
		private void FilterFamilyType()
		{
			if (filterTimer.Enabled) filterTimer.Stop();
			filterTimer.Start();
		}

		private void OnFilterChanged(object sender, EventArgs e)
		{
			// Stopping first makes the timer one-shot; without this the refresh would repeat every
			// interval. Results are recomputed before the panel rebuilds from them.
			filterTimer.Stop();
			FilterPresenter.UpdateResults();
			ResultPanel.Rebuild();
		}

		private void Save()
		{
			// The query captures the selected ids from both filter sources plus the presenter's
			// exported settings.
			ElementQuery query = new ElementQuery()
			{
				Ids = ElementSource.FilterSource.GetSelectedIds(),
				ParentIds = ElementSource.CategoryFilterSource.GetSelectedIds(),
				Filter = FilterPresenter.ExportSettings(),
				IsInverted = FilterPresenter.IsLiveUpdate
			};

			string path = ListViewAndDialogExtensions.ShowSaveFileDialog(StringTable.SettingsFileFilter());
			// If the dialog returns no path, nothing is written.
			if (!string.IsNullOrEmpty(path)) App.FileExtensions.FileUtils.WriteObjects(new List<object> { query }, path, true, true);
		}

		private void Load()
		{
			string path = ListViewAndDialogExtensions.ShowOpenFileDialog(StringTable.SettingsFileFilter());
			if (!string.IsNullOrEmpty(path))
			{
				List<object> objects = App.FileExtensions.FileUtils.ReadObjects(path, true);
				// Only the first object read is used, and it must be an ElementQuery. A null list
				// or any other type is logged, and current settings are left unchanged.
				if (objects?.FirstOrDefault() is ElementQuery query)
				{
					// Listeners are detached while options and settings are applied, so those
					// changes do not trigger refreshes. OnDisplayModeChanged then reattaches them
					// for Automatic and schedules one refresh, or clears the panel for Manual.
					RemoveParameterElementChangedEvents();
					ElementSource.ApplyOptions(query);
					FilterPresenter.LoadSettings(query);
					OnDisplayModeChanged();
				}
				else
				{
					Diagnostics.Logger.Log(StringTable.InvalidSettingsFileMessage());
				}
			}
		}

		private void Create()
		{
			ResultPanel.ApplyFilter();
			List<Element> elements = ResultPanel.FilteredElements;
			// An empty filtered list shows a Revit TaskDialog and returns before either callback
			// runs.
			if (!elements.Any())
			{
				Autodesk.Revit.UI.TaskDialog.Show(StringTable.NoElementsTitle(), StringTable.NoElementsMessage());
				return;
			}

			// Confirmed runs before Completed. Both are invoked without a null check, so the owner
			// must assign each before SelectCommand or CancelCommand executes.
			Confirmed(true);
			Completed();
		}

		private void Cancel()
		{
			Confirmed(false);
			Completed();
		}

		public Action Completed
		{
			get => completed;
			set => completed = value;
		}

		public Action<bool> Confirmed
		{
			get => confirmed;
			set => confirmed = value;
		}
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Action completed;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Action<bool> confirmed;
	}
}
