/*
 * Holds a Text string initialized from StringResources.e and a Bold flag that starts true, both
 * settable over SettingBase.
 */
namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using App.Resources;
using SettingBases;
using ModelBases;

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
