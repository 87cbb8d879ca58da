/*
 * Four values, Default, Linear, Value2 and Value3, numbered 0 to 3.
 */
namespace Model
{
  public enum BindingKind
  {
    Default = 0,
    Linear = 1,
    Value2 = 2,
    Value3 = 3
  }
}
