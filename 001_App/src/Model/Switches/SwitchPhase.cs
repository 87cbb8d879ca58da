namespace Model.Switches
{
  /// <summary>
  /// Contiguous 0 to 3.
  /// </summary>
  public enum SwitchPhase
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3,
  }
}
