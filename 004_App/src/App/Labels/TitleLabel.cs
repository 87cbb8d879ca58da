namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using App.Resources;
using x54890d86a5d5e708;
using x6a2cd1f8a574f009;

/// <summary>
/// Title label whose text default comes from the resource table; bold is on by default.
/// </summary>
public class TitleLabel : SettingBase, IIdentified
{
    public virtual string Text
    {
        get => text;
        set => text = value;
    }

    private string text = StringResources.e( );

    public virtual bool Bold
    {
        get => bold;
        set => bold = value;
    }

    private bool bold = true;

}
