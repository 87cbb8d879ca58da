/*
 * Data node and IRecord that adds no members of its own.
 */
using App.Binding;
using App.Contracts3;

namespace Nodes2 {
    
    public class EmptyNode : DataNode, IRecord {

    }
}
