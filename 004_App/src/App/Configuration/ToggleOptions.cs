/*
 * Adds a single Enabled switch to OptionsBase that starts true.
 */
namespace App.Configuration;

using OptionBases;

public class ToggleOptions : OptionsBase
{
    public virtual bool Enabled
    {
        get => enabled;
        set => enabled = value;
    }

    private bool enabled = true;

}
