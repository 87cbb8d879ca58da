/*
 * Fills a WinForms ToolStripDropDown from a tree of IconStyle items, then adds a bold title and a
 * search text box. A tree node with children becomes a menu item whose drop-down is filled the
 * first time it paints. Leaves become clickable items with tooltips from
 * ObjectConverter.ToDisplayText and are recorded in ItemByMenu. Typing disposes the previous
 * search items and appends a separator plus the ranked matches. A click on a recorded item only
 * calls SelectItem; the menu's content stays as it is.
 */
using Contouring.Text;
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.Menus {
    public class ToolStripLookupMenu : LookupMenuBuilder<System.Windows.Forms.ToolStripDropDown> {
        #region Public Constructors

        public ToolStripLookupMenu(List<App.Models2.IconStyle> items, Indexing.TreeNode<App.Models2.IconStyle> group) : base(items, group) {
        }
        #endregion

        #region Protected Methods

        protected override void RenderGroup(System.Windows.Forms.ToolStripDropDown menu, Indexing.TreeNode<App.Models2.IconStyle> group) {
            // A null tree adds nothing, which leaves the drop-down empty for RenderItems.
            if(group != null) AddEntry(group, menu);
        }

        protected override void RenderItems(System.Windows.Forms.ToolStripDropDown menu, List<App.Models2.IconStyle> items) {
            this.Items = items;
            // Adds nothing if the drop-down is empty or already ends with a separator.
            AddSeparator(menu);
            // Made without a click handler and never mapped, so clicking the title does nothing.
            var searchMenuItem = CreateMenuItem(menu, StringTable.GetString371());
            searchMenuItem.Font = new System.Drawing.Font(searchMenuItem.Font, System.Drawing.FontStyle.Bold);
            // Kept because OnSearchTextChanged appends results to this drop-down after rendering.
            DropDown = menu;
            SearchBox = new System.Windows.Forms.ToolStripTextBox() { Text = StringTable.GetString1(), BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
            SearchBox.TextChanged += new System.EventHandler(OnSearchTextChanged);
            menu.Items.Add(SearchBox);
        }

        /// <summary>
        /// Subtrees are filled lazily: on a paint that finds the child drop-down empty, the sorted
        /// children are added and the item is invalidated so it redraws. The empty check stops
        /// repeated paints from adding the children again. A node with 500 descendants costs one
        /// item until it is first drawn.
        /// </summary>
        protected void AddEntry(Indexing.TreeNode<App.Models2.IconStyle> group, System.Windows.Forms.ToolStripDropDown menu) {
            if(group.Children.Count > 0) {
                var item = CreateMenuItem(menu, group.Name, null, true, false);
                item.Paint += (o, e) => {
                    if(item.DropDown.Items.Count == 0) {
                        foreach(var subgroup in group.Children.Values.OrderBy(l => l.Name)) AddEntry(subgroup, item.DropDown);
                        item.Invalidate();
                    }
                };
            } else {
                // A leaf becomes a clickable item mapped to its Value, with its value's display
                // text as tooltip.
                var log = group.Value;
                var item = CreateMenuItem(menu, group.Name, OnMenuItemClick);
                ItemByMenu[item] = group.Value;
                item.ToolTipText = App.Reflection.ObjectConverter.ToDisplayText(log);
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Unlike the context-menu version, this adds the item to the given strip itself and
        /// applies the enable and check flags.
        /// </summary>
        protected System.Windows.Forms.ToolStripMenuItem CreateMenuItem(System.Windows.Forms.ToolStrip Menu, string text, System.EventHandler click = null, bool enable = true, bool check = false) {
            System.Windows.Forms.ToolStripMenuItem menuItem;
            if(click == null) menuItem = new System.Windows.Forms.ToolStripMenuItem(text);
            else menuItem = new System.Windows.Forms.ToolStripMenuItem(text, null, click);
            menuItem.Enabled = enable;
            menuItem.Checked = check;
            Menu.Items.Add(menuItem);
            return menuItem;
        }

        /// <summary>
        /// Returns null when nothing was added, so callers can't rely on getting a separator.
        /// </summary>
        protected System.Windows.Forms.ToolStripSeparator AddSeparator(System.Windows.Forms.ToolStrip Menu) {
            if(Menu.Items.Count == 0) return null;

            if(Menu.Items[Menu.Items.Count - 1] is System.Windows.Forms.ToolStripSeparator) return null;


            var menuItem = new System.Windows.Forms.ToolStripSeparator();
            Menu.Items.Add(menuItem);
            return menuItem;
        }
        protected void OnMenuItemClick(object sender, System.EventArgs e) {
            //Get the object from the dictionary
            System.Windows.Forms.ToolStripMenuItem senderItem = (System.Windows.Forms.ToolStripMenuItem)sender;
            // Items not in the map, such as group nodes and the title, are ignored.
            if(ItemByMenu.ContainsKey(senderItem)) SelectItem(ItemByMenu[senderItem]);
        }

        /// <summary>
        /// Disposing an item also removes it from its owning strip, so the previous separator and
        /// matches leave the drop-down.
        /// </summary>
        protected void OnSearchTextChanged(object sender, System.EventArgs e) {
            //Remove old non-static menu items
            foreach(var item in SearchResults) {
                item.Dispose();
            }
            SearchResults.Clear();
            //Update the list
            SearchResults.Add(AddSeparator(DropDown));
            // Matches go to the end of the drop-down, after the search box, each with its
            // payload's display text as tooltip and a map entry for clicks.
            foreach(var found in FileRecords.ApiScanner.SearchRanked(Items, SearchBox.Text, 12, false)) {
                var menuItem = CreateMenuItem(DropDown, found.Caption, OnMenuItemClick);
                menuItem.ToolTipText = App.Reflection.ObjectConverter.ToDisplayText(found.Payload);
                SearchResults.Add(menuItem);
                ItemByMenu[menuItem] = found;
            }
        }


        #endregion

        protected System.Windows.Forms.ToolStripDropDown DropDown;
        protected System.Windows.Forms.ToolStripTextBox SearchBox;

        /// <summary>
        /// Maps clickable items to the IconStyle passed to SelectItem; filled by AddEntry and by
        /// searches.
        /// </summary>
        protected System.Collections.Generic.Dictionary<System.Windows.Forms.ToolStripMenuItem, App.Models2.IconStyle> ItemByMenu = new System.Collections.Generic.Dictionary<System.Windows.Forms.ToolStripMenuItem, App.Models2.IconStyle>();
        /// <summary>
        /// Holds the separator and matches from the latest search, which are disposed on the next
        /// keystroke.
        /// </summary>
        protected System.Collections.Generic.List<System.Windows.Forms.ToolStripItem> SearchResults = new System.Collections.Generic.List<System.Windows.Forms.ToolStripItem>();
    }
}
