/*
 * Holds one settable long Position over SettingBase that starts at -1 until assigned.
 */
namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using SettingBases;
using ModelBases;

public class OffsetLabel : SettingBase, IIdentified
{
    public virtual long Position
    {
        get => position;
        set => position = value;
    }

    private long position = -1L;

}
