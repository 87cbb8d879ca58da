namespace App.Curves
{
  /// <summary>
  /// Contiguous up to 9, then isolated values 22, 23, 25 and 30. Intermediate integers are
  /// undefined.
  /// </summary>
  public enum NodeKind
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
    Value9 = 9,
    Value22 = 22,
    Value23 = 23,
    Value25 = 25,
    Value30 = 30
  }
}
