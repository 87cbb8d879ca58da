namespace Model.Options
{
  /// <summary>
  /// Only two values. A plain cast from another integer still compiles and yields an unnamed value.
  /// </summary>
  public enum Quadrant
  {
    Value0 = 0,
    Value1 = 1,
  }
}
