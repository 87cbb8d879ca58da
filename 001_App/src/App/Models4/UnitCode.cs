namespace App.Models4
{
  /// <summary>
  /// Contiguous 0 to 19, twenty members. Stored integers depend on these values.
  /// </summary>
  public enum UnitCode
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
    Value11 = 11,
    Value12 = 12,
    Value13 = 13,
    Value14 = 14,
    Value15 = 15,
    Value16 = 16,
    Value17 = 17,
    Value18 = 18,
    Value19 = 19,
    // Callers' names (not in the source): an unset code is Default.
    Default = Value0,
    // ToCategoryKind's names in order of first use (the order is inferred, not in the source); the
    // element converters name the same kinds in the plural, and Generic for the other categories.
    Ceiling = Value1,
    Roof = Value2,
    Floor = Value3,
    Wall = Value4,
    Ceilings = Ceiling,
    Roofs = Roof,
    Floors = Floor,
    Walls = Wall,
    Generic = Value5,
  }
}
