/*
 * Entity holding a mutable list of KeyValueItem objects. IParentNode.Children returns this same
 * list, so edits through either name show in both.
 */
using App.Contracts3;

namespace Model.Groups {
using System.Collections.Generic;
    
    public class ItemList : EntityBase, IParentNode, Attribute2, IRecord {
        IList<KeyValueItem> IParentNode.Children => Items;

        public virtual IList<KeyValueItem> Items
        {
            get { return this.items; }
            set { this.items = value; }
        }
        private IList<KeyValueItem> items = new List<KeyValueItem>();

    }

}
