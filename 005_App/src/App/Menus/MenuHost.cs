/*
 * Builds searchable pop-up menus of tag entries for a WinForms ToolStripDropDown or a WPF
 * ContextMenu, and reports the chosen entry's description to listeners. MenuHost caches each entry
 * list and its namespace tree in static dictionaries keyed by factory id, so every host built with
 * the same id shares the first list given for it. On Bind, the host creates a builder for that
 * menu type unless one is already attached. The builder then appends the tree and any flat items
 * to the given menu. A click on a leaf or search result goes through NotifySelected, which raises
 * the builder's Changed, and the host re-raises it as its own Changed with itself as sender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using App.Strings;
using Analytics2;
using Documents;
using FileRecords;
using MethodLookup;
using JsonSerialization;

namespace App.Menus
{
    /// <summary>
    /// One host serves one cache key, and its builder is created by the first Bind and kept for
    /// later calls.
    /// </summary>
    public class MenuHost
    {
        /// <summary>
        /// Raised with the host as sender and the selected entry's description, or null, as the
        /// argument.
        /// </summary>
        public event EventHandler<object> Changed;

        public MenuHost(IEnumerable<MenuEntry> tagItems, string factoryId)
        {
            cacheKey = StringTable.GetEmptyText();
            activeBuilder = null;
            cacheKey = factoryId;

            // Entries are stored only when either cache lacks the id, so a later host with the
            // same id reuses the cached data and its own tagItems are ignored.
            if (!TreeCache.ContainsKey(factoryId) || !EntryCache.ContainsKey(factoryId))
            {
                // tagItems is enumerated twice, once for the list here and once by
                // BuildNamespaceTree.
                EntryCache[factoryId] = tagItems.ToList();
                TreeCache[factoryId] = TelemetryHub.BuildNamespaceTree(tagItems);
            }
        }

        protected string cacheKey;
        protected INotifier activeBuilder;

        public void Bind(ToolStripDropDown ddl)
        {
            // The first Bind decides the builder type, and later Bind calls of any menu type go to
            // that same builder.
            if (activeBuilder == null) Attach(new ToolStripMenuBuilder(EntryCache[cacheKey], TreeCache[cacheKey]));
            activeBuilder.Notify(ddl);
        }

        public void Bind(System.Windows.Controls.ContextMenu ddl)
        {
            // Same lazy creation as the WinForms overload, with the WPF builder.
            if (activeBuilder == null) Attach(new ContextMenuBuilder(EntryCache[cacheKey], TreeCache[cacheKey]));
            activeBuilder.Notify(ddl);
        }

        public void Bind(object ddl)
        {
            // An untyped menu never creates a builder, so before any typed Bind or Attach this
            // does nothing.
            if (activeBuilder != null) activeBuilder.Notify(ddl);
        }

        /// <summary>
        /// Replaces the current builder and points it at this host's cached entries, forwarding its
        /// Changed to OnClicked; the previous builder is not unsubscribed.
        /// </summary>
        public void Attach<A>(MenuBuilder<A> aFactory)
        {
            aFactory.SetSource(EntryCache[cacheKey], TreeCache[cacheKey]);
            aFactory.Changed += OnClicked;
            activeBuilder = aFactory;
        }
        /// <summary>
        /// Static, so it is shared by every host and keyed by factory id.
        /// </summary>
        protected static Dictionary<string, NamedNode<MenuEntry>> TreeCache = new Dictionary<string, NamedNode<MenuEntry>>();
        protected static Dictionary<string, List<MenuEntry>> EntryCache = new Dictionary<string, List<MenuEntry>>();
        private void OnClicked(object sender, object e)
        {
            if (Changed != null) Changed(this, e);
        }
    }

    /// <summary>
    /// Base for builders of menu type A: it holds the entry list and tree and runs the two build
    /// steps in order.
    /// </summary>
    public abstract class MenuBuilder<A> : INotifier
    {
        public event EventHandler<object> Changed;

        protected abstract void BuildTree(A _parentDDL, NamedNode<MenuEntry> curItem);
        protected abstract void BuildFlatItems(A _parentDDL, List<MenuEntry> allItems);

        protected List<MenuEntry> Entries = new List<MenuEntry>();
        protected NamedNode<MenuEntry> Tree = new NamedNode<MenuEntry>();

        public MenuBuilder(List<MenuEntry> allItems, NamedNode<MenuEntry> curItems)
        { 
            Entries = allItems;
            Tree = curItems;
        }

        public void Notify(A ddl)
        {
            // Tree first, then flat items, so the flat items and search box come after the tree;
            // each call appends again without clearing the menu.
            BuildTree(ddl, Tree);
            BuildFlatItems(ddl, Entries);
        }

        public void Notify(object ddl)
        {
            // A menu of another type is ignored without error.
            if (ddl is A)
                Notify((A)ddl);
        }

        public void SetSource(List<MenuEntry> allItems, NamedNode<MenuEntry> curItems)
        {
            Entries = allItems;
            Tree = curItems;
        }

        /// <summary>
        /// Changed receives the entry's Des rather than the entry itself, and null when nv is null;
        /// with no subscribers nothing is parsed.
        /// </summary>
        protected void NotifySelected(MenuEntry nv)
        {
            if (Changed == null) return;
            if(nv == null)
                Changed(this, null);
            else
            {
                // 태그 상세 설명 임시 방편
                if (nv.Des == null && !string.IsNullOrEmpty(nv.DesXml))
                    nv.Des = CommandHost.XmlDeserialize(nv.DesXml);

                // Des is parsed from DesXml once and stored on the entry, so later selections of
                // the same entry reuse it.
                Changed(this, nv.Des);
            }
        }
    }

    /// <summary>
    /// WinForms builder: submenus are filled in when first painted, and a search box below the tree
    /// lists matching entries at the end of the root menu.
    /// </summary>
    public class ToolStripMenuBuilder : MenuBuilder<ToolStripDropDown>
    {
        protected ToolStripDropDown RootMenu = null;
        protected ToolStripTextBox SearchBox = null;
        protected Dictionary<ToolStripMenuItem, MenuEntry> ItemEntries = new Dictionary<ToolStripMenuItem, MenuEntry>();
        protected List<ToolStripItem> SearchResults = new List<ToolStripItem>();

        public ToolStripMenuBuilder(List<MenuEntry> allItems, NamedNode<MenuEntry> curItem) : base(allItems, curItem) {}

        protected override void BuildTree(ToolStripDropDown _parentDDL, NamedNode<MenuEntry> curItem)
        {
            // A null tree adds nothing, and the flat items are still built.
            if (curItem != null)
                AddNode(curItem, _parentDDL);
        }

        protected override void BuildFlatItems(ToolStripDropDown _parentDDL, List<MenuEntry> allItems)
        {
            Entries = allItems;
            AddSeparatorIfNeeded(_parentDDL);
            // A bold heading item with no click handler, after a separator unless the menu is
            // empty or already ends with one.
            var mWhole = AddMenuItem(_parentDDL, StringTable.CachedString439(), null, true, false);
            mWhole.Font = new System.Drawing.Font(mWhole.Font, System.Drawing.FontStyle.Bold);
            // OnSearchTextChanged appends results to RootMenu, so it is set before the search box
            // that raises that event is added.
            RootMenu = _parentDDL;

            SearchBox = new ToolStripTextBox { Text = StringTable.GetEmptyText(), BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
            SearchBox.TextChanged += OnSearchTextChanged;
            _parentDDL.Items.Add(SearchBox);
        }

        protected void AddNode(NamedNode<MenuEntry> curItem, ToolStripDropDown _parentDDL)
        {
            // A node with children becomes a submenu whose items are built on its first Paint; the
            // empty check stops repeat builds on later paints. Children sort by name, so B, A, C
            // show as A, B, C.
            if (curItem.Children.Count > 0)
            {
                ToolStripMenuItem mi = AddMenuItem(_parentDDL, curItem.Name, null, true, false);
                mi.Paint += delegate
                {
                    if (((ToolStripDropDownItem)mi).DropDown.Items.Count == 0)
                    {
                        foreach (NamedNode<MenuEntry> child in curItem.Children.Values.OrderBy(delegate (NamedNode<MenuEntry> item) { return item.Name; }).ToArray())
                            AddNode(child, ((ToolStripDropDownItem)mi).DropDown);
                        // Redraws the item now that its drop-down has children.
                        mi.Invalidate();
                    }
                };
            }
            else
            {
                object nv = curItem.Payload;
                ToolStripMenuItem mi = AddMenuItem(_parentDDL, curItem.Name, OnEntryClicked);
                // Leaf items map to their payload so OnEntryClicked can find the entry to report.
                ItemEntries[mi] = curItem.Payload;
                mi.ToolTipText = DescriptionHelper.SerializeBiObj(nv);
            }
        }

        protected ToolStripMenuItem AddMenuItem(ToolStrip _parentDDL, string curVal, EventHandler listen_Click = null, bool en = true, bool ck = false)
        {
            var mi = listen_Click == null ? 
                new ToolStripMenuItem(curVal) : new ToolStripMenuItem(curVal, null, listen_Click);

            mi.Enabled = en;
            mi.Checked = ck;
            _parentDDL.Items.Add(mi);
            return mi;
        }

        protected ToolStripSeparator AddSeparatorIfNeeded(ToolStrip _parentDDL)
        {
            // Returns null when nothing was added: an empty menu gets no leading separator and a
            // trailing one is not doubled.
            if (_parentDDL.Items.Count == 0) return null;
            ToolStripItem lastItem = _parentDDL.Items[_parentDDL.Items.Count - 1];
            if (lastItem is ToolStripSeparator) return null;
            ToolStripSeparator toolStripSeparator = new ToolStripSeparator();
            _parentDDL.Items.Add(toolStripSeparator);
            return toolStripSeparator;
        }

        protected void OnEntryClicked(object sender, EventArgs e)
        {
            var mi = (ToolStripMenuItem)sender;
            // Items absent from ItemEntries, such as the heading, report nothing.
            if (ItemEntries.ContainsKey(mi)) NotifySelected(ItemEntries[mi]);
        }

        #region for analysis
        protected void OnSearchTextChanged(object sender, EventArgs e)
        {
            // Each change of text disposes the previous results and their separator before adding
            // new ones at the end of RootMenu.
            foreach (ToolStripItem tsi in SearchResults) tsi.Dispose();
            SearchResults.Clear();
            // The separator, or null when none was needed, is tracked with the results so the next
            // search removes it too.
            SearchResults.Add(AddSeparatorIfNeeded(RootMenu));

            // Searches the whole Entries list with the box text; each result's String0 is its
            // label and its Des its tooltip.
            foreach (MenuEntry tagItem in MenuSearch.AnalyzeTags(Entries, SearchBox.Text, 12, false))
            {
                var mi = AddMenuItem(RootMenu, tagItem.String0, OnEntryClicked);
                mi.ToolTipText = DescriptionHelper.SerializeBiObj(tagItem.Des);
                SearchResults.Add(mi);
                ItemEntries[mi] = tagItem;
            }
        }
        #endregion
    }

    /// <summary>
    /// WPF builder: the whole tree is built at once under one header item after a separator, and no
    /// flat items are added.
    /// </summary>
    public class ContextMenuBuilder : MenuBuilder<System.Windows.Controls.ContextMenu>
    {
        protected System.Windows.Controls.ContextMenu RootMenu = null;
        protected System.Windows.Controls.MenuItem HeaderItem = null;
        protected System.Windows.Controls.TextBox SearchBox = null;
        protected System.Windows.Controls.MenuItem SecondaryItem = null;
        protected Dictionary<System.Windows.Controls.MenuItem, MenuEntry> ItemEntries = new Dictionary<System.Windows.Controls.MenuItem, MenuEntry>();
        protected List<System.Windows.Controls.MenuItem> SearchResults = new List<System.Windows.Controls.MenuItem>();

        public ContextMenuBuilder(List<MenuEntry> allItems, NamedNode<MenuEntry> curItem) : base(allItems, curItem) { }

        protected override void BuildTree(System.Windows.Controls.ContextMenu _parentDDL, NamedNode<MenuEntry> curItem)
        {
            RootMenu = _parentDDL;
            // This separator is added even to an empty menu and is not removed on selection.
            _parentDDL.Items.Add(new System.Windows.Controls.Separator());
            // curItem must not be null here; the root node's name becomes the header text.
            HeaderItem = new System.Windows.Controls.MenuItem { Header = curItem.Name };
            _parentDDL.Items.Add(HeaderItem);
            foreach (NamedNode<MenuEntry> child in curItem.Children.Values.OrderBy(delegate (NamedNode<MenuEntry> item) { return item.Name; }).ToArray())
                AddNode(child, HeaderItem);
        }

        protected override void BuildFlatItems(System.Windows.Controls.ContextMenu _parentDDL, List<MenuEntry> allItem) { }

        protected void AddNode(NamedNode<MenuEntry> curItem, System.Windows.Controls.MenuItem _parentDDL)
        {
            if (curItem.Children.Count > 0)
            {
                System.Windows.Controls.MenuItem mi = CreateMenuItem(curItem.Name);
                _parentDDL.Items.Add(mi);
                // Unlike the WinForms builder, every level is built now, children sorted by name.
                foreach (NamedNode<MenuEntry> child in curItem.Children.Values.OrderBy(delegate (NamedNode<MenuEntry> item) { return item.Name; }).ToArray())
                    AddNode(child, mi);
            }
            else
            {
                var mi = CreateMenuItem(curItem.Name, OnEntryClicked);
                _parentDDL.Items.Add(mi);
                ItemEntries[mi] = curItem.Payload;
            }
        }

        protected System.Windows.Controls.MenuItem CreateMenuItem(string curVal, EventHandler listen_Click = null, bool en = true, bool ck = false)
        {
            var mi = new System.Windows.Controls.MenuItem { Header = curVal, IsCheckable = ck };
            // The handler wired is always OnEntryClicked; listen_Click only decides whether one is
            // wired.
            if (listen_Click != null) mi.Click += OnEntryClicked;
            return mi;
        }

        protected void OnEntryClicked(object sender, EventArgs e)
        {
            System.Windows.Controls.MenuItem mi = (System.Windows.Controls.MenuItem)sender;

            // A selection removes what this builder put in RootMenu, namely results, search box,
            // header and secondary item, before reporting the entry.
            if (ItemEntries.ContainsKey(mi))
            {
                MenuEntry ck = ItemEntries[mi];
                foreach (System.Windows.Controls.MenuItem mipre in SearchResults) RootMenu.Items.Remove(mipre);
                SearchResults.Clear();

                RootMenu.Items.Remove(SearchBox);
                SearchBox = null;
                RootMenu.Items.Remove(HeaderItem);
                HeaderItem = null;
                RootMenu.Items.Remove(SecondaryItem);
                SecondaryItem = null;
                NotifySelected(ck);
            }
        }

        #region for analysis
        protected void OnSearchTextChanged(object sender, EventArgs e)
        {
            // Only a TextBox sender proceeds, but the query is read from the SearchBox field.
            if (!(sender is System.Windows.Controls.TextBox hTB)) return;

            foreach (System.Windows.Controls.MenuItem mipre in SearchResults) RootMenu.Items.Remove(mipre);
            SearchResults.Clear();

            // Results go at the end of RootMenu and are mapped in ItemEntries so a click on one
            // reports it.
            foreach (MenuEntry tagItem in MenuSearch.AnalyzeTags(Entries, SearchBox.Text, 12, false))
            {
                var mi = CreateMenuItem(tagItem.String0, OnEntryClicked);
                RootMenu.Items.Add(mi);
                SearchResults.Add(mi);
                ItemEntries[mi] = tagItem;
            }
        }

        private void hTB_SizeChanged(object s_, System.Windows.SizeChangedEventArgs e_)
        {
            // An unset or zero-width search box takes the widest FrameworkElement item's width,
            // e.g. 80, 140 and 120 give 140; Aggregate without a seed throws when there are no
            // such items.
            if (SearchBox != null && (double.IsNaN(SearchBox.Width) || SearchBox.Width == 0))
                SearchBox.Width = RootMenu.Items.OfType<System.Windows.FrameworkElement>().Where(x => x != null).Select(x => x.ActualWidth).Aggregate((t, x) => Math.Max(t, x));
        }
        #endregion
        }
}
