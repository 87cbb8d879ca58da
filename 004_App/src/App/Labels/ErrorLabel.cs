namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using App.Resources;
using x54890d86a5d5e708;
using x6a2cd1f8a574f009;

/// <summary>
/// Message text takes its default from the resource table.
/// </summary>
public class ErrorLabel : SettingBase, IIdentified
{
    public virtual string Message
    {
        get => message;
        set => message = value;
    }

    private string message = StringResources.e( );

}
