/*
 * Holds a Summary string initialized from StringResources.e and a Collapsed flag that starts true,
 * both settable over SettingBase.
 */
namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using App.Resources;
using SettingBases;
using ModelBases;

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
