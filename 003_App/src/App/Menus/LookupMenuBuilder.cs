/*
 * An abstract base that fills a menu of type TMenu from a flat list of IconStyle items and a tree
 * built from them. Render calls RenderGroup on the tree, then RenderItems on the list, and
 * subclasses supply both. SetData replaces both inputs before rendering. SelectItem raises
 * ItemSelected with the item's Payload and fills that Payload from the Tooltip first when it is
 * missing.
 */
using System;
using System.Collections.Generic;

namespace App.Menus {
    public abstract class LookupMenuBuilder<TMenu> : MenuBuilderBase {
        #region Public Events

        /// <summary>
        /// ItemSelected event
        ///
        /// Publishes the payload of the selected item when a menu item is selected.
        /// </summary>
        public event EventHandler<object> ItemSelected;

        #endregion

        #region Protected Methods

        protected abstract void RenderGroup(TMenu menu, Indexing.TreeNode<App.Models2.IconStyle> group);
        protected abstract void RenderItems(TMenu menu, List<App.Models2.IconStyle> items);

        #endregion

        #region Protected Fields

        protected List<App.Models2.IconStyle> Items = new List<App.Models2.IconStyle>();
        protected Indexing.TreeNode<App.Models2.IconStyle> Group = new Indexing.TreeNode<App.Models2.IconStyle>();

        #endregion

        #region Public Constructors

        public LookupMenuBuilder(List<App.Models2.IconStyle> items, Indexing.TreeNode<App.Models2.IconStyle> group) {
            this.Items = items;
            this.Group = group;
        }
        #endregion

        #region Public Methods

        public void Render(TMenu menu) {
            RenderGroup(menu, Group);
            RenderItems(menu, Items);
        }

        public void Render(object menu) {
            // Menus of any other type are ignored without error.
            if(menu is TMenu) Render((TMenu)menu);
        }

        public void SetData(List<App.Models2.IconStyle> items, Indexing.TreeNode<App.Models2.IconStyle> group) {
            this.Items = items;
            this.Group = group;
        }

        /// <summary>
        /// With no subscribers, nothing is parsed. A null item publishes null.
        /// </summary>
        protected void SelectItem(App.Models2.IconStyle item) {
            if(ItemSelected == null) return;
            if(item == null) {
                ItemSelected(this, null);
                return;
            }

            // The parsed value is stored on the item, so a later selection of the same item reuses
            // it.
            if (item.Payload == null && !string.IsNullOrEmpty(item.Tooltip)) 
                item.Payload = BsonCodec.BsonExtensions.ParseTaggedText(item.Tooltip);
            ItemSelected(this, item.Payload);
        }

        #endregion
    }
}
