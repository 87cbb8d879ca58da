/*
 * Coordinates a Revit element browsing dialog. The constructor builds an ElementFilterModel, an
 * ElementFilter2 over its Elements and an ElementListViewModel over that filter's Results, then
 * sets State to Value1, which subscribes to their changes. Each element, list or filter change
 * restarts a WinForms timer, and only its tick refreshes the filter and rebuilds the list, so
 * bursts of changes collapse into one refresh. Switching State to Value0 unsubscribes and empties
 * the list. Save and load move an IdFilterSettings through file dialogs, and Apply or Cancel
 * report a result through callbacks the owner assigns.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Input;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using App.Strings;
using AssemblyHooks;
using App.Lookups;
using LinkSelection;
using App.Scheduling;
using App.FormHelpers;
using ViewTextHelpers;
using xd37a30eb5a5d0b57;

namespace App.Ribbon.Browser
{
    public class ElementViewModel : PanelBase
    {
        /// <summary>
        /// Changed through State so that each assignment runs OnStateChanged.
        /// </summary>
        private ScheduleToggle state;

        private List<ScheduleToggle> panelStates;

        public List<ScheduleToggle> PanelStates
        {
			get { return panelStates; }
        }

        public ScheduleToggle State
        {
			get { return state; }
            set
            {
                // OnStateChanged runs after every set, whatever x7cdfa58fb3f329a1 does with the
                // value. Assigning Value1 while already subscribed therefore runs Subscribe again
                // and adds a second copy of each handler.
                this.x7cdfa58fb3f329a1<ScheduleToggle>(ref state, value, StringTable.CachedString6136());
                OnStateChanged();
            }
        }

        /// <summary>
        /// Restarted by ScheduleRefresh and stopped in its own tick, so it fires once per burst of
        /// changes. Its Tick is delivered through the UI message loop.
        /// </summary>
        private System.Windows.Forms.Timer refreshTimer;

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICommand refreshCommand;

        public ICommand RefreshCommand
        {
			get { return refreshCommand; }
			set { refreshCommand = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICommand saveCommand;

        public ICommand SaveCommand
        {
			get { return saveCommand; }
			set { saveCommand = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICommand loadCommand;

        public ICommand LoadCommand
        {
			get { return loadCommand; }
			set { loadCommand = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICommand applyCommand;

        public ICommand ApplyCommand
        {
			get { return applyCommand; }
			set { applyCommand = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICommand cancelCommand;

        public ICommand CancelCommand
        {
			get { return cancelCommand; }
			set { cancelCommand = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Action closeRequested;

        public Action CloseRequested
        {
			get { return closeRequested; }
			set { closeRequested = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Action<bool> dialogResultHandler;

        public Action<bool> DialogResultHandler
        {
			get { return dialogResultHandler; }
			set { dialogResultHandler = value; }
        }

        /// <summary>
        /// Order matters: cze needs czE.Elements and czF needs cze.Results, so they are built in
        /// sequence. UseSelection is cleared before State is set, so the first refresh runs with it
        /// off. The timer must exist before State = Value1 reaches ScheduleRefresh.
        /// </summary>
        public ElementViewModel(FilterContext context, bool flag)
        {
            refreshTimer = new System.Windows.Forms.Timer();
            czE = new ElementFilterModel(czf, context);
            cze = new ElementFilter2(czf, czE.Elements, flag, null);
            czF = new ElementListViewModel(cze.Results);
            cze.UseSelection = false;
            // Enum.GetValues lists every ScheduleToggle value in numeric order.
            panelStates = new List<ScheduleToggle>(
                System.Linq.Enumerable.Cast<ScheduleToggle>(Enum.GetValues(typeof(ScheduleToggle)))
            );
            State = ScheduleToggle.Value1;

            RefreshCommand = new DelegateCommand(new Action(ScheduleRefresh));
            SaveCommand = new DelegateCommand(new Action(SaveSettings));
            LoadCommand = new DelegateCommand(new Action(LoadSettings));
            ApplyCommand = new DelegateCommand(new Action(Apply));
            CancelCommand = new DelegateCommand(new Action(Cancel));

            refreshTimer.Tick += new EventHandler(OnRefreshTimerTick);
        }

        /// <summary>
        /// Only Value1 and Value0 have effects; any other value leaves subscriptions and the list
        /// unchanged.
        /// </summary>
        private void OnStateChanged()
        {
            if (State == ScheduleToggle.Value1)
            {
                Subscribe();
                ScheduleRefresh();
            }
            else if (State == ScheduleToggle.Value0)
            {
                Unsubscribe();
                // Clearing and rebuilding leaves the list empty while nothing is subscribed.
                czF.Items.Clear();
                czF.RebuildItems();
            }
        }

        /// <summary>
        /// Attaches handlers to all three objects and hands ScheduleRefresh to cze.Settings.
        /// Unsubscribe detaches each one; removal works because delegates with the same target and
        /// method compare equal.
        /// </summary>
        private void Subscribe()
        {
            czE.Elements.CollectionChanged += new NotifyCollectionChangedEventHandler(
                OnElementsChanged
            );
            czF.PropertyChanged += new PropertyChangedEventHandler(OnListPropertyChanged);
            cze.PropertyChanged += new PropertyChangedEventHandler(OnFilterPropertyChanged);
            cze.Settings.x34993043b6794abe(new Action(ScheduleRefresh));
        }

        private void Unsubscribe()
        {
            czE.Elements.CollectionChanged -= new NotifyCollectionChangedEventHandler(
                OnElementsChanged
            );
            czF.PropertyChanged -= new PropertyChangedEventHandler(OnListPropertyChanged);
            cze.PropertyChanged -= new PropertyChangedEventHandler(OnFilterPropertyChanged);
            cze.Settings.x12a3740dbd6cf56f();
        }

        private void OnElementsChanged(
            object sender,
            NotifyCollectionChangedEventArgs e
        )
        {
            ScheduleRefresh();
        }

        /// <summary>
        /// Refreshes only when the changed property's name equals StringTable.awT(); other
        /// notifications are ignored.
        /// </summary>
        private void OnListPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ElementListViewModel list = (ElementListViewModel)sender;
            if (e.PropertyName == StringTable.awT())
            {
                ScheduleRefresh();
            }
        }

        private void OnFilterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ElementFilter2 filter = (ElementFilter2)sender;
            if (e.PropertyName == StringTable.aXY())
            {
                ScheduleRefresh();
            }
        }

        /// <summary>
        /// Stop followed by Start restarts the countdown, so a change that arrives before the tick
        /// pushes the refresh later. For example, three changes in quick succession give one tick
        /// after the last of them.
        /// </summary>
        private void ScheduleRefresh()
        {
            if (refreshTimer.Enabled)
                refreshTimer.Stop();

            refreshTimer.Start();
        }

        /// <summary>
        /// Stops first so the tick fires once per scheduled refresh instead of repeating at the
        /// interval.
        /// </summary>
        private void OnRefreshTimerTick(object sender, EventArgs e)
        {
            refreshTimer.Stop();
            cze.Refresh();
            czF.RebuildItems();
        }

        private void SaveSettings()
        {
            // Included ids come from czE.Collector and excluded ids from czE.Selector; cze's query
            // and its UseSelection flag are stored as Query and Inverted.
            IdFilterSettings item = new IdFilterSettings()
            {
                IncludedIds = czE.Collector.GetIds(),
                ExcludedIds = czE.Selector.GetIds(),
                Query = cze.CreateQuery(),
                Inverted = cze.UseSelection,
            };

            string location = FileDialogService.GetSaveFilePath(StringTable.axG());
            // A null or empty path from the dialog writes nothing.
            if (!string.IsNullOrEmpty(location))
                DataSerializer.WriteObjects(new List<object> { item }, location, true, true);
        }

        private void LoadSettings()
        {
            string location = FileDialogService.GetOpenFilePath(StringTable.axG());
            if (!string.IsNullOrEmpty(location))
            {
                // Only the first object read is used, and it must be an IdFilterSettings; a null
                // or empty list or any other type logs an error and leaves the current state
                // untouched.
                List<object> source = DataSerializer.ReadObjects(location, true);
                object obj;
                if (source == null)
                    obj = null;
                else
                    obj = System.Linq.Enumerable.FirstOrDefault(source);

                IdFilterSettings settings = obj as IdFilterSettings;
                if (settings != null)
                {
                    // Unsubscribes first so changes made by ApplySettings and Reload schedule no
                    // refresh through these handlers. OnStateChanged then resubscribes and
                    // refreshes if State is Value1, or clears the list if it is Value0.
                    Unsubscribe();
                    czE.ApplySettings(settings);
                    cze.Reload(settings);
                    OnStateChanged();
                }
                else
                    Logger.RecordError(StringTable.CachedString6137());
            }
        }

        private void Apply()
        {
            // Runs first so SelectedElements reflects the current list. With nothing selected, a
            // TaskDialog is shown and the dialog stays open.
            czF.UpdateSelectedElements();

            List<Autodesk.Revit.DB.Element> set = czF.SelectedElements;
            if (!System.Linq.Enumerable.Any(set))
            {
                _ = TaskDialog.Show(StringTable.CachedString6138(), StringTable.GetText6139());
            }
            else
            {
                // The result is reported before closing; both callbacks must be assigned by the
                // owner before this command runs.
                DialogResultHandler(true);
                CloseRequested();
            }
        }

        private void Cancel()
        {
            // Reports false, then closes through the same two owner-assigned callbacks as Apply.
            DialogResultHandler(false);
            CloseRequested();
        }
    }
}
