namespace App.Models4
{
  /// <summary>
  /// Contiguous 0 to 10.
  /// </summary>
  public enum UnitRole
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
    Value10 = 10,
    // Callers' names (not in the source): an unset role is Default.
    Default = Value0,
  }
}
