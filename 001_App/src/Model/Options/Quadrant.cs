/*
 * Two values; Automatic is zero, so an unset field holds Automatic.
 */
namespace Model.Options
{
  public enum Quadrant
  {
    Automatic = 0,
    Manual = 1,
  }
}
