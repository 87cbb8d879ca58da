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
    // More callers' names (integrator decisions 01:16/04:28): Default the zero slot, the others
    // the free slots in order of first use.
    Default = Value0,
    Solid = Value1,
    Beam = Value2,
  }
}
