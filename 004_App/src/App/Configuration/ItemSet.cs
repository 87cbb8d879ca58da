/*
 * Captures a sequence of ItemRecord once, through ToList, into a read-only collection. A null
 * argument leaves Items null rather than empty, and later changes to the source do not show.
 */
namespace App.Configuration;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ModelBases;
using ItemRecords;

public class ItemSet : IDescribed, IIdentified, IIndexed
{
    public virtual ReadOnlyCollection<ItemRecord> Items
    {
        get => items;
    }

    public ItemSet( IEnumerable<ItemRecord> a )
    {
        items = a is not null
                  ? new ReadOnlyCollection<ItemRecord>( a.ToList( ) )
                  : null;
    }

    private readonly ReadOnlyCollection<ItemRecord> items;

}
