/*
 * Holds one settable long Timestamp over SettingBase that starts at -1 until assigned.
 */
namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using SettingBases;
using ModelBases;

public class TimeLabel : SettingBase, IIdentified
{
    public virtual long Timestamp
    {
        get => timestamp;
        set => timestamp = value;
    }

    private long timestamp = -1L;

}
