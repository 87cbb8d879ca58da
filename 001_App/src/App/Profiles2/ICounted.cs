/*
 * An entity with a settable integer Count.
 */
using App.Contracts3;

namespace App.Profiles2
{
  public interface ICounted : IEntity, IRecord
  {
    int Count { get; set; }
  }
}
