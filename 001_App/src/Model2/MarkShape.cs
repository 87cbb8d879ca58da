/*
 * Three values, 0 to 2; an unset field holds Value0.
 */
namespace Model2
{
  public enum MarkShape
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
  }
}
