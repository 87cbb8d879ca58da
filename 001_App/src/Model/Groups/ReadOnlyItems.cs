/*
 * Entity whose KeyValueItem list is fixed when it is constructed.
 */
using App.Contracts3;

namespace Model.Groups {
using System.Linq;
using System.Collections.Generic;
    
    public class ReadOnlyItems : EntityBase, IParentNode, Attribute2, IRecord, IDescribed {
        IList<KeyValueItem> IParentNode.Children => Entries;

        public virtual IList<KeyValueItem> Entries => this.entries;	
        private readonly IList<KeyValueItem> entries;

        /// <summary>
        /// The constructor copies the sequence into a new list and wraps it read-only. Later
        /// changes to the source don't show, and Children rejects additions.
        /// </summary>
        public ReadOnlyItems(IEnumerable<KeyValueItem> entries) => this.entries = entries.ToList().AsReadOnly();
        
    }

}
