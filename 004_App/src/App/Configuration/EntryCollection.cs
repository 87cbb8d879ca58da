/*
 * Wraps a mutable list of PageEntry objects that starts empty; the setter can replace it,
 * including with null.
 */
namespace App.Configuration;

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using ModelBases;

public class EntryCollection : ModelBase
{
    public virtual List<PageEntry> Entries
    {
        get => entries;
        set => entries = value;
    }

    private List<PageEntry> entries = new List<PageEntry>( );

}
