/*
 * Builds a checkable submenu of field descriptors for either a WinForms ToolStripDropDown or a WPF
 * ContextMenu, and keeps each descriptor's IsVisible flag in step with its item's check mark. The
 * items are rebuilt from the descriptor list every time the parent menu opens. Opening the submenu
 * takes a snapshot of all IsVisible flags by index. Closing it compares against that snapshot and
 * raises SelectionChanged with the indexes that differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using App.Models2;
using Contouring.Text;

namespace App.Menus
{
    public class CheckMenu
    {
        /// <summary>
        /// The list holds the indexes of descriptors whose IsVisible changed between submenu open
        /// and close.
        /// </summary>
        public event EventHandler<List<int>> SelectionChanged;

        /// <summary>
        /// The list is this class's own copy, but the descriptors are the caller's objects, so
        /// IsVisible changes made here are seen by the caller.
        /// </summary>
        private List<FieldDescriptor> values = new List<FieldDescriptor>();

        /// <summary>
        /// Maps item text to the most recently built item of either toolkit; a repeated name keeps
        /// only the last item.
        /// </summary>
        private Dictionary<string, object> items = new Dictionary<string, object>();

        /// <summary>
        /// Maps a descriptor index to its IsVisible value when the submenu opened; empty outside an
        /// open-close pair.
        /// </summary>
        private Dictionary<int, bool> onDropDownChange = new Dictionary<int, bool>();

        public CheckMenu(List<FieldDescriptor> valuesList)
        {
            values = valuesList.ToList();
        }

        public void BuildDropDownMenu(ToolStripDropDown sender)
        {
            // The parent's caption is fixed at build time from the modes present then; the parent
            // item is also registered in items under that caption.
            var menuItem = AddMenuItem(sender, StringTable.GetString372() + GetSummaryLabel());
            menuItem.DropDown.Opened += OnMenuOpened;
            menuItem.DropDown.Closed += OnMenuClosed;
            // Cancelling closes caused by item clicks keeps the submenu open, so several fields
            // can be toggled in one visit.
            menuItem.DropDown.Closing += (ss, ee) => { if (ee.CloseReason == ToolStripDropDownCloseReason.ItemClicked) ee.Cancel = true; };
            sender.Opened += (s, e) => {
                menuItem.DropDown.Items.Clear();
                // Required fields are shown but disabled, so they cannot be toggled.
                foreach(var value in values)
                    AddMenuItem(menuItem.DropDown, value.Name, value.IsVisible, !value.IsRequired);
            };                
        }

        public void BuildContextMenu(System.Windows.Controls.ContextMenu sender)
        {
            var menuItem = new System.Windows.Controls.MenuItem() { Header = StringTable.GetString372() + GetSummaryLabel() };
            menuItem.SubmenuOpened += OnMenuOpened;
            menuItem.SubmenuClosed += OnMenuClosed;

            // Here, unlike the WinForms path, the parent item is not registered in items.
            sender.Items.Add(menuItem);
            sender.Opened += (s, e) => {
                menuItem.Items.Clear();
                foreach (var value in values)
                    AddMenuItem(menuItem, value.Name, value.IsVisible, !value.IsRequired);
            };
        }

        public void BuildMenu(object o)
        {
            // Any other object is ignored.
            if (o is ToolStripDropDown) BuildDropDownMenu(o as ToolStripDropDown);
            else if (o is System.Windows.Controls.ContextMenu) BuildContextMenu(o as System.Windows.Controls.ContextMenu);
        }     

        /// <summary>
        /// Sets the checked state of the named item.
        /// </summary>
        /// <param name="Nam"></param>
        /// <param name="isChecked"></param>
        public void SetItemChecked(string Nam, bool isChecked)
        {
            // Updates the descriptor even when no item is built yet, so the next rebuild shows the
            // new state; this does not raise SelectionChanged.
            int valIdx = values.FindIndex((c) => c.Name == Nam);
            if (valIdx >= 0) 
                values[valIdx].IsVisible = isChecked;

            if (items.ContainsKey(Nam))
            {
                var obj = items[Nam];
                if (obj is ToolStripMenuItem menuItem) menuItem.Checked = isChecked;
                else if (obj is System.Windows.Controls.MenuItem cMenuItem) cMenuItem.IsChecked = isChecked;
            }
        }

        protected ToolStripMenuItem AddMenuItem(ToolStrip sender, string itemText, bool itemChecked = false, bool itemEnabled = true)
        {
            var listItem = new ToolStripMenuItem(itemText);
            listItem.Checked = itemChecked;
            listItem.Enabled = itemEnabled;
            listItem.Click += OnItemClick;
            sender.Items.Add(listItem);
            // Registering by text lets SetItemChecked find items by name.
            items[itemText] = listItem;
            return listItem;
        }

        protected System.Windows.Controls.MenuItem AddMenuItem(System.Windows.Controls.MenuItem sender, string itemText, bool itemChecked = false, bool itemEnabled = true)
        {
            var listItem = new System.Windows.Controls.MenuItem() { Header = itemText, IsChecked = itemChecked, IsEnabled = itemEnabled };
            listItem.Click += OnItemClick;
            sender.Items.Add(listItem);
            items[itemText] = listItem;
            return listItem;
        }
        protected void OnItemClick(object sender, EventArgs e)
        {
            var itemText = StringTable.GetString1();
            bool itemChecked = false;
            if (sender is ToolStripMenuItem item)
            {
                itemText = item.Text;
                // Toggles the check mark by hand, then copies it to the descriptor with the same
                // name.
                itemChecked = !item.Checked;
                item.Checked = itemChecked;
            }
            else if (sender is System.Windows.Controls.MenuItem cItem)
            {
                itemText = cItem.Header.ToString();
                itemChecked = !cItem.IsChecked;
                cItem.IsChecked = itemChecked;
            }
            var itemIdx = values.FindIndex(c=> c.Name == itemText);
            if (itemIdx >= 0) 
                values[itemIdx].IsVisible = itemChecked;
        }

        protected void OnMenuOpened(object sender, EventArgs e)
        {
            // The snapshot is keyed by position, e.g. {0:true, 1:false, 2:true}.
            onDropDownChange = values
                .Select((item, index) => new KeyValuePair<int, bool>(index, item.IsVisible))
                .ToDictionary(pair => pair.Key, pair => pair.Value);
        }

        /// <summary>
        /// List changed after opening 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnMenuClosed(object sender, EventArgs e)
        {
            // Once a snapshot exists, the event is raised even if the resulting list is empty.
            if (onDropDownChange.Count > 0)
            {
                // Example: with the snapshot {0:true, 1:false, 2:true}, the user checks item 1 and
                // unchecks item 2, so [1, 2] is raised; an item toggled twice is left out.
                var chged = onDropDownChange
                    .Where(t2 => t2.Value != values[t2.Key].IsVisible)
                    .Select(x => x.Key).ToList();
                SelectionChanged?.Invoke(this, chged);
            }
            // Reset after each close, so a later close without an open raises nothing.
            onDropDownChange = new Dictionary<int, bool>();
        }

        protected string GetSummaryLabel()
        {
            var groups = values.GroupBy(x => x.Mode);
            
            // A single mode picks one of two captions depending on whether it is Coloring; mixed
            // modes, or no descriptors at all, give the third.
            if (groups.Count() == 1)
                return groups.First().Key == DescriptorKind.Coloring ? StringTable.GetString373() : StringTable.GetString374();
            else
                return StringTable.GetString375();
        }
    }
}
