/*
 * Five values, from ClosedPolygon (0) to OpenRound (4); an unset field holds ClosedPolygon.
 */
namespace Model.Switches
{
  public enum SwitchLevel
  {
    ClosedPolygon = 0,
    ClosedLine = 1,
    OpenButt = 2,
    OpenSquare = 3,
    OpenRound = 4,
  }
}
