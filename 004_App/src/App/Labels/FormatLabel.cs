namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using App.Resources;
using x54890d86a5d5e708;
using x6a2cd1f8a574f009;

/// <summary>
/// Format string takes its default from the resource table.
/// </summary>
public class FormatLabel : SettingBase, IIdentified
{
    public virtual string Format
    {
        get => format;
        set => format = value;
    }

    private string format = StringResources.e( );

}
