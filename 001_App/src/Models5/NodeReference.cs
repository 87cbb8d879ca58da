/*
 * A composite filter node pointing to a parent configuration node, which is null until set.
 */
using App.Contracts3;

namespace Models5;

public class NodeReference : CompositeFilterNode, ConfigBase, IRecord
{
    private ConfigBase parent = null;

    public virtual ConfigBase Parent
    {
        get
        {
            return parent;
        }
        set
        {
            parent = value;
        }
    }
}
