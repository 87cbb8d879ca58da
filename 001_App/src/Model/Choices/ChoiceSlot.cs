namespace Model.Choices
{
  /// <summary>
  /// Contiguous 0 to 8, nine members.
  /// </summary>
  public enum ChoiceSlot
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
  }
}
