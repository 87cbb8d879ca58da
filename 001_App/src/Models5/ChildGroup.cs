/*
 * A composite filter node whose entries are a list of ConfigBase nodes, so it can contain groups
 * as well as leaf nodes.
 */
using System.Collections.Generic;
using App.Contracts3;

namespace Models5;

public class ChildGroup : CompositeFilterNode, ConfigBase, IRecord
{
    private List<ConfigBase> entries = new List<ConfigBase>();

    public virtual List<ConfigBase> Entries
    {
        get
        {
            return entries;
        }
        set
        {
            entries = value;
        }
    }
}
