/*
 * Builds a checkable submenu listing column entries for either a WinForms ToolStripDropDown or a
 * WPF ContextMenu, and reports which entries the user toggled. Each time the outer menu opens, the
 * submenu is rebuilt from the items list, so that list holds the state and menuItems points at the
 * newest controls. Opening the submenu snapshots every entry's checked state. Closing it compares
 * the current states with that snapshot and raises the selection-changed event with the indexes
 * that differ. Clicks and SetChecked update both the control and the list so the comparison sees
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Controls;
using App.Strings;
using Documents;
using ContextMenu = System.Windows.Controls.ContextMenu;
using MenuItem = System.Windows.Controls.MenuItem;

namespace App.Menus {
    public class CheckableMenuBuilder {
        /// <summary>
        /// Raised on submenu close with the indexes into items whose checked state differs from
        /// when the submenu opened; the list can be empty.
        /// </summary>
        private EventHandler<List<int>> selectionChanged;

        public void AddSelectionChanged(EventHandler<List<int>> handler)
            => selectionChanged += handler;

        public void RemoveSelectionChanged(EventHandler<List<int>> handler)
            => selectionChanged -= handler;

        /// <summary>
        /// Copies the given list, so later changes to the caller's list are not seen, but the
        /// ColumnSpec objects are shared and their IsChecked is written here. A null list throws
        /// from ToList.
        /// </summary>
        public CheckableMenuBuilder(List<ColumnSpec> columns) {
            items = new List<ColumnSpec>();
            menuItems = new Dictionary<string, object>();
            snapshot = new Dictionary<int, bool>();
            items = columns.ToList();
        }

        List<ColumnSpec> items;
        /// <summary>
        /// Newest control per display text; entries with the same name overwrite each other here,
        /// so SetChecked reaches only the last one built.
        /// </summary>
        Dictionary<string, object> menuItems;
        /// <summary>
        /// Index-to-checked-state pairs captured when the submenu opens; emptied on every close.
        /// </summary>
        Dictionary<int, bool> snapshot;
        public void BuildMenu(ToolStripDropDown dropDown) {
            var header = AddMenuItem(dropDown, StringTable.CachedString440() + GetHeaderText(), false, true);
            header.DropDown.Opened += new EventHandler(SnapshotStates);
            header.DropDown.Closed += new ToolStripDropDownClosedEventHandler(OnMenuClosed);
            // Cancelling closes caused by an item click keeps the submenu open, so several entries
            // can be toggled before the single close event fires.
            header.DropDown.Closing += (sender, args) => {
                if (args.CloseReason == ToolStripDropDownCloseReason.ItemClicked) args.Cancel = true;
            };
            dropDown.Opened += (sender, args) => {
                // Rebuilding on every open shows the current items state; the old controls are
                // only removed from the menu, not detached from their handlers.
                header.DropDown.Items.Clear();
                foreach (var item in items) AddMenuItem(header.DropDown, item.Name, item.IsChecked, !item.IsDisabled);
            };
        }
        public void BuildMenu(ContextMenu contextMenu) {
            var header = new MenuItem() { Header = StringTable.CachedString440() + GetHeaderText() };
            header.SubmenuOpened += new System.Windows.RoutedEventHandler(SnapshotStates);
            header.SubmenuClosed += new System.Windows.RoutedEventHandler(OnMenuClosed);
            contextMenu.Items.Add(header);
            contextMenu.Opened += (sender, args) => {
                header.Items.Clear();
                foreach (var item in items) AddMenuItem(header, item.Name, item.IsChecked, !item.IsDisabled);
            };
        }
        /// <summary>
        /// Any other menu type is ignored without error.
        /// </summary>
        public void BuildMenu(object menu) {
            if (menu is ToolStripDropDown) BuildMenu(menu as ToolStripDropDown);
            else if (menu is ContextMenu) BuildMenu(menu as ContextMenu);
        }

        /// <summary>
        /// Updates the first item with that name and the matching control if one has been built; a
        /// name not found changes nothing.
        /// </summary>
        public void SetChecked(string name, bool isChecked) {
            int index = items.FindIndex(x => x.Name == name);
            if (index >= 0) items[index].IsChecked = isChecked;
            if (menuItems.ContainsKey(name)) {
                var menuItem = menuItems[name];
                if (menuItem is ToolStripMenuItem) (menuItem as ToolStripMenuItem).Checked = isChecked;
                else if (menuItem is MenuItem) (menuItem as MenuItem).IsChecked = isChecked;
            }
        }
        protected ToolStripMenuItem AddMenuItem(ToolStrip parent, string text, bool isChecked = false, bool isEnabled = true) {
            var menuItem = new ToolStripMenuItem(text) {
                Checked = isChecked,
                Enabled = isEnabled
            };
            menuItem.Click += new EventHandler(OnItemClick);
            parent.Items.Add(menuItem);
            menuItems[text] = menuItem;
            return menuItem;
        }
        protected MenuItem AddMenuItem(MenuItem parent, string text, bool isChecked = false, bool isEnabled = true) {
            var menuItem = new MenuItem() {
                Header = text,
                IsChecked = isChecked,
                IsEnabled = isEnabled
            };
            menuItem.Click += new System.Windows.RoutedEventHandler(OnItemClick);
            parent.Items.Add(menuItem);
            menuItems[text] = menuItem;
            return menuItem;
        }
        /// <summary>
        /// Toggles the clicked control itself and mirrors the new state into items by name; with a
        /// sender of another type, name keeps its StringTable value and isChecked stays false.
        /// </summary>
        protected void OnItemClick(object sender, EventArgs args) {
            string name = StringTable.Text9();
            bool isChecked = false;
            if (sender is ToolStripMenuItem) {
                var stripItem = (sender as ToolStripMenuItem);
                name = stripItem.Text;
                isChecked = !stripItem.Checked;
                stripItem.Checked = isChecked;
            } else if (sender is MenuItem) {
                var menuItem = (sender as MenuItem);
                // Headers are set from the name string in AddMenuItem, so ToString gives that name
                // back for the lookup below.
                name = menuItem.Header.ToString();
                isChecked = !menuItem.IsChecked;
                menuItem.IsChecked = isChecked;
            }
            int index = items.FindIndex(x => x.Name == name);
            if (index >= 0) items[index].IsChecked = isChecked;
        }
        protected void SnapshotStates(object sender, EventArgs args)
            => snapshot = items.Select((item, index) => new { Index = index, item.IsChecked }).ToDictionary(x => x.Index, x => x.IsChecked);
        protected void OnMenuClosed(object sender, EventArgs args) {
            // An empty snapshot, as on a close with no prior submenu open, raises nothing;
            // otherwise the event fires even when nothing changed.
            if (snapshot.Count > 0) {
                // Example: snapshot {0: true, 1: false} with items now true, true gives [1]; items
                // never changes length after construction, so every snapshot index is valid.
                var changed = snapshot.Where(x => x.Value != items[x.Key].IsChecked).Select(x => x.Key).ToList();
                selectionChanged?.Invoke(this, changed);
            }
            snapshot = new Dictionary<int, bool>();
        }
        protected string GetHeaderText() {
            // When all items share one kind, the header depends on whether that kind is
            // ItemKind.Value1; mixed kinds, and an empty list with zero groups, use the third
            // text.
            var groups = items.GroupBy(x => x.Kind);
            if (groups.Count() == 1) {
                if (groups.First().Key == ItemKind.Value1) return StringTable.CachedString441();
                else return StringTable.CachedString442();
            } else return StringTable.CachedString443();
        }
    }
}
