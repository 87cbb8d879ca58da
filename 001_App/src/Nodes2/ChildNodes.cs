/*
 * Data node holding child records in a list of IRecord. The list has no initializer and stays null
 * until assigned.
 */
using App.Binding;
using App.Contracts3;

namespace Nodes2 {
using System.Collections.Generic;
    
    public class ChildNodes : DataNode, IRecord {

        public virtual System.Collections.Generic.List<IRecord> Children
        {
            get { return this.children; }
            set { this.children = value; }
        }
        private List<IRecord> children;

    }
}
