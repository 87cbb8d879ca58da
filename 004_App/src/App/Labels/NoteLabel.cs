namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using App.Resources;
using x54890d86a5d5e708;
using x6a2cd1f8a574f009;

/// <summary>
/// Note text comes from the resource table; notes start unpinned.
/// </summary>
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
