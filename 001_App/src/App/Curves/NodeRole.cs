namespace App.Curves
{
  /// <summary>
  /// Contiguous 0 to 3.
  /// </summary>
  public enum NodeRole
  {
    None = 0,
    Both = 1,
    ReverseOnly = 2,
    LateralOnly = 3,
    // A section symmetric both ways (Geometry4.ModelExtensions.MirrorSection).
    Symmetric = Both,
  }
}
