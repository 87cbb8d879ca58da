/*
 * Turns a set of objects into pick-lists for either a WinForms drop-down or a WPF context menu.
 * MenuCache keeps only the included items and builds a flat item list plus a keyed tree once per
 * key, in static dictionaries that every instance shares. On the first typed Attach it creates the
 * matching builder. Each Notify appends a header, which is the tree as nested menu items, then a
 * search section whose text box re-ranks the flat list on every edit. Clicking a leaf or a search
 * result raises the builder's listeners with the stored payload, and MenuCache re-raises it
 * through Updated.
 */
using Analytics;
using App.Contracts3;
using App.Queries;
using ObjectDiffing;
using Reflection.Documentation;
using Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using ContextMenu = System.Windows.Controls.ContextMenu;
using FontStyle = System.Drawing.FontStyle;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using MenuItem = System.Windows.Controls.MenuItem;
using Separator = System.Windows.Controls.Separator;
using TextBox = System.Windows.Controls.TextBox;

namespace App.CheckMenus
{
    public class MenuCache
    {
        /// <summary>
        /// Raised with the payload of the clicked entry, with this cache as sender rather than the
        /// builder.
        /// </summary>
        public event EventHandler<object> Updated;

        protected string MenuKey = StringTable.Text010();
        /// <summary>
        /// Stays null until Bind runs, so Attach(object) does nothing before a typed Attach or an
        /// explicit Bind.
        /// </summary>
        protected INotifier Binder = null;

        /// <summary>
        /// Static and keyed by menu key, so any MenuCache built with a key that is already cached
        /// reuses the earlier tree and ignores the items it is given.
        /// </summary>
        protected static Dictionary<string, KeyedNode<object>> TreeCache = new Dictionary<string, KeyedNode<object>>();

        protected static Dictionary<string, List<ImageItem>> ItemCache = new Dictionary<string, List<ImageItem>>();

        public MenuCache(IEnumerable<object> items, string key)
        {
            MenuKey = key;

            // Rebuilds when either dictionary lacks the key, so the list and tree are always
            // stored as a pair.
            if (!TreeCache.ContainsKey(key) || !ItemCache.ContainsKey(key))
            {
                var included = items.Where(item => ReflectionHelpers.IsIncluded(item)).ToList();

                // The result is a pair: First is the flat list used for searching and Second is
                // the root of the tree used for the header.
                var ss = SessionLog.BuildResultTree(included);
                ItemCache[key] = ss.First;
                TreeCache[key] = ss.Second;
            }
        }
        public void Attach(ToolStripDropDown dropDown)
        {
            // The builder type is fixed by whichever Attach runs first, because a later call finds
            // Binder already set and only notifies the existing builder.
            if (Binder == null) Bind(new ToolStripMenuBuilder(ItemCache[MenuKey], TreeCache[MenuKey]));
            Binder.Notify(dropDown);
        }

        public void Attach(ContextMenu menu)
        {
            if (Binder == null) Bind(new ContextMenuBuilder(ItemCache[MenuKey], TreeCache[MenuKey]));
            Binder.Notify(menu);
        }

        public void Attach(object target)
        {
            if (Binder != null) Binder.Notify(target);
        }

        /// <summary>
        /// Overwrites the builder's data with the cached entries for MenuKey. It also subscribes
        /// this cache, so a builder passed in from outside still reports clicks through Updated.
        /// </summary>
        public void Bind<TTarget>(MenuBuilder<TTarget> builder)
        {
            builder.SetData(ItemCache[MenuKey], TreeCache[MenuKey]);
            builder.AddListener(OnBinderUpdated);
            Binder = builder;
        }

        private void OnBinderUpdated(object sender, object selected)
        {
            Updated?.Invoke(this, selected);
        }
    }

    public abstract class MenuBuilder<TTarget> : INotifier
    {
        /// <summary>
        /// A multicast delegate; null until the first AddListener, hence the null-conditional
        /// invoke in RaiseUpdated.
        /// </summary>
        private EventHandler<object> listeners;

        protected List<ImageItem> Items = new List<ImageItem>();
        protected KeyedNode<object> RootNode = new KeyedNode<object>();

        public MenuBuilder(List<ImageItem> items, KeyedNode<object> rootNode)
        {
            Items = items;
            RootNode = rootNode;
        }

        public void AddListener(EventHandler<object> handler)
        {
            listeners += handler;
        }

        public void RemoveListener(EventHandler<object> handler)
        {
            listeners -= handler;
        }

        /// <summary>
        /// The header is added before the items, and both append to whatever the target already
        /// contains.
        /// </summary>
        public void Notify(TTarget target)
        {
            BuildHeader(target, RootNode);
            BuildItems(target, Items);
        }

        /// <summary>
        /// Targets that are not a TTarget are ignored silently.
        /// </summary>
        public void Notify(object target)
        {
            if (target is TTarget) Notify((TTarget)target);
        }

        public void SetData(List<ImageItem> items, KeyedNode<object> rootNode)
        {
            Items = items;
            RootNode = rootNode;
        }

