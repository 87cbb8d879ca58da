/*
 * Three values, Direct (0), Inverse and Both; an unset field holds Direct.
 */
namespace Model.Tracks
{
  public enum Axis
  {
    Direct = 0,
    Inverse = 1,
    Both = 2,
  }
}
