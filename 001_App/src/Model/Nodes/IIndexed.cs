/*
 * A storable entity carrying a settable list of integer indices.
 */
using System.Collections.Generic;
using App.Contracts3;
using Storage;

namespace Model.Nodes
{
  public interface IIndexed : IEntity, IRecord, IStorable
  {
    List<int> Indices { get; set; }
  }
}
