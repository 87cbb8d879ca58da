namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using App.Resources;
using x54890d86a5d5e708;
using x6a2cd1f8a574f009;

/// <summary>
/// Subtitle label whose caption default comes from the resource table.
/// </summary>
public class SubtitleLabel : SettingBase, IIdentified
{
    public virtual string Caption
    {
        get => caption;
        set => caption = value;
    }

    private string caption = StringResources.e( );

}
