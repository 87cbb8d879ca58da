/*
 * Holds one settable Message string over SettingBase, initialized from StringResources.e for each
 * new instance.
 */
namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using App.Resources;
using SettingBases;
using ModelBases;

public class ErrorLabel : SettingBase, IIdentified
{
    public virtual string Message
    {
        get => message;
        set => message = value;
    }

    private string message = StringResources.e( );

}
