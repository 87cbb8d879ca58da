/*
 * Holds six doubles fixed at construction and read through get-only virtual properties, each
 * marked Exposed; only a subclass override can change what a getter returns.
 */
using App.Offsets;
using Core;

namespace Measurements2;

public class ValueSetSixC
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
  /// Each value goes, unchecked, to the property with the matching number, so the argument order
  /// alone decides which property holds which reading.
  /// </summary>
  public ValueSetSixC(double value1, double value2, double value3, double value4, double value5, double value6)
  {
    Value1 = value1;
    Value2 = value2;
    Value3 = value3;
    Value4 = value4;
    Value5 = value5;
    Value6 = value6;
  }
}
