namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using App.Resources;
using x54890d86a5d5e708;
using x6a2cd1f8a574f009;

/// <summary>
/// Heading and body share one resource default; highlighting is on by default.
/// </summary>
public class DescriptionLabel : SettingBase, IIdentified
{
    public virtual string Heading
    {
        get => heading;
        set => heading = value;
    }

    private string heading = StringResources.e( );

    public virtual string Body
    {
        get => body;
        set => body = value;
    }

    private string body = StringResources.e( );

    public virtual bool Highlighted
    {
        get => highlighted;
        set => highlighted = value;
    }

    private bool highlighted = true;

}
