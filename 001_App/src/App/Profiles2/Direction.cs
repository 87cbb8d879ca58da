namespace App.Profiles2
{
  /// <summary>
  /// This Direction enum is the type of IDirected.Alignment, while IDirected.Direction is a Label2.
  /// </summary>
  public enum Direction
  {
    Value0 = 0,
    Value1 = 1
  }
}
