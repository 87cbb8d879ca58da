/*
 * Four values, from Miter (0) to Round (3); an unset field holds Miter.
 */
namespace Model.Switches
{
  public enum SwitchState
  {
    Miter = 0,
    Square = 1,
    Bevel = 2,
    Round = 3,
  }
}
