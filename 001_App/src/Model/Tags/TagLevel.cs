/*
 * Seven values: Default is zero, Rounded to Circular rename Value1 to Value5, and Custom adds 6.
 */
namespace Model.Tags
{
  public enum TagLevel
  {
    Default = 0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3,
    Value4 = 4,
    Value5 = 5,
    Rounded = Value1,
    Free = Value2,
    Chamfered = Value3,
    Rectangular = Value4,
    Circular = Value5,
    Custom = 6,
  }
}
