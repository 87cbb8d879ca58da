/*
 * Builds a "check columns" submenu for either a WinForms ToolStripDropDown or a WPF ContextMenu
 * from a private list of ColumnSpec entries. It rebuilds the submenu each time the parent menu
 * opens. Clicking an item toggles its check mark and the matching spec's Required flag.
 * OnDropDownOpened records each spec's Required value by index, and OnDropDownClosed compares
 * against that record and raises SelectionChanged with the indices that changed. Items are found
 * again by title through menuItems, which SetChecked uses to update both the spec and its menu
 * item.
 */
namespace App.CheckMenus
{
    using System.Windows;
    using System.Windows.Controls;
    using App.Queries;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System;
    using System.Linq;
    using Resources;
    using ContextMenu = System.Windows.Controls.ContextMenu;
    using MenuItem = System.Windows.Controls.MenuItem;
    public class CheckMenuManager
    {
        private List<ColumnSpec> specs = new List<ColumnSpec>();
        /// <summary>
        /// Maps item title to its ToolStripMenuItem or WPF MenuItem. When two specs share a
        /// description, the later item replaces the earlier one.
        /// </summary>
        private Dictionary<string, object> menuItems = new Dictionary<string, object>();

        public CheckMenuManager(List<ColumnSpec> specList)
        {
            // ToList makes a new list, so adding to or removing from the caller's list later does
            // not change specs.
            specs = specList.ToList();
        }

        public void Populate(ToolStripDropDown bdd)
        {
            // The summary text is computed once here, so the header does not update if alignments
            // change later.
            ToolStripMenuItem mtsi = AddMenuItem(bdd, StringTable.GetCachedText435() + GetSummaryText());
            mtsi.DropDown.Opened += OnDropDownOpened;
            mtsi.DropDown.Closed += OnDropDownClosed;
            // Cancelling a close caused by an item click keeps the submenu open, so several
            // columns can be toggled in one visit.
            mtsi.DropDown.Closing += (s,ea) => { if (ea.CloseReason==ToolStripDropDownCloseReason.ItemClicked) ea.Cancel=true; };
            bdd.Opened += delegate (object o, EventArgs ea)
            {
                // Clearing and refilling on each open makes the items reflect the current Required
                // and Sortable values; specs that are not sortable appear disabled.
                mtsi.DropDown.Items.Clear();
                foreach (ColumnSpec v in specs)
                AddMenuItem(mtsi.DropDown, v.Description, v.Required, !v.Sortable);
            };
        }

        public void Populate(ContextMenu cm)
        {
            MenuItem mi = new MenuItem() { Header = StringTable.GetCachedText435() + GetSummaryText() };
            mi.SubmenuOpened += OnDropDownOpened;
            mi.SubmenuClosed += OnDropDownClosed;

            cm.Items.Add(mi);
            cm.Opened += delegate (object o, RoutedEventArgs ea)
            {
                mi.Items.Clear();
                foreach (ColumnSpec v in specs)
                AddMenuItem(mi, v.Description, v.Required, !v.Sortable);
            };
        }

        /// <summary>
        /// Any container that is neither type is ignored.
        /// </summary>
        public void Populate(object container)
        {
            if (container is ToolStripDropDown)
                Populate(container as ToolStripDropDown);
            else if (container is ContextMenu)
                Populate(container as ContextMenu);
        }

        public void SetChecked(string tit, bool bChecked)
        {
            // Only the first spec with this description is updated.
            int idx = specs.FindIndex(c => c.Description == tit);
            if (idx >= 0) specs[idx].Required = bChecked;
            if (menuItems.ContainsKey(tit))
            {
                object o = menuItems[tit];
                if (o is ToolStripMenuItem)
                    ((ToolStripMenuItem)o).Checked = bChecked;
                else if (o is MenuItem)
                    ((MenuItem)o).IsChecked = bChecked;
            }
        }

        protected ToolStripMenuItem AddMenuItem(ToolStrip tss, string tit, bool bChecked = false, bool bEnabled = true)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(tit);
            item.Checked = bChecked;
            item.Enabled = bEnabled;
            item.Click += OnItemClicked;
            tss.Items.Add(item);
            menuItems[tit] = item;
            return item;
        }

        protected MenuItem AddMenuItem(MenuItem tss, string tit, bool bChecked = false, bool bEnabled = true)
        {
            MenuItem item = new MenuItem() { Header = tit, IsChecked = bChecked, IsEnabled = bEnabled };
            item.Click += OnItemClicked;
            tss.Items.Add(item);
            menuItems[tit] = item;
            return item;
        }

        /// <summary>
        /// Works for both menu kinds: reads the item's title, flips its check mark, and stores the
        /// new state in the first spec with that description.
        /// </summary>
        protected void OnItemClicked(object sender, EventArgs e)
        {
            string sCptn = StringTable.Text010();
            bool bCheck = false;

            if (sender is ToolStripMenuItem)
            {
                ToolStripMenuItem item = sender as ToolStripMenuItem;
                sCptn = item.Text;
                bCheck = !item.Checked;
                item.Checked = bCheck;
            }
            else if (sender is MenuItem)
            {
                MenuItem item = sender as MenuItem;
                sCptn = item.Header.ToString();
                bCheck = !item.IsChecked;
                item.IsChecked = bCheck;
            }

            int idx = specs.FindIndex(c => c.Description == sCptn);
            if (idx >= 0) specs[idx].Required = bCheck;
        }

        public event EventHandler<List<int>> SelectionChanged;
        public void AddSelectionChanged(EventHandler<List<int>> handler) => SelectionChanged += handler;
        Dictionary<int, bool> snapshot = new Dictionary<int, bool>();

        protected void OnDropDownOpened(object sender, EventArgs e)
        {
            // Snapshot maps each spec's index to its Required value at the moment the submenu
            // opens.
            snapshot = specs.Select((c, i) => new { Item = i, IsSelected = c.Required }).ToDictionary(x => x.Item, x => x.IsSelected);
        }

        protected void OnDropDownClosed(object sender, EventArgs e)
        {
            // An empty snapshot, from a close with no matching open or from an empty spec list,
            // raises no event. The event is still raised, with an empty list, when nothing
            // changed.
            if (snapshot.Count > 0)
            {
                //get indices of the items that have changed their status
                List<int> lst = snapshot.Where(c => c.Value!=specs[c.Key].Required).Select(x => x.Key).ToList();
                if (SelectionChanged != null) SelectionChanged(this, lst);
            }
            snapshot = new Dictionary<int, bool>();
        }

        /// <summary>
        /// If all specs share one Alignment, returns one of two texts depending on whether that
        /// value is Phase2.Stop. For mixed values, or an empty list where there are no groups,
        /// returns the third text.
        /// </summary>
        protected string GetSummaryText()
        {
            var vpt = specs.GroupBy(o => o.Alignment);
            if (vpt.Count() == 1)
            {
                if (vpt.First().Key == Phase2.Stop)
                    return StringTable.GetCachedText436();
                else
                    return StringTable.GetCachedText437();
            }
            else
                return StringTable.GetCachedText438();
        }
    }
}
