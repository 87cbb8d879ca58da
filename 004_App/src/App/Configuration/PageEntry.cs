/*
 * Holds an immutable page description whose name, title, description and tags are fixed by the
 * constructor and exposed read-only.
 */
namespace App.Configuration;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ModelBases;

public class PageEntry : ModelBase, IIndexed, IIdentified
{
    public virtual string Name
    {
        get => name;
    }

    public virtual string Title
    {
        get => title;
    }

    public virtual string Description
    {
        get => description;
    }

    public virtual ReadOnlyCollection<string> Tags
    {
        get => tags;
    }

    /// <summary>
    /// The constructor overwrites the string.Empty initializers, so a null argument still yields a
    /// null property. A null d makes ToList throw ArgumentNullException.
    /// </summary>
    public PageEntry( string a , string b , string c , IEnumerable<string> d )
    {
        description = c;

        title = b;

        name = a;

        tags = new ReadOnlyCollection<string>( d.ToList( ) );
    }

    private readonly ReadOnlyCollection<string> tags;

    private readonly string description = string.Empty;

    private readonly string title = string.Empty;

    private readonly string name = string.Empty;

}
