/*
 * Generic section of data objects that exposes its entries and prefix through ISection.
 */
using Catalog;
using System.Collections.Generic;
namespace Catalog;
public class EntryGroup<A> : ISection<A> where A : DataObject
{
    public virtual IEnumerable<A> Entries { get; set; } = new List<A>();
    public virtual string Prefix { get; set; } = Resources.StringTable.Text010();
    // ISection's members stand here under other names.
    IEnumerable<A> ISection<A>.Items => Entries;
    /// <summary>
    /// Setting Heading through the interface writes Prefix, and Items hands out the Entries object
    /// itself, so both views always match.
    /// </summary>
    string ISection<A>.Heading { get => Prefix; set => Prefix = value; }
}
