/*
 * Three values, 0 to 2; Enabled is another name for Value1, not a fourth value.
 */
namespace Annotations5
{
  public enum MaskMode
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
    Enabled = Value1,
  }
}
