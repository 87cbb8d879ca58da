namespace Model.Options
{
  /// <summary>
  /// Named members sit at 3 to 5. Their relative order may be used for comparisons, so keep it.
  /// </summary>
  public enum Facet
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
    Notice = 3,
    Caution = 4,
    Error = 5,
    // A view reference starts with no finding.
    ny = Value0,
  }
}
