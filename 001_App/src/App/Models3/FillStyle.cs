namespace App.Models3
{
  /// <summary>
  /// Contiguous 0 to 4.
  /// </summary>
  public enum FillStyle
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3,
    Value4 = 4,
    // Readable names of the five values.
    Auto = 0,
    Wall = 1,
    Slab = 2,
    Plate = 3,
    Membrane = 4,
  }
}
