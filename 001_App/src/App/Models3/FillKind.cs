namespace App.Models3
{
  /// <summary>
  /// Contiguous 0 to 3.
  /// </summary>
  public enum FillKind
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3,
    // Callers' names (not in the source): an unset kind is None.
    None = Value0,
  }
}
