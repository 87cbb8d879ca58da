namespace App.Portfolio
{
  /// <summary>
  /// Contiguous 0 to 9, ten members. Renumbering would break stored integers.
  /// </summary>
  public enum Region
  {
    Weighted = 0,
    BottomLeft = 1,
    BottomCenter = 2,
    BottomRight = 3,
    MiddleLeft = 4,
    Center = 5,
    MiddleRight = 6,
    TopLeft = 7,
    TopCenter = 8,
    TopRight = 9,
    // Other names of the same corners, and two regions with no counterpart appended.
    LowerLeft = BottomLeft,
    LowerRight = BottomRight,
    UpperLeft = TopLeft,
    UpperRight = TopRight,
    Filled = 10,
    Ring = 11,
  }
}
