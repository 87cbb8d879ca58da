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
    // An unset kind is None.
    None = Value0,
    // Default is the zero slot too; the others take the free slots.
    Default = Value0,
    Solid = Value1,
    Beam = Value2,
  }
}
