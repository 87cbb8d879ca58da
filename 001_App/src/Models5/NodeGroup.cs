/*
 * Groups child configuration nodes in a list; unlike ChildGroup and ItemGroup, it is not declared
 * as a composite filter node.
 */
using System.Collections.Generic;
using App.Contracts3;

namespace Models5;

public class NodeGroup : ConfigBase, IRecord
{
    private List<ConfigBase> children = new List<ConfigBase>();

    public virtual List<ConfigBase> Children
    {
        get
        {
            return children;
        }
        set
        {
            children = value;
        }
    }
}
