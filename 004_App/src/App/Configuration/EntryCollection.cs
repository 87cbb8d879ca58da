namespace App.Configuration;

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using x6a2cd1f8a574f009;

/// <summary>
/// Wraps a mutable list of page entries that starts empty.
/// </summary>
public class EntryCollection : ModelBase
{
    public virtual List<PageEntry> Entries
    {
        get => entries;
        set => entries = value;
    }

    private List<PageEntry> entries = new List<PageEntry>( );

}
