/*
 * A storable entity anchored to a settable Element2.
 */
using Geometry;
using App.Contracts3;
using Storage;

namespace Model.Nodes
{
  public interface IAnchored : IEntity, IRecord, IStorable
  {
    Element2 Anchor { get; set; }
  }
}
