/*
 * A composite filter node holding a list of ConfigBase items, which starts empty, the same shape
 * as ChildGroup.
 */
using System.Collections.Generic;
using App.Contracts3;

namespace Models5;

public class ItemGroup : CompositeFilterNode, ConfigBase, IRecord
{
    private List<ConfigBase> items = new List<ConfigBase>();

    public virtual List<ConfigBase> Items
    {
        get
        {
            return items;
        }
        set
        {
            items = value;
        }
    }
}
