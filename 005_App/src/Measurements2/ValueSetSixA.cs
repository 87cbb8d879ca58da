/*
 * Holds six doubles, assigned only by the constructor and returned unchanged by get-only virtual
 * properties marked Exposed.
 */
using App.Offsets;
using Core;

namespace Measurements2;

public class ValueSetSixA
  : RecordBase,
    IOffsetRange,
    IProperties,
    IDescribable,
    IDescribed2
{
  [Exposed] public virtual double Value1 { get; }

  [Exposed] public virtual double Value2 { get; }

  [Exposed] public virtual double Value3 { get; }

  [Exposed] public virtual double Value4 { get; }

  [Exposed] public virtual double Value5 { get; }

  [Exposed] public virtual double Value6 { get; }

  /// <summary>
  /// Arguments are positional doubles with no checks, so each must be passed in order from Value1
  /// to Value6, and NaN values are kept as given.
  /// </summary>
  public ValueSetSixA(double value1, double value2, double value3, double value4, double value5, double value6)
  {
    Value1 = value1;
    Value2 = value2;
    Value3 = value3;
    Value4 = value4;
    Value5 = value5;
    Value6 = value6;
  }
}
