namespace App.Network
{
  /// <summary>
  /// Contiguous 0 to 3.
  /// </summary>
  public enum Tone
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3,
    // An unset tone is Default.
    Default = Value0,
  }
}
