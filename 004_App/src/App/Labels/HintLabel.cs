/*
 * Holds a Hint string initialized from StringResources.e and a Dismissible flag that starts true,
 * both settable over SettingBase.
 */
namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using App.Resources;
using SettingBases;
using ModelBases;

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
