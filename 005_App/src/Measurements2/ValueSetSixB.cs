/*
 * Holds six doubles that the constructor sets once; afterward the get-only virtual properties only
 * read them back.
 */
using App.Offsets;
using Core;

namespace Measurements2;

public class ValueSetSixB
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
  /// No validation happens here, and because every parameter is a double, swapped arguments compile
  /// and are stored silently.
  /// </summary>
  public ValueSetSixB(double value1, double value2, double value3, double value4, double value5, double value6)
  {
    Value1 = value1;
    Value2 = value2;
    Value3 = value3;
    Value4 = value4;
    Value5 = value5;
    Value6 = value6;
  }
}
