namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using x54890d86a5d5e708;
using x6a2cd1f8a574f009;

/// <summary>
/// Unlike ToggleOptions, this flag defaults to off.
/// </summary>
public class FlagLabel : SettingBase, IIdentified
{
    public virtual bool Enabled
    {
        get => enabled;
        set => enabled = value;
    }

    private bool enabled = false;

}
