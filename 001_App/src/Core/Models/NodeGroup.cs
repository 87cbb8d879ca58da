/*
 * Groups linked pairs, such as SimplePipe and ComplexPipe records, under an optional owner.
 */
using System.Collections.Generic;
using System.Diagnostics;
using App.Contracts3;
using Records4;

namespace Core.Models
{
    public class NodeGroup : EntityBase, Contact, IDescribable, IRecord, IEditable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ILinkedPair> children = new List<ILinkedPair>();

        public virtual List<ILinkedPair> Children {
          get { return children; }
          set {
            children = value;
          }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private INodeOwner owner = null;

        public virtual INodeOwner Owner {
          get { return owner; }
          set {
            owner = value;
          }
        }
    }
}
