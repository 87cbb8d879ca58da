namespace App.Profiles
{
  /// <summary>
  /// Contiguous 0 to 5. The default value is Value0.
  /// </summary>
  public enum Strand
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3,
    Value4 = 4,
    Value5 = 5,
    // The one name a caller gives (App.Profiles' defaults): the zero slot, as an unset field holds.
    Default = Value0,
  }
}
