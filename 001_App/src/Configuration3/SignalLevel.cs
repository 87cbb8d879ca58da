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
    // Readable names in the free slots.
    Average = Value1,
    Max = Value2,
    Min = Value3,
  }
}
