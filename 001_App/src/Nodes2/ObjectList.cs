/*
 * Data node holding untyped objects in a list. The list starts null until a caller assigns one.
 */
using App.Binding;
using App.Contracts3;

namespace Nodes2 {
using System.Collections.Generic;
    
    public class ObjectList : DataNode, IRecord {

        public virtual System.Collections.Generic.List<object> Items
        {
            get { return this.items; }
            set { this.items = value; }
        }
        private List<object> items;

    }
}
