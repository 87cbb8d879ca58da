using System;

namespace App.Rates
{
  // The three range records carry only RateA..RateE, and no file shows which of them is the pitch
  // (ILoadRange.MinLoad) and which the end clearance (ILoadRange.MaxLoad) that SplitAtBoundary and
  // the composite sections read; nothing in the first commit creates these records. The bounds are
  // therefore not answered: reading them throws, while the outline and area of a range work.
  public partial class RateSet
  {
    double ILoadRange.MaxLoad => throw new NotSupportedException(nameof(ILoadRange.MaxLoad));
    double ILoadRange.MinLoad => throw new NotSupportedException(nameof(ILoadRange.MinLoad));
  }

  public partial class RateBlock
  {
    double ILoadRange.MaxLoad => throw new NotSupportedException(nameof(ILoadRange.MaxLoad));
    double ILoadRange.MinLoad => throw new NotSupportedException(nameof(ILoadRange.MinLoad));
  }

  public partial class RatePoints
  {
    double ILoadRange.MaxLoad => throw new NotSupportedException(nameof(ILoadRange.MaxLoad));
    double ILoadRange.MinLoad => throw new NotSupportedException(nameof(ILoadRange.MinLoad));
  }
}