        protected abstract void BuildHeader(TTarget target, KeyedNode<object> node);
        protected abstract void BuildItems(TTarget target, List<ImageItem> items);

        protected void RaiseUpdated(object selected)
        {
            listeners?.Invoke(this, selected);
        }
    }

    public class ToolStripMenuBuilder : MenuBuilder<ToolStripDropDown>
    {
        protected ToolStripDropDown DropDown;
        protected ToolStripTextBox FilterBox;
        protected Dictionary<ToolStripMenuItem, object> ItemValues = new Dictionary<ToolStripMenuItem, object>();
        protected List<ToolStripItem> FilterResults = new List<ToolStripItem>();

        public ToolStripMenuBuilder(List<ImageItem> items, KeyedNode<object> rootNode) : base(items, rootNode)
        {
        }

        protected override void BuildHeader(ToolStripDropDown dropDown, KeyedNode<object> node)
        {
            // A null root adds no header, but the search section is still built.
            if (node != null) AddNode(node, dropDown);
        }

        /// <summary>
        /// Appends a separator only when one is needed, then a bold label with no click handler,
        /// then the filter box. DropDown is stored here so that OnFilterChanged can append results
        /// to the same drop-down.
        /// </summary>
        protected override void BuildItems(ToolStripDropDown dropDown, List<ImageItem> items)
        {
            Items = items;
            AddSeparator(dropDown);

            var miSearch = AddMenuItem(dropDown, StringTable.GetCachedText434(), null, true, false);

            miSearch.Font = new Font(miSearch.Font, FontStyle.Bold);

            DropDown = dropDown;
            FilterBox = new ToolStripTextBox
            {
                Text = StringTable.Text010(),
                BorderStyle = BorderStyle.FixedSingle
            };
            FilterBox.TextChanged += OnFilterChanged;
            dropDown.Items.Add(FilterBox);
        }

        protected void AddNode(KeyedNode<object> node, ToolStripDropDown dropDown)
        {
            // A node with children becomes a submenu whose entries are only created the first time
            // that item paints, so the whole tree is never built up front.
            if (node.ChildrenByKey.Count > 0)
            {
                var mi = AddMenuItem(dropDown, node.Key, null, true, false);
                mi.Paint += mi_Paint;

                void mi_Paint(object sender, PaintEventArgs e)
                {
                    // The Count check stops the children from being added again on each later
                    // paint; Invalidate repaints the item once its drop-down has entries.
                    if (mi.DropDown.Items.Count == 0)
                    {
                        foreach (var ch in node.ChildrenByKey.Values.OrderBy(child => child.Key)) AddNode(ch, mi.DropDown);
                        mi.Invalidate();
                    }
                }
            }
            else
            {
                var obj = node.Payload;
                var mi = AddMenuItem(dropDown, node.Key, OnItemClick);
                // Only items with an entry here react to clicks; labels and submenus raise
                // nothing.
                ItemValues[mi] = node.Payload;

                mi.ToolTipText = ReflectionHelpers.GetObjectDocumentation(obj);
            }
        }

        protected ToolStripMenuItem AddMenuItem(ToolStrip strip, string text, EventHandler onClick = null, bool enabled = true, bool isChecked = false)
        {
            ToolStripMenuItem mi;
            if (onClick == null) mi = new ToolStripMenuItem(text);
            else mi = new ToolStripMenuItem(text, null, onClick);
            mi.Enabled = enabled;
            mi.Checked = isChecked;

            strip.Items.Add(mi);

            return mi;
        }

        protected ToolStripSeparator AddSeparator(ToolStrip strip)
        {
            // Returns null for an empty strip or one that already ends in a separator, which
            // avoids a leading or doubled separator.
            if (strip.Items.Count == 0) return null;
            var l = strip.Items[strip.Items.Count - 1];
            if (l is ToolStripSeparator) return null;

            var ss = new ToolStripSeparator();
            strip.Items.Add(ss);
            return ss;
        }

        protected void OnItemClick(object sender, EventArgs e)
        {
            var dmt = (ToolStripMenuItem)sender;

            // Items without a stored payload, such as the bold label, raise nothing.
            if (ItemValues.ContainsKey(dmt)) RaiseUpdated(ItemValues[dmt]);
        }

        protected void OnFilterChanged(object sender, EventArgs e)
        {
            // Disposing a ToolStripItem drops it from its owner, so the previous separator and
            // results leave the drop-down and the filter box is again the last item.
            foreach (var mi in FilterResults) mi.Dispose();
            FilterResults.Clear();

            // Since the filter box is now last, this adds a fresh separator between it and the new
            // results.
            var sep = AddSeparator(DropDown);
            FilterResults.Add(sep);

            // Searches the flat Items list, not the tree. Each result supplies the Label shown and
            // the Payload returned on click.
            var results = DiffExtensions.SearchRanked(Items, FilterBox.Text, 12, false);
            foreach (var x in results)
            {
                var mi = AddMenuItem(DropDown, x.Label, OnItemClick);
                mi.ToolTipText = ReflectionHelpers.GetObjectDocumentation(x.Payload);

                FilterResults.Add(mi);
                ItemValues[mi] = x.Payload;
            }
        }
    }

