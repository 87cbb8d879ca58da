/*
 * Holds seven doubles that are written once by the constructor and never changed afterward; each
 * is read back through a get-only virtual property marked Exposed.
 */
using App.Offsets;
using Core;

namespace Measurements2;

public class ValueSetSevenC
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

  [Exposed] public virtual double Value7 { get; }

  /// <summary>
  /// Values are copied straight into the properties by position, with no checks, so NaN, infinities
  /// and out-of-order arguments are all kept as given.
  /// </summary>
  public ValueSetSevenC(double value1, double value2, double value3, double value4, double value5, double value6, double value7)
  {
    Value1 = value1;
    Value2 = value2;
    Value3 = value3;
    Value4 = value4;
    Value5 = value5;
    Value6 = value6;
    Value7 = value7;
  }
}
