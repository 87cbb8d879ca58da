/*
 * Four values, from EvenOdd (0) to Negative (3); an unset field holds EvenOdd.
 */
namespace Model.Switches
{
  public enum SwitchPhase
  {
    EvenOdd = 0,
    NonZero = 1,
    Positive = 2,
    Negative = 3,
  }
}
