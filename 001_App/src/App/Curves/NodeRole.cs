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
    // The callers' name for a section symmetric both ways (Geometry4.ModelExtensions.MirrorSection; guess).
    Symmetric = Both,
  }
}
