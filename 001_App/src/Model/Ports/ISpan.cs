/*
 * An entity with a Component finish, a TextValue begin and an AxisSet hold.
 */
using Geometry;
using App.Contracts3;
using Text;

namespace Model.Ports
{
  public interface ISpan : IEntity, IRecord
  {
    Component Finish { get; set; }

    TextValue Begin { get; set; }

    AxisSet Hold { get; set; }
  }
}
