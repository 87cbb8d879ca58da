namespace App.Models3
{
  /// <summary>
  /// Contiguous 0 to 5.
  /// </summary>
  public enum FillRole
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3,
    Value4 = 4,
    Value5 = 5,
    // None is the zero slot, the others take the free slots, then appended values.
    None = 0,
    Auto = 1,
    Bar = 2,
    Cable = 3,
    Column = 4,
    Tie = 5,
    Beam = 6,
  }
}
