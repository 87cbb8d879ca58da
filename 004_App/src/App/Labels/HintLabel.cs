namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using App.Resources;
using x54890d86a5d5e708;
using x6a2cd1f8a574f009;

/// <summary>
/// Hint text comes from the resource table; the hint can be dismissed by default.
/// </summary>
public class HintLabel : SettingBase, IIdentified
{
    public virtual string Hint
    {
        get => hint;
        set => hint = value;
    }

    private string hint = StringResources.e( );

    public virtual bool Dismissible
    {
        get => dismissible;
        set => dismissible = value;
    }

    private bool dismissible = true;

}
