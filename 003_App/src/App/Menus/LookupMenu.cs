using Contouring.Text;
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.Menus {
    /// <summary>
    /// Creates a lookup menu from a list of <see cref="App.Models2.IconStyle"/> items.
    /// </summary>
    public class LookupMenu {

        #region Public Events

        /// <summary>
        /// SelectionChanged event
        ///
        /// Publishes the payload of the selected item when a menu item is selected.
        /// </summary>
        public event EventHandler<object> SelectionChanged;

        #endregion

        #region Protected Fields

        protected MenuBuilderBase builder;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Items and index are cached per key in static dictionaries shared by every instance, so a
        /// second menu built with the same key reuses the first list and index and ignores the
        /// items passed here.
        /// </summary>
        public LookupMenu(IEnumerable<App.Models2.IconStyle> items, string key) {
            this.currentKey = key;
            // Both caches are refilled together if either one lacks the key, so Attach can always
            // read both entries for currentKey.
            if(!Lookups.ContainsKey(key) || !Results.ContainsKey(key)) {
                Results[key] = items.ToList();
                Lookups[key] = FileRecords.LookupIndex.Build(items);
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Fills the given <see cref="System.Windows.Forms.ToolStripDropDown"/> with the lookup items.
        /// </summary>
        /// <param name="sender"></param>
        public void Attach(System.Windows.Forms.ToolStripDropDown sender) {
            // The builder is created lazily on the first Attach and then reused; a later Attach
            // with the other menu kind still renders through this first builder.
            if(builder == null) Bind(new ToolStripLookupMenu(Results[currentKey], Lookups[currentKey]));
            builder.Render(sender);
        }

        /// <summary>
        /// Fills the given <see cref="System.Windows.Controls.ContextMenu"/> with the lookup items.
        /// </summary>
        /// <param name="sender"></param>
        public void Attach(System.Windows.Controls.ContextMenu sender) {
            if(builder == null) Bind(new ContextMenuLookup(Results[currentKey], Lookups[currentKey]));
            builder.Render(sender);
        }

        /// <summary>
        /// Renders only when a builder already exists; with none, nothing happens, since no
        /// concrete menu type is known to pick one.
        /// </summary>
        public void Attach(object sender) {
            if(builder != null) builder.Render(sender);
        }

        /// <summary>
        /// Bind replaces the cached data on the given builder with the data for currentKey and
        /// forwards its selections through SelectionChanged.
        /// </summary>
        public void Bind<T>(LookupMenuBuilder<T> menu) {
            menu.SetData(Results[currentKey], Lookups[currentKey]);
            menu.ItemSelected += OnItemSelected;
            this.builder = menu;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Re-raises with this menu as sender, so subscribers never see the builder object.
        /// </summary>
        void OnItemSelected(object sender, object e) {
            SelectionChanged?.Invoke(this, e);
        }

        #endregion

        #region Protected Fields

        protected static Dictionary<string, Indexing.TreeNode<App.Models2.IconStyle>> Lookups = new Dictionary<string, Indexing.TreeNode<App.Models2.IconStyle>>();
        protected static Dictionary<string, List<App.Models2.IconStyle>> Results = new Dictionary<string, List<App.Models2.IconStyle>>();

        #endregion

        protected string currentKey = StringTable.GetString1();
    }
}
