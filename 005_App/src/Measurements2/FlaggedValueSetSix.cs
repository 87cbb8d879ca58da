/*
 * Holds five doubles and a boolean flag, each set once by the constructor and read-only afterward;
 * the flag takes the fourth slot, where the other sets in this folder keep a double.
 */
using App.Offsets;
using Core;

namespace Measurements2;

public class FlaggedValueSetSix
  : RecordBase,
    IOffsetRange,
    IProperties,
    IDescribable,
    IDescribed2
{
  [Exposed] public virtual double Value1 { get; }

  [Exposed] public virtual double Value2 { get; }

  [Exposed] public virtual double Value3 { get; }

  /// <summary>
  /// Unlike the doubles, this flag has no Exposed attribute, and the constructor always overwrites
  /// its false default.
  /// </summary>
  public virtual bool Enabled { get; } = false;

  [Exposed] public virtual double Value5 { get; }

  [Exposed] public virtual double Value6 { get; }

  public FlaggedValueSetSix(double value1, double value2, double value3, bool enabled, double value5, double value6)
  {
    Value1 = value1;
    Value2 = value2;
    Value3 = value3;
    Enabled = enabled;
    Value5 = value5;
    Value6 = value6;
  }
}
