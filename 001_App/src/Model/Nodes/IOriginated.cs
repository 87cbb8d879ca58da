/*
 * A storable, describable contact entity with a settable Curve2 origin.
 */
using Geometry;
using App.Contracts3;
using Storage;
using Records4;

namespace Model.Nodes
{
  public interface IOriginated : IEntity, IRecord, IStorable, Contact, IDescribable
  {
    Curve2 Origin11 { get; set; }
  }
}
