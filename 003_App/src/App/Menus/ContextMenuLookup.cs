/*
 * Builds a WPF context menu from a tree of IconStyle items and adds a search box below it. The
 * base Render calls RenderGroup first, so a separator and a header item holding the sorted subtree
 * come before the bold title, the search TextBox and a closing separator. Typing in the box
 * replaces the previous search items at the end of the menu with the ranked matches from
 * SearchRanked. Leaf and search items are recorded in ItemByMenu. A click on a recorded item
 * removes the search items, box, header and title, then passes the item to SelectItem.
 */
using Contouring.Text;
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.Menus {
    public class ContextMenuLookup : LookupMenuBuilder<System.Windows.Controls.ContextMenu>{
        #region Public Constructors

        public ContextMenuLookup(List<App.Models2.IconStyle> items, Indexing.TreeNode<App.Models2.IconStyle> group) : base(items, group) {
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// The header is kept in HeaderItem so a later click can take it out of the menu. Children
        /// are sorted by Name, so their order does not depend on the dictionary.
        /// </summary>
        protected override void RenderGroup(System.Windows.Controls.ContextMenu menu, Indexing.TreeNode<App.Models2.IconStyle> group) {
            menu.Items.Add(new System.Windows.Controls.Separator());
            HeaderItem = new System.Windows.Controls.MenuItem() { Header = group.Name };
            menu.Items.Add(HeaderItem);
            foreach(var subgroup in group.Children.Values.OrderBy(l => l.Name)) AddEntry(subgroup, HeaderItem);
        }

        protected override void RenderItems(System.Windows.Controls.ContextMenu menu, List<App.Models2.IconStyle> items) {
            // Replaces the base list, so later searches rank against the items given to this
            // render.
            this.Items = items;

            // The box's width is set only after layout, when the menu items have real widths.
            menu.SizeChanged += Menu_SizeChanged;

            menu.Items.Add(new System.Windows.Controls.Separator());
            TitleItem = CreateMenuItem(StringTable.GetString371());
            TitleItem.FontWeight = System.Windows.FontWeights.Bold;
            menu.Items.Add(TitleItem);
            // Kept because the search and click handlers add items to this menu and remove items
            // from it after rendering.
            Menu = menu;
            SearchBox = new System.Windows.Controls.TextBox() { Text = StringTable.GetString1(), HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch };
            SearchBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(OnSearchTextChanged);
            menu.Items.Add(SearchBox);
            menu.Items.Add(new System.Windows.Controls.Separator());
        }

        /// <summary>
        /// Nodes with children become submenu items with no click handler and are filled
        /// recursively; leaves become clickable and map to their Value. For example, node A with
        /// leaf children C and B gives submenu A holding B then C, with B and C both mapped.
        /// </summary>
        protected void AddEntry(Indexing.TreeNode<App.Models2.IconStyle> group, System.Windows.Controls.MenuItem menu) {
            if(group.Children.Count > 0) {
                var item = CreateMenuItem(group.Name);
                menu.Items.Add(item);
                foreach(var subgroup in group.Children.Values.OrderBy(l => l.Name)) AddEntry(subgroup, item);
            } else {
                var item = CreateMenuItem(group.Name, OnMenuItemClick);
                menu.Items.Add(item);
                ItemByMenu[item] = group.Value;
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Items made without a click argument get no Click handler, which keeps submenu nodes and
        /// the title from selecting anything. The enable argument is not applied here.
        /// </summary>
        protected System.Windows.Controls.MenuItem CreateMenuItem(string text, System.EventHandler click = null, bool enable = true, bool check = false) {
            var menuItem = new System.Windows.Controls.MenuItem() { Header = text, IsCheckable = check };
            if(click != null) menuItem.Click += new System.Windows.RoutedEventHandler(OnMenuItemClick);
            return menuItem;
        }

        protected void OnMenuItemClick(object sender, System.EventArgs e) {
            //Get the object from the dictionary
            System.Windows.Controls.MenuItem senderItem = (System.Windows.Controls.MenuItem)sender;
            // Header, title and submenu nodes are not in the map, so clicks on them do nothing.
            if(ItemByMenu.ContainsKey(senderItem)) {
                var log = ItemByMenu[senderItem];

                //Remove new items that are added after show context menu
                foreach(var item in SearchResults) Menu.Items.Remove(item);
                SearchResults.Clear();

                // Separators added during rendering stay. The nulled fields stop Menu_SizeChanged
                // from resizing a box that has been removed.
                Menu.Items.Remove(SearchBox);
                SearchBox = null;
                Menu.Items.Remove(HeaderItem);
                HeaderItem = null;
                Menu.Items.Remove(TitleItem);
                TitleItem = null;
                // Runs after cleanup, so ItemSelected handlers see the menu without the search
                // section.
                SelectItem(log);
            }
        }

        protected void OnSearchTextChanged(object sender, System.EventArgs e) {
            if(!(sender is System.Windows.Controls.TextBox)) return;

            //Remove search items that are added before
            foreach(var item in SearchResults) Menu.Items.Remove(item);
            // Without this, each keystroke would add another set of results after the last one.
            SearchResults.Clear();

            // Each match is appended at the end of the menu, after the closing separator, and
            // mapped so a click can select it.
            foreach(var found in FileRecords.ApiScanner.SearchRanked(Items, SearchBox.Text, 12, false)) {
                var item = CreateMenuItem(found.Caption, OnMenuItemClick);
                Menu.Items.Add(item);
                SearchResults.Add(item);
                ItemByMenu[item] = found;
            }
        }

        /// <summary>
        /// Runs only while Width is NaN or 0, so the box is sized once at first layout and later
        /// resizes leave it alone. Its width becomes the largest ActualWidth among the
        /// FrameworkElement items; with widths 80, 140 and 120 it becomes 140.
        /// </summary>
        void Menu_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e) {
            //Sets the search box to the width of the widest menu item
            if(SearchBox != null && (double.IsNaN(SearchBox.Width) || SearchBox.Width == 0)) SearchBox.Width = Menu.Items.OfType<System.Windows.FrameworkElement>().Where(item => item != null).Select(item => item.ActualWidth).Aggregate((a, b) => Math.Max(a, b));
        }
        #endregion

        protected System.Windows.Controls.ContextMenu Menu;
        protected System.Windows.Controls.MenuItem HeaderItem;
        protected System.Windows.Controls.TextBox SearchBox;
        protected System.Windows.Controls.MenuItem TitleItem;

        /// <summary>
        /// Maps each clickable item to the IconStyle passed to SelectItem; filled by AddEntry and
        /// by searches.
        /// </summary>
        protected System.Collections.Generic.Dictionary<System.Windows.Controls.MenuItem, App.Models2.IconStyle> ItemByMenu = new System.Collections.Generic.Dictionary<System.Windows.Controls.MenuItem, App.Models2.IconStyle>();
        /// <summary>
        /// Holds only the items added by the latest search, so they can be removed on the next
        /// keystroke or on a click.
        /// </summary>
        protected System.Collections.Generic.List<System.Windows.Controls.MenuItem> SearchResults = new System.Collections.Generic.List<System.Windows.Controls.MenuItem>();
    }
}
