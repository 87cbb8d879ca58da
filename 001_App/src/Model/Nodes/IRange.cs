/*
 * A storable, describable range whose Start and End are both of the same cursor type TCursor,
 * which must be ICursored.
 */
using Geometry;
using App.Contracts3;
using Storage;
using Records4;

namespace Model.Nodes
{
  public interface IRange<TCursor> : IEntity, IRecord, IStorable, Contact, IDescribable 
    where TCursor : ICursored
  {
    TCursor Start { get; set; }

    TCursor End { get; set; }
  }
}
