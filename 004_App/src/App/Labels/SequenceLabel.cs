namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using x54890d86a5d5e708;
using x6a2cd1f8a574f009;

/// <summary>
/// A sequence of -1 sits outside the non-negative range by default.
/// </summary>
public class SequenceLabel : SettingBase, IIdentified
{
    public virtual long Sequence
    {
        get => sequence;
        set => sequence = value;
    }

    private long sequence = -1L;

}
