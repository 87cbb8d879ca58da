namespace Model.Phases
{
  /// <summary>
  /// Contiguous 0 to 2.
  /// </summary>
  public enum PhaseKind
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
  }
}
