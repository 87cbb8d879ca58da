/*
 * Five values, from None (0) to Xor (4); an unset field holds None.
 */
namespace Model.Switches
{
  public enum SwitchMode
  {
    None = 0,
    Intersection = 1,
    Union = 2,
    Difference = 3,
    Xor = 4,
  }
}
