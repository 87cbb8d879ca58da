namespace App.Model.Basic
{
  /// <summary>
  /// Contiguous 0 to 3.
  /// </summary>
  public enum Tick
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3,
    // An unset value is Default, the zero slot.
    Default = Value0,
  }
}
