namespace App.Network
{
  /// <summary>
  /// Contiguous 0 to 6.
  /// </summary>
  public enum Grade
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3,
    Value4 = 4,
    Value5 = 5,
    Value6 = 6,
    // Callers' names (not in the source): an unset grade is Default.
    Default = Value0,
  }
}
