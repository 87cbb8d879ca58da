/*
 * Data node pairing a list of untyped objects with an enabled flag. The list starts null while
 * IsEnabled starts true, so new nodes are enabled.
 */
using App.Binding;
using App.Contracts3;

namespace Nodes2
{
using System.Collections.Generic;
    
    public class ObjectListFlag : DataNode, IRecord {

        public virtual List<object> Items
        {
            get { return this.items; }
            set { this.items = value; }
        }
        private List<object> items;
        
        public virtual bool IsEnabled
        {
            get { return this.isEnabled; }
            set { this.isEnabled = value; }
        }
        private bool isEnabled = true;
    }
}
