using System;

namespace App.Rates
{
  // The three range records carry only RateA..RateE, none of them the pitch (ILoadRange.MinLoad)
  // or the end clearance (ILoadRange.MaxLoad) that SplitAtBoundary and the composite sections
  // read; nothing creates these records. Each record carries the two bounds as plain stored
  // values, set by whoever builds the range; unset they are 0 (the callers divide by MinLoad with
  // no check).
  public partial class RateSet
  {
    public double MaxLoad { get; set; }
    public double MinLoad { get; set; }
  }

  public partial class RateBlock
  {
    public double MaxLoad { get; set; }
    public double MinLoad { get; set; }
  }

  public partial class RatePoints
  {
    public double MaxLoad { get; set; }
    public double MinLoad { get; set; }
  }
}
