/*
 * An internal [Flags] enum of the single bits 1, 2, 4 and 8, with Value0 meaning no bits set.
 */
using System;

namespace Model.Switches
{
  [Flags]
  internal enum SwitchOptions
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
    Value4 = 4,
    Value8 = 8,
  }
}
