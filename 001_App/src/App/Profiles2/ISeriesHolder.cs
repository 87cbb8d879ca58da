/*
 * A directed entity holding a Series list whose item type is constrained to IEntity.
 */
using App.Contracts3;

namespace App.Profiles2
{
  public interface ISeriesHolder<TItem> : IEntity, IRecord, IDirected
    where TItem : IEntity
  {
    EntityList<TItem> Series { get; set; }
  }
}
