/*
 * Holds three boolean display flags over OptionsBase. Only Sortable starts true, while Required
 * and Repeatable start false, and each is replaced directly through its virtual property.
 */
namespace App.Configuration;

using OptionBases;

public class DisplayOptions : OptionsBase
{
    public virtual bool Required
    {
        get => required;
        set => required = value;
    }

    private bool required = false;

    public virtual bool Sortable
    {
        get => sortable;
        set => sortable = value;
    }

    private bool sortable = true;

    public virtual bool Repeatable
    {
        get => repeatable;
        set => repeatable = value;
    }

    private bool repeatable = false;

}
