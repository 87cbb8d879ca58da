namespace App.Models4
{
  /// <summary>
  /// Contiguous 0 to 10.
  /// </summary>
  public enum UnitRole
  {
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3,
    Value4 = 4,
    Value5 = 5,
    Value6 = 6,
    Value7 = 7,
    Value8 = 8,
    Value9 = 9,
    Value10 = 10,
    // An unset role is Default.
    Default = Value0,
    None = Value0,
    // Analysis' names, each a distinct case: the free slots 1-10, then appended.
    Void = Value1,
    Solid = Value2,
    Dashed = Value3,
    Dotted = Value4,
    DashDot = Value5,
    Hidden = Value6,
    Center = Value7,
    Phantom = Value8,
    Border = Value9,
    Divide = Value10,
    Contract = 11,
    Standard = 12,
    // Names of the host conversions (RevitExtensions ElementExtensions.Rotation, ElementConverters.Spatial):
    // windows and doors appended; a category without a role is Undefined, the
    // unset role.
    Window = 13,
    Door = 14,
    // PartitionAtoms' shipment tests (Analysis DelegateCache IsShapeYA…IsShapeYF), appended.
    YA = 15,
    Ya = 16,
    YB = 17,
    Yb = 18,
    YC = 19,
    Yc = 20,
    Yd = 21,
    Ye = 22,
    YD = 23,
    YE = 24,
    YF = 25,
    Undefined = Value0,
  }
}
