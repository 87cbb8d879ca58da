/*
 * Four values, each with a second readable name: Long, Short, Corner and Free.
 */
namespace Model.Tags
{
  public enum TagKind
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3,
    Long = Value0,
    Short = Value1,
    Corner = Value2,
    Free = Value3,
  }
}
