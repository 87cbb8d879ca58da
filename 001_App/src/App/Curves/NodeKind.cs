/*
 * Node kinds with explicit numbers that jump from 9 to 22, 23, 25 and 30, so a cast from an
 * integer in a gap gives an unnamed value.
 */
namespace App.Curves
{
  public enum NodeKind
  {
    OP = 0,
    Op = 1,
    OQ = 2,
    Curve = 3,
    OR = 4,
    FlaggedCurve = 5,
    OS = 6,
    Bounded = 7,
    OT = 8,
    Banded = 9,
    ThreeValue = 22,
    ThreeValueIndexed = 23,
    Weighted = 25,
    TwoValue = 30
  }
}
