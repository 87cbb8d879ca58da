/*
 * A configuration node holding just a label string, which stays null until set.
 */
using App.Contracts3;

namespace Models5;

public class NamedNode : ConfigBase, IRecord
{
    private string label;

    public virtual string Label
    {
        get
        {
            return label;
        }
        set
        {
            label = value;
        }
    }
}
