/*
 * Four single-bit flags that combine with OR; no member is named for zero.
 */
using System;

namespace Annotations5
{
  [Flags]
  public enum MaskFlags
  {
    OK = 0x01,
    Ok = 0x02,
    OL = 0x04,
    Ol = 0x08,
  }
}
