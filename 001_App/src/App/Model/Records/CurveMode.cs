namespace App.Model.Records
{
  /// <summary>
  /// Contiguous 0 to 6. This is the type of ICurve.Mode.
  /// </summary>
  public enum CurveMode
  {
    Value0 = 0,
    Default = Value0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3,
    Value4 = 4,
    Value5 = 5,
    Value6 = 6,
  }
}
