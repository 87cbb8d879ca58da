namespace Geometry2
{
  /// <summary>
  /// Values are explicit. Keep them stable if they are persisted.
  /// </summary>
  public enum Lane
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
  }
}
