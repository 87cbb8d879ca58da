/*
 * Holds a mutable list of tag strings that starts empty, keeping order and duplicates as added.
 */
namespace App.Labels;

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using SettingBases;
using ModelBases;

public class TagList : SettingBase, IIdentified
{
    public virtual List<string> Tags
    {
        get => tags;
        set => tags = value;
    }

    private List<string> tags = new List<string>( );

}
