/*
 * A storable, persistable node holding a list of entries of type TOrigin, which must be
 * IOriginated; IBandedNode uses it as its group type.
 */
using System.Collections.Generic;
using App.Contracts3;
using Storage;
using Records4;

namespace Model.Nodes
{
  public interface IEntryNode<TOrigin> : IEntity, IRecord, IStorable, IPersistable, IDescribable
    where TOrigin : IOriginated
  {
    List<TOrigin> Entries { get; set; }
  }
}
