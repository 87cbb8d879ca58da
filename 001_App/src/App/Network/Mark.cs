namespace App.Network
{
  /// <summary>
  /// Contiguous 0 to 4.
  /// </summary>
  public enum Mark
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3,
    Value4 = 4,
    // An unset mark is Default, also named None.
    Default = Value0,
    None = Value0,
  }
}
