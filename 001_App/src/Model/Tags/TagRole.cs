/*
 * Three values, 0 to 2; an unset field holds Value0.
 */
namespace Model.Tags
{
  public enum TagRole
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
  }
}
