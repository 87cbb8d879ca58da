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
    // Names the callers use (App/Records2), per the enum-slot decision: None = the zero slot, acp = the
    // first free slot (order of first use; the order is not in the source).
    None = Value0,
    acp = Value1,
  }
}
