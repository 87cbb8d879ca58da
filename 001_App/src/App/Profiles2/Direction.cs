namespace App.Profiles2
{
  /// <summary>
  /// This Direction enum is the type of IDirected.Alignment, while IDirected.Direction is a Label2.
  /// </summary>
  public enum Direction
  {
    Value0 = 0,
    Value1 = 1,
    // None is the zero slot, the others the free slot and then appended values.
    None = 0,
    Horizontal = 1,
    Vertical = 2,
    Global = 3,
    Forward = 4,
    // The other sense of a load's direction, which BuildCurves reads (appended, as above).
    Local = 5
  }
}
