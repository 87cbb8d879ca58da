/*
 * Two values, 0 and 1; an unset field holds Value0.
 */
namespace App.Profiles2
{
  public enum GroupKey
  {
    Value0 = 0,
    Value1 = 1
  }
}
