/*
 * Holds a Note string initialized from StringResources.e and a Pinned flag that starts false, both
 * settable over SettingBase.
 */
namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using App.Resources;
using SettingBases;
using ModelBases;

public class NoteLabel : SettingBase, IIdentified
{
    public virtual string Note
    {
        get => note;
        set => note = value;
    }

    private string note = StringResources.e( );

    public virtual bool Pinned
    {
        get => pinned;
        set => pinned = value;
    }

    private bool pinned = false;

}
