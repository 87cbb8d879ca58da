namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using App.Resources;
using x54890d86a5d5e708;
using x6a2cd1f8a574f009;

/// <summary>
/// Prefix text takes its default from the resource table.
/// </summary>
public class CaptionLabel : SettingBase, IIdentified
{
    public virtual string Prefix
    {
        get => prefix;
        set => prefix = value;
    }

    private string prefix = StringResources.e( );

}
