/*
 * An entity with a direction, an alignment and a visibility switch; its Direction property is a
 * Label2, and the Direction enum is the type of Alignment.
 */
using App.Contracts3;

namespace App.Profiles2
{
  public interface IDirected : IEntity, IRecord
  {
    Label2 Direction { get; set; }

    Direction Alignment { get; set; }

    bool Visible { get; set; }
  }
}
