namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using App.Resources;
using x54890d86a5d5e708;
using x6a2cd1f8a574f009;

/// <summary>
/// Summary text comes from the resource table; the label starts collapsed.
/// </summary>
public class SummaryLabel : SettingBase, IIdentified
{
    public virtual string Summary
    {
        get => summary;
        set => summary = value;
    }

    private string summary = StringResources.e( );

    public virtual bool Collapsed
    {
        get => collapsed;
        set => collapsed = value;
    }

    private bool collapsed = true;

}
