/*
 * Five values, 0 to 4; Default is another name for Value0, the zero value.
 */
namespace App.Model.Records
{
  public enum GaugeRole
  {
    Value0 = 0,
    Default = Value0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3,
    Value4 = 4,
  }
}
