/*
 * Four values, 0 to 3; Default names the zero slot, Value0.
 */
namespace App.Models4
{
  public enum UnitKind
  {
    Value0 = 0,
    Default = Value0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3,
  }
}
