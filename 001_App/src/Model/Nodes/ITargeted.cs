/*
 * A persistable, describable, storable entity aimed at a settable Curve2 target.
 */
using Geometry;
using App.Contracts3;
using Storage;
using Records4;

namespace Model.Nodes
{
  public interface ITargeted : IEntity, IRecord, IStorable, IPersistable, IDescribable
  {
    Curve2 Target { get; set; }
  }
}
