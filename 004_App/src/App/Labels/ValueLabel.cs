/*
 * Holds primary and secondary text, both initialized from StringResources.e, and a Required flag
 * that starts true. DisplayOptions also has a Required flag, but it starts false there.
 */
namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using App.Resources;
using SettingBases;
using ModelBases;

public class ValueLabel : SettingBase, IIdentified
{
    public virtual string PrimaryText
    {
        get => primaryText;
        set => primaryText = value;
    }

    private string primaryText = StringResources.e( );

    public virtual string SecondaryText
    {
        get => secondaryText;
        set => secondaryText = value;
    }

    private string secondaryText = StringResources.e( );

    public virtual bool Required
    {
        get => required;
        set => required = value;
    }

    private bool required = true;

}
