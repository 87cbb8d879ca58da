/*
 * Holds a heading and a body, both initialized from StringResources.e, plus a Highlighted flag
 * that starts true. Each value is replaced directly through its virtual property with no checks.
 */
namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using App.Resources;
using SettingBases;
using ModelBases;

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
