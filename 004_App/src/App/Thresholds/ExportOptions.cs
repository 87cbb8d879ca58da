/*
 * Groups an EntryCollection with two switches, IncludeHeaders and IncludeFooters, both starting
 * true.
 */
namespace App.Thresholds;

using System.ComponentModel.DataAnnotations;
using ModelBases;

public class ExportOptions : ModelBase
{
    public virtual App.Configuration.EntryCollection Entries
    {
        get => entries;
        set => entries = value;
    }

    /// <summary>
    /// Each instance builds its own EntryCollection, and that collection's Entries list itself
    /// starts empty, so new options carry no entries until some are added.
    /// </summary>
    private App.Configuration.EntryCollection entries = new App.Configuration.EntryCollection( );

    public virtual bool IncludeHeaders
    {
        get => includeHeaders;
        set => includeHeaders = value;
    }

    private bool includeHeaders = true;

    public virtual bool IncludeFooters
    {
        get => includeFooters;
        set => includeFooters = value;
    }

    private bool includeFooters = true;

}
