using System;

namespace Annotations5
{
  /// <summary>
  /// Flags with no zero member, so default(MaskFlags) is 0, an unnamed empty mask. Value1 | Value8
  /// equals 9.
  /// </summary>
  [Flags]
  public enum MaskFlags
  {
    Value1 = 0x01,
    Value2 = 0x02,
    Value4 = 0x04,
    Value8 = 0x08,
  }
}
