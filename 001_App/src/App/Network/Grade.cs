namespace App.Network
{
  /// <summary>
  /// Contiguous 0 to 6.
  /// </summary>
  public enum Grade
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3,
    Value4 = 4,
    Value5 = 5,
    Value6 = 6,
    // Callers' names (not in the source): an unset grade is Default.
    Default = Value0,
    // The other callers' names in order of first use (BondAnalytics, then RevitExtensions .10);
    // the order is not in the source. Names beyond the seven slots take the next values.
    Unsupported = Value1,
    Tagged = Value2,
    Standard = Value3,
    Alternate = Value4,
    Glass = Value5,
    Invalid = Value6,
    Frame = 7,
    Panel = 8,
  }
}
