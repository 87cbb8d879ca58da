namespace App.Trees
{
  /// <summary>
  /// Contiguous 0 to 2. This is the type of IStamped.Condition.
  /// </summary>
  public enum Condition
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
    // Names App/Records2 uses: None = the zero slot, acp = the first free slot.
    None = Value0,
    acp = Value1,
  }
}
