namespace App.Labels;

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using x54890d86a5d5e708;
using x6a2cd1f8a574f009;

/// <summary>
/// Tags are kept in a mutable list that starts empty and allows duplicates.
/// </summary>
public class TagList : SettingBase, IIdentified
{
    public virtual List<string> Tags
    {
        get => tags;
        set => tags = value;
    }

    private List<string> tags = new List<string>( );

}
