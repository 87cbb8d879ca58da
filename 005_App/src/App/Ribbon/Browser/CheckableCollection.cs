/*
 * Wraps a caller's observable collection of IFlaggable items as a view model with commands to
 * move, remove, check and uncheck items. The constructor wires the include, exclude and remove
 * commands to LayoutExtensions helpers. Each of those three is given HasCheckedItems as its
 * predicate, so they depend on at least one item having cxV set. The select-all and clear-all
 * commands run loops that set both cxV and cxv on every item, then notify handlers registered
 * through AddSelectionChangedHandler with the new value. The remaining visibility, enabled and
 * command properties only store what callers assign.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using x24566c21d4b81933;
using App.FormHelpers;

namespace App.Ribbon.Browser
{
    /// <summary>
    /// T0 must implement IFlaggable so the code can read and write cxV and cxv on each item.
    /// </summary>
    public class CheckableCollection<T0> : ViewModelBase
        where T0 : IFlaggable
    {
        /// <summary>
        /// Holds the caller's collection by reference, so every command acts on that same instance
        /// rather than a snapshot.
        /// </summary>
        private ObservableCollection<T0> items;

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventHandler<bool> selectionChanged;

        /// <summary>
        /// Adds a handler without a lock. It combines the handler with a snapshot of the field and
        /// publishes the result with CompareExchange only if the field still holds that snapshot.
        /// If another thread changed the field in between, the loop retries with the newer value,
        /// so no concurrent registration is lost.
        /// </summary>
        public void AddSelectionChangedHandler(EventHandler<bool> value)
        {
            EventHandler<bool> eventHandler = this.selectionChanged;
            EventHandler<bool> eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler<bool> value2 = (EventHandler<bool>)Delegate.Combine(
                    eventHandler2,
                    value
                );
                eventHandler = Interlocked.CompareExchange(
                    ref this.selectionChanged,
                    value2,
                    eventHandler2
                );
            } while (eventHandler != eventHandler2);
        }

        /// <summary>
        /// Mirror of AddSelectionChangedHandler using Delegate.Remove. Removing a handler that was
        /// never added leaves the delegate unchanged, and removing the last one sets the field to
        /// null.
        /// </summary>
        public void RemoveSelectionChangedHandler(EventHandler<bool> value)
        {
            EventHandler<bool> eventHandler = this.selectionChanged;
            EventHandler<bool> eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler<bool> value2 = (EventHandler<bool>)Delegate.Remove(
                    eventHandler2,
                    value
                );
                eventHandler = Interlocked.CompareExchange(
                    ref this.selectionChanged,
                    value2,
                    eventHandler2
                );
            } while (eventHandler != eventHandler2);
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool selectAllVisible2;

        /// <summary>
        /// Plain property with no change notification raised by this class; the same holds for
        /// every flag and command property that follows.
        /// </summary>
        public bool SelectAllVisible2
        {
			get { return selectAllVisible2; }
			set { selectAllVisible2 = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool selectAllEnabled2;

        public bool SelectAllEnabled2
        {
			get { return selectAllEnabled2; }
			set { selectAllEnabled2 = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool clearAllVisible2;

        public bool ClearAllVisible2
        {
			get { return clearAllVisible2; }
			set { clearAllVisible2 = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool clearAllEnabled2;

        public bool ClearAllEnabled2
        {
			get { return clearAllEnabled2; }
			set { clearAllEnabled2 = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool toggleVisible2;

        public bool ToggleVisible2
        {
			get { return toggleVisible2; }
			set { toggleVisible2 = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool toggleEnabled2;

        public bool ToggleEnabled2
        {
			get { return toggleEnabled2; }
			set { toggleEnabled2 = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool expandVisible2;

        public bool ExpandVisible2
        {
			get { return expandVisible2; }
			set { expandVisible2 = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool expandEnabled2;

        public bool ExpandEnabled2
        {
			get { return expandEnabled2; }
			set { expandEnabled2 = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool collapseVisible2;

        public bool CollapseVisible2
        {
			get { return collapseVisible2; }
			set { collapseVisible2 = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool collapseEnabled2;

        public bool CollapseEnabled2
        {
			get { return collapseEnabled2; }
			set { collapseEnabled2 = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICommand showCommand2;

        public ICommand ShowCommand2
        {
			get { return showCommand2; }
			set { showCommand2 = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICommand showAltCommand2;

        public ICommand ShowAltCommand2
        {
			get { return showAltCommand2; }
			set { showAltCommand2 = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICommand deleteCommand2;

        public ICommand DeleteCommand2
        {
			get { return deleteCommand2; }
			set { deleteCommand2 = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICommand removeCommand2;

        public ICommand RemoveCommand2
        {
			get { return removeCommand2; }
			set { removeCommand2 = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICommand includeCommand2;

        public ICommand IncludeCommand2
        {
			get { return includeCommand2; }
			set { includeCommand2 = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICommand excludeCommand2;

        public ICommand ExcludeCommand2
        {
			get { return excludeCommand2; }
			set { excludeCommand2 = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICommand selectAllCommand2;

        public ICommand SelectAllCommand2
        {
			get { return selectAllCommand2; }
			set { selectAllCommand2 = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICommand clearAllCommand2;

        public ICommand ClearAllCommand2
        {
			get { return clearAllCommand2; }
			set { clearAllCommand2 = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICommand resetCommand2;

        public ICommand ResetCommand2
        {
			get { return resetCommand2; }
			set { resetCommand2 = value; }
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICommand resetAltCommand2;

        public ICommand ResetAltCommand2
        {
			get { return resetAltCommand2; }
			set { resetAltCommand2 = value; }
        }

        /// <summary>
        /// Only the include, exclude, remove, select-all and clear-all commands are assigned here.
        /// ShowCommand2, ShowAltCommand2, DeleteCommand2, ResetCommand2 and ResetAltCommand2 stay
        /// null until assigned from outside.
        /// </summary>
        public CheckableCollection(ObservableCollection<T0> source)
        {
            items = source;
            // Include, exclude and remove pass HasCheckedItems as their predicate, so whether they
            // can run depends on whether any item has cxV set.
            IncludeCommand2 = new DelegateCommand(
                new Action<object>(MoveCheckedUp),
                new Predicate<object>(HasCheckedItems)
            );
            ExcludeCommand2 = new DelegateCommand(
                new Action<object>(MoveCheckedDown),
                new Predicate<object>(HasCheckedItems)
            );
            RemoveCommand2 = new DelegateCommand(
                new Action<object>(RemoveChecked),
                new Predicate<object>(HasCheckedItems)
            );
            // Select-all and clear-all have no predicate.
            SelectAllCommand2 = new DelegateCommand(new Action(CheckAll));
            ClearAllCommand2 = new DelegateCommand(new Action(UncheckAll));
        }

        /// <summary>
        /// Any stops at the first item with cxV set; an empty collection gives false. The parameter
        /// is ignored and exists only to fit Predicate&lt;object&gt;.
        /// </summary>
        public bool HasCheckedItems(object parameter)
        {
            return (
                    System.Linq.Enumerable.Any(
                        this.items,
                        (T0 a) => a.cxV
                    )
                );
        }

        /// <summary>
        /// Adapts the Action&lt;object&gt; command signature to LayoutExtensions; the parameter is
        /// unused and all reordering work happens in the helper, as in the two wrappers below.
        /// </summary>
        private void MoveCheckedUp(object parameter)
        {
            LayoutExtensions.MoveFlaggedUp<T0>(this.items);
        }

        private void MoveCheckedDown(object parameter)
        {
            LayoutExtensions.MoveFlaggedDown<T0>(this.items);
        }

        private void RemoveChecked(object parameter)
        {
            LayoutExtensions.RemoveFlagged<T0>(this.items);
        }

        /// <summary>
        /// Sets both flags on every item before raising the event once with true, so handlers see
        /// the finished state. With an empty collection nothing changes but the event still fires.
        /// </summary>
        private void CheckAll()
        {
            foreach (T0 item in this.items)
            {
                item.cxV = true;
                item.cxv = true;
            }

            RaiseSelectionChanged(true);
        }

        /// <summary>
        /// Same shape as CheckAll with false: both flags are cleared on every item, then one event
        /// is raised.
        /// </summary>
        private void UncheckAll()
        {
            foreach (T0 item in this.items)
            {
                item.cxV = false;
                item.cxv = false;
            }

            RaiseSelectionChanged(false);
        }

        /// <summary>
        /// Copies the field to a local before the null check, so removal of the last handler
        /// between the check and the call cannot lead to invoking null. Being protected virtual,
        /// subclasses can override how the notification is raised.
        /// </summary>
        protected virtual void RaiseSelectionChanged(bool isChecked)
        {
            EventHandler<bool> temp = this.selectionChanged;
            if (temp != null)
            {
                temp(this, isChecked);
            }
        }
    }
}