    public class ContextMenuBuilder : MenuBuilder<ContextMenu>
    {
        protected ContextMenu Menu;
        protected MenuItem HeaderItem;
        protected TextBox FilterBox;
        protected MenuItem BoldItem;

        protected Dictionary<MenuItem, object> ItemValues = new Dictionary<MenuItem, object>();
        protected List<MenuItem> FilterResults = new List<MenuItem>();

        public ContextMenuBuilder(List<ImageItem> items, KeyedNode<object> rootNode) : base(items, rootNode)
        {
        }

        /// <summary>
        /// Unlike the WinForms builder, this one builds the whole tree at once under a single
        /// header item named by the root's key.
        /// </summary>
        protected override void BuildHeader(ContextMenu menu, KeyedNode<object> node)
        {
            menu.Items.Add(new Separator());

            HeaderItem = new MenuItem { Header = node.Key };
            menu.Items.Add(HeaderItem);

            foreach (var ch in node.ChildrenByKey.Values.OrderBy(child => child.Key)) AddNode(ch, HeaderItem);
        }

        protected override void BuildItems(ContextMenu menu, List<ImageItem> items)
        {
            Items = items;

            // Used to give the filter box a width once the menu has laid out its items.
            menu.SizeChanged += ContextMenu_SizeChanged;

            menu.Items.Add(new Separator());

            BoldItem = CreateMenuItem(StringTable.GetCachedText434());
            BoldItem.FontWeight = FontWeights.Bold;
            menu.Items.Add(BoldItem);

            Menu = menu;
            FilterBox = new TextBox
            {
                Text = StringTable.Text010(),
                HorizontalAlignment = HorizontalAlignment.Stretch
            };
            FilterBox.TextChanged += OnFilterChanged;
            menu.Items.Add(FilterBox);

            // The trailing separator stays in place, and search results are appended after it.
            menu.Items.Add(new Separator());
        }

        protected void AddNode(KeyedNode<object> node, MenuItem parent)
        {
            if (node.ChildrenByKey.Count > 0)
            {
                var mi = CreateMenuItem(node.Key);
                parent.Items.Add(mi);

                foreach (var ch in node.ChildrenByKey.Values.OrderBy(child => child.Key)) AddNode(ch, mi);
            }
            else
            {
                var mi = CreateMenuItem(node.Key, OnItemClick);

                parent.Items.Add(mi);
                ItemValues[mi] = node.Payload;
            }
        }

        /// <summary>
        /// The onClick argument is only tested for null; the handler attached is always this
        /// class's OnItemClick, so any handler that is passed does not matter beyond that test.
        /// </summary>
        protected MenuItem CreateMenuItem(string header, EventHandler onClick = null, bool enabled = true, bool isCheckable = false)
        {
            var mi = new MenuItem { Header = header, IsCheckable = isCheckable };
            if (onClick != null) mi.Click += OnItemClick;
            return mi;
        }

        protected void OnItemClick(object sender, EventArgs e)
        {
            var mi = (MenuItem)sender;
            if (ItemValues.ContainsKey(mi))
            {
                var tt = ItemValues[mi];

                // A pick strips the search results, filter box, header and bold label from the
                // menu and clears their fields before raising. Separators stay in the menu, and a
                // later Notify adds new ones.
                foreach (var mtbi in FilterResults) Menu.Items.Remove(mtbi);
                FilterResults.Clear();

                Menu.Items.Remove(FilterBox);
                // With FilterBox null, ContextMenu_SizeChanged stops resizing.
                FilterBox = null;

                Menu.Items.Remove(HeaderItem);
                HeaderItem = null;

                Menu.Items.Remove(BoldItem);
                BoldItem = null;

                RaiseUpdated(tt);
            }
        }

        protected void OnFilterChanged(object sender, EventArgs e)
        {
            // Only a TextBox sender goes on; the query text is read from FilterBox itself.
            if (!(sender is TextBox tb)) return;

            // Earlier results are removed from the menu. Their ItemValues entries are kept, but
            // they can no longer be clicked.
            foreach (var mi in FilterResults) Menu.Items.Remove(mi);
            FilterResults.Clear();

            var results = DiffExtensions.SearchRanked(Items, FilterBox.Text, 12, false);
            foreach (var x in results)
            {
                var mi = CreateMenuItem(x.Label, OnItemClick);
                Menu.Items.Add(mi);
                FilterResults.Add(mi);

                ItemValues[mi] = x.Payload;
            }
        }

        void ContextMenu_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (FilterBox != null)
            {
                // NaN is WPF's unset width. The box is sized once, to the widest laid-out
                // FrameworkElement in the menu. For example, items 120, 80 and 200 wide give 200.
                // The filter box is itself one of those items, so Aggregate never sees an empty
                // sequence while it is in the menu.
                if (double.IsNaN(FilterBox.Width) || FilterBox.Width == 0)
                {
                    FilterBox.Width = Menu.Items.OfType<FrameworkElement>()
                        .Where(element => element != null)
                        .Select(element => element.ActualWidth)
                        .Aggregate((x, y) => Math.Max(x, y));
                }
            }
        }
    }
}
