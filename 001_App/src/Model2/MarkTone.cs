/*
 * Five values, 0 to 4; Default is another name for Value0.
 */
namespace Model2
{
  public enum MarkTone
  {
    Value0 = 0,
    Default = Value0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3,
    Value4 = 4,
  }
}
