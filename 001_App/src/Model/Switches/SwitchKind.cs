/*
 * Two values, 0 and 1; an unset field holds Value0.
 */
namespace Model.Switches
{
  public enum SwitchKind
  {
    Value0 = 0,
    Value1 = 1,
  }
}
