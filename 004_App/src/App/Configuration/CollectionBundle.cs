/*
 * Bundles three sequences into read-only snapshots taken once at construction. Afterwards the
 * three properties only expose what was captured, and none of them can be reassigned or added to
 * through this type.
 */
namespace App.Configuration;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ShapeModels;
using ModelBases;

public class CollectionBundle : IDescribed, IIdentified, IIndexed
{
    public virtual ReadOnlyCollection<Sample> Primary
    {
        get => primary;
    }

    public virtual ReadOnlyCollection<SecondaryItem> Secondary
    {
        get => secondary;
    }

    public virtual ReadOnlyCollection<Appearance> Tertiary
    {
        get => tertiary;
    }

    /// <summary>
    /// Each argument is copied with ToList, so lazy queries run now and later changes to the source
    /// do not show here. A null argument leaves its property null rather than empty.
    /// </summary>
    public CollectionBundle( IEnumerable<Sample> a , IEnumerable<SecondaryItem> b , IEnumerable<Appearance> c )
    {
        tertiary = c is not null
                  ? new ReadOnlyCollection<Appearance>( c.ToList( ) )
                  : null;

        secondary = b is not null
                  ? new ReadOnlyCollection<SecondaryItem>( b.ToList( ) )
                  : null;

        primary = a is not null
                  ? new ReadOnlyCollection<Sample>( a.ToList( ) )
                  : null;
    }

    private readonly ReadOnlyCollection<Appearance> tertiary;

    private readonly ReadOnlyCollection<SecondaryItem> secondary;

    private readonly ReadOnlyCollection<Sample> primary;

}
