/*
 * Holds five doubles that the constructor stores once; the get-only properties keep them unchanged
 * afterward.
 */
using App.Offsets;
using Core;

namespace Measurements2;

public class ValueSetFive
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

  /// <summary>
  /// Every parameter is a double, so arguments passed in the wrong order still compile and are
  /// stored without any check.
  /// </summary>
  public ValueSetFive(double value1, double value2, double value3, double value4, double value5)
  {
    Value1 = value1;
    Value2 = value2;
    Value3 = value3;
    Value4 = value4;
    Value5 = value5;
  }
}
