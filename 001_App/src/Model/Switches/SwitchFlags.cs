using System;

namespace Model.Switches
{
  /// <summary>
  /// Flags, with OnEdge meaning no bits set. Inside | Outside gives 3, which has no named member.
  /// </summary>
  [Flags]
  public enum SwitchFlags
  {
    OnEdge = 0,
    Inside = 1,
    Outside = 2,
    OnBoundary = OnEdge,
  }
}
