namespace Configuration3
{
  public enum SignalLevel
  {
    /// <summary>
    /// The zero member is named Default2, so default(SignalLevel) is Default2.
    /// </summary>
    Default2 = 0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3,
  }
}
