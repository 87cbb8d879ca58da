/*
 * Holds one settable Format string over SettingBase, initialized from StringResources.e for each
 * new instance.
 */
namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using App.Resources;
using SettingBases;
using ModelBases;

public class FormatLabel : SettingBase, IIdentified
{
    public virtual string Format
    {
        get => format;
        set => format = value;
    }

    private string format = StringResources.e( );

}
