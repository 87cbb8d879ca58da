/*
 * Ties a Ctrl+Shift+B shortcut on WPF or WinForms controls to one shared search popup, and passes
 * the popup's selections on through the StateChanged event. The first Attach creates the popup for
 * its UI framework, subscribes to its selected and closed events, and keeps its entry list as the
 * master list. Later Attach calls only add key handlers. Each Detach shows the popup and rebuilds
 * its entries from the master list, hiding captions that match collapsed groups and, when a type
 * option is given, keeping only scored copies of the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using App.Configuration;
using App.Models2;
using Contouring.Text;
using Diagnostics2;
using FileRecords;

namespace App.Dependencies
{
    public static class PageShortcuts
    {
        #region Event Handlers
        /// <summary>
        /// Backing delegate for StateChanged. Add and remove update it with a compare-and-swap
        /// loop, so concurrent subscribers are not lost.
        /// </summary>
        private static EventHandler<ItemBinding> _stateChanged;
        public static event EventHandler<ItemBinding> StateChanged
        {
            add
            {
                EventHandler<ItemBinding> ev = _stateChanged;
                EventHandler<ItemBinding> evt;
                // Combine with the snapshot, then store only if the field still holds that
                // snapshot. Otherwise retry with the value CompareExchange returned.
                do
                {
                    evt = ev;
                    var t = (EventHandler<ItemBinding>)System.Delegate.Combine(evt, value);
                    ev = System.Threading.Interlocked.CompareExchange(ref _stateChanged, t, evt);
                } while (ev != evt);
            }
            remove
            {
                EventHandler<ItemBinding> ev = _stateChanged;
                EventHandler<ItemBinding> evt;
                do
                {
                    evt = ev;
                    var t = (EventHandler<ItemBinding>)System.Delegate.Remove(evt, value);
                    ev = System.Threading.Interlocked.CompareExchange(ref _stateChanged, t, evt);
                } while (ev != evt);
            }
        }
        /// <summary>
        /// One popup shared by every attached control. Detach and AddEntries do nothing while it is
        /// null.
        /// </summary>
        static SearchPopupBase sender = null;
        /// <summary>
        /// Master entry list. LoadEntries replaces the popup's Entries with filtered lists, so the
        /// unfiltered list is kept here.
        /// </summary>
        static List<IconStyle> allEntries = new List<IconStyle>();
        #endregion

        #region Tab Key Pressing
        public static bool Attach(ContentControl control)
        {
            if (sender == null)
            {
                sender = new WpfPopup();
                sender.AddSelected(new EventHandler<ItemBinding>(OnPopupSelected));
                sender.AddClosed(new EventHandler(OnPopupClosed));
                allEntries = sender.Entries;
            }
            // The lambda captures the control and is never unsubscribed. Attach always returns
            // true.
            control.KeyDown += (s, e) => OnKeyDown(control, e);
            return true;
        }

        static void OnKeyDown(ContentControl control, KeyEventArgs e)
        {
            // Opens the popup only for B while a Shift key and a Ctrl key are both held, checked
            // through WPF keyboard state.
            if (e.Key == Key.B)
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                        PageShortcuts.Detach(control, null);
        }

        public static bool Attach(System.Windows.Forms.ContainerControl control)
        {
            if (sender == null)
            {
                sender = new WinFormsPopup();
                sender.AddSelected(new EventHandler<ItemBinding>(OnPopupSelected));
                sender.AddClosed(new EventHandler(OnPopupClosed));
                allEntries = sender.Entries;
            }
            control.KeyDown += (s, e) => OnKeyDown(control, e);
            return true;
        }

        static void OnKeyDown(System.Windows.Forms.ContainerControl control, System.Windows.Forms.KeyEventArgs e)
        {
            // The WinForms path also reads the modifier keys from WPF keyboard state.
            if (e.KeyCode == System.Windows.Forms.Keys.B)
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                        PageShortcuts.Detach(control, null);
        }
        #endregion

        #region Methods
        public static void Detach(ContentControl control, TypeOption option = null)
        {
            if (sender == null) return;
            // WPF passes the control's Content, while the WinForms overload passes the control
            // itself.
            sender.TryShow(control.Content);
            LoadEntries(option);
        }

        public static void Detach(System.Windows.Forms.ContainerControl control, TypeOption option = null)
        {
            if (sender == null) return;
            sender.TryShow(control);
            LoadEntries(option);
        }

        /// <summary>
        /// Entries added before the first Attach are dropped. Added entries appear on the next
        /// show.
        /// </summary>
        public static void AddEntries(List<IconStyle> entries)
        {
            if (sender != null)
                allEntries.AddRange(entries);
        }

        public static void RemoveHandlersOfType(string typeName)
        {
            if (_stateChanged != null)
            {
                // GetInvocationList returns an array, so removing handlers inside the loop is
                // allowed.
                foreach (EventHandler<ItemBinding> handler in _stateChanged.GetInvocationList())
                {
                    if (handler.Method.DeclaringType.FullName == typeName)
                        StateChanged -= handler;
                }
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Passes the popup's selection to StateChanged subscribers unchanged.
        /// </summary>
        static void OnPopupSelected(object source, ItemBinding eventData) => _stateChanged?.Invoke(source, eventData);

        /// <summary>
        /// The popup is kept on close: it builds its window again on the next show, so the
        /// shortcut keeps working without a new Attach.
        /// </summary>
        static void OnPopupClosed(object source, EventArgs args) { }

        static void LoadEntries(TypeOption option)
        {
            var group = ConfigExtensions.GetOrCreateConfig(typeof(FilterGroup)) as FilterGroup;
            var groupNames = new List<string>();
            if (group != null)
                groupNames = group.Groups.Where(d => !d.IsExpanded).Select(q => q.Name3).ToList();
            // Each kept entry is cloned before Scale is set, so scoring leaves the master list
            // untouched. Entries scoring zero or less are dropped.
            if (option != null)
                sender.Entries = allEntries.Where(d => !groupNames.Any(q => d.Caption.Contains(q))).Select(d => { var entry = Cloner.Clone<IconStyle>(d); entry.Scale = ApiScanner.ScoreTypeMatch(entry, option); return entry; }).Where(d => d.Scale > 0).ToList();
            else
                sender.Entries = allEntries.Where(d => !groupNames.Any(q => d.Caption.Contains(q))).ToList();

            // Exact matching applies only when a type option drives the filter.
            sender.ExactMatch = option != null;
            // Search runs after Entries is replaced, so results reflect this show's filtering.
            sender.Search(StringTable.GetString1());
        }
        #endregion
    }
}
