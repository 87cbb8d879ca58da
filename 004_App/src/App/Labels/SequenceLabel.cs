/*
 * Holds one settable long Sequence over SettingBase that starts at -1 until assigned.
 */
namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using SettingBases;
using ModelBases;

public class SequenceLabel : SettingBase, IIdentified
{
    public virtual long Sequence
    {
        get => sequence;
        set => sequence = value;
    }

    private long sequence = -1L;

}
