/*
 * An entity with settable horizontal and vertical double offsets.
 */
using App.Contracts3;
using App.Graph2;

namespace Model.Offsets
{
  public interface IOffset : Attribute2, IRecord, Element2, IEntity
  {
    double Horizontal { get; set; }

    double Vertical { get; set; }
  }
}
