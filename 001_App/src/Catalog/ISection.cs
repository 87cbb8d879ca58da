/*
 * A headed section of items. Because TItem is marked out, an ISection<Derived> can be used as an
 * ISection<DataObject>.
 */
using System.Collections.Generic;

namespace Catalog
{
  public interface ISection<out TItem> where TItem : DataObject
  {
    IEnumerable<TItem> Items { get; }
    string Heading { get; set; }
  }
}
