/*
 * A storable group node with indexed children and cursored parts; TIndexed is constrained to
 * IIndexed and TCursor to ICursored.
 */
using System.Collections.Generic;
using App.Contracts3;
using Storage;

namespace Model.Nodes
{
  public interface IGroupNode<TCursor, TIndexed> : IEntity, IRecord, IStorable 
    where TCursor : ICursored
    where TIndexed : IIndexed
  {
    List<TIndexed> Children { get; set; }

    List<TCursor> Parts { get; set; }
  }
}
