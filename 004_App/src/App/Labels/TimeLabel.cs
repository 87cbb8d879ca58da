namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using x54890d86a5d5e708;
using x6a2cd1f8a574f009;

/// <summary>
/// A timestamp of -1 is the default and sits outside the non-negative range.
/// </summary>
public class TimeLabel : SettingBase, IIdentified
{
    public virtual long Timestamp
    {
        get => timestamp;
        set => timestamp = value;
    }

    private long timestamp = -1L;

}
