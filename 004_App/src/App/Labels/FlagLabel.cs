/*
 * Holds one Enabled switch over SettingBase that starts false, unlike the one in ToggleOptions.
 */
namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using SettingBases;
using ModelBases;

public class FlagLabel : SettingBase, IIdentified
{
    public virtual bool Enabled
    {
        get => enabled;
        set => enabled = value;
    }

    private bool enabled = false;

}
