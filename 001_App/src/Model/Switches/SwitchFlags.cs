using System;

namespace Model.Switches
{
  /// <summary>
  /// Flags, with Value0 meaning no bits set. Value1 | Value2 gives 3, which has no named member.
  /// </summary>
  [Flags]
  public enum SwitchFlags
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
  }
}
