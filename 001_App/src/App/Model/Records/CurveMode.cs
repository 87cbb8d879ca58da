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
    // The names Analysis GetMidGrade and GetBandAngle use: None the zero slot (an unset mode),
    // Level0-Level5 the next six (GetMidGrade averages modes by number and GetBandAngle steps 0.04
    // a level).
    None = Value0,
    Level0 = Value1,
    Level1 = Value2,
    Level2 = Value3,
    Level3 = Value4,
    Level4 = Value5,
    Level5 = Value6,
  }
}
