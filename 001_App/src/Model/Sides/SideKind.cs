namespace Model.Sides
{
  /// <summary>
  /// Two values. Value0 is the default.
  /// </summary>
  public enum SideKind
  {
    Value0 = 0,
    Value1 = 1,
  }
}
