/*
 * An entity with a settable TextValue Start.
 */
using App.Contracts3;
using Text;

namespace Model.Ports
{
  public interface IStartable : IEntity, IRecord
  {
    TextValue Start { get; set; }
  }
}
