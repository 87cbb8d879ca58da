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
    // An unset grade is Default.
    Default = Value0,
    // The names BondAnalytics and RevitExtensions use; names beyond the seven slots take the
    // next values.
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
