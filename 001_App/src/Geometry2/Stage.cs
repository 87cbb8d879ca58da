namespace Geometry2
{
  /// <summary>
  /// Contiguous 0 to 4. Code that range-checks by casting relies on there being no gaps.
  /// </summary>
  public enum Stage
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3,
    Value4 = 4,
  }
}
