/*
 * Holds one settable Caption string over SettingBase, initialized from StringResources.e for each
 * new instance.
 */
namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using App.Resources;
using SettingBases;
using ModelBases;

public class SubtitleLabel : SettingBase, IIdentified
{
    public virtual string Caption
    {
        get => caption;
        set => caption = value;
    }

    private string caption = StringResources.e( );

}
