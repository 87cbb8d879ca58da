/*
 * An entity exposing read-only upper and lower double values.
 */
using App.Contracts3;

namespace Forces
{
  public interface IExtent : IEntity, IRecord
  {
    double Upper { get; }

    double Lower { get; }
  }
}
