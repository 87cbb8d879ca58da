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
    // The licence types the licence code names (LicenseKind in part 003): a single seat, a
    // network seat (also read as SingleInternet: the one that can be returned), a bought licence.
    Single = Value0,
    Network = Value1,
    SingleInternet = Network,
    SingleLocal = Value2,
  }
}
