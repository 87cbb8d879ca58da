namespace App.Model.Basic
{
  /// <summary>
  /// Contiguous 0 to 4.
  /// </summary>
  public enum Cue
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3,
    Value4 = 4,
    // An unset value is Default, the zero slot.
    Default = Value0,
  }
}
