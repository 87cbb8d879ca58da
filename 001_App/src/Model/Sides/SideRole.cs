/*
 * Four values: Default (0), then Value1 to Value3.
 */
namespace Model.Sides
{
  public enum SideRole
  {
    Default = 0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3,
  }
}
