/*
 * Holds three independent boolean access flags on top of OptionsBase, all starting false, each
 * read and replaced directly through its virtual property.
 */
namespace App.Configuration;

using OptionBases;

public class AccessOptions : OptionsBase
{
    public virtual bool Hidden
    {
        get => hidden;
        set => hidden = value;
    }

    private bool hidden;

    public virtual bool Locked
    {
        get => locked;
        set => locked = value;
    }

    private bool locked = false;

    public virtual bool Archived
    {
        get => archived;
        set => archived = value;
    }

    private bool archived;

}
