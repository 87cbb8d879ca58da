namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using x54890d86a5d5e708;
using x6a2cd1f8a574f009;

/// <summary>
/// A default position of -1 sits outside the non-negative range.
/// </summary>
public class OffsetLabel : SettingBase, IIdentified
{
    public virtual long Position
    {
        get => position;
        set => position = value;
    }

    private long position = -1L;

}
