/*
 * Holds one settable Prefix string over SettingBase, initialized from StringResources.e for each
 * instance.
 */
namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using App.Resources;
using SettingBases;
using ModelBases;

public class CaptionLabel : SettingBase, IIdentified
{
    public virtual string Prefix
    {
        get => prefix;
        set => prefix = value;
    }

    private string prefix = StringResources.e( );

}
