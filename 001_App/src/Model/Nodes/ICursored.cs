/*
 * A storable, describable component entity with a settable Vector3D cursor.
 */
using Geometry;
using App.Contracts3;
using Storage;
using Records4;

namespace Model.Nodes
{
  public interface ICursored : IEntity, IRecord, IStorable, IComponent, IDescribable
  {
    Vector3D Cursor { get; set; }
  }
}
