/*
 * Eleven values: the nine slots 0 to 8 each get a readable name, then UA and UE are added as 9 and
 * 10. Enum.Parse of "Value3" or "CornerAlt" gives the same value.
 */
namespace Model.Tags
{
  public enum TagStyle
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3,
    Value4 = 4,
    Value5 = 5,
    Value6 = 6,
    Value7 = 7,
    Value8 = 8,
    LongToCorner = Value0,
    CornerToShort = Value1,
    Corner = Value2,
    CornerAlt = Value3,
    CornerToLong = Value4,
    ShortToCorner = Value5,
    Long = Value6,
    Short = Value7,
    Free = Value8,
    UA = 9,
    UE = 10,
  }
}
