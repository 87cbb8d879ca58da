/*
 * A storable node holding band origins and entry groups. The constraints make each group's entry
 * type an IEntryNode of the same TOrigin used for the bands, so both lists share one origin type.
 */
using System.Collections.Generic;
using App.Contracts3;
using Storage;
using Records4;

namespace Model.Nodes
{
  public interface IBandedNode<TOrigin, TEntry> : IEntity, IRecord, IStorable, IPersistable, IDescribable 
    where TOrigin : IOriginated
    where TEntry : IEntryNode<TOrigin>
  {
    List<TEntry> Groups { get; set; }

    List<TOrigin> Bands { get; set; }
  }
}
